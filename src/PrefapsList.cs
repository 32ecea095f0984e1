using UnityEngine;

/// <summary>
/// The scene's prefabs: the kicker list items by star group (1-2, 3, 4-5), the ball list items by
/// star, and the skeleton of kicker Kicker_N at N - 1.
/// </summary>
public class PrefapsList : MonoBehaviour {
	public static PrefapsList instance;
	public GameObject[] kickerCustomerList;
	public GameObject[] ballCustomerList;
	public GameObject[] kickerAnimList;

	void Awake(){
		instance = this;
	}
}
