using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// What the scenes hand each other: the mode and level being played, the trainer, the names, and
/// the player's kickers, balls and lineups read from SaveGame. It sits on the DontDestroyOnload
/// object, so it outlives scene loads; a later copy destroys its own object.
/// </summary>
public class Mode : MonoBehaviour {
	public static Mode instance;
	public string mode;
	public int level;
	public Trainer trainer;
	public string player1Name;
	public string player2Name;
	public int gold;
	public int formationTeamNumber_2;
	public List<KickerInfo> kickerData;
	public List<string> kickerOwned;
	public List<BallData> ballData;
	public string[] ballOwned;
	public string ballChoose;
	public List<KickerInfo> kickerInfoTeam_1;
	public List<KickerInfo> kickerInfoTeam_2;

	void Awake(){
		if(instance == null){
			instance = this;
			mode = StaticVar.mode[0];
			loadKickerData();
			loadKickerOwn();
			ballData = new List<BallData>();
			foreach (JSONNode ball in JSON.Parse(StaticVar.ballData)) {
				ballData.Add(new BallData().loadBallData(ball.ToString()));
			}
			ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[27]).Split(',');
			ballChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[26]);
			loadFormationKicker();
		}
		else{
			Destroy(gameObject);
		}
	}
	public BallData getBallChoose(){
		return ballData.Find(b => b.id == ballChoose);
	}
	/// <summary>
	/// Reads the kicker table with each kicker's level (key 28) and blocks (key 29); both keys list
	/// the kickers in the same order.
	/// </summary>
	public void loadKickerData(){
		JSONNode levels = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[28]));
		JSONNode blocks = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[29]));
		kickerData = new List<KickerInfo>();
		foreach (JSONNode item in JSON.Parse(StaticVar.kickerData)) {
			KickerInfo k = new KickerInfo().loadKickerInfo(item);
			for (int i = 0; i < levels.Count; i++) {
				if (levels[i]["ID"] == k.iD) {
					k.setLevel(levels[i]["Level"].AsInt);
					k.blockCount = blocks[i]["Block"].AsInt;
				}
			}
			kickerData.Add(k);
		}
	}
	public void loadKickerOwn(){
		kickerOwned = new List<string>();
		foreach (JSONNode id in JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[0]))) {
			kickerOwned.Add(id);
		}
	}
	/// <summary>
	/// Places the lineups of keys 1 and 2 in the formations of keys 3 and 4, team 1 on the lower
	/// half of the table and team 2 mirrored on the upper half.
	/// </summary>
	public void loadFormationKicker(){
		kickerInfoTeam_1 = getKickerTeam(JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[1])), getFormation(SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0)), false);
		kickerInfoTeam_2 = getKickerTeam(JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[2])), getFormation(SaveGame.instance.getKey(StaticVar.keySaveGame[4], 0)), true);
	}
	/// <summary>
	/// The layout of a formation code: tens digit the group (five, six or seven kickers), units
	/// digit the variant.
	/// </summary>
	JSONNode getFormation(int code){
		string layouts = code < 10 ? StaticVar.Formation_5 : code < 20 ? StaticVar.Formation_6 : StaticVar.Formation_7;
		return JSON.Parse(layouts)[code % 10];
	}
	/// <summary>
	/// The bot plays five kickers on levels 0-24, six on 25-49 and seven from 50, in the variant
	/// level % 3.
	/// </summary>
	public JSONNode getFormationBot(int level){
		return getFormation(level / 25 * 10 + level % 3);
	}
	/// <summary>
	/// The kickers of ids in slot order, one for each slot of the layout. A grid unit is 2 on the
	/// table, and the layout's middle row stands 5 below the centre line.
	/// </summary>
	public List<KickerInfo> getKickerTeam(JSONNode ids, JSONNode formation, bool mirror){
		List<KickerInfo> team = new List<KickerInfo>();
		for (int i = 0; i < formation.Count; i++) {
			string id = ids[i];
			string[] xy = ((string)formation[i]).Split('_');
			float x = float.Parse(xy[0]) * 2;
			float y = float.Parse(xy[1]) * 2 - 5;
			KickerInfo k = kickerData.Find(d => d.iD == id).copy();
			k.locationNumber = i + 1;
			k.location = mirror ? new Vector2(-x, -y) : new Vector2(x, y);
			team.Add(k);
		}
		return team;
	}
}
