using UnityEngine;

/// <summary>
/// The black screen between menu panels. id names the panel to show: "0" home, "1" shop, "-1"
/// customize.
/// </summary>
public class BlackBG : MonoBehaviour {
	public static BlackBG instance;
	public string id = "0";

	void Awake(){
		instance = this;
	}
	public void setTrigger(string s){
		id = s;
		setTrigger();
	}
	/// <summary>
	/// Shows the panel of id and hides the others.
	/// </summary>
	public void setTrigger(){
		MenuController.instance.homePanel.SetActive(id == "0");
		MenuController.instance.shopPanel.SetActive(id == "1");
		MenuController.instance.customizePanel.SetActive(id == "-1");
	}
}
