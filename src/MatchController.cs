using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of a match that SingleplayController and MultiController share: turns with a
/// countdown, goals and dead balls, the match clock, more time once at full time, and the end.
/// Side 1 is player 1 (team 1, Goal_1 its own goal); side 2 is IDOpponent (team 2, Goal_2).
/// </summary>
public abstract class MatchController : MonoBehaviour {
	public string IDTurn;
	public bool waitTurn;
	public bool isGoal;
	/// <summary>Match clock in seconds, counting down in scaled time.</summary>
	public float time = 120f;
	public int timeTurn = 10;
	public float timePlus = 60f;
	public List<int> score;
	public int[] shootCount;
	public int[] ownGoal;
	public int[] goal5Bounce;
	public int[] goal2BounceTeam;
	protected string IDOpponent;
	bool playing;
	bool isPlusTime;
	int turnNumber;

	protected void init(string opponent){
		IDOpponent = opponent;
		score = new List<int> { 0, 0 };
		shootCount = new int[2];
		ownGoal = new int[2];
		goal5Bounce = new int[2];
		goal2BounceTeam = new int[2];
	}
	void Start(){
		UIController.instance.setName();
		UIController.instance.setScore(score[0] + ":" + score[1]);
		UIController.instance.setTime((int)time);
	}
	void Update(){
		if (playing && time > 0) {
			time = Mathf.Max(0, time - Time.deltaTime);
			UIController.instance.setTime((int)time);
		}
	}
	/// <summary>
	/// The ready button: starts the clock and gives the first turn to player 1.
	/// </summary>
	public void readyPlay(){
		if (!playing && time > 0) {
			playing = true;
			IDTurn = StaticVar.IDShoot[0];
			StartCoroutine(turn());
		}
	}
	/// <summary>
	/// Shows whose turn it is, picks that side's kicker and waits for its shot while the turn's
	/// countdown runs; when it runs out the turn passes, and at full time the match stops.
	/// </summary>
	IEnumerator turn(){
		if (time <= 0) {
			fullTime();
			yield break;
		}
		int number = ++turnNumber;
		int side = IDTurn == StaticVar.IDShoot[0] ? 1 : 2;
		UIController.instance.changeTurn(true, side);
		yield return new WaitForSeconds(1f);
		UIController.instance.changeTurn(false, side);
		Joystick.instance.isBotShoot = false;
		Joystick.instance.shootReady = true;
		waitTurn = true;
		for (int i = timeTurn; i > 0 && waitTurn && time > 0 && number == turnNumber; i--) {
			UIController.instance.setTimeTurn(i);
			yield return new WaitForSeconds(1f);
		}
		if (waitTurn && number == turnNumber) {
			waitTurn = false;
			Joystick.instance.shootReady = false;
			Joystick.instance.unHold();
			if (time > 0) {
				StartCoroutine(changeTurn());
			}
			else {
				fullTime();
			}
		}
	}
	/// <summary>
	/// The other side gets the turn; Ball starts this when the ball rests after a shot.
	/// </summary>
	public IEnumerator changeTurn(){
		IDTurn = IDTurn == StaticVar.IDShoot[0] ? IDOpponent : StaticVar.IDShoot[0];
		return turn();
	}
	/// <summary>
	/// The ball entered Goal_goalNumber: the other side scores, and the side that conceded kicks
	/// off once the ball is reset.
	/// </summary>
	public IEnumerator goal(string shooterId, int goalNumber){
		int side = goalNumber == 1 ? 1 : 0;
		score[side]++;
		UIController.instance.setScore(score[0] + ":" + score[1]);
		UIController.instance.goal();
		UIController.instance.setGoal(goalNumber);
		UIController.instance.setAnim(side + 1, 3);
		UIController.instance.setAnim(2 - side, 4);
		return kickOff(UIController.instance.goalPanel, goalNumber == 1 ? StaticVar.IDShoot[0] : IDOpponent);
	}
	/// <summary>
	/// A fresh ball went in without two kicker touches: no goal, and the turn passes.
	/// </summary>
	public IEnumerator deadBall(string shooterId){
		UIController.instance.deadBall();
		return kickOff(UIController.instance.deadBallPanel, shooterId == StaticVar.IDShoot[0] ? IDOpponent : StaticVar.IDShoot[0]);
	}
	/// <summary>
	/// isGoal holds until the kick-off turn, so Ball's rest check does not pass the turn as well.
	/// </summary>
	IEnumerator kickOff(GameObject panel, string id){
		isGoal = true;
		waitTurn = false;
		yield return new WaitForSeconds(2f);
		while (Ball.instance.ballShooting) {
			yield return null;
		}
		panel.SetActive(false);
		Ball.instance.resetBall();
		// The reset ball is fresh (start 1: a goal needs two kicker touches) only 2 s later.
		while (Ball.instance.start == 0) {
			yield return null;
		}
		isGoal = false;
		IDTurn = id;
		StartCoroutine(turn());
	}
	/// <summary>
	/// More time is offered once; the second full time ends the match.
	/// </summary>
	void fullTime(){
		if (!isPlusTime) {
			isPlusTime = true;
			UIController.instance.plusTime(true);
		}
		else {
			endMatch();
		}
	}
	/// <summary>
	/// The more-time panel's two buttons: true plays on with more time, false ends the match.
	/// </summary>
	public void moreTime(bool b){
		if (!playing || time > 0) {
			return;
		}
		UIController.instance.plusTime(false);
		if (b) {
			time = timePlus;
			StartCoroutine(turn());
		}
		else {
			endMatch();
		}
	}
	/// <summary>
	/// Keeps the best goal count (key 22) and shows the summary, which pays the coins.
	/// </summary>
	protected virtual void endMatch(){
		playing = false;
		if (score[0] > SaveGame.instance.getKey(StaticVar.keySaveGame[22], 0)) {
			SaveGame.instance.setKey(score[0], StaticVar.keySaveGame[22]);
		}
		UIController.instance.dead(true);
	}
}
