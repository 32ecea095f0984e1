/*
 * Runs the in-game shop: buying balls and kickers with coins or through store purchases, a daily
 * deal of three discounted kickers, coin packs, ad removal, rewarded-ad coins and lucky chests.
 * Coin purchases take effect at once when changeCoin succeeds. Store purchases and rewarded ads
 * work through callbacks handed to the bridge controller, which run only when it reports success.
 * Ownership is kept in PlayerPrefs: balls as a comma-separated id list and kickers as a JSON
 * array. After each change, Mode and CustomizeController are told to reload. The daily deal key is
 * rebuilt on the first visit of each day in checkDate, and setDailyDeal fills the deal cards from
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.Events;
using System;

public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it unchanged.
    /// </summary>
    public static ShopController instance;
    /// <summary>
    ///  The key save time daily deal open
    /// </summary>
    public string dateKey = "DateDailyDeal";
    /// <summary>
    /// Panel roots used here. dailyDealTransform's child 1 holds the three deal cards.
    /// luckyChestBallTransform's first child holds three alternatives, and exactly one is switched
    /// on per chest.
    /// </summary>
    public Transform vipAccessTransform;
    public Transform dailyDealTransform;
    public Transform luckyChestTransform;
    public Transform goldTransform;
    public Transform luckyChestBallTransform;

    /// <summary>
    /// The latest result of getTime, refreshed by each checkDate call.
    /// </summary>
    string dateString = string.Empty;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Runs init, and through it checkDate, so the daily deal key exists before setDailyDeal reads
    /// it.
    /// </summary>
    void Start()
    {
        init();
    }

    public void init()
    {
        setDailyDeal();
    }
    /// <summary>
    /// The clicked object's name must equal a ball id. Type 0 is paid in coins and is granted only
    /// when changeCoin accepts the negative cost. Any other type goes through a store purchase.
    /// </summary>
    public void buyBall(GameObject g)
    {
        string s = g.name;
        foreach (BallData data in Mode.instance.ballData)
        {
            if (data.id == s)
            {
                if (data.type == 0)
                {
                    if (SaveGame.instance.changeCoin(-int.Parse(data.cost)))
                    {
                        // Appends ",id" to the stored list, then re-splits it so Mode.ballOwned
                        // matches what was saved.
                        SaveGame.instance.setKey(SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]) + "," + data.id, StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]);
                        Mode.instance.ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]).Split(',');
                        Debug.Log(SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]) + "   " + data.id);
                        CustomizeController.instance.loadBall();
                        List<object> notification = new List<object>();
                        notification.Add(data);
                        UIController.instance.setNotication(notification);
                        SoundController.instance.turnOnMusic((int)SoundController.TypeSound.buyKickerMusic);
                    }
                }
                else
                {
                    // The product id is picked by an exact string match on cost; any other cost
                    // keeps the base id.
                    string consumableId = "soccer_buy_ball";

                    if (data.cost.Equals("1.99"))
                    {
                        consumableId = "soccer_buy_ball_199";
                    }
                    else if (data.cost.Equals("4.99"))
                    {
                        consumableId = "soccer_buy_ball_499";
                    }

                    UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
                    // Runs only when the purchase reports success, and grants the ball exactly as
                    // the coin branch does.
                    onPurchaseSuccess.AddListener(delegate (string result)
                    {
                        SaveGame.instance.setKey(SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]) + "," + data.id, StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]);
                        Mode.instance.ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]).Split(',');
                        Debug.Log(SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.nameBallOwn]) + "   " + data.id);
                        CustomizeController.instance.loadBall();
                        List<object> notification = new List<object>();
                        notification.Add(data);
                        UIController.instance.setNotication(notification);
                        SoundController.instance.turnOnMusic((int)SoundController.TypeSound.buyKickerMusic);
                    });

                    LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as buyBall, for kickers matched by iD. Owned kickers are a JSON array string that
    /// is parsed, extended and written back.
    /// </summary>
    public void buyKickers(GameObject g)
    {
        string s = g.name;
        foreach (KickerInfo data in Mode.instance.kickerData)
        {
            if (data.iD == s)
            {
                if (data.type == 0)
                {
                    if (SaveGame.instance.changeCoin(-int.Parse(data.cost)))
                    {
                        JSONNode ownedKickers = JSONNode.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]));

                        ownedKickers.Add(data.iD);
                        SaveGame.instance.setKey(ownedKickers.ToString(), StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]);
                        Mode.instance.loadKickerOwn();
                        CustomizeController.instance.loadKicker();
                        List<object> notification = new List<object>();
                        notification.Add(data);
                        UIController.instance.setNotication(notification);
                        SoundController.instance.turnOnMusic((int)SoundController.TypeSound.buyKickerMusic);
                    }
                    else
                    {
                        // Shown when changeCoin refuses the cost; nothing is granted.
                        UIController.instance.setNoticationText("You are not enough " + StaticVar.convertGoldIntToString(int.Parse(data.cost)) + " gold !!!");
                    }
                }
                else
                {
                    // Exact string match on cost chooses among five priced ids; other costs keep
                    // the base id.
                    string consumableId = "soccer_buy_kicker";

                    if (data.cost.Equals("1.99"))
                    {
                        consumableId = "soccer_buy_kicker_199";
                    }
                    else if (data.cost.Equals("4.99"))
                    {
                        consumableId = "soccer_buy_kicker_499";
                    }
                    else if (data.cost.Equals("9.99"))
                    {
                        consumableId = "soccer_buy_kicker_999";
                    }
                    else if (data.cost.Equals("14.99"))
                    {
                        consumableId = "soccer_buy_kicker_1499";
                    }
                    else if (data.cost.Equals("19.99"))
                    {
                        consumableId = "soccer_buy_kicker_1999";
                    }

                    UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
                    onPurchaseSuccess.AddListener(delegate (string result)
                    {

                        JSONNode ownedKickers = JSONNode.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]));

                        ownedKickers.Add(data.iD);
                        SaveGame.instance.setKey(ownedKickers.ToString(), StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]);
                        Mode.instance.loadKickerOwn();
                        CustomizeController.instance.loadKicker();
                        List<object> notification = new List<object>();
                        notification.Add(data);
                        UIController.instance.setNotication(notification);
                        SoundController.instance.turnOnMusic((int)SoundController.TypeSound.buyKickerMusic);
                    });

                    LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
                }

            }
        }
    }

    /// <summary>
    /// The deal key has the form date-id-id-id, so index i+1 of the split is the kicker on card i.
    /// </summary>
    public void setDailyDeal()
    {
        checkDate();
        string[] idKicker = getKey(dateKey).Split('-');
        for (int i = 0; i < 3; i++)
        {
            foreach (KickerInfo data in Mode.instance.kickerData)
            {
                if (data.iD == idKicker[i + 1])
                {
                    // Card children used: 0 name, 1 star icons, 3 picture, 4 price, 6 stats. Only
                    // the star at position star-1 is activated, so a 3-star kicker turns on child
                    // 2.
                    Transform g = dailyDealTransform.GetChild(1).GetChild(i);

                    g.GetChild(0).GetComponent<Text>().text = data.name;
                    g.GetChild(1).GetChild(data.star - 1).gameObject.SetActive(true);
                    g.GetChild(3).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Kickers/" + data.iD);
                    g.GetChild(3).GetChild(0).GetComponent<Image>().SetNativeSize();
                    // Scales the picture to 180 high and keeps its aspect ratio: a native 120x240
                    // sprite becomes 90x180.
                    g.GetChild(3).GetChild(0).GetComponent<Image>().rectTransform.sizeDelta = new Vector2((180 * g.GetChild(3).GetChild(0).GetComponent<Image>().rectTransform.sizeDelta.x) / g.GetChild(3).GetChild(0).GetComponent<Image>().rectTransform.sizeDelta.y, 180);
                    // The deal price is 80% of cost, truncated: 1000 becomes 800, and 999 becomes
                    // 799.
                    g.GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = StaticVar.convertGoldIntToString((int)(int.Parse(data.cost) * 0.8f)) + "";
                    g.GetChild(6).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = data.force + "";
                    g.GetChild(6).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = data.gold + "";
                    // The same range as the kicker's card: maxSpeed - minSpeed, then maxSpeed.
                    g.GetChild(6).GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = (data.maxSpeed - data.minSpeed) + " - " + data.maxSpeed;
                }
            }
        }
    }

    /// <summary>
    /// If getTime returned empty, the stored deal is kept.
    /// </summary>
    public void checkDate()
    {
        dateString = getTime();
        if (dateString.Length > 0)
        {
            // Rebuilds when there is no key, the date differs from today, or the key does not have
            // exactly four parts.
            if (getKey(dateKey).Length == 0 || dateString != getKey(dateKey).Split('-')[0] || getKey(dateKey).Split('-').Length != 4)
            {
                Debug.Log(getKey(dateKey));
                List<KickerInfo> temp = new List<KickerInfo>();
                foreach (KickerInfo data in Mode.instance.kickerData)
                {
                    if (data.type == 0)
                    {
                        temp.Add(data);
                    }
                }
                string s = dateString;
                // Picks three coin-priced kickers and removes each one from temp after it is
                // picked, so the picks are all different. The integer Random.Range excludes its
                // upper bound. This needs at least three type-0 kickers.
                for (int i = 0; i < 3; i++)
                {
                    int j = UnityEngine.Random.Range(0, temp.Count);
                    s = s + "-" + temp[j].iD;
                    temp.RemoveAt(j);
                }
                setKey(s, dateKey);
            }
        }
    }

    /// <summary>
    /// The kicker id comes from the sprite's name, which matches because setDailyDeal loads each
    /// picture by kicker iD. Coins are charged at the 80% price before ownership is checked.
    /// </summary>
    public void buyDailyDeal(Image n)
    {
        string nameKicker = n.sprite.name;
        Debug.Log(getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]));
        foreach (KickerInfo info in Mode.instance.kickerData)
        {
            if (info.iD == nameKicker && info.type == 0)
            {
                if (SaveGame.instance.changeCoin(-(int)(int.Parse(info.cost) * 0.8f)))
                {
                    // A kicker not yet owned is granted. An owned one instead raises the Block
                    // count of its entry in the kickerBlockLock JSON.
                    if (!checkKickerBuy(nameKicker))
                    {
                        JSONNode ownedKickers = JSONNode.Parse(getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]));

                        ownedKickers.Add(info.iD);
                        SaveGame.instance.setKey(ownedKickers.ToString(), StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]);
                        Mode.instance.loadKickerOwn();
                        CustomizeController.instance.loadKicker();
                        List<object> notification = new List<object>();
                        notification.Add(info);
                        UIController.instance.setNotication(notification);
                        SoundController.instance.turnOnMusic((int)SoundController.TypeSound.DailyDealMusic);
                    }
                    else
                    {
                        JSONNode blockData = JSONNode.Parse(getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerBlockLock]));
                        for (int i = 0; i < blockData.Count; i++)
                        {
                            if (blockData[i]["ID"] == nameKicker)
                            {
                                // The break stops after the first entry whose ID matches, so only
                                // one count rises.
                                blockData[i]["Block"].AsInt++;
                                Debug.Log((string)blockData[i]["ID"] + "   " + blockData[i]["Block"].AsInt);
                                setKey(blockData.ToString(), StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerBlockLock]);
                                Debug.Log("block  " + getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerBlockLock]));
                                CustomizeController.instance.loadKicker();
                                List<object> notification = new List<object>();
                                notification.Add(info);
                                UIController.instance.setNotication(notification);
                                SoundController.instance.turnOnMusic((int)SoundController.TypeSound.DailyDealMusic);
                                break;

                            }
                        }
                    }
                }
                else
                {
                    UIController.instance.setNoticationText("You are not enough " + StaticVar.convertGoldIntToString((int)(int.Parse(info.cost) * 0.8f)) + " gold !!!");
                }
            }
        }
    }
    /// <summary>
    /// Compares the string value of each element in the owned-kickers JSON array and returns true
    /// on the first match; an empty array or no match returns false.
    /// </summary>
    public bool checkKickerBuy(string id)
    {
        JSONNode d = JSONNode.Parse(getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.kickerOwned]));
        foreach (JSONNode data in d)
        {
            string s = data;
            if (s == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The coin amount chooses the product id by exact match, and other amounts keep the base id.
    /// On success, the notification carries the amount k.
    /// </summary>
    public void buyCoin(int k)
    {
        string consumableId = "soccer_buy_coin";



        if (k == 20000)
        {
            consumableId = "soccer_buy_coin_199";
        }
        else if (k == 150000)
        {
            consumableId = "soccer_buy_coin_999";
        }
        else if (k == 60000)
        {
            consumableId = "soccer_buy_coin_1999";
        }
        else if (k == 3000000)
        {
            consumableId = "soccer_buy_coin_9999";
        }
        UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
        onPurchaseSuccess.AddListener(delegate (string result)
        {
            List<object> notification = new List<object>();
            notification.Add(k);
            UIController.instance.setNotication(notification);
        });


        LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
    }

    public void removeAds(int i)
    {


        if (i == 0)
        {
            string consumableId = "soccer_remove_ad7day";


            UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
            onPurchaseSuccess.AddListener(delegate (string result)
           {
               // Records the purchase time in minutes since 1970, taken from RealTime's clock,
               // under a timed key.
               PlayerPrefs.SetInt("RemoveadsTime", RealTime.instance.minutes);

               PlayerPrefs.Save();
               LormeTix.Bridge.BridgeController.instance.CanShowAds = true;
               UIController.instance.setNoticationText("Thank you for buying the item Remove Ads 7 days !!!");

           });
            LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
        }
        else if (i == 1)
        {
            string consumableId = "soccer_remove_ad";


            UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
            onPurchaseSuccess.AddListener(delegate (string result)
           {
               // The other option stores a flag instead of a time.
               PlayerPrefs.SetInt("RemoveadsTimeLimit", 1);

               PlayerPrefs.Save();
               LormeTix.Bridge.BridgeController.instance.CanShowAds = true;
               UIController.instance.setNoticationText("Thank you for buying the item Remove Ads !!!");

           });
            LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
        }
        // Plays on every call, before any purchase finishes and for any value of i.
        UIController.instance.onMusic((int)UIController.TypeMusicSound.BuyCoin);
    }
    /// <summary>
    /// The reward amount i is passed to the notification only after the rewarded ad completes.
    /// </summary>
    public void coinFree(int i)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(delegate ()
            {
                List<object> notification = new List<object>();
                notification.Add(i);
                UIController.instance.setNotication(notification);
            });
        LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(unityEvent, null);
    }

    /// <summary>
    /// Chest 0 costs a rewarded ad. Chests 1 and 2 open for free while their PlayerPrefs key is
    /// absent and otherwise need a purchase; this method never sets those keys. Each path activates
    /// one of the three children and deactivates the other two.
    /// </summary>
    public void luckyChest(int i)
    {
        if (i == 0)
        {
            UnityEvent unityEvent = new UnityEvent();
            unityEvent.AddListener(delegate ()
               {
                   luckyChestBallTransform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                   luckyChestBallTransform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                   luckyChestBallTransform.GetChild(0).GetChild(2).gameObject.SetActive(false);

                   luckyChestBallTransform.gameObject.SetActive(true);
               });
            LormeTix.Bridge.BridgeController.instance.ShowRewardedAd(unityEvent, null);
        }
        else if (i == 1)
        {
            UIController.instance.onMusic((int)UIController.TypeMusicSound.BuyCoin);
            if (!PlayerPrefs.HasKey("Lucky0"))
            {
                luckyChestBallTransform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                luckyChestBallTransform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                luckyChestBallTransform.GetChild(0).GetChild(2).gameObject.SetActive(false);

                luckyChestBallTransform.gameObject.SetActive(true);
            }
            else
            {
                string consumableId = "soccer_lucky_chest_0";


                UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
                onPurchaseSuccess.AddListener(delegate (string result)
                 {
                     luckyChestBallTransform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                     luckyChestBallTransform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                     luckyChestBallTransform.GetChild(0).GetChild(2).gameObject.SetActive(false);

                     luckyChestBallTransform.gameObject.SetActive(true);
                 });

                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
            }
        }
        else if (i == 2)
        {
            if (!PlayerPrefs.HasKey("Lucky2"))
            {
                luckyChestBallTransform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                luckyChestBallTransform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                luckyChestBallTransform.GetChild(0).GetChild(2).gameObject.SetActive(true);

                luckyChestBallTransform.gameObject.SetActive(true);
            }
            else
            {
                string consumableId = "soccer_lucky_chest_2";


                UnityStringEvent onPurchaseSuccess = new UnityStringEvent();
                onPurchaseSuccess.AddListener(delegate (string result)
                {
                    luckyChestBallTransform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    luckyChestBallTransform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                    luckyChestBallTransform.GetChild(0).GetChild(2).gameObject.SetActive(true);

                    luckyChestBallTransform.gameObject.SetActive(true);
                });
                LormeTix.Bridge.BridgeController.instance.PurchaseProduct(consumableId, onPurchaseSuccess);
            }
        }
    }

    /// <summary>
    /// Uses the same date form as RealTime.date. The empty result on an exception makes checkDate
    /// keep the stored deal.
    /// </summary>
    public string getTime()
    {
        try
        {
            DateTime date1 = DateTime.Now;
            string format = "dd:MM:yyyy";
            return date1.ToString(format);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// The value comes first and the key second. The prefs are flushed after every write, and the
    /// method always returns true.
    /// </summary>
    public bool setKey(string value, string key)
    {
        PlayerPrefs.SetString(key, value);
        save();
        return true;
    }
    public bool setKey(int value, string key)
    {
        PlayerPrefs.SetInt(key, value);
        save();

        return true;
    }
    /// <summary>
    /// Returns an empty string when the key is absent.
    /// </summary>
    public string getKey(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        return string.Empty;
    }
    /// <summary>
    /// A call with a second argument reaches this overload, while getKey(key) alone resolves to the
    /// string overload. Returns 0 when the key is absent.
    /// </summary>
    public int getKey(string key, int i = 0)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return 0;
    }

    public void save()
    {
        // Writes pending PlayerPrefs changes to storage.
        PlayerPrefs.Save();
    }
}
