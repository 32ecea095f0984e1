using UnityEngine;

/// <summary>
/// A two-player match on one screen: player 1 (team 1) against player 2 (team 2).
/// </summary>
public class MultiController : MatchController {
	public static MultiController instance;

	void Awake(){
		instance = this;
		init(StaticVar.IDShoot[1]);
	}
}
