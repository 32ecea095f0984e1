/*
 * Drives the ball during a turn-based flick game. After `shoot` launches the active kicker,
 * FixedUpdate damps and animates the ball and resets it if it leaves the field. Once the ball has
 * stayed nearly still for two physics steps, FixedUpdate hands the turn to the single-player or
 * multiplayer controller, whichever `StaticVar.checkMode` selects. Collision callbacks record each
 * kicker and border contact in two lists. A goal trigger reads those lists to choose between a
 * goal and a dead ball and to update the shot statistics. The lists are cleared whenever the ball
 * stops, scores or is reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// The first Ball to run Awake claims this slot, and later ones leave it alone; every Ball
    /// still runs init for itself.
    /// </summary>
    public static Ball instance;
    public Rigidbody2D body;
    /// <summary>
    /// Holds only kicker contacts since the last reset, goal or stop; checkBouncing uses its count.
    /// </summary>
    public List<GameObject> bouncingList;
    /// <summary>
    /// Holds both kicker and border contacts; checkGoal uses it for the bounce statistics.
    /// </summary>
    public List<GameObject> bouncerList;
    public string IDShoot = string.Empty;
    public bool ballShooting;
    private bool ballIdle;
    /// <summary>
    /// Set to 1 two seconds after each reset and to 0 when a shot comes to rest; while it is
    /// positive, checkBouncing asks for at least two kicker contacts before a goal counts.
    /// </summary>
    public int start;
    /// <summary>
    /// Stays false for three seconds after a shot, via dlayShoot, so the stop check cannot end the
    /// turn before the kicker reaches the ball.
    /// </summary>
    public bool ballShootingBool;
    /// <summary>
    /// Makes sure a contact plays its sound and damping only once until the ball leaves a collider.
    /// </summary>
    private bool onEnter = true;
    private CircleCollider2D circleCollider2D;
    public Transform ballSprite;
    private Animator anim;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        init();
    }
    public void init()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        body = gameObject.GetComponent<Rigidbody2D>();
        bouncingList = new List<GameObject>();
        bouncerList = new List<GameObject>();
        circleCollider2D = gameObject.GetComponent<CircleCollider2D>();
        IDShoot = string.Empty;
        ballShooting = false;
        ballShootingBool = true;
        ballIdle = false;
        start = 1;
    }
    // Start is called before the first frame update
    void Start()
    {
        ballSprite = gameObject.transform.GetChild(0);
        resetBall();
        SoundController.instance.turnOffSound(0);
        SoundController.instance.turnOnSound(1);
    }

    void FixedUpdate()
    {
        // Multiplies the velocity by `StaticVar.downVelocity` on every physics step, which acts as
        // extra friction.
        body.velocity *= StaticVar.downVelocity;
        if (body.velocity.magnitude > 0f)
        {
            // Turns the sprite to face the direction of travel, for example 90 degrees when moving
            // straight up.
            ballSprite.localEulerAngles = new Vector3(0f, 0f, Vector2.SignedAngle(Vector2.right, body.velocity));
            setAnim(true, body.velocity);
        }
        else {
            setAnim(true, Vector2.zero);
        }
        // Any position beyond 6 units horizontally or 10.5 units vertically counts as out of the
        // field, and the ball is reset.
        if (Mathf.Abs(body.transform.position.x) > 6.0f || Mathf.Abs(body.transform.position.y) > 10.5f)
        {
            resetBall();
        }
        if (ballShooting && ballShootingBool)
        {

            if (body.velocity.magnitude < 0.1f)
            {
                // The first slow step only sets ballIdle; the turn ends only if the next step is
                // also below 0.1, so a single slow frame at a bounce does not end it.
                if (ballIdle)
                {
                    body.velocity = new Vector2(0f, 0f);
                    setAnim(false, Vector2.zero);
                    if (StaticVar.checkMode())
                    {
                        if (!SingleplayController.instance.isGoal)
                        {
                            // The turn is not changed if a goal is in progress, because the goal
                            // coroutine handles that case.
                            StartCoroutine(SingleplayController.instance.changeTurn());
                        }
                    }
                    else
                    {
                        if (!MultiController.instance.isGoal)
                        {
                            StartCoroutine(MultiController.instance.changeTurn());
                        }
                    }
                    ballShooting = false;
                    ballIdle = false;
                    // Clearing start means the next goal is accepted without the two-contact rule.
                    start = 0;
                    bouncingList = new List<GameObject>();
                    bouncerList = new List<GameObject>();
                }
                else
                {
                    ballIdle = true;
                }
            }

        }
    }
    /// <summary>
    /// Maps speed to an animation rate. Above 20 it returns a fixed 1.2. Between 0.15 and 20 it
    /// returns sqrt(speed/20), so a speed of 5 gives 0.5. Below 0.15 it returns 0, which freezes
    /// the animation.
    /// </summary>
    private float rotationCaculator(Vector2 vec)
    {
        float speedScale = 1.2f;
        if (vec.magnitude > 20)
        {
            return speedScale;
        }
        else if (vec.magnitude > 0.15f)
        {
            return Mathf.Sqrt(vec.magnitude / 20);
        }
        else
        {
            return 0;
        }
    }
    IEnumerator dlayShoot()
    {
        // Turns off the stop check in FixedUpdate for three seconds, because the shot moves the
        // kicker and the ball only gains speed on contact.
        ballShootingBool = false;
        yield return new WaitForSeconds(3.0f);
        ballShootingBool = true;
    }
    /// <summary>
    /// Launches the current kicker instead of the ball. The kicker's speed is force times
    /// sqrt(kickerInfo.force/150), so a force stat of 150 gives a factor of 1 and 600 gives 2. The
    /// method also records who shot and counts the shot for that side.
    /// </summary>
    public void shoot(Vector2 force)
    {
        Joystick.instance.circle.SetActive(false);
        if (StaticVar.checkMode())
        {
            IDShoot = SingleplayController.instance.IDTurn;
        }
        else
        {
            IDShoot = MultiController.instance.IDTurn;
        }
        Joystick.instance.kickerTurn.kickerGameObject.GetComponent<Rigidbody2D>().velocity = force * Mathf.Sqrt(Joystick.instance.kickerTurn.kickerInfo.force / 150.0f);
        StartCoroutine(dlayShoot());
        ballShooting = true;
        Joystick.instance.shootReady = false;
        ballIdle = false;
        if (StaticVar.checkMode())
        {
            SingleplayController.instance.waitTurn = false;
        }
        else
        {
            MultiController.instance.waitTurn = false;
        }
        // An ID that matches `StaticVar.IDShoot[0]` counts as side 0, and any other ID counts as
        // side 1.
        if (IDShoot == StaticVar.IDShoot[0])
        {
            if (StaticVar.checkMode())
            {
                SingleplayController.instance.shootCount[0]++;
            }
            else
            {
                MultiController.instance.shootCount[0]++;
            }
        }
        else
        {
            if (StaticVar.checkMode())
            {
                SingleplayController.instance.shootCount[1]++;
            }
            else
            {
                MultiController.instance.shootCount[1]++;
            }
        }
        if (force.magnitude > 0)
        {
            SoundController.instance.turnOnMusic(10);
        }
        Turtorial.instance.setTutorial(16);
    }
    /// <summary>
    /// Puts the ball at (0, -0.3), stops it, clears both contact lists and sends every kicker back
    /// to its place.
    /// </summary>
    public void resetBall()
    {
        body.transform.position = new Vector3(0.0f, -0.3f, 0.0f);
        body.velocity = new Vector2(0f, 0f);
        bouncingList = new List<GameObject>();
        bouncerList = new List<GameObject>();
        if (Joystick.instance.kickerTurns != null)
        {
            for (int i = 0; i < Joystick.instance.kickerTurns.Count; i++)
            {
                Joystick.instance.kickerTurns[i].kicker.resetPosition();
            }
        }
        // Turns the collider back on, since a goal trigger switches it off.
        circleCollider2D.enabled = true;
        // Invoke finds the method by its name string, so renaming delayResetBall would silently
        // stop start from being restored.
        Invoke("delayResetBall", 2.0f);
    }
    public void delayResetBall()
    {
        start = 1;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Goal")
        {
            body.velocity = new Vector2(0f, 0f);
            // Turning the collider off stops further triggers and collisions until resetBall runs.
            circleCollider2D.enabled = false;
            // Decides whether the shot counts: a counted goal calls the controller's goal routine,
            // and anything else calls deadBall for the shooter.
            if (checkBouncing())
            {
                SoundController.instance.Vibrate(130);
                SoundController.instance.turnOnMusic(0);
                if (StaticVar.checkMode())
                {
                    // The goal number comes after the underscore in the collider name, so "Goal_2"
                    // gives 2.
                    StartCoroutine(SingleplayController.instance.goal(IDShoot, int.Parse(col.name.Split(new char[] { '_' })[1])));
                }
                else
                {
                    StartCoroutine(MultiController.instance.goal(IDShoot, int.Parse(col.name.Split(new char[] { '_' })[1])));
                }
            }
            else
            {
                SoundController.instance.Vibrate(90);
                SoundController.instance.turnOnMusic(1);
                if (StaticVar.checkMode())
                {
                    StartCoroutine(SingleplayController.instance.deadBall(IDShoot));
                }else
                {
                    StartCoroutine(MultiController.instance.deadBall(IDShoot));
                }
            }
            // Must run before the lists are cleared, because checkGoal counts bouncerList.
            checkGoal(col);
            bouncingList = new List<GameObject>();
            bouncerList = new List<GameObject>();
        }
    }
    IEnumerator goaling()
    {
        circleCollider2D.enabled = false;
        yield return new WaitForSeconds(1.5f);
        circleCollider2D.enabled = true;
    }
    /// <summary>
    /// A goal counts as an own goal when the side 0 shooter scores in Goal_1 or the side 1 shooter
    /// scores in Goal_2. Any other goal feeds two statistics: five or more recorded contacts,
    /// borders included, and two or more contacts with objects whose parent is the shooter's team.
    /// The single-player and multiplayer branches differ only in which controller they update.
    /// </summary>
    public void checkGoal(Collider2D col)
    {
        if (StaticVar.checkMode())
        {
            if (col.gameObject.name == "Goal_1" && IDShoot == StaticVar.IDShoot[0])
            {
                SingleplayController.instance.ownGoal[0]++;
            }
            else if (col.gameObject.name == "Goal_2" && IDShoot != StaticVar.IDShoot[0])
            {
                SingleplayController.instance.ownGoal[1]++;
            }
            else
            {
                if (bouncerList.Count >= 5)
                {
                    if (IDShoot == StaticVar.IDShoot[0])
                    {
                        SingleplayController.instance.goal5Bounce[0]++;
                    }
                    else
                    {
                        SingleplayController.instance.goal5Bounce[1]++;
                    }
                }
                if (IDShoot == StaticVar.IDShoot[0])
                {
                    int count = 0;
                    foreach (GameObject b in bouncerList)
                    {
                        if (b.transform.parent.name == "Team_1")
                        {
                            count++;
                        }
                    }
                    if (count >= 2)
                    {
                        SingleplayController.instance.goal2BounceTeam[0]++;
                    }
                }
                else
                {
                    int count = 0;
                    foreach (GameObject b in bouncerList)
                    {
                        if (b.transform.parent.name == "Team_2")
                        {
                            count++;
                        }
                    }
                    if (count >= 2)
                    {
                        SingleplayController.instance.goal2BounceTeam[1]++;
                    }
                }
            }
        }
        else
        {
            if (col.gameObject.name == "Goal_1" && IDShoot == StaticVar.IDShoot[0])
            {
                MultiController.instance.ownGoal[0]++;
            }
            else if (col.gameObject.name == "Goal_2" && IDShoot != StaticVar.IDShoot[0])
            {
                MultiController.instance.ownGoal[1]++;
            }
            else
            {
                if (bouncerList.Count >= 5)
                {
                    if (IDShoot == StaticVar.IDShoot[0])
                    {
                        MultiController.instance.goal5Bounce[0]++;
                    }
                    else
                    {
                        MultiController.instance.goal5Bounce[1]++;
                    }
                }
                if (IDShoot == StaticVar.IDShoot[0])
                {
                    int count = 0;
                    foreach (GameObject b in bouncerList)
                    {
                        if (b.transform.parent.name == "Team_1")
                        {
                            count++;
                        }
                    }
                    if (count >= 2)
                    {
                        MultiController.instance.goal2BounceTeam[0]++;
                    }
                }
                else
                {
                    int count = 0;
                    foreach (GameObject b in bouncerList)
                    {
                        if (b.transform.parent.name == "Team_2")
                        {
                            count++;
                        }
                    }
                    if (count >= 2)
                    {
                        MultiController.instance.goal2BounceTeam[1]++;
                    }
                }
            }
        }
        
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Kicker")
        {
            // Kicker contacts go into both lists, while borders further down go only into
            // bouncerList.
            bouncingList.Add(col.gameObject);
            bouncerList.Add(col.gameObject);
            if (onEnter)
            {
                Debug.Log("bounce1");
                SoundController.instance.Vibrate(15);
                onEnter = false;
                // Each new contact cuts the speed by 10 percent.
                body.velocity *= 0.9f;
                SoundController.instance.turnOnMusic(11);
            }

        }
        else if (col.gameObject.tag == "Border")
        {
            bouncerList.Add(col.gameObject);
            // Plays a near-miss sound when the ball hits a border close to a goal.
            checkGoalPoin();
            if (onEnter)
            {
                Debug.Log("bounce2");
                SoundController.instance.Vibrate(20);
                onEnter = false;
                body.velocity *= 0.9f;
                SoundController.instance.turnOnMusic(11);
            }
        }

    }
    private void OnCollisionExit2D(Collision2D col)
    {
        // Any exit re-arms the contact effects, whichever collider was left.
        onEnter = true;
    }
    private void checkGoalPoin()
    {
        Vector2 ballPosition = body.position;
        foreach (Vector2 a in StaticVar.NearGoalPoint)
        {
            if (Vector2.Distance(ballPosition, a) <= 1.5f)
            {
                SoundController.instance.turnOnMusic(1);
                // Stops after the first matching point, so the sound plays at most once per
                // contact.
                break;
            }
        }
    }
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Border")
        {

        }
    }
    /// <summary>
    /// Returns false only while start is positive and there are one or fewer kicker contacts; when
    /// start is 0, every goal counts.
    /// </summary>
    public bool checkBouncing()
    {
        if (start > 0)
        {
            if (bouncingList.Count <= 1)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Ignores isRun. The first call only switches IsRun on, and later calls set the playback speed
    /// to twice rotationCaculator, so a speed of 5 plays at 1.0.
    /// </summary>
    public void setAnim(bool isRun,Vector2 velocity)
    {
        bool setup = anim.GetBool("IsRun");
        if (!setup) {
            anim.SetBool("IsRun",true);
        }
        if (setup)
        {
            anim.speed = rotationCaculator(velocity) * 2; 
        }
    }

}
