using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    static SingleplayController Match { get { return SingleplayController.instance; } }
    static Vector2 Position(string path) { return Get(path).transform.position; }

    /// <summary>The map's node of the level: row r of 15 is child 8 - 2r.</summary>
    static string Node(int level) { return "tap SingleplayerPanel/0/0/" + (8 - level / 15 * 2) + "/0/1/" + level % 15; }

    static void LoadLevel(int level)
    {
        // Progress is set to the level itself, so the tapped node is the furthest one reached;
        // "wait 1" lets the scene switch before callers look anything up.
        PlayerPrefs.SetInt(StaticVar.keySaveGame[7], level);
        Do("tap Play", Node(level), "wait 1");
    }

    static void StartLevel(int level)
    {
        LoadLevel(level);
        // The 1.2-second wait after Ready lets the first turn begin, which is player 1's at level
        // 0.
        Do("tap Ready", "wait 1.2");
    }

    [Fact]
    public void TheTurnPassesToTheBotWhenTheShotBallRestsAndTheBotShoots()
    {
        StartLevel(0);
        Assert.Equal(StaticVar.IDShoot[0], Match.IDTurn);
        Assert.Equal("Player 1 Turn", Text("ChangeTurnPanel/0"));
        Transform kicker = Joystick.instance.kickerTurn.kickerGameObject.transform;
        float y = kicker.position.y;
        // Dragging from (0,-5) down to (0,-8) shoots the kicker up the table, so its y rises.
        // About 3.3 seconds later the ball rests and the turn goes to the bot (IDShoot[2]), which
        // shoots within 2 more seconds and moves its team-2 kicker below its starting location.
        Do("drag 0 -5 0 -8", "wait 0.2");
        Assert.Equal(1, Match.shootCount[0]);
        Assert.True(kicker.position.y > y);
        Do("wait 3.3");
        Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
        Assert.Equal(0, Match.shootCount[1]);
        Do("wait 2");
        Assert.Equal(1, Match.shootCount[1]);
        Assert.Equal(2, Joystick.instance.kickerTurn.kicker.teamNumber);
        Assert.True(Joystick.instance.kickerTurn.kickerGameObject.transform.position.y < Joystick.instance.kickerTurn.kickerInfo.location.y);
    }

    [Fact]
    public void AGoalScoresForTheOtherSideAndTheSideThatConcededKicksOff()
    {
        StartLevel(0);
        // Two team-1 touches then Goal_2 score "1:0". The goal panel is gone after 4 seconds, and
        // 2 seconds later the conceding bot has the turn with the ball back at (0, -0.3).
        Do("drag 0 -5 0 -8", "hit Ball Team_1/2", "hit Ball Team_1/3", "hit Ball Goal_2");
        Assert.Equal("1:0", Text("Score"));
        Assert.True(Active("GoalPanel"));
        Do("wait 4");
        Assert.False(Active("GoalPanel"));
        Do("wait 2");
        Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
        Assert.Equal(new Vector2(0, -0.3f), Position("Ball"));
    }

    [Fact]
    public void AFreshBallTouchedOnceIsADeadBallAndTheTurnPassesOnce()
    {
        StartLevel(0);
        // With only one touch before Goal_2, the dead-ball panel shows and the score stays "0:0".
        // The turn passes to the bot, which has not shot after 6 seconds, and the turn is still
        // the bot's half a second later.
        Do("drag 0 -5 0 -8", "hit Ball Team_1/2", "hit Ball Goal_2");
        Assert.True(Active("DeadBallPanel"));
        Assert.Equal("0:0", Text("Score"));
        Do("wait 4");
        Assert.False(Active("DeadBallPanel"));
        Do("wait 2");
        Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
        Assert.Equal(0, Match.shootCount[1]);
        Do("wait 0.5");
        Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
    }

    [Fact]
    public void OwnGoalsBouncesAndTheTableEdgeAreCounted()
    {
        StartLevel(0);
        // Touching two team-1 kickers and then team 1's own Goal_1 counts one own goal for side 0
        // and makes the score "0:1".
        Do("drag 0 -5 0 -8", "hit Ball Team_1/2", "hit Ball Team_1/3", "hit Ball Goal_1");
        Assert.Equal(1, Match.ownGoal[0]);
        Assert.Equal("0:1", Text("Score"));
        // The kick-off turn waits for the reset ball to be fresh: no shot in the meantime.
        Do("wait 4", "drag 0 -5 0 -8");
        Assert.Equal(1, Match.shootCount[0]);
        // After 2.2 more seconds the turn is player 1's again, with Ball.start at 1.
        Do("wait 2.2");
        Assert.Equal(StaticVar.IDShoot[0], Match.IDTurn);
        Assert.Equal(1, Ball.instance.start);
        // Putting the ball at x = 7, off the table, sends it back to (0, -0.3) within 0.1 seconds.
        Get("Ball").transform.position = new Vector3(7, 0, 0);
        Do("wait 0.1");
        Assert.Equal(new Vector2(0, -0.3f), Position("Ball"));
        // This shot makes five contacts before Goal_2, three on the border and two on team-1
        // kickers. It brings the score to "1:1" and raises goal5Bounce and goal2BounceTeam of side
        // 0 to 1.
        Do("wait 1", "drag 0 -5 0 -8", "hit Ball Border", "hit Ball Border", "hit Ball Border", "hit Ball Team_1/2", "hit Ball Team_1/3", "hit Ball Goal_2");
        Assert.Equal("1:1", Text("Score"));
        Assert.Equal(1, Match.goal5Bounce[0]);
        Assert.Equal(1, Match.goal2BounceTeam[0]);
    }

    [Fact]
    public void AnUnusedTurnCountsDownAndPasses()
    {
        StartLevel(0);
        // The turn clock shows 10 and drops by one a second. After 10.5 seconds in all the unused
        // turn passes to the bot with no shot counted and shooting disabled, and the bot shoots
        // within 1.5 seconds more.
        Assert.Equal("10", Text("TimeTurn1"));
        Do("wait 1");
        Assert.Equal("9", Text("TimeTurn1"));
        Do("wait 9.5");
        Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
        Assert.False(Joystick.instance.shootReady);
        Assert.Equal(0, Match.shootCount[0]);
        Do("wait 1.5");
        Assert.Equal(1, Match.shootCount[1]);
    }

    [Fact]
    public void AShotPendingAtFullTimeIsNotTakenAndTheAnswerDecides()
    {
        StartLevel(0);
        // The bot's turn starts before the match clock is cut to 1.5 seconds. Full time comes
        // within the 12-second wait before the bot shoots, so PlusTimePanel shows instead of
        // DeadPanel, and its child 6 sets the clock to between 59 and 60 seconds.
        Do("drag 0 -5 0 -8", "wait 3.3");
        Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
        Match.time = 1.5f;
        Do("wait 12");
        Assert.Equal(0, Match.shootCount[1]);
        Assert.True(Active("PlusTimePanel"));
        Assert.False(Active("DeadPanel"));
        Do("tap PlusTimePanel/6", "wait 0.5");
        Assert.InRange(Match.time, 59, 60);
    }

    [Fact]
    public void FullTimeOffersMoreTimeOnceThenAWinPaysAndUnlocksTheNextLevel()
    {
        // Level 9 is played with a 2-second clock. Team 1 scores once, and full time offers more
        // time with the record text; accepting it gives about 60 seconds.
        LoadLevel(9);
        Match.time = 2;
        Do("tap Ready", "wait 1.2", "drag 0 -5 0 -8", "hit Ball Team_1/2", "hit Ball Team_1/3", "hit Ball Goal_2", "wait 9");
        Assert.True(Active("PlusTimePanel"));
        Assert.Equal("This is your record !", Text("PlusTimePanel/4/0"));
        Do("tap PlusTimePanel/6", "wait 0.5");
        Assert.False(Active("PlusTimePanel"));
        Assert.InRange(Match.time, 59, 60);
        // At the second full time no more time is offered. DeadPanel shows, progress moves from 9
        // to 10, key 22 becomes 1 and the unlock limit under key 21 becomes 11.
        Match.time = 0.5f;
        Do("wait 10");
        Assert.False(Active("PlusTimePanel"));
        Assert.True(Active("DeadPanel"));
        Assert.Equal(10, PlayerPrefs.GetInt(StaticVar.keySaveGame[7]));
        Assert.Equal(1, PlayerPrefs.GetInt(StaticVar.keySaveGame[22]));
        Assert.True(Mode.instance.gold > 0);
        // The reward is (150 + 20 + 20 + 20) * (100 + gold) / 100 in integer division. For
        // example, a gold of 10 would give 210 * 110 / 100 = 231 coins, the sum shown on both
        // panels.
        Assert.Equal((150 + 20 + 20 + 20) * (100 + Mode.instance.gold) / 100, Coins);
        Assert.Equal("+ " + Coins, Text("DeadPanel/4/0"));
        Assert.Equal("+ " + Coins, Text("NoticationPanel/1/1/2"));
        Assert.NotEqual("Null", Key(18).Split('_')[0]);
        Assert.Equal(11, PlayerPrefs.GetInt(StaticVar.keySaveGame[21]));
        Assert.True(Active("NoticationPanel/2"));
        // Replaying through the pause panel's child 3 and ending on PlusTimePanel child 7 still
        // reaches DeadPanel. NoticationPanel/2 stays hidden this time and key 21 stays at 11.
        Do("tap NoticationPanel/2", "tap Pause", "wait 0.6", "tap PausePanel/0/3", "wait 1");
        Match.time = 0.1f;
        Do("tap Ready", "wait 5", "tap PlusTimePanel/7", "wait 4");
        Assert.True(Active("DeadPanel"));
        Assert.False(Active("NoticationPanel/2"));
        Assert.Equal(11, PlayerPrefs.GetInt(StaticVar.keySaveGame[21]));
    }

    [Fact]
    public void TwoPlayersPlayWithTheirNamesAndFormations()
    {
        // A limit of 11 lets player 2 pick button 1/0. Alice keeps a formation with 5 active
        // kickers, and Bob's has 6.
        PlayerPrefs.SetInt(StaticVar.keySaveGame[21], 11);
        Do("tap TwoPlayers", "type MultiplayerPanel/0/0 Alice", "type MultiplayerPanel/1/0 Bob",
            "tap MultiplayerPanel/1/1/0/0/1/0", "tap MultiplayerPanel/2", "wait 1");
        MultiController match = MultiController.instance;
        Assert.Equal("Alice", Text("TopPanel/2/0"));
        Assert.Equal("Bob", Text("TopPanel/3/0"));
        Assert.Equal(5, Get("Team_1").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.Equal(6, Get("Team_2").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Do("tap Ready", "wait 1.2");
        Assert.Equal("Alice Turn", Text("ChangeTurnPanel/0"));
        // After Alice's shot and 4.5 seconds the turn is Bob's (IDShoot[1]), not the bot's
        // IDShoot[2]. Bob's drag from (0,5) up to (0,8) sends his kicker down the table.
        Do("drag 0 -5 0 -8", "wait 4.5");
        Assert.Equal(StaticVar.IDShoot[1], match.IDTurn);
        Assert.Equal("Bob Turn", Text("ChangeTurnPanel/0"));
        Do("drag 0 5 0 8", "wait 0.2");
        Assert.Equal(1, match.shootCount[1]);
        Assert.True(Joystick.instance.kickerTurn.kickerGameObject.transform.position.y < Joystick.instance.kickerTurn.kickerInfo.location.y);
        // A 0.1-second clock runs out, and child 7 of the time panel leads to DeadPanel. The pay
        // is (100 + 10) * (100 + gold) / 100 in integer division.
        match.time = 0.1f;
        Do("wait 7", "tap PlusTimePanel/7", "wait 4");
        Assert.True(Active("DeadPanel"));
        Assert.Equal((100 + 10) * (100 + Mode.instance.gold) / 100, Coins);
    }

    [Fact]
    public void PauseStopsTheClockAndTheEndButtonsReplayGoOnOrLeave()
    {
        PlayerPrefs.SetInt(StaticVar.keySaveGame[7], 2);
        // Progress 2 leaves node 1 open. While paused, the Time text is the same after 2 seconds;
        // after PausePanel child 2 it changes and the pause panel closes.
        Do("tap Play", Node(1), "wait 1", "tap Ready", "wait 1", "tap Pause", "wait 0.6");
        string clock = Text("Time");
        Do("wait 2");
        Assert.Equal(clock, Text("Time"));
        Assert.Equal("0:0", Text("PausePanel/0/0/4"));
        Do("tap PausePanel/0/2", "wait 2");
        Assert.NotEqual(clock, Text("Time"));
        Assert.False(Active("PausePanel"));
        SingleplayController first = Match;
        // PausePanel child 3 reloads the same level as a new controller, still level 1, with
        // Team_2/3 at (-4, 5).
        Do("tap Pause", "wait 0.6", "tap PausePanel/0/3", "wait 1");
        Assert.NotSame(first, Match);
        Assert.Equal(1, Mode.instance.level);
        Assert.Equal(new Vector2(-4, 5), Position("Team_2/3"));
        Do("tap Ready", "wait 1.2", "drag 0 -5 0 -8", "hit Ball Team_1/2", "hit Ball Team_1/3", "hit Ball Goal_2");
        Match.time = 0.1f;
        Do("wait 9", "tap PlusTimePanel/7", "wait 4");
        // After a scored goal and a run-out clock, DeadPanel child 6 is refused. Child 7 loads
        // level 2, where Team_2/3 stands at (0, 5).
        Refused("tap DeadPanel/6");
        Do("tap DeadPanel/7", "wait 1");
        Assert.Equal(2, Mode.instance.level);
        Assert.Equal(new Vector2(0, 5), Position("Team_2/3"));
        // PausePanel child 4 goes back to the menu. Exactly one DontDestroyOnload object is left
        // after the reloads, and checkMode is false there.
        Do("tap Pause", "wait 0.6", "tap PausePanel/0/4", "wait 1");
        Assert.NotNull(MenuController.instance);
        Assert.Single(Engine.Objects(), o => o.name == "DontDestroyOnload");
        Assert.False(StaticVar.checkMode());
    }

    [Fact]
    public void TheKickerIsTheNearestToTheBallAndCanBeCycledOrTapped()
    {
        LoadLevel(0);
        // The ball is moved to (-2,-6) before Ready, so the chosen kicker is locationNumber 2,
        // with the Circle at (-2,-7). Four ChangeKicker taps visit 2 to 5 once each and end back
        // on 2.
        Get("Ball").transform.position = new Vector3(-2, -6, 0);
        Do("tap Ready", "wait 1.2");
        Assert.Equal(2, Joystick.instance.kickerTurn.kicker.locationNumber);
        Assert.Equal(new Vector2(-2, -7), Position("Circle"));
        int[] cycled = Enumerable.Range(0, 4).Select(i => { Do("tap ChangeKicker"); return Joystick.instance.kickerTurn.kicker.locationNumber; }).ToArray();
        Assert.Equal(new[] { 2, 3, 4, 5 }, cycled.OrderBy(n => n));
        Assert.Equal(2, cycled[3]);
        // Starting a drag at (2,-3) makes kicker 5 (Team_1/4) the current one and shoots it past y
        // = -3.
        Do("drag 2 -3 2 -6", "wait 0.2");
        Assert.Equal(5, Joystick.instance.kickerTurn.kicker.locationNumber);
        Assert.True(Position("Team_1/4").y > -3);
    }

    [Fact]
    public void TheBotAimsThroughTheBallAtGoalOneWhenTrailingAndLooserWhenLeading()
    {
        StartLevel(0);
        // The bot's shot on its next turn, as the angle between the line from the kicker's centre
        // through the ball's where its path first touches the ball, and the line to Goal_1.
        float Miss(int[] score)
        {
            // Each call sets the score, lets player 1 shoot and the turn pass to the bot, and
            // samples the bot kicker and the ball before the bot shoots. It reads the kicker's
            // path from its velocity 1.1 seconds later and waits out the bot's shot before
            // returning.
            Match.score = score.ToList();
            Do("drag 0 -5 0 -8", "wait 4.5");
            Assert.Equal(StaticVar.IDShoot[2], Match.IDTurn);
            Rigidbody2D body = Joystick.instance.kickerTurn.kickerGameObject.GetComponent<Rigidbody2D>();
            Vector2 kicker = body.position, ball = Position("Ball");
            Do("wait 1.1");
            Vector2 path = body.velocity.normalized;
            float touch = StaticVar.radius + body.GetComponent<CircleCollider2D>().radius;
            // The quantity touch is the sum of both radii, along is the ball's distance along the
            // path and across is its distance off the path. A path with across >= touch misses and
            // gives 180. Otherwise the kicker's centre meets the ball at along - sqrt(touch² -
            // across²); for example, touch 1, along 5 and across 0.6 give 5 - 0.8 = 4.2.
            float along = Vector2.Dot(ball - kicker, path), across = (ball - kicker - path * along).magnitude;
            Do("wait 4.5");
            if (across >= touch) return 180;
            Vector2 contact = kicker + path * (along - Mathf.Sqrt(touch * touch - across * across));
            return Mathf.Abs(Vector2.SignedAngle(ball - contact, (Vector2)Position("Goal_1") - ball));
        }
        // With the bot trailing 1:0 the shot lines up with Goal_1 within half a degree, and with
        // the bot leading 0:3 it is off by at least one degree.
        Assert.InRange(Miss(new[] { 1, 0 }), 0, 0.5f);
        Assert.InRange(Miss(new[] { 0, 3 }), 1, 180);
    }
}
