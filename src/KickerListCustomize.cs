/*
 * UI handler for items in the customize and shop lists. Each item's GameObject name is the
 * identifier passed on to CustomizeController or ShopController, and it also drives the kicker
 * comparison preview and the upgrade confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class KickerListCustomize : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	public void chooseKicker(){
		CustomizeController.instance.changeKicker (gameObject.name);
	}
	public void compare(){
		// Puts this kicker's sprite in the comparison slot only when it differs from the sprite
		// already shown, and hides the placeholder beside it.
		Transform t = CustomizeController.instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(0);
		if(t.GetComponent<Image>().sprite.name != gameObject.name){
			CustomizeController.instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(3).GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Kickers/" + gameObject.name);
				CustomizeController.instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(3).GetChild(1).GetComponent<Image>().SetNativeSize();
			CustomizeController.instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(false);
			CustomizeController.instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(3).GetChild(1).gameObject.SetActive(true);
		}
	}

	public void chooseBall(){
		CustomizeController.instance.changeBall (gameObject.name);
	}

	public void buy(GameObject g) {
		string name = g.name;
		// Names containing "Ball" are checked first, so a name with both words goes to buyBall;
		// names with neither word are ignored.
		if (name.IndexOf("Ball") >= 0) {
			ShopController.instance.buyBall (g);
		}
		else if (name.IndexOf("Kicker") >= 0) {
			ShopController.instance.buyKickers (g);
		}
	}
	public void upgrade(GameObject g){
		string name = g.name;
		CustomizeController.instance.nameKickerUpgrade = name;
		var levels = JSON.Parse (SaveGame.instance.getKey (StaticVar.keySaveGame [28]));
		int level = 1;
		// Looks up this kicker's level in the saved JSON array of ID/Level entries, defaulting to
		// level 1, so the cost shown is costUpgrades[level - 1]; for example, level 2 uses
		// costUpgrades[1].
		for (int z = 0; z < levels.Count; z ++) {
			if (levels [z] ["ID"] == name) {
				level = levels[z]["Level"].AsInt;
				break;
			}
		}
		Transform t = CustomizeController.instance.customizePanel2.transform.GetChild(3);
		t.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "You want use " + StaticVar.convertGoldIntToString(StaticVar.costUpgrades[level - 1]) + " gold to upgrades kicker !!!";
		t.gameObject.SetActive(true);
		Turtorial.instance.setTutorial (8);
	}



}
