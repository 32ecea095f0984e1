/*
 * Checks the shop's customize tab, shop tab, daily deal, free-coin ad and lucky chests by scripted
 * taps and waits, then reads the coin balance, owned lists, on-screen texts and saved keys. Store
 * purchases are followed by reading the requested product id on BridgeController and invoking its
 * success callback by hand. Each test relies on its own fresh balance, so the coin figures below
 * are exact.
 */
using System.Linq;
using LormeTix.Bridge;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void CoinPurchasesChargeTheCostAndAreRefusedWithoutEnoughGold()
    {
        // With 20000 added, Kicker_9 must leave 5000 and Ball_2 must then leave 3000, a 2000
        // charge.
        SaveGame.instance.changeCoin(20000);
        Do("tap CustomizeTab", "wait 2", "tap Kicker_9/2");
        Assert.Equal(5000, Coins);
        Assert.Contains("Kicker_9", Mode.instance.kickerOwned);
        Assert.Equal("Ivan", Text("NoticationPanel/0/2/1"));
        // A second tap on a kicker already owned must be refused.
        Refused("tap Kicker_9/2");
        Do("tap Kicker_10/2");
        Assert.Equal("You are not enough 20,000 gold !!!", Text("NoticationText"));
        Assert.Equal(5000, Coins);
        Do("tap Ball_2/2");
        Assert.Equal(3000, Coins);
        Assert.Contains("Ball_2", Mode.instance.ballOwned);
    }

    [Fact]
    public void StorePurchasesGrantOnlyWhenTheStoreReportsThemPaid()
    {
        Do("tap CustomizeTab", "wait 2", "tap Kicker_11/3");
        // Only the product id is recorded at this point, so the kicker must stay unowned until the
        // callback reports "paid".
        Assert.Equal("soccer_buy_kicker_199", BridgeController.instance.requestedProduct);
        Assert.DoesNotContain("Kicker_11", Mode.instance.kickerOwned);
        BridgeController.instance.requestedSuccess.Invoke("paid");
        Assert.Contains("Kicker_11", Mode.instance.kickerOwned);
        Do("tap Ball_4/3");
        Assert.Equal("soccer_buy_ball_199", BridgeController.instance.requestedProduct);
        // No success callback follows this request, so Ball_4 stays unowned.
        Assert.DoesNotContain("Ball_4", Mode.instance.ballOwned);
        Do("tap ShopTab", "wait 0.6", "tap Coin_150000");
        Assert.Equal("soccer_buy_coin_999", BridgeController.instance.requestedProduct);
        BridgeController.instance.requestedSuccess.Invoke("paid");
        Assert.Equal("+ 150000", Text("NoticationPanel/0/1/2"));
        // The gold pack is shown but not yet in the balance; as the free-coin test shows, it is
        // added only when the notice is collected.
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void TheDailyDealSellsAtFourFifthsAndGivesABlockForAKickerAlreadyOwned()
    {
        // The daily-deal kicker id is the second dash-separated part of the saved date string.
        string id = PlayerPrefs.GetString("DateDailyDeal").Split('-')[1];
        KickerInfo k = Mode.instance.kickerData.Find(d => d.iD == id);
        Assert.Equal((k.maxSpeed - k.minSpeed) + " - " + k.maxSpeed, Text("DailyDeal/1/0/6/0/2/0/0"));
        // The float product is truncated, so a cost of "12345" gives 9876.
        int price = (int)(int.Parse(k.cost) * 0.8f);
        Do("tap ShopTab", "wait 0.6", "tap DailyDeal/1/0/4");
        // The balance is still zero here, so the first tap must be refused at the discounted
        // price.
        Assert.Equal("You are not enough " + StaticVar.convertGoldIntToString(price) + " gold !!!", Text("NoticationText"));
        // Ownership is read before buying, because the block flag depends on whether the kicker
        // was already owned.
        bool owned = Mode.instance.kickerOwned.Contains(id);
        SaveGame.instance.changeCoin(price);
        Do("tap DailyDeal/1/0/4");
        Assert.Equal(0, Coins);
        Assert.Contains(id, Mode.instance.kickerOwned);
        JSONNode blocks = JSON.Parse(Key(29));
        // Single throws unless the id appears exactly once in the saved array.
        int block = Enumerable.Range(0, blocks.Count).Where(i => blocks[i]["ID"] == id).Select(i => blocks[i]["Block"].AsInt).Single();
        Assert.Equal(owned ? 1 : 0, block);
    }

    [Fact]
    public void FreeCoinsComeFromAWatchedAdAndAreCollectedIntoTheBalance()
    {
        Do("tap ShopTab", "wait 0.6", "tap FreeCoin");
        Assert.Equal("+ 500", Text("NoticationPanel/0/1/2"));
        Assert.Equal(0, Coins);
        Do("tap NoticationPanel/0/1", "wait 1");
        Assert.Equal(500, Coins);
        Assert.Equal("500", Text("Coin"));
        // The notice can be collected once only; a second tap must be refused.
        Refused("tap NoticationPanel/0/1");
    }

    [Fact]
    public void TheFirstLuckyChestsAreFreeWithFixedRewards()
    {
        Do("tap ShopTab", "wait 0.6", "tap LuckyChest/1");
        Assert.True(Active("LuckyChestBall"));
        Assert.True(Get("LuckyChestBall/0/1").activeSelf);
        Do("tap LuckyChestBall/0/1");
        Assert.Equal(8, Mode.instance.kickerOwned.Count);
        // The newest owned kicker, at index 7 of 8, must be a three-star one.
        Assert.Equal(3, Mode.instance.kickerData.Find(k => k.iD == Mode.instance.kickerOwned[7]).star);
        Do("tap LuckyChest/1");
        Assert.False(Active("LuckyChestBall"));
        // The free chest is used up, so a second tap becomes a store request.
        Assert.Equal("soccer_lucky_chest_0", BridgeController.instance.requestedProduct);
        // Two gift slots taken: the 4H box takes the last, gold stands for the 8H and 2H boxes.
        PlayerPrefs.SetString(StaticVar.keySaveGame[18], "8H_3600_0");
        PlayerPrefs.SetString(StaticVar.keySaveGame[19], "8H_3600_0");
        Do("tap LuckyChest/2", "tap LuckyChestBall/0/2", "wait 8");
        Assert.True(Active("NoticationPanel/3/0"));
        Assert.Equal("4H", Key(20).Split('_')[0]);
        Assert.Equal("+ 30000", Text("NoticationPanel/3/4/0/2"));
        Assert.Equal("+ 5000", Text("NoticationPanel/3/8/0/2"));
        // The gold shown is paid with the other rewards: 10000 + 30000 + 15000 + 30000 + 5000.
        Assert.Equal(90000, Coins);
        Do("tap LuckyChest/2");
        Assert.Equal("soccer_lucky_chest_2", BridgeController.instance.requestedProduct);
        Refused("tap LuckyChestBall/0/2");
    }

    [Fact]
    public void LaterSmallChestsDrawFromATableSummingToAHundred()
    {
        PlayerPrefs.SetInt("Lucky0", 0);
        int gold5000 = 0, threeStars = 0;
        Do("tap ShopTab", "wait 0.6");
        for (int i = 0; i < 100; i++)
        {
            // The loop runs 100 draws. The assert ranges are wide so that random draws rarely fail
            // them. A result only counts when its panel is active.
            Do("tap LuckyChest/0", "tap LuckyChestBall/0/0");
            if (Active("NoticationPanel/0/1") && Text("NoticationPanel/0/1/2") == "+ 5000") gold5000++;
            if (Active("NoticationPanel/0/2") && Get("NoticationPanel/0/2/2/2").activeSelf) threeStars++;
        }
        Assert.InRange(gold5000, 15, 60);
        Assert.InRange(threeStars, 0, 10);
    }
}
