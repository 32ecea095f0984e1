using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The bot's trainer on the level map, one for every five levels.
/// </summary>
public class Trainer {
	public int ID;
	public string NameTrainer;
	public int Coin;
	public List<KickerInfo> Kickers;

	/// <summary>
	/// Fills this trainer for a level and returns it. Coin is what a win pays (levelGoldEarn item
	/// 0), and the kickers stand on team 2's half in the level's bot formation, in slot order.
	/// </summary>
	public Trainer convertTrainer(int level){
		JSONNode t = JSON.Parse(StaticVar.trainerData)[level / 5];
		ID = t["ID"].AsInt;
		NameTrainer = t["Name"];
		Coin = JSON.Parse(StaticVar.levelGoldEarn)[ID][0].AsInt;
		Kickers = Mode.instance.getKickerTeam(t["Kickers"], Mode.instance.getFormationBot(level), true);
		return this;
	}
}
