using UnityEngine;

/// <summary>
/// A single-player match: player 1 (team 1) against the bot (team 2).
/// </summary>
public class SingleplayController : MatchController {
	public static SingleplayController instance;

	void Awake(){
		instance = this;
		init(StaticVar.IDShoot[2]);
	}
	/// <summary>
	/// A win unlocks the next level (key 7) when it is not unlocked yet; the map ends at level 74.
	/// </summary>
	protected override void endMatch(){
		int level = Mode.instance.level;
		if (score[0] > score[1] && level < 74 && level + 1 > SaveGame.instance.getKey(StaticVar.keySaveGame[7], 0)) {
			SaveGame.instance.setKey(level + 1, StaticVar.keySaveGame[7]);
		}
		base.endMatch();
	}
}
