/*
 * Keeps a once-per-second clock loop that records local time as whole seconds and minutes since
 * 1970 and a day:month:year string, then uses those values to update the daily gift and gift box
 * timers. Start schedules getTime after one second, and getTime reschedules itself, so the loop
 * keeps going after the first call. Each tick, getTime sets seconds, minutes and date before it
 * calls setTimeOnline, which reads them. setTimeOnline then reads the save keys, rewrites the gift
 * key and sends display strings to the UI controller.
 */
using UnityEngine;

public class RealTime : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it unchanged.
    /// </summary>
    public static RealTime instance;
    public int minutes = 0;
    public int seconds = 0;
    public string date;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        // Starts the one-second loop; getTime schedules the next call itself.
        Invoke("getTime", 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void getTime()
    {
        try
        {
            System.DateTime date1 = System.DateTime.Now;
            // A tick is 100 ns, so dividing by 10,000,000 gives whole seconds. DateTime.Now is
            // local time, so this counts from local midnight of the 1970 start date, not UTC.
            seconds = (int)((date1.Ticks - new System.DateTime(1970, 1, 1).Ticks) / 10000000);
            minutes = seconds / 60;
            // Two-digit day and month and a four-digit year, separated by colons;
            // ShopController.getTime builds the same form.
            string format = "dd:MM:yyyy";

            date = date1.ToString(format);
            setTimeOnline();
        }
        catch (System.Exception)
        {

        }
        // Outside the try, so a throwing tick (such as a malformed save key) still schedules the
        // next one.
        Invoke("getTime", 1);
    }
    /// <summary>
    /// Pads each part to two digits: 125 gives "02:05" and 3 gives "00:03". Minutes past 99 keep
    /// all their digits, so 6000 gives "100:00". Zero or negative input returns "open".
    /// </summary>
    public string convertSecondToMinute(int second)
    {
        if (second > 0)
        {
            string minutePart = (second / 60) + "";
            string secondPart = (second % 60) + "";
            if (minutePart.Length == 1)
            {
                minutePart = "0" + minutePart;
            }
            if (secondPart.Length == 1)
            {
                secondPart = "0" + secondPart;
            }
            return minutePart + ":" + secondPart;
        }
        return "open";

    }
    /// <summary>
    /// The gift key has the form date_step_remaining, and a malformed key throws into getTime's
    /// catch block. A new day, or step 7 on a new day, resets it to step 1 with day seconds left;
    /// the same day counts down by tickSeconds each tick.
    /// </summary>
    void setTimeOnline()
    {
        string keyGiftGet = SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.gift]);
        string keyGiftGetTemp = string.Empty;
        string stringFirstGift = string.Empty;
        // tickSeconds is subtracted once per call, matching the one-second loop. day is in
        // seconds, so it displays as "00:03".
        int tickSeconds = 1;
        int day = 3;
        if (keyGiftGet.Split('_')[1] != "7")
        {
            if (int.Parse(keyGiftGet.Split('_')[2]) > 0)
            {
                if (keyGiftGet.Split('_')[0] != date)
                {
                    keyGiftGetTemp = date + "_1_" + day;
                    stringFirstGift = date + "_1_" + convertSecondToMinute(day);
                }
                else
                {
                    // Same date: key "D_2_3" is saved as "D_2_2" and shown as "D_2_00:02".
                    keyGiftGetTemp = date + "_" + keyGiftGet.Split('_')[1] + "_" + (int.Parse(keyGiftGet.Split('_')[2]) - tickSeconds);
                    stringFirstGift = date + "_" + keyGiftGet.Split('_')[1] + "_" + convertSecondToMinute(int.Parse(keyGiftGet.Split('_')[2]) - tickSeconds);
                }
                SaveGame.instance.setKey(keyGiftGetTemp, StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.gift]);
            }
            else
            {
                // With no time left and step not 7, the saved key is not rewritten, even after the
                // date changes. The display gets "open" from convertSecondToMinute(0).
                stringFirstGift = keyGiftGet.Split('_')[0] + "_" + keyGiftGet.Split('_')[1] + "_" + convertSecondToMinute(0);
            }
        }
        else
        {
            if (keyGiftGet.Split('_')[0] != date)
            {
                keyGiftGetTemp = date + "_1_" + day;
                stringFirstGift = date + "_1_" + convertSecondToMinute(day);
                SaveGame.instance.setKey(keyGiftGetTemp, StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.gift]);
            }
            else
            {
                // Step 7 on the same day shows the stored key as is, with the remaining seconds
                // left unformatted.
                stringFirstGift = keyGiftGet;
            }
        }
        string[] timeTextGiftBox = new string[4];
        // Four gift boxes, read from four consecutive save-key slots that start at
        // giftBox. Each value is name_duration_startSeconds, or "Null" for an empty slot.
        for (int i = 0; i < 4; i++)
        {
            string keyGiftBoxGet = SaveGame.instance.getKey(StaticVar.keySaveGame[(int)StaticVar.KeySaveGame.giftBox + i]);
            if (keyGiftBoxGet.Split('_')[0] != "Null")
            {
                // A start of 0 marks a box that has not begun unlocking.
                if (int.Parse(keyGiftBoxGet.Split('_')[2]) == 0)
                {
                    timeTextGiftBox[i] = keyGiftBoxGet.Split('_')[0] + "_" + "Start\nUnlocking" + "_" + "Null";
                }
                else
                {
                    // Still unlocking while duration is at least the time elapsed since start. For
                    // start 1000, duration 300 and seconds 1100, 200 seconds remain, shown as
                    // "03:20". At exactly zero left, the label is "open".
                    if (int.Parse(keyGiftBoxGet.Split('_')[1]) >= seconds - int.Parse(keyGiftBoxGet.Split('_')[2]))
                    {
                        timeTextGiftBox[i] = keyGiftBoxGet.Split('_')[0] + "_" + convertSecondToMinute(-seconds + int.Parse(keyGiftBoxGet.Split('_')[2]) + int.Parse(keyGiftBoxGet.Split('_')[1])) + "_0";
                    }
                    else
                    {
                        timeTextGiftBox[i] = keyGiftBoxGet.Split('_')[0] + "_" + "Tap to open" + "_" + keyGiftBoxGet.Split('_')[2];
                    }
                }
            }
            else
            {
                timeTextGiftBox[i] = "Null_" + "00:00" + "_0";
            }

        }
        // The gift timers reach the UI only while a MenuController instance exists.
        if (MenuController.instance != null)
        {
            UIController.instance.setTimeGift(stringFirstGift, timeTextGiftBox);
        }
    }
    /// <summary>
    /// The same mm:ss padding as convertSecondToMinute, but without the positive check, so 0 gives
    /// "00:00".
    /// </summary>
    public string secondToString(int second)
    {
        string minutePart = (second / 60) + "";
        string secondPart = (second % 60) + "";
        if (minutePart.Length == 1)
        {
            minutePart = "0" + minutePart;
        }
        if (secondPart.Length == 1)
        {
            secondPart = "0" + secondPart;
        }
        return minutePart + ":" + secondPart;

    }
}
