/*
 * Turns mouse drags into shots and tracks which kicker is the active shooter. A single instance
 * sets the shot force from the chosen ball, then after a short delay builds speed-ordered turn
 * lists from the active kickers of both teams. Once shootReady is set, each frame either lets the
 * bot shoot or reads the pointer. A press picks the kicker and starts a hold, and a release that
 * dragged more than 1.5 units calls Ball.shoot opposite the drag. drawArrow previews the aim with
 * a reflected circle cast, and kickerTurn must be chosen through setKicker or changeKicker before
 * input is read.
 */
using System.Collections.Generic;
using UnityEngine;

public class Joystick : MonoBehaviour {
    /// <summary>
    /// Awake keeps the first instance here and destroys the GameObject of any later one.
    /// </summary>
    public static Joystick instance;
    /// <summary>
    /// Multiplier applied to the unit shot direction; the value 1 set in Awake lasts only until
    /// init replaces it with getForce().
    /// </summary>
    public float force;
    public GameObject circle;
    public SpriteRenderer arrow;
    public SpriteRenderer arrowEffect;
    /// <summary>
    /// World points of the press and the release; begin is the anchor the drag is measured from.
    /// </summary>
    public Vector2 begin;
    public Vector2 end;
    /// <summary>
    /// True from a press until the release or unHold; drawArrow and checkMove both read it.
    /// </summary>
    public bool hold;
    public bool shootReady;
    /// <summary>
    /// Set once the bot has shot on its turn, so that Update, which runs every frame, does not call
    /// Bot.shoot again; init clears it.
    /// </summary>
    public bool isBotShoot;
    public LayerMask layer;
    public LayerMask kickerLayer;
    /// <summary>
    /// kickerTurns mixes both teams, while kickerTurns_1 and kickerTurns_2 hold separate KickerTurn
    /// objects per team, so an entry taken from one list is not found by IndexOf in another.
    /// </summary>
    public List<KickerTurn> kickerTurns;
    public List<KickerTurn> kickerTurns_1;
    public List<KickerTurn> kickerTurns_2;
    /// <summary>
    /// The kicker that shoots; it must be non-null before setCircle, drawArrow or a press in
    /// checkMove runs.
    /// </summary>
    public KickerTurn kickerTurn;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
        force = 1;
    }

    // Use this for initialization
    void Start () {
        init();
    }

    /// <summary>
    /// Resets turn state, takes the force from the chosen ball and schedules list building after
    /// 0.5 s; kickerTurn stays null until setKicker runs.
    /// </summary>
    private void init()
    {
        this.shootReady = false;
        force = getForce();
        hold = false;
        isBotShoot = false;
        kickerTurn = null;
        StartCoroutine(loadKickerTurns(0.5f));
    }

    // Update is called once per frame
    void Update () {
        // Turn handling waits for shootReady, but the aim preview is updated every frame.
        if (shootReady)
        {
            checkIDTurn();
        }
        drawArrow();
    }

    /// <summary>
    /// Waits f seconds before reading the teams, then rebuilds all three lists. A child is included
    /// only when it is active, its locationNumber is not 1, and locationNumber - 1 indexes inside
    /// that team's kickerInfo list; e.g. locationNumber 3 takes kickerInfoTeam_1[2], while with
    /// only 2 infos location 3 is skipped.
    /// </summary>
    System.Collections.IEnumerator loadKickerTurns(float f)
    {
        yield return new WaitForSeconds(f);
        kickerTurns = new List<KickerTurn>();
        kickerTurns_1 = new List<KickerTurn>();
        kickerTurns_2 = new List<KickerTurn>();
        Transform team = UIController.instance.team_1;
        for (int i = 0; i < team.childCount; i++)
        {
            if (team.GetChild(i).gameObject.activeSelf)
            {
                if (team.GetChild(i).GetComponent<Kicker>().locationNumber != 1)
                {
                    if (team.GetChild(i).GetComponent<Kicker>().locationNumber - 1 < Mode.instance.kickerInfoTeam_1.Count)
                    {
                        kickerTurns.Add(new KickerTurn(team.GetChild(i).gameObject,
                            team.GetChild(i).GetComponent<Kicker>(), Mode.instance.kickerInfoTeam_1[team.GetChild(i).GetComponent<Kicker>().locationNumber - 1]));
                        kickerTurns_1.Add(new KickerTurn(team.GetChild(i).gameObject,
                            team.GetChild(i).GetComponent<Kicker>(), Mode.instance.kickerInfoTeam_1[team.GetChild(i).GetComponent<Kicker>().locationNumber - 1]));
                    }
                        
                }
            }
        }
        team = UIController.instance.team_2;
        for (int i = 0; i < team.childCount; i++)
        {
            if (team.GetChild(i).gameObject.activeSelf)
            {
                if (team.GetChild(i).GetComponent<Kicker>().locationNumber != 1)
                {
                    if (team.GetChild(i).GetComponent<Kicker>().locationNumber - 1 < Mode.instance.kickerInfoTeam_2.Count)
                    {
                        kickerTurns.Add(new KickerTurn(team.GetChild(i).gameObject,
                            team.GetChild(i).GetComponent<Kicker>(), Mode.instance.kickerInfoTeam_2[team.GetChild(i).GetComponent<Kicker>().locationNumber - 1]));
                        kickerTurns_2.Add(new KickerTurn(team.GetChild(i).gameObject,
                            team.GetChild(i).GetComponent<Kicker>(), Mode.instance.kickerInfoTeam_2[team.GetChild(i).GetComponent<Kicker>().locationNumber - 1]));
                    }
                }
            }
        }

        // Comparing y to x orders each list by speed, fastest first.
        kickerTurns.Sort((KickerTurn x, KickerTurn y) => y.kickerInfo.speed.CompareTo(x.kickerInfo.speed));
        kickerTurns_1.Sort((KickerTurn x, KickerTurn y) => y.kickerInfo.speed.CompareTo(x.kickerInfo.speed));
        kickerTurns_2.Sort((KickerTurn x, KickerTurn y) => y.kickerInfo.speed.CompareTo(x.kickerInfo.speed));

        // One pass over the merged list swaps adjacent equal-speed entries so the lower teamNumber
        // comes first; e.g. speed 7 on team 2 followed by speed 7 on team 1 becomes team 1 then
        // team 2.
        for (int i = 0; i < kickerTurns.Count - 1; i++)
        {
            if(kickerTurns[i].kickerInfo.speed == kickerTurns[i+1].kickerInfo.speed)
            {
                if(kickerTurns[i].kicker.teamNumber > kickerTurns[i+1].kicker.teamNumber)
                {
                    KickerTurn kicker = kickerTurns[i];
                    kickerTurns[i] = kickerTurns[i + 1];
                    kickerTurns[i + 1] = kicker;
                }
            } 
        }
    }

    /// <summary>
    /// Returns the shot multiplier, treating the chosen ball's force as a percentage bonus: force
    /// 20 gives (0.2 + 1) × StaticVar.forceBall. It also writes Mode.instance.gold as the sum of
    /// team 1 kicker gold plus the ball's gold, so each call has that side effect.
    /// </summary>
    public float getForce()
    {
        int gold = 0;
        int ballForce = 0;
        foreach (KickerInfo k in Mode.instance.kickerInfoTeam_1)
        {
            gold += k.gold;
        }
        ballForce = Mode.instance.getBallChoose().force;
        Mode.instance.gold = gold + Mode.instance.getBallChoose().gold;
        // Dividing by 100f keeps the fraction; with integer division any force below 100 would add
        // nothing.
        return ((ballForce / 100f) + 1f) * StaticVar.forceBall;
    }

    public void checkIDTurn()
    {
        // In single-player mode an IDShoot[2] turn belongs to the bot, which shoots once using the
        // current score while player input is ignored.
        if (StaticVar.checkMode())
        {
            if (SingleplayController.instance.IDTurn == StaticVar.IDShoot[2])
            {
                if(isBotShoot == false)
                {
                    Bot.instance.shoot(SingleplayController.instance.score);
                    isBotShoot = true;
                }
                return;
            }
        }
        
        // Every other turn, and every multiplayer turn, reads player input.
        checkMove();
    }

    public void setCircle()
    {
        circle.SetActive(true);
        // Copies the kicker's x and y with a fixed z of -0.5; kickerTurn must already be set.
        circle.transform.position = new Vector3(kickerTurn.kickerGameObject.transform.position.x, kickerTurn.kickerGameObject.transform.position.y, -0.5f);
    }

    /// <summary>
    /// Chooses the kicker of the turn's team that is nearest the ball, using team 1's list when the
    /// active controller's IDTurn equals IDShoot[0] and team 2's otherwise. Because the comparison
    /// is strict, a tie keeps the earlier and faster entry. The chosen list must be non-empty,
    /// since element 0 seeds the search.
    /// </summary>
    public void setKicker()
    {
        if (StaticVar.checkMode())
        {
            if (SingleplayController.instance.IDTurn == StaticVar.IDShoot[0])
            {
                float distance = Vector2.Distance(kickerTurns_1[0].kickerGameObject.transform.position,
                       Ball.instance.body.position);
                kickerTurn = kickerTurns_1[0];

                foreach (KickerTurn kickerTurn_el in kickerTurns_1)
                {
                    if (distance > Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                         Ball.instance.body.position))
                    {
                        distance = Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                       Ball.instance.body.position);
                        kickerTurn = kickerTurn_el;
                    }
                }
            }
            else
            {
                float distance = Vector2.Distance(kickerTurns_2[0].kickerGameObject.transform.position, Ball.instance.body.position);
                kickerTurn = kickerTurns_2[0];

                foreach (KickerTurn kickerTurn_el in kickerTurns_2)
                {
                    if (distance > Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                         Ball.instance.body.position))
                    {
                        distance = Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                       Ball.instance.body.position);
                        kickerTurn = kickerTurn_el;
                    }
                }
            }
        }
        else
        {
            if (MultiController.instance.IDTurn == StaticVar.IDShoot[0])
            {
                float distance = Vector2.Distance(kickerTurns_1[0].kickerGameObject.transform.position,
                       Ball.instance.body.position);
                kickerTurn = kickerTurns_1[0];

                foreach (KickerTurn kickerTurn_el in kickerTurns_1)
                {
                    if (distance > Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                         Ball.instance.body.position))
                    {
                        distance = Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                       Ball.instance.body.position);
                        kickerTurn = kickerTurn_el;
                    }
                }
            }
            else
            {
                float distance = Vector2.Distance(kickerTurns_2[0].kickerGameObject.transform.position,
                    Ball.instance.body.position);
                kickerTurn = kickerTurns_2[0];

                foreach (KickerTurn kickerTurn_el in kickerTurns_2)
                {
                    if (distance > Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                         Ball.instance.body.position))
                    {
                        distance = Vector2.Distance(kickerTurn_el.kickerGameObject.transform.position,
                       Ball.instance.body.position);
                        kickerTurn = kickerTurn_el;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cycles to the next kicker of the shooting team, wrapping around: with 3 kickers, index 2
    /// goes to (2 + 1) % 3 = 0. Nothing happens while the ball is moving, when kickerTurn is not in
    /// that list, or on a single-player turn other than IDShoot[0].
    /// </summary>
    public void changeKicker()
    {
        if(Ball.instance.ballShooting == false)
        {
            if (StaticVar.checkMode())
            {
                if (SingleplayController.instance.IDTurn == StaticVar.IDShoot[0])
                {
                    int index = kickerTurns_1.IndexOf(this.kickerTurn);
                    if (index >= 0)
                    {
                        this.kickerTurn = kickerTurns_1[(index + 1) % kickerTurns_1.Count];
                        setCircle();
                    }
                }
            }
            else
            {
                if (MultiController.instance.IDTurn == StaticVar.IDShoot[0])
                {
                    int index = kickerTurns_1.IndexOf(this.kickerTurn);
                    if (index >= 0)
                    {
                        this.kickerTurn = kickerTurns_1[(index + 1) % kickerTurns_1.Count];
                        setCircle();
                    }
                }
                else
                {
                    int index = kickerTurns_2.IndexOf(this.kickerTurn);
                    if (index >= 0)
                    {
                        this.kickerTurn = kickerTurns_2[(index + 1) % kickerTurns_2.Count];
                        setCircle();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selects the kicker whose team and locationNumber match the tapped object and returns true on
    /// a match. It also returns true while the ball is shooting, though nothing changes then, and
    /// returns false otherwise, including on any single-player turn other than IDShoot[0]. g is
    /// expected to carry a Kicker component.
    /// </summary>
    public bool changeKicker(GameObject g)
    {
        if (Ball.instance.ballShooting == false)
        {
            if (StaticVar.checkMode())
            {
                if (SingleplayController.instance.IDTurn == StaticVar.IDShoot[0])
                {
                    foreach (KickerTurn kickerTurn_el in kickerTurns_1)
                    {
                        Kicker kicker = g.GetComponent<Kicker>();
                        // The teamNumber test keeps a tap on an opposing kicker from being
                        // selected even when its locationNumber matches.
                        if (kicker.teamNumber == 1 && kickerTurn_el.kicker.locationNumber == kicker.locationNumber)
                        {
                            kickerTurn = kickerTurn_el;
                            setCircle();
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (MultiController.instance.IDTurn == StaticVar.IDShoot[0])
                {
                    foreach (KickerTurn kickerTurn_el in kickerTurns_1)
                    {
                        Kicker kicker = g.GetComponent<Kicker>();
                        if (kicker.teamNumber == 1 && kickerTurn_el.kicker.locationNumber == kicker.locationNumber)
                        {
                            kickerTurn = kickerTurn_el;
                            setCircle();
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    foreach (KickerTurn kickerTurn_el in kickerTurns_2)
                    {
                        Kicker kicker = g.GetComponent<Kicker>();
                        if (kicker.teamNumber == 2 && kickerTurn_el.kicker.locationNumber == kicker.locationNumber)
                        {
                            kickerTurn = kickerTurn_el;
                            setCircle();
                            return true;
                        }
                    }
                    return false;
                }
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Draws the aim preview each frame while a drag is held. The vector runs from the pointer back
    /// to begin, so the preview points opposite the drag, which is the same direction checkMove
    /// shoots.
    /// </summary>
    public void drawArrow()
    {
        if (hold)
        {
            Vector2 direction;
            Vector2 newBegin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            direction = -newBegin + begin;
            Debug.DrawLine(begin, newBegin, Color.white, 0.01f);
            // Uses the same 1.5-unit threshold as checkMove, so the arrow shows exactly when a
            // release would shoot.
            if (direction.magnitude > 1.5f)
            {
                circle.SetActive(true);
                float sizeYElement = 2;
                // Fixed arrow size: height 2 + 2 = 4 and width 4 / 2.5 = 1.6.
                arrow.size = new Vector2((sizeYElement + 2) / 2.5f, sizeYElement+2);
                // Casts the kicker's circle along the aim for up to 50 units and keeps only the
                // origin after the first bounce; the guide's length is four times the distance to
                // that point plus 4 × StaticVar.radius.
                Vector2 bouncePoint = circleCast(new Circle(kickerTurn.kickerGameObject.transform.position,
                    kickerTurn.kickerGameObject.GetComponent<CircleCollider2D>().radius, direction,
                    "Ball"), 50).Origin;
                arrowEffect.size = new Vector2((bouncePoint -
                    (Vector2)kickerTurn.kickerGameObject.transform.position).magnitude * 4 + StaticVar.radius * 4, 2.41f);
                // Rotating the first child by this angle turns its up axis onto the aim; e.g.
                // aiming right gives -90 degrees.
                float angle = Vector2.SignedAngle(Vector2.up, direction);
                circle.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, angle);
            }
            else
            {
                arrow.size = new Vector2(0, 0);
                arrowEffect.size = new Vector2(0, 0);
            }
        }
        else
        {
            // The null check lets this run when no arrow renderer is assigned.
            if (arrow != null)
            {
                arrow.size = new Vector2(0, 0);
                arrowEffect.size = new Vector2(0, 0);
            }
        }
        // Hides the ring for as long as the ball is moving.
        if (Ball.instance.ballShooting)
        {
            circle.SetActive(false);
        }
    }

    public void changeKickerTurn()
    {
        setCircle();
    }

    /// <summary>
    /// Handles one frame of pointer input. A press starts a hold at the pointer; if the 0.7-radius
    /// cast over kickerLayer hits a kicker, changeKicker tries to switch to it first, and the ring
    /// is then placed at whichever kicker is current.
    /// </summary>
    public void checkMove()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (hold == false)
            {
                begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                end = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D hit = Physics2D.CircleCast(begin, 0.7f, default(Vector2), 50, kickerLayer);
                if (hit.collider == null)
                {
                    circle.SetActive(true);
                    circle.transform.position = new Vector3(kickerTurn.kickerGameObject.transform.position.x, kickerTurn.kickerGameObject.transform.position.y,-0.5f);
                    hold = true;

                }
                else
                {
                    changeKicker(hit.collider.gameObject);
                    circle.SetActive(true);
                    circle.transform.position = new Vector3(kickerTurn.kickerGameObject.transform.position.x, kickerTurn.kickerGameObject.transform.position.y, -0.5f);
                    hold = true;
                }
            }
        }
        // Team indicators show only while idle, meaning no hold and a ball that is not moving.
        if (hold == false && Ball.instance.ballShooting == false)
        {
            setCircleTeamKicker(true);
        } else
        {
            setCircleTeamKicker(false);
        }
        if (Input.GetMouseButtonUp(0))
        {
            if(hold== true)
            {
                end = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 distance = -end + begin;
                // direction is computed before the length check; a zero-length drag gives NaN
                // here, but the 1.5 check then skips the shot.
                Vector2 direction = distance / distance.magnitude;
                // A short drag cancels: hold still ends below, but nothing is shot and begin is
                // not reset.
                if (distance.magnitude > 1.5f)
                {
                    Ball.instance.shoot(direction * force);
                    begin = new Vector2(0, 0);
                    end = new Vector2(0, 0);
                }
                hold = false;
            }
        }
    }

    /// <summary>
    /// Drops a hold without shooting, so the next release finds hold false and does nothing.
    /// </summary>
    public void unHold()
    {
        hold = false;
    }

    /// <summary>
    /// true shows the indicators of the team whose turn it is, 0 for team 1 on an IDShoot[0] turn
    /// and 1 otherwise; false passes 2, which hides both.
    /// </summary>
    public void setCircleTeamKicker(bool b)
    {
        if (b)
        {
            if (StaticVar.checkMode())
            {
                if (SingleplayController.instance.IDTurn == StaticVar.IDShoot[0])
                {
                    setCircleTeamKicker(0);
                }
                else
                {
                    setCircleTeamKicker(1);
                }
            }
            else
            {
                if (MultiController.instance.IDTurn == StaticVar.IDShoot[0])
                {
                    setCircleTeamKicker(0);
                }
                else
                {
                    setCircleTeamKicker(1);
                }
            }
        }else
        {
            setCircleTeamKicker(2);
        }
    }

    /// <summary>
    /// Toggles the first child of every kicker under each team root: 0 shows team 1 only, 1 shows
    /// team 2 only, and any other value hides all. Each kicker must have at least one child of its
    /// own.
    /// </summary>
    public void setCircleTeamKicker(int i)
    {
        bool t_1;
        bool t_2;
        if(i == 0)
        {
            t_1 = true;
            t_2 = false;
        }
        else if (i == 1)
        {
            t_1 = false;
            t_2 = true;
        }
        else
        {
            t_1 = false;
            t_2 = false;
        }
        foreach(Transform g in UIController.instance.team_1)
        {
            g.GetChild(0).gameObject.SetActive(t_1);
        }
        foreach (Transform g in UIController.instance.team_2)
        {
            g.GetChild(0).gameObject.SetActive(t_2);
        }
    }

    /// <summary>
    /// Casts the circle along its direction and returns where it continues after one bounce. The
    /// start moves ahead by 2 × (StaticVar.radius + 0.01) along the normalized direction, e.g. 0.42
    /// for a radius of 0.2, and the cast radius is scaled by StaticVar.radiusOffset.
    /// </summary>
    public Circle circleCast(Circle circle, float distance)
    {
        RaycastHit2D hit = Physics2D.CircleCast(circle.Origin + circle.Direction * (StaticVar.radius+0.01f) * 2
            / circle.Direction.magnitude, circle.Radius * StaticVar.radiusOffset, circle.Direction, distance, layer);
        if (hit.collider != null)
        {
            // On a hit the result starts 0.01 past the hit centroid along the reflected direction
            // and takes the collider's tag; with no hit it is the point a full distance along the
            // original direction, tagged Destination.
            Vector2 newDirection = Vector2.Reflect(circle.Direction, hit.normal);
            return new Circle(hit.centroid + newDirection * 0.01f / newDirection.magnitude
                , circle.Radius, newDirection, hit.collider.tag);
        }
        else
        {
            return new Circle(circle.Origin + circle.Direction / circle.Direction.magnitude * distance,
                circle.Radius, circle.Direction, "Destination");
        }
    }
}

/// <summary>
/// Pairs a kicker's GameObject, its Kicker component and its stats; Equals is not overridden, so
/// List.IndexOf matches entries by reference.
/// </summary>
public class KickerTurn
{
    public GameObject kickerGameObject;
    public Kicker kicker;
    public KickerInfo kickerInfo;

    public KickerTurn()
    {
    }

    public KickerTurn(GameObject kickerGameObject, Kicker kicker, KickerInfo kickerInfo)
    {
        this.kickerGameObject = kickerGameObject;
        this.kicker = kicker;
        this.kickerInfo = kickerInfo;
    }
}
