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
        Assert.Equal("2H_300_0", Key(17));
        Assert.True(Active("GiftBox1/1"));
        Assert.Equal("5M", Text("GiftBox1/1/1"));
        Assert.False(Active("GiftBox2/1"));
        Assert.True(Get("SingleplayerPanel/0/0/8/0/1/0/1").activeSelf);
        Assert.False(Get("SingleplayerPanel/0/0/8/0/1/0/2").activeSelf);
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
        Do("MenuController changePanel 1", "MenuController changePanel -1", "wait 0.6");
        Assert.True(Active("ShopPanel"));
        Assert.False(Active("HomePanel"));
        Assert.True(Active("BottomShop"));
        Do("MenuController changePanel -1", "wait 0.6");
        Assert.True(Active("CustomizePanel"));
        Assert.False(Active("ShopPanel"));
        Do("MenuController changePanel 0", "wait 0.6");
        Assert.True(Active("HomePanel"));
        Assert.False(Active("CustomizePanel"));
    }

    [Fact]
    public void TheLevelMapShowsProgressAndStartsOnlyUnlockedLevels()
    {
        PlayerPrefs.SetInt(StaticVar.keySaveGame[7], 3);
        Do("MenuController loadLevel", "SingleplayerPanel SetActive true");
        Assert.True(Get("SingleplayerPanel/0/0/8/0/1/2/0/0").activeSelf);
        Assert.True(Get("SingleplayerPanel/0/0/8/0/1/3/1").activeSelf);
        Do("key Escape");
        Assert.False(Active("SingleplayerPanel"));
        Do("UIController loadSingleplayer 4", "wait 1");
        Assert.Equal(StaticVar.mode[0], Mode.instance.mode);
        Do("UIController loadSingleplayer 3", "wait 1");
        Assert.NotNull(SingleplayController.instance);
        Assert.Equal("Coach Ana", Mode.instance.trainer.NameTrainer);
        Assert.Equal(5, Get("Team_2").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.Equal(new Vector2(0, 9), (Vector2)Get("Team_2/0").transform.position);
        Assert.Equal(new Vector2(0, -9), (Vector2)Get("Team_1/0").transform.position);
    }

    [Fact]
    public void TheDailyGiftOpensOnceItsCountdownEndsAndAFinishedWeekStartsAgainOnANewDay()
    {
        Do("wait 4");
        Assert.Equal("open", Text("GiftDailyPanel/1/0"));
        Do("MenuController earnDailyGift");
        Assert.Equal("+ 5000", Text("NoticationPanel/0/1/2"));
        Assert.StartsWith(RealTime.instance.date + "_2_", Key(16));
        Do("MenuController earnDailyGift");
        Assert.StartsWith(RealTime.instance.date + "_2_", Key(16));
        PlayerPrefs.SetString(StaticVar.keySaveGame[16], "01:01:2018_7_0");
        Do("wait 1.1");
        Assert.StartsWith(RealTime.instance.date + "_1_", Key(16));
    }

    [Fact]
    public void AGiftBoxUnlocksOverItsTimeThenOpensAndEmptiesItsSlot()
    {
        Do("MenuController earnGift 17", "wait 1.1");
        Assert.NotEqual("0", Key(17).Split('_')[2]);
        Assert.Matches("^0[45]:", Text("GiftBox1/1/2"));
        Do("MenuController earnGift 17");
        Assert.False(Active("BallGift"));
        PlayerPrefs.SetString(StaticVar.keySaveGame[17], "2H_300_" + (RealTime.instance.seconds - 300));
        Do("MenuController earnGift 17");
        Assert.True(Active("BallGift"));
        Assert.True(Get("BallGift/0/0").activeSelf);
        Assert.Equal("Null_0_0", Key(17));
        Do("MenuController earnBallGift 0");
        Assert.True(Active("NoticationPanel/0"));
    }

    [Fact]
    public void SettingsToggleWhatTheySilenceAndAreKeptAcrossARestart()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Host.Start(file);
        Engine.Run(1);
        Do("UIController setSound SettingPanel/0", "UIController setVibration SettingPanel/2");
        Assert.False(SoundController.instance.sounds[0].isPlaying);
        Assert.True(Get("SettingPanel/0/1").activeSelf);
        Assert.True(Get("SettingPanel/1/0").activeSelf);
        Host.Start(file);
        Engine.Run(1);
        File.Delete(file);
        Assert.True(Get("SettingPanel/0/1").activeSelf);
        Assert.True(Get("SettingPanel/2/1").activeSelf);
        Assert.False(SoundController.instance.sounds[0].isPlaying);
        Do("UIController setSound SettingPanel/0");
        Assert.True(SoundController.instance.sounds[0].isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt(StaticVar.keySaveGame[23]));
    }

    [Fact]
    public void RankAndShareGoToTheBridge()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Do("UIController rank", "UIController share");
        Console.SetOut(console);
        Assert.Contains("Leaderboard: shown", output.ToString());
        Assert.Contains("Share: game shared", output.ToString());
    }

    [Fact]
    public void TutorialStepsAreMarkedAndTheNextHintShown()
    {
        Do("Turtorial setTutorial 0");
        Assert.StartsWith("1,0,", Key(30));
        Assert.False(Get("Turtorial/0").activeSelf);
        Assert.True(Get("Turtorial/1").activeSelf);
        PlayerPrefs.SetString(StaticVar.keySaveGame[30], string.Join(",", Enumerable.Repeat("1", 16)) + ",0");
        Do("Turtorial setTutorial 16");
        Assert.DoesNotContain(Enumerable.Range(0, 17), i => Get("Turtorial/" + i).activeSelf);
        Assert.True(SaveGame.instance.checkTutorial());
    }
}
