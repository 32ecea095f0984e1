/*
 * Drives one kicker piece on the field. After a short delay it reads its team from the parent's
 * name and its slot from its own name, then spawns the matching Spine animation prefab and moves
 * to the stored location; if the team has fewer kickers than its slot number, it hides itself
 * instead. Each frame it damps the physics velocity and sets its depth from its height. Collisions
 * slow it and trigger the hit animation, and setAnim plays a one-shot clip that then returns to
 * the looping clip at index 0.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class Kicker : MonoBehaviour {
	public int teamNumber;
	public int locationNumber;
	public Rigidbody2D body;
	/// <summary>
	/// Position that resetPosition returns to; load replaces it with the stored formation location
	/// once it finds this slot's entry.
	/// </summary>
	Vector2 startPoint;
	SkeletonAnimation anim;
	CircleCollider2D circleCollider2D;
	// Use this for initialization
	void Awake () {
		body = this.gameObject.GetComponent<Rigidbody2D>();
		startPoint = body.transform.localPosition;
		anim = null;
		circleCollider2D = this.GetComponent<CircleCollider2D>();

	}
	void Start(){
		StartCoroutine (load(0.3f));
	}
	
	// Update is called once per frame
	void Update () {
		if(body != null){
			if (body.velocity.magnitude > 0f ){
				// Subtracting (1 - downVelocityKicker) of the velocity leaves the velocity scaled
				// by downVelocityKicker each frame, so the damping per second depends on the frame
				// rate.
				body.velocity -= (1f - StaticVar.downVelocityKicker) * body.velocity;
			}
			// Depth follows height, so pieces lower on screen get a smaller z: y = 5 gives z =
			// -1.5, and y = -5 gives z = -2.5.
			body.transform.localPosition = new Vector3 (body.transform.localPosition.x, body.transform.localPosition.y, body.transform.localPosition.y / 10 - 2);

		}
	}
	public void resetPosition(){
		body.transform.localPosition = startPoint;
	}
	public IEnumerator load(float f){
		yield return new WaitForSeconds(f);
		Vector3 scale = new Vector3(1.65f, 1.65f, 1);
		// The parent name must have an integer after its first '_', so "X_2" puts this kicker in
		// team 2, and the object's own name must parse as an integer slot.
		teamNumber = int.Parse(gameObject.transform.parent.name.Split('_')[1]);
		locationNumber = int.Parse(gameObject.name );
		if(teamNumber == 1){
			// Slots numbered above the team's kicker count are switched off, so slot 5 is
			// deactivated when the team has four entries.
			if (locationNumber > Mode.instance.kickerInfoTeam_1.Count) {
				gameObject.SetActive(false);
			}
			else {
				foreach(var info in Mode.instance.kickerInfoTeam_1){
					if(info.locationNumber == locationNumber){
						// The animation prefab index is the number after '_' in the ID, minus one,
						// so an ID "K_3" picks kickerAnimList[2].
						GameObject kickerAnim = Instantiate(PrefapsList.instance.kickerAnimList[int.Parse(info.iD.Split('_')[1]) - 1], body.transform);
						anim = kickerAnim.GetComponent<SkeletonAnimation>();
						kickerAnim.transform.localScale = scale;
						body.transform.localPosition = new Vector3(info.location.x, info.location.y, body.transform.position.z);
						startPoint = info.location;
						break;
					}
				}
			}
		}
		else if( teamNumber == 2){
			if (locationNumber > Mode.instance.kickerInfoTeam_2.Count) {
				gameObject.SetActive(false);
			}
			else {
				foreach(var info in Mode.instance.kickerInfoTeam_2){
					if(info.locationNumber == locationNumber){
						GameObject kickerAnim = Instantiate(PrefapsList.instance.kickerAnimList[int.Parse(info.iD.Split('_')[1]) - 1], body.transform);
						anim = kickerAnim.GetComponent<SkeletonAnimation>();
						kickerAnim.transform.localScale = scale;
						body.transform.localPosition = new Vector3(info.location.x, info.location.y, body.transform.position.z);
						startPoint = info.location;
						break;
					}
				}
			}
		}

	}
	public void setAnim(int i){
		if(anim !=null){
			// Restarts only when a different clip is playing. The requested clip plays once, and
			// the clip at index 0 is queued to loop after the one-shot's duration.
			if(anim.state.GetCurrent (0).Animation.Name != StaticVar.animationName[i]){
				float f = anim.SkeletonDataAsset.GetSkeletonData(true).FindAnimation(StaticVar.animationName[i]).Duration;
				anim.state.SetAnimation(0, StaticVar.animationName[i], false);
				anim.state.AddAnimation(0, StaticVar.animationName[0], true, f);
				if(i==1){
					// Random.Range with int arguments excludes the upper bound, so this picks
					// sound 2 to 4 and the next branch picks 5 to 7, each with a delay of 0 to 0.2
					// seconds.
					SoundController.instance.turnOnMusic(UnityEngine.Random.Range(2,5),UnityEngine.Random.Range(0,0.2f));
				}
				if(i==3 || i==5){
					SoundController.instance.turnOnMusic(UnityEngine.Random.Range(5,8),UnityEngine.Random.Range(0,0.2f));
				}
			}

		}
		
	}
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag == "Ball"){
			setAnim(2);
			body.velocity *= 0.85f;
			// Disables this collider until the end of the frame, then re-enables it.
			StartCoroutine(bouncing(false));
		}
		else if(col.gameObject.tag == "Goal" || col.gameObject.tag == "Border"){
			body.velocity *= 0.85f;
		}
		else if(col.gameObject.tag == "Kicker"){
			body.velocity *= 0.75f;
			setAnim(2);
		}
	}
	IEnumerator bouncing(bool b){
		circleCollider2D.enabled = b;
		yield return new WaitForEndOfFrame();
		circleCollider2D.enabled = true;
	}
	IEnumerator bouncing(Vector2 point){
		yield return new WaitForSeconds(0.1f);
		body.velocity = (startPoint - point) * 0.3f;
		yield return new WaitForSeconds(0.2f);
		body.velocity = new Vector2(0,0);
		iTween.MoveTo(gameObject , iTween.Hash("position", (Vector3)startPoint, "easetype", iTween.EaseType.easeInQuart,"time", 0.2f));
	}
	public void movePosition(Vector2 vec){
		// Moves with iTween linearly over 0.4 seconds rather than through the Rigidbody velocity.
		iTween.MoveTo(base.gameObject , iTween.Hash("position", (Vector3)vec, "time", 0.4f, "easetype", iTween.EaseType.linear));
	}
}
