using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trainer's side in a single-player match: on its turn it shoots the turn's kicker through the
/// ball toward side 1's goal.
/// </summary>
public class Bot : MonoBehaviour {
	public static Bot instance;
	/// <summary>Side 1's goal, Goal_1.</summary>
	public Transform goal;
	public float delay = 1f;
	/// <summary>Degrees the aim may miss by for each goal of lead, counting a draw as one.</summary>
	public float aim = 10f;

	void Awake(){
		instance = this;
	}
	/// <summary>
	/// score[1] is the bot's: the more it leads the looser its aim, and trailing it aims true.
	/// </summary>
	public void shoot(List<int> score){
		StartCoroutine(shootDelay(score[1] - score[0]));
	}
	IEnumerator shootDelay(int lead){
		yield return new WaitForSeconds(delay);
		// The turn may have ended while the bot waited (its countdown ran out at full time).
		if (!SingleplayController.instance.waitTurn) {
			yield break;
		}
		GameObject kicker = Joystick.instance.kickerTurn.kickerGameObject;
		Vector2 ball = Ball.instance.body.position;
		// The kicker runs at the point behind the ball, on the line from the goal through the ball,
		// where the two touch: the ball's radius plus the kicker's apart.
		float touch = StaticVar.radius + kicker.GetComponent<CircleCollider2D>().radius;
		Vector2 direction = ball - ((Vector2)goal.position - ball).normalized * touch - (Vector2)kicker.transform.position;
		float angle = Random.Range(-1f, 1f) * Mathf.Max(0, lead + 1) * aim * Mathf.Deg2Rad;
		direction = new Vector2(direction.x * Mathf.Cos(angle) - direction.y * Mathf.Sin(angle), direction.x * Mathf.Sin(angle) + direction.y * Mathf.Cos(angle));
		Ball.instance.shoot(direction.normalized * Joystick.instance.force);
	}
}
