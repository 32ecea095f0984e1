/*
 * Drives the customize screen through the host's tap and wait commands and checks what each choice
 * writes to PlayerPrefs, to the Mode singleton and to the shown sprites and texts. Every test
 * starts from the fresh game GameTest builds, so coins come from SaveGame.changeCoin and the
 * unlock limit under save key 21 is written directly before a test needs either. Refused taps must
 * change nothing, and the assertions after them rely on that.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomizeTests : GameTest
{
    [Fact]
    public void AKickerChosenForASlotJoinsBothLineupsAndTheChooserCloses()
    {
        // The game starts with no coins (MenuTests reads a Coin text of "0"), so coins are granted
        // before the taps that follow.
        SaveGame.instance.changeCoin(15000);
        // The 2-second wait lets the customize panel open before its kickers are tapped, and the
        // tap on lineup slot 2 (TeamPanel/0/0/0/0/2) comes before the kicker list is checked.
        Do("tap CustomizeTab", "wait 2", "tap Kicker_9/2", "tap Kicker_3/0", "tap TeamPanel/0/0/0/0/2", "tap Kicker_3/0");
        Assert.True(Active("KickerListParent"));
        // Child 3/0 of the list's first entry is shown until Kicker_9 is picked, and then
        // Kicker_9's sprite appears in child 3/1.
        Assert.True(Get("KickerListParent/0/0/3/0").activeSelf);
        Do("tap Kicker_9/0");
        Assert.False(Get("KickerListParent/0/0/3/0").activeSelf);
        Assert.Equal("Kicker_9", Get("KickerListParent/0/0/3/1").GetComponent<Image>().sprite.name);
        // The half-second wait lets the pick settle before the saved lineups are read.
        Do("tap Kicker_9/1", "wait 0.5");
        // Save keys 1 and 2 hold the same JSON array of kicker ids indexed by slot, so slot 2
        // reads Kicker_9 there, in Mode's team-1 list and on the lineup sprite.
        Assert.Equal("Kicker_9", (string)JSON.Parse(Key(1))[2]);
        Assert.Equal(Key(1), Key(2));
        Assert.Equal("Kicker_9", Mode.instance.kickerInfoTeam_1[2].iD);
        Assert.Equal("Kicker_9", Get("TeamPanel/0/0/0/0/2/0").GetComponent<Image>().sprite.name);
        Assert.False(Get("KickerListParent").activeSelf);
        Assert.True(Active("CustomizePanel"));
        // The chooser is reopened for slot 0: Kicker_2 is refused, and the list's own entry 0/1
        // puts Kicker_1 in slot 0 and closes the list.
        Do("tap TeamPanel/0/0/0/0/0");
        Refused("tap Kicker_2/1");
        Do("tap KickerListParent/0/1", "wait 0.5");
        Assert.False(Get("KickerListParent").activeSelf);
        Assert.Equal("Kicker_1", (string)JSON.Parse(Key(1))[0]);
    }

    [Fact]
    public void FormationsAreChosenOnlyBelowTheUnlockLimit()
    {
        // Formation buttons are addressed under KickerPanel/0/0/1/0 as row/column. Button 0/1
        // saves 1 under key 3, switches the lineup from layout 0 to layout 1 and names the team
        // "Team 2".
        Do("tap CustomizeTab", "wait 0.6", "tap KickerPanel/0/0/1/0/0/1");
        Assert.Equal(1, PlayerPrefs.GetInt(StaticVar.keySaveGame[3]));
        Assert.True(Get("TeamPanel/0/0/0/1").activeSelf);
        Assert.False(Get("TeamPanel/0/0/0/0").activeSelf);
        Assert.Equal("Team 2", Text("TeamPanel/0/2/2"));
        // Button 1/0 is tapped before any limit is set, and the two taps on TeamPanel/0/2/1 leave
        // 2 under key 3.
        Do("tap KickerPanel/0/0/1/0/1/0", "tap TeamPanel/0/2/1", "tap TeamPanel/0/2/1");
        Assert.Equal(2, PlayerPrefs.GetInt(StaticVar.keySaveGame[3]));
        Assert.True(Get("KickerPanel/0/0/1/0/1/0/6").activeSelf);
        // With the limit at 11, button 1/0 saves 10 under key 4 (10 is below 11), team 1 gets 6
        // kickers, and child 6 of that button gives way to child 7.
        PlayerPrefs.SetInt(StaticVar.keySaveGame[21], 11);
        Do("tap KickerPanel/0/0/1/0/1/0");
        Assert.Equal(10, PlayerPrefs.GetInt(StaticVar.keySaveGame[4]));
        Assert.Equal(6, Mode.instance.kickerInfoTeam_1.Count);
        Assert.False(Get("KickerPanel/0/0/1/0/1/0/6").activeSelf);
        Assert.True(Get("KickerPanel/0/0/1/0/1/0/7").activeSelf);
        Assert.True(Get("KickerPanel/0/0/1/0/1/1/6").activeSelf);
        // Raising the limit to 21 lets button 1/2 be chosen ("Team 6"). Child 6 then hides on
        // buttons 1/1 and 1/2, and child 7 moves from row 2 button 0 to button 1.
        PlayerPrefs.SetInt(StaticVar.keySaveGame[21], 21);
        Do("tap KickerPanel/0/0/1/0/1/2");
        Assert.Equal("Team 6", Text("TeamPanel/0/2/2"));
        Assert.False(Get("KickerPanel/0/0/1/0/1/1/6").activeSelf);
        Assert.False(Get("KickerPanel/0/0/1/0/1/2/6").activeSelf);
        Assert.False(Get("KickerPanel/0/0/1/0/2/0/7").activeSelf);
        Assert.True(Get("KickerPanel/0/0/1/0/2/1/7").activeSelf);
    }

    [Fact]
    public void EachPlayerChoosesAFormationInTheTwoPlayerPanel()
    {
        // Each player's formation buttons sit under MultiplayerPanel/<player>/1/0/0, and child 6
        // of a button shows when that button is chosen.
        PlayerPrefs.SetInt(StaticVar.keySaveGame[21], 21);
        Do("tap TwoPlayers");
        Assert.False(Get("MultiplayerPanel/0/1/0/0/1/2/6").activeSelf);
        Assert.False(Get("MultiplayerPanel/1/1/0/0/1/2/6").activeSelf);
        // Player 1 picks 0/2 and player 2 picks 0/1. Key 3 and the customize lineup follow player
        // 1 (2, layout 2, "Team 3"), and key 4 follows player 2 (1).
        Do("tap MultiplayerPanel/0/1/0/0/0/2", "tap MultiplayerPanel/1/1/0/0/0/1");
        Assert.Equal("Team 3", Text("TeamPanel/0/2/2"));
        Assert.Equal("Kicker_1", Get("TeamPanel/0/0/0/2/0/0").GetComponent<Image>().sprite.name);
        Assert.Equal(2, PlayerPrefs.GetInt(StaticVar.keySaveGame[3]));
        Assert.Equal(1, PlayerPrefs.GetInt(StaticVar.keySaveGame[4]));
        Assert.True(Get("TeamPanel/0/0/0/2").activeSelf);
        Assert.False(Get("TeamPanel/0/0/0/0").activeSelf);
        Assert.True(Get("MultiplayerPanel/0/1/0/0/0/2/6").activeSelf);
        Assert.True(Get("MultiplayerPanel/1/1/0/0/0/1/6").activeSelf);
        Assert.False(Get("MultiplayerPanel/1/1/0/0/0/0/6").activeSelf);
    }

    [Fact]
    public void TheChosenBallIsSavedAndShown()
    {
        SaveGame.instance.changeCoin(2000);
        Do("tap CustomizeTab", "wait 2");
        // Ball_2/1 is refused until Ball_2/2 has been tapped. After that, Ball_2 is saved under
        // key 26, returned by getBallChoose and shown on the lineup, and child 5 moves from Ball_1
        // to Ball_2.
        Refused("tap Ball_2/1");
        Do("tap Ball_2/2", "tap Ball_2/1");
        Assert.Equal("Ball_2", Key(26));
        Assert.Equal("Ball_2", Mode.instance.getBallChoose().id);
        Assert.Equal("Ball_2", Get("TeamPanel/0/0/3").GetComponent<Image>().sprite.name);
        Assert.True(Get("Ball_2/5").activeSelf);
        Assert.False(Get("Ball_1/5").activeSelf);
    }

    [Fact]
    public void AnUpgradeSpendsGoldAndBlocksForTheNextLevel()
    {
        // The first kicker's Block count is raised to 3 in the JSON under key 29 before the menu
        // opens; the game itself starts with no coins.
        JSONNode blocks = JSON.Parse(Key(29));
        blocks[0]["Block"].AsInt = 3;
        PlayerPrefs.SetString(StaticVar.keySaveGame[29], blocks.ToString());
        Do("tap CustomizeTab", "wait 2", "tap Kicker_1/4");
        Assert.True(Get("UpgradePanel").activeSelf);
        Assert.Equal("You want use 1,000 gold to upgrades kicker !!!", Text("UpgradePanel/0/0"));
        // With no coins, confirming only shows the not-enough notice. Child 2 then closes the
        // panel, and key 29 still holds 3 blocks.
        Do("tap UpgradePanel/1");
        Assert.Equal("You are not enough 1,000 gold !!!", Text("NoticationText"));
        Do("tap UpgradePanel/2");
        Assert.False(Get("UpgradePanel").activeSelf);
        Assert.Equal(3, JSON.Parse(Key(29))[0]["Block"].AsInt);
        SaveGame.instance.changeCoin(1000);
        // With 1000 coins the upgrade goes through: coins go from 1000 to 0, the level under key
        // 28 becomes 2 and the blocks go from 3 to 1, so the upgrade used 2 blocks.
        Do("tap Kicker_1/4", "tap UpgradePanel/1");
        Assert.Equal(0, Coins);
        Assert.Equal(2, JSON.Parse(Key(28))[0]["Level"].AsInt);
        Assert.Equal(1, JSON.Parse(Key(29))[0]["Block"].AsInt);
        Assert.Equal("Alex.  Lv2", Text("Kicker_1/0/0"));
        Assert.False(Get("UpgradePanel").activeSelf);
        // With 0 coins and 1 block left, the next upgrade tap is refused.
        Refused("tap Kicker_1/4");
    }
}
