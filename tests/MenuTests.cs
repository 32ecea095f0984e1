/*
 * Checks the menu of a freshly started game: the defaults written to PlayerPrefs, panel switching,
 * the level map, the daily gift and the gift boxes, settings kept across a restart, the rank and
 * share bridge and the tutorial hints. Time-based features are driven by wait commands or by
 * rewriting their save strings with past values. The settings test starts the host twice with the
 * same temporary file, and the second start shows the first start's choices.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndFillsTheMenu()
    {
        Assert.Equal(StaticVar.KickerOwnedDefault, Key(0));
        Assert.Equal("0", Text("Coin"));
        // Save key 17 holds a gift box as three underscore-separated fields. The default has 0 as
        // its third field, which changes once the box is tapped.
        Assert.Equal("2H_300_0", Key(17));
        Assert.True(Active("GiftBox1/1"));
        Assert.Equal("5M", Text("GiftBox1/1/1"));
        Assert.False(Active("GiftBox2/1"));
        Assert.True(Get("SingleplayerPanel/0/0/8/0/1/0/1").activeSelf);
        Assert.False(Get("SingleplayerPanel/0/0/8/0/1/0/2").activeSelf);
        // DateDailyDeal is dash-separated, with kicker ids after its first field: three distinct
        // ids, each naming a kicker of type 0.
        string[] deal = PlayerPrefs.GetString("DateDailyDeal").Split('-');
        Assert.Equal(3, deal.Skip(1).Distinct().Count());
        Assert.All(deal.Skip(1), id => Assert.Equal(0, Mode.instance.kickerData.Find(k => k.iD == id).type));
        Assert.True(Get("SettingPanel/0/0").activeSelf);
        Assert.True(SoundController.instance.sounds[0].isPlaying);
        Assert.True(Get("Turtorial/0").activeSelf);
    }

    [Fact]
    public void PanelsSwitchAfterTheHomePanelSlidesOutAndTapsDuringASlideAreDropped()
    {
        // CustomizeTab is tapped while the home panel slides out for the shop, and that tap is
        // dropped, so after 0.6 seconds the shop shows. Each later tap waits 0.6 seconds for its
        // slide.
        Do("tap ShopTab", "tap CustomizeTab", "wait 0.6");
        Assert.True(Active("ShopPanel"));
        Assert.False(Active("HomePanel"));
        Assert.True(Active("BottomShop"));
        Do("tap CustomizeTab", "wait 0.6");
        Assert.True(Active("CustomizePanel"));
        Assert.False(Active("ShopPanel"));
        Do("tap HomeTab", "wait 0.6");
        Assert.True(Active("HomePanel"));
        Assert.False(Active("CustomizePanel"));
    }

    [Fact]
    public void TheLevelMapShowsProgressAndStartsOnlyUnlockedLevels()
    {
        PlayerPrefs.SetInt(StaticVar.keySaveGame[7], 3);
        // Progress 3 is written and loadLevel is called so the map shows it: node 2 shows child
        // 0/0 and node 3 shows child 1.
        MenuController.instance.loadLevel();
        Do("tap Play");
        Assert.True(Get("SingleplayerPanel/0/0/8/0/1/2/0/0").activeSelf);
        Assert.True(Get("SingleplayerPanel/0/0/8/0/1/3/1").activeSelf);
        Do("key Escape");
        // With the map closed by Escape, node 3 is refused. Node 4, past progress 3, is accepted
        // but starts nothing, so the mode stays StaticVar.mode[0]; node 3 then starts a match.
        Refused("tap SingleplayerPanel/0/0/8/0/1/3");
        Do("tap Play", "tap SingleplayerPanel/0/0/8/0/1/4", "wait 1");
        Assert.Equal(StaticVar.mode[0], Mode.instance.mode);
        Do("tap SingleplayerPanel/0/0/8/0/1/3", "wait 1");
        Assert.NotNull(SingleplayController.instance);
        Assert.Equal("Coach Ana", Mode.instance.trainer.NameTrainer);
        Assert.Equal(5, Get("Team_2").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.Equal(new Vector2(0, 9), (Vector2)Get("Team_2/0").transform.position);
        Assert.Equal(new Vector2(0, -9), (Vector2)Get("Team_1/0").transform.position);
    }

    [Fact]
    public void TheDailyGiftOpensOnceItsCountdownEndsAndAFinishedWeekStartsAgainOnANewDay()
    {
        // After 4 seconds the daily gift reads "open". Opening it pays 5000 and writes the date
        // with day 2 under key 16, and a second tap on the same day leaves that value unchanged.
        Do("wait 4");
        Assert.Equal("open", Text("GiftDailyPanel/1/0"));
        Do("tap GiftDailyPanel");
        Assert.Equal("+ 5000", Text("NoticationPanel/0/1/2"));
        Assert.StartsWith(RealTime.instance.date + "_2_", Key(16));
        Do("tap GiftDailyPanel");
        Assert.StartsWith(RealTime.instance.date + "_2_", Key(16));
        // A past date with day 7 starts the week again at day 1 within 1.1 seconds.
        PlayerPrefs.SetString(StaticVar.keySaveGame[16], "01:01:2018_7_0");
        Do("wait 1.1");
        Assert.StartsWith(RealTime.instance.date + "_1_", Key(16));
    }

    [Fact]
    public void AGiftBoxUnlocksOverItsTimeThenOpensAndEmptiesItsSlot()
    {
        // Tapping the box writes a nonzero third field and starts a countdown of 04 or 05 minutes,
        // matching the 300 seconds in the default. A tap before the countdown ends opens nothing.
        Do("tap GiftBox1/1", "wait 1.1");
        Assert.NotEqual("0", Key(17).Split('_')[2]);
        Assert.Matches("^0[45]:", Text("GiftBox1/1/2"));
        Do("tap GiftBox1/1");
        Assert.False(Active("BallGift"));
        // Moving the start 300 seconds back lets the next tap open BallGift and empty the slot to
        // "Null_0_0".
        PlayerPrefs.SetString(StaticVar.keySaveGame[17], "2H_300_" + (RealTime.instance.seconds - 300));
        Do("tap GiftBox1/1");
        Assert.True(Active("BallGift"));
        Assert.True(Get("BallGift/0/0").activeSelf);
        Assert.Equal("Null_0_0", Key(17));
        // After the gift is collected and its notice shows, both the gift and the emptied box are
        // refused.
        Do("tap BallGift/0/0", "wait 1");
        Assert.True(Active("NoticationPanel/0"));
        Refused("tap BallGift/0/0");
        Refused("tap GiftBox1/1");
    }

    [Fact]
    public void SettingsToggleWhatTheySilenceAndAreKeptAcrossARestart()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Host.Start(file);
        Engine.Run(1);
        // SettingPanel/0 stops the first sound and SettingPanel/2 flips its own toggle. After the
        // restart both toggles and the silence remain, and tapping 0 again plays the sound and
        // writes 0 under key 23.
        Do("tap Setting", "tap SettingPanel/0", "tap SettingPanel/2");
        Assert.False(SoundController.instance.sounds[0].isPlaying);
        Assert.True(Get("SettingPanel/0/1").activeSelf);
        Assert.True(Get("SettingPanel/1/0").activeSelf);
        Host.Start(file);
        Engine.Run(1);
        File.Delete(file);
        Assert.True(Get("SettingPanel/0/1").activeSelf);
        Assert.True(Get("SettingPanel/2/1").activeSelf);
        Assert.False(SoundController.instance.sounds[0].isPlaying);
        Do("tap Setting", "tap SettingPanel/0");
        Assert.True(SoundController.instance.sounds[0].isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt(StaticVar.keySaveGame[23]));
    }

    [Fact]
    public void RankAndShareGoToTheBridge()
    {
        // The rank and share bridge reports by writing console lines, so the output is captured
        // and the previous writer is put back before the asserts.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Do("tap Rank", "tap Share");
        Console.SetOut(console);
        Assert.Contains("Leaderboard: shown", output.ToString());
        Assert.Contains("Share: game shared", output.ToString());
    }

    [Fact]
    public void TutorialStepsAreMarkedAndTheNextHintShown()
    {
        // Tapping hint 0 stores a value starting "1,0," under key 30, hides hint 0 and shows hint
        // 1, while hint 2 is refused. Tapping hints 1 to 16 in order hides all 17 and makes
        // checkTutorial true.
        Do("tap Turtorial/0");
        Assert.StartsWith("1,0,", Key(30));
        Assert.False(Get("Turtorial/0").activeSelf);
        Assert.True(Get("Turtorial/1").activeSelf);
        Refused("tap Turtorial/2");
        for (int i = 1; i < 17; i++) Do("tap Turtorial/" + i);
        Assert.DoesNotContain(Enumerable.Range(0, 17), i => Get("Turtorial/" + i).activeSelf);
        Assert.True(SaveGame.instance.checkTutorial());
    }
}
