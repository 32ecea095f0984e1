/*
 * Singleton that owns PlayerPrefs persistence. On its first Awake it fills any missing save keys
 * with defaults, and the getKey/setKey overloads give typed access, with each set flushing to disk
 * immediately. Start checks tutorial progress and wipes all saved data when the tutorial was left
 * part-way. changeCoin adjusts the balance stored at key 6 and refreshes the coin display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SaveGame : MonoBehaviour {
	public static SaveGame instance = null;
	public string[] key;
	void Awake(){
		if(instance == null){
			instance = this;
			key = StaticVar.keySaveGame;
			defaultKey();
		}
		else{
			Destroy(gameObject);
			return;
		}
	}
	// Use this for initialization
	void Start () {
		checkTutorial();
	}

	[ContextMenu("Reset")]
	public void reset(){
		PlayerPrefs.DeleteAll();
	}
	/// <summary>
	/// Writes only keys that are missing, so existing progress survives. A missing key 0 is treated
	/// as a first run and also schedules the starting gift.
	/// </summary>
	public void defaultKey(){
		if (!PlayerPrefs.HasKey(key[0])) {
			PlayerPrefs.SetString(key[0],StaticVar.KickerOwnedDefault);
			StartCoroutine(dlayAddGift());

		}
		if (!PlayerPrefs.HasKey(key[1])) {
			PlayerPrefs.SetString(key[1],StaticVar.KickerFormationDefault1);
		}
		if (!PlayerPrefs.HasKey(key[2])) {
			PlayerPrefs.SetString(key[2], StaticVar.KickerFormationDefault2);
		}
		if (!PlayerPrefs.HasKey(key[3])) {
			PlayerPrefs.SetInt(key[3],0);
		}
		if (!PlayerPrefs.HasKey(key[4])) {
			PlayerPrefs.SetInt(key[4],0);
		}
		if (!PlayerPrefs.HasKey(key[5])) {
			PlayerPrefs.SetString(key[5],"User");
		}
		for (int i = 6; i < 16; i ++){
			// Key 8 is skipped here because it defaults to 3 just below, not 0.
			if (i != 8 && !PlayerPrefs.HasKey(key[i])) {
				PlayerPrefs.SetInt(key[i],0);
			}
		}
		if (!PlayerPrefs.HasKey(key[8])) {
			PlayerPrefs.SetInt(key[8],3);
		}
		if (!PlayerPrefs.HasKey(key[16])) {
			PlayerPrefs.SetString(key[16],"01:01:2018_1_60");
		}
		for (int i = 17; i < 21; i ++ ){
			if (!PlayerPrefs.HasKey(key[i])) {
				PlayerPrefs.SetString(key[i],"Null_0_0");
			}
		}
		if (!PlayerPrefs.HasKey(key[21])) {
			PlayerPrefs.SetInt(key[21],3);
		}
		for (int i = 22; i <= 25; i ++ ){
			if (!PlayerPrefs.HasKey(key[i])) {
				PlayerPrefs.SetInt(key[i],0);
			}
		}
		if (!PlayerPrefs.HasKey(key[26])) {
			PlayerPrefs.SetString(key[26],"Ball_1");
		}
		if (!PlayerPrefs.HasKey(key[27])) {
			PlayerPrefs.SetString(key[27],"Ball_1");
		}
		if (!PlayerPrefs.HasKey(key[28])) {
			PlayerPrefs.SetString(key[28],StaticVar.kickerLevelDefault);
		}
		if (!PlayerPrefs.HasKey(key[29])) {
			PlayerPrefs.SetString(key[29],StaticVar.kickerBlockDefault);
		}
		if (!PlayerPrefs.HasKey(key[30])) {
			PlayerPrefs.SetString(key[30],StaticVar.turtorialKey);
		}

		save();
	}
	IEnumerator dlayAddGift(){
		yield return new WaitForSeconds(0.4f);
		UIController.instance.addGift("2H_"+StaticVar.timeArray[0]+"_0",UIController.instance.checkAddGift());
	}
	public bool checkTutorial() {
		string s = instance.getKey(StaticVar.keySaveGame[30]);
		var steps = s.Split(',');
		// A tutorial that was never started counts as valid. If steps 0 to 16 are all nonzero, the
		// loop reaches i = 17 and returns true.
		if(steps[0].Trim() == "0"){
			return false;
		}
		for(int i = 0 ; i < 18 ; i++){
			if(i >= 17){
				return true;
			}
			else if(steps[i].Trim() == "0" ){
				break;
			}
		}
		// Any other case, such as "1,1,0,...", is a tutorial left part-way, so all saved data is
		// erased and the defaults are rewritten.
		PlayerPrefs.DeleteAll();
		defaultKey();
		return false;
	}
	public bool setKey(string str, string key){
		PlayerPrefs.SetString(key, str);
		save();
		return true;
	}
	public bool setKey(int i, string key){
		PlayerPrefs.SetInt(key, i);
		save();
		return true;
	}
	public string getKey(string key){
		if(PlayerPrefs.HasKey(key)){
			return PlayerPrefs.GetString(key);
		}
		return null;
	}
	/// <summary>
	/// The int argument is unused and only selects this overload; a missing key yields 0.
	/// </summary>
	public int getKey(string key , int i = 0){
		if(PlayerPrefs.HasKey(key)){
			return PlayerPrefs.GetInt(key);
		}
		return 0;
	}
	public void save(){
		PlayerPrefs.Save();
	}
	public bool changeCoin(int i){
		if(i < 0){
			// Spending succeeds only if the balance covers it: with 50 coins, changeCoin(-80)
			// returns false and changes nothing. Positive amounts are always added.
			if(instance.getKey(StaticVar.keySaveGame[6], 0) >=  Mathf.Abs(i) ){
				bool b = instance.setKey(instance.getKey(StaticVar.keySaveGame[6], 0) + i, StaticVar.keySaveGame[6]);
				UIController.instance.setCoin();
				return b;
			}
			return false;
		}
		bool c = instance.setKey(instance.getKey(StaticVar.keySaveGame[6], 0) + i, StaticVar.keySaveGame[6]);
		UIController.instance.setCoin();
		return c;
	}
}
