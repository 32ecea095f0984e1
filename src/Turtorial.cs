using UnityEngine;

/// <summary>
/// The tutorial's hints: child i of this object is the hint of step i. The 17 step flags are kept
/// comma-separated in save key 30, "0" for a step not done.
/// </summary>
public class Turtorial : MonoBehaviour {
	public static Turtorial instance;

	void Awake(){
		instance = this;
	}
	void Start(){
		showStep();
	}
	/// <summary>
	/// Marks step i done while the tutorial is unfinished, then shows the next step's hint.
	/// </summary>
	public void setTutorial(int i){
		string[] steps = SaveGame.instance.getKey(StaticVar.keySaveGame[30]).Split(',');
		if (System.Array.IndexOf(steps, "0") >= 0) {
			steps[i] = "1";
			SaveGame.instance.setKey(string.Join(",", steps), StaticVar.keySaveGame[30]);
			showStep();
		}
	}
	/// <summary>
	/// Shows the hint of the first step not done, and none once all are done.
	/// </summary>
	void showStep(){
		int step = System.Array.IndexOf(SaveGame.instance.getKey(StaticVar.keySaveGame[30]).Split(','), "0");
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(i == step);
		}
	}
}
