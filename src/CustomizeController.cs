/*
 * Drives the team-customize screen: it reads the saved lineup (a JSON array of kicker IDs) and
 * formation code from SaveGame, builds the kicker and ball shop lists from Mode's data, places
 * formation slots from the StaticVar formation strings, and writes the player's changes back. A
 * formation code packs a group in its tens digit (0, 1 or 2, filling 5, 6 or 7 slots) and a
 * variant in its units digit, so every lookup splits it with /10 and %10. Formation changes all
 * end in loadCustomize, which re-reads the save and redraws in a fixed order: labels and buttons,
 * slot positions, Mode's formation kickers, the kicker list, slot sprites, then balls. kickerIDs,
 * formationChoose and chooseKicker are shared by these methods; chooseKicker holds a 1-based slot
 * number while a slot is being replaced and -1 otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class CustomizeController : MonoBehaviour
{

    /// <summary>
    /// Set by Awake only while empty, so the first controller to wake keeps the slot.
    /// </summary>
    public static CustomizeController instance;

    public GameObject customizePanel, customizePanel2, kickerListParent;

    public GameObject multiplayerPanel;
    public Transform ballList;
    /// <summary>
    /// Containers for the kicker shop items by star tier: 1–2 stars go to Normal, 3 to Star, 4–5 to
    /// SuperStar.
    /// </summary>
    public Transform kickerListNormal, kickerListStar, kickerListSuperStar;
    public GameObject ballListPanel;

    /// <summary>
    /// Current formation code as read from save key 3; the tens digit selects the group and the
    /// units digit the variant.
    /// </summary>
    public int formationChoose;
    /// <summary>
    /// Lineup in slot order, parsed from save key 1; entry j is drawn into formation slot j, and
    /// changeKicker writes entry chooseKicker - 1.
    /// </summary>
    public List<string> kickerIDs;
    /// <summary>
    /// 1-based slot number taken from the pressed slot's name, or -1 when no slot is open for
    /// replacement.
    /// </summary>
    public int chooseKicker;

    /// <summary>
    /// The nine valid formation codes in stepping order; a code's position + 1 is the "Team N"
    /// number, so 11 at position 4 shows "Team 5", and next/previous move one position along this
    /// array.
    /// </summary>
    private int[] formationNumber = { 0, 1, 2, 10, 11, 12, 20, 21, 22 };
    /// <summary>
    /// Kicker ID that upgradeOk searches for in the saved block data; upgradeOk clears it after a
    /// successful upgrade.
    /// </summary>
    public string nameKickerUpgrade = string.Empty;

    /// <summary>
    /// Resets shared state before Start reads the save, so no slot starts selected.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        chooseKicker = -1;
        kickerIDs = new List<string>();
        nameKickerUpgrade = string.Empty;
    }

    // Use this for initialization
    void Start()
    {
        // The customize data must load before the default button layouts are placed.
        loadCustomize();
        loadDefaultFormationButton();
    }

    /// <summary>
    /// Rebuilds the whole customize screen from the save; each formation change calls it to redraw
    /// after writing the new code.
    /// </summary>
    public void loadCustomize()
    {
        kickerIDs = new List<string>();
        // Save key 1 holds the lineup as a JSON array; each element becomes a string through
        // SimpleJSON's implicit conversion.
        JSONNode node = JSONNode.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[1]));
        for (int i = 0; i < node.Count; i++)
        {
            kickerIDs.Add(node[i]);
        }
        

        // Falls back to code 0 when no formation has been saved yet.
        formationChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0);
        // A code missing from formationNumber gives IndexOf -1, so the label would read "Team 0".
        customizePanel.transform.GetChild(0).GetChild(2).GetChild(2).GetComponent<Text>().text = "Team " + (System.Array.IndexOf(formationNumber, formationChoose) + 1);
        // The one-argument overload highlights the customizePanel2 buttons; the two-argument one
        // serves the multiplayer panels.
        setFormationButton(formationChoose);
        setFormationKicker(formationChoose);
        // Mode refreshes its formation kickers before the kicker list and slot sprites are redrawn
        // from the lineup.
        Mode.instance.loadFormationKicker();
        loadKicker();
        updateFormation(formationChoose);
        loadBall();
    }

    /// <summary>
    /// Clears the three tier containers and creates one shop item per kicker in Mode's data,
    /// setting each item's sprite, level text, lineup mark, price or upgrade marker, stars, stats
    /// and block progress.
    /// </summary>
    public void loadKicker()
    {
        // Mode's data is reloaded first so levels and block counts changed by an upgrade show up.
        Mode.instance.loadKickerData();
        List<KickerInfo> kickerData = Mode.instance.kickerData;
        List<string> kickerOwned = Mode.instance.kickerOwned;
        // Unity's Destroy takes effect at the end of the frame, so the old items still sit under
        // the container alongside the new ones for the rest of this frame.
        if (kickerListNormal.GetChildCount() > 0)
        {
            foreach (Transform tran in kickerListNormal)
            {
                Destroy(tran.gameObject);
            }
        }
        if (kickerListStar.GetChildCount() > 0)
        {
            foreach (Transform tran in kickerListStar)
            {
                Destroy(tran.gameObject);
            }
        }
        if (kickerListSuperStar.GetChildCount() > 0)
        {
            foreach (Transform tran in kickerListSuperStar)
            {
                Destroy(tran.gameObject);
            }
        }

        // Only star values 1 to 5 pick a prefab and a container.
        for (int i = 0; i < kickerData.Count; i++)
        {
            GameObject item = null;
            if (kickerData[i].star == 4 || kickerData[i].star == 5)
            {
                item = Instantiate(PrefapsList.instance.kickerCustomerList[2], kickerListSuperStar);
            }
            else if (kickerData[i].star == 3)
            {
                item = Instantiate(PrefapsList.instance.kickerCustomerList[1], kickerListStar);
            }
            else if (kickerData[i].star == 2 || kickerData[i].star == 1)
            {
                item = Instantiate(PrefapsList.instance.kickerCustomerList[0], kickerListNormal);
            }
            // Each item is named with its kicker ID.
            item.name = kickerData[i].iD;
            item.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + "Kickers" + "/" + kickerData[i].iD);
            item.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
            // Scales the portrait to a fixed height of 218 while keeping its aspect ratio: a
            // native 100×200 sprite becomes 109×218.
            item.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(item.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x / item.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.y * 218, 218);
            Transform tran = item.transform;

            tran.GetChild(0).GetChild(0).GetComponent<Text>().text = kickerData[i].name + ".  " + "Lv" + kickerData[i].level;
            // Kickers already in the lineup show child 7 instead of child 1.
            if (kickerIDs.IndexOf(kickerData[i].iD) >= 0)
            {
                tran.GetChild(7).gameObject.SetActive(true);
                tran.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                tran.GetChild(7).gameObject.SetActive(false);
                tran.GetChild(1).gameObject.SetActive(true);
            }

            // Owned kickers hide both price tags (child 2 for gold, child 3 for money); child 4,
            // the upgrade marker, is shown only when enough blocks are collected.
            if (kickerOwned.IndexOf(kickerData[i].iD) >= 0)
            {
                tran.GetChild(2).gameObject.SetActive(false);
                tran.GetChild(3).gameObject.SetActive(false);
                tran.GetChild(4).gameObject.SetActive(false);
                // levelKicker is indexed by level - 1, so a level-1 kicker checks entry 0; the
                // level < 6 guard treats 6 as the top level.
                if (kickerData[i].level < 6 && kickerData[i].blockCount >= StaticVar.levelKicker[kickerData[i].level - 1])
                {
                    tran.GetChild(4).gameObject.SetActive(true);
                }
            }
            else
            {
                // Type 0 items are priced in gold through convertGoldIntToString; any other type
                // shows the cost with a "$" prefix.
                if (kickerData[i].type == 0)
                {
                    tran.GetChild(1).gameObject.SetActive(false);
                    tran.GetChild(2).gameObject.SetActive(true);
                    tran.GetChild(3).gameObject.SetActive(false);
                    tran.GetChild(2).GetChild(0).GetComponent<Text>().text = StaticVar.convertGoldIntToString(kickerData[i].cost) + "";
                    tran.GetChild(4).gameObject.SetActive(false);
                }
                else
                {
                    tran.GetChild(1).gameObject.SetActive(false);
                    tran.GetChild(3).gameObject.SetActive(true);
                    tran.GetChild(2).gameObject.SetActive(false);
                    tran.GetChild(3).GetChild(0).GetComponent<Text>().text = "$" + kickerData[i].cost;
                    tran.GetChild(4).gameObject.SetActive(false);
                }

            }
            // The star row turns on only the icon at index star - 1; the freshly created prefab
            // supplies the other icons' initial state.
            tran.GetChild(5).GetChild(0).GetChild(kickerData[i].star - 1).gameObject.SetActive(true);
            tran.GetChild(5).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = kickerData[i].force + "";
            tran.GetChild(5).GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + kickerData[i].gold + " %";
            // Speed shows as a range: min 10 and max 30 display "20 - 30", since the first number
            // is max minus min.
            tran.GetChild(5).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = (kickerData[i].maxSpeed - kickerData[i].minSpeed) + " - " + kickerData[i].maxSpeed;



            // Below level 6 the bar shows blocks against the next threshold: 3 blocks of a
            // threshold of 10 read "3/10" with fill 0.3, and reaching the threshold turns on the
            // upgrade marker.
            if (kickerData[i].level < 6)
            {
                tran.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = kickerData[i].blockCount + "/" + StaticVar.levelKicker[kickerData[i].level - 1];
                // The float cast keeps the ratio from truncating to 0 under integer division.
                tran.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().fillAmount = (float)kickerData[i].blockCount / StaticVar.levelKicker[kickerData[i].level - 1];
                if (kickerData[i].blockCount >= StaticVar.levelKicker[kickerData[i].level - 1])
                {
                    tran.GetChild(4).gameObject.SetActive(true);
                }
            }
            else
            {
                // At level 6 or above the bar is full, reads "level max", and the upgrade marker
                // stays off.
                tran.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = "level max";
                tran.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().fillAmount = 1;
                tran.GetChild(4).gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Rebuilds the ball list from Mode's ball data without reloading it, marking the chosen ball,
    /// pricing the ones not owned, and showing the chosen ball's sprite on the customize panel.
    /// </summary>
    public void loadBall()
    {
        List<BallData> ballData = Mode.instance.ballData;
        string[] ballOwned = Mode.instance.ballOwned;
        string ballChoose = Mode.instance.ballChoose;
        if (ballList.GetChildCount() > 0)
        {
            foreach (Transform tran in ballList)
            {
                Destroy(tran.gameObject);
            }
        }

        for (int i = 0; i < ballData.Count; i++)
        {
            // ballCustomerList is indexed by star - 1, so a 1-star ball uses prefab 0.
            GameObject item = Instantiate(PrefapsList.instance.ballCustomerList[ballData[i].star - 1], ballList);
            item.name = ballData[i].id;
            Transform tran = item.transform;
            tran.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Balls/" + ballData[i].id);
            tran.GetChild(0).GetChild(0).GetComponent<Text>().text = ballData[i].name;
            // The chosen ball shows child 5 instead of child 1.
            if (ballChoose == ballData[i].id)
            {
                tran.GetChild(5).gameObject.SetActive(true);
                tran.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                tran.GetChild(5).gameObject.SetActive(false);
                tran.GetChild(1).gameObject.SetActive(true);
            }
            // Owned balls hide both price tags; the gold/money split below matches the kicker
            // list.
            if (System.Array.IndexOf(ballOwned, ballData[i].id) >= 0)
            {
                tran.GetChild(2).gameObject.SetActive(false);
                tran.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                // A ball not owned cannot be chosen, as a kicker not owned.
                tran.GetChild(1).gameObject.SetActive(false);
                if (ballData[i].type == 0)
                {
                    tran.GetChild(2).gameObject.SetActive(true);
                    tran.GetChild(3).gameObject.SetActive(false);
                    tran.GetChild(2).GetChild(0).GetComponent<Text>().text = StaticVar.convertGoldIntToString(ballData[i].cost) + "";
                }
                else
                {
                    tran.GetChild(3).gameObject.SetActive(true);
                    tran.GetChild(2).gameObject.SetActive(false);
                    tran.GetChild(3).GetChild(0).GetComponent<Text>().text = "$" + ballData[i].cost;
                }
            }


            // The stats panel of a ball is child 4, where a kicker's is child 5.
            tran.GetChild(4).GetChild(0).GetChild(ballData[i].star - 1).gameObject.SetActive(true);
            tran.GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = ballData[i].force + " %";
            tran.GetChild(4).GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = ballData[i].gold + " %";

        }
        // After the rebuild the joystick's force is re-read through getForce, only when a Joystick
        // instance exists.
        if (Joystick.instance != null)
        {
            Joystick.instance.force = Joystick.instance.getForce();
        }
        // Shows the chosen ball's sprite on the customize panel.
        customizePanel.transform.GetChild(0).GetChild(0).GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Balls/" + ballChoose);


    }

    /// <summary>
    /// Saves the ball ID under key 26, reads it back into Mode.ballChoose, then redraws the list so
    /// the new choice is marked.
    /// </summary>
    public void changeBall(string id)
    {
        SaveGame.instance.setKey(id, StaticVar.keySaveGame[26]);
        Mode.instance.ballChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[26]);
        loadBall();
    }

    /// <summary>
    /// The parameter hides the field of the same name; it re-reads the lineup from key 1 and loads
    /// each kicker's sprite into the slots of the selected formation.
    /// </summary>
    public void updateFormation(int formationChoose)
    {
        kickerIDs = new List<string>();
        JSONNode node = JSONNode.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[1]));
        for (int i = 0; i < node.Count; i++)
        {
            kickerIDs.Add(node[i]);
        }


        // Code 21 selects group child 2, variant child 1, a 7-slot formation.
        Transform formation = customizePanel.transform.GetChild(0).GetChild(0).GetChild(formationChoose / 10).GetChild(formationChoose % 10);
        // The lineup must hold at least 5, 6 or 7 IDs for groups 0, 1 and 2, since slot j reads
        // kickerIDs[j].
        if (formationChoose < 10)
        {
            for (int j = 0; j < 5; j++)
            {
                Transform kicker = formation.GetChild(j).GetChild(0);
                kicker.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + "Kickers" + "/" + kickerIDs[j]);
                kicker.GetComponent<Image>().SetNativeSize();
                Vector2 size = kicker.GetComponent<RectTransform>().sizeDelta;
                // Each slot portrait is scaled to height 90 with its aspect kept, as in loadKicker
                // with 218.
                kicker.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x / size.y * 90, 90);
            }
        }
        else if (formationChoose < 20)
        {
            for (int j = 0; j < 6; j++)
            {
                Transform kicker = formation.GetChild(j).GetChild(0);
                kicker.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + "Kickers" + "/" + kickerIDs[j]);
                kicker.GetComponent<Image>().SetNativeSize();
                Vector2 size = kicker.GetComponent<RectTransform>().sizeDelta;
                kicker.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x / size.y * 90, 90);
            }
        }
        else
        {
            for (int j = 0; j < 7; j++)
            {
                Transform kicker = formation.GetChild(j).GetChild(0);
                kicker.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + "Kickers" + "/" + kickerIDs[j]);
                kicker.GetComponent<Image>().SetNativeSize();
                Vector2 size = kicker.GetComponent<RectTransform>().sizeDelta;
                kicker.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x / size.y * 90, 90);
            }
        }



    }

    /// <summary>
    /// Opens the kicker picker for a lineup slot: the slot's name is parsed as its 1-based number,
    /// and a non-numeric name makes int.Parse throw.
    /// </summary>
    public void chooseKickerClickDown(GameObject i)
    {
        chooseKicker = int.Parse(i.name);
        // The picker's preview image is loaded by the sprite name shown in the pressed slot.
        kickerListParent.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Kickers/" + i.transform.GetChild(0).GetComponent<Image>().sprite.name);
        // Inside the picker, child 0 of the group at child 3 is turned on and child 1 off before
        // the popup opens.
        instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(true);
        instance.kickerListParent.transform.GetChild(0).GetChild(0).GetChild(3).GetChild(1).gameObject.SetActive(false);
        kickerListParent.SetActive(true);
        // The popup is activated first so the scale animation plays on a visible object.
        UIController.instance.popupScaleVertical(kickerListParent.transform.GetChild(0).gameObject, 0.7f);
        UIController.instance.onMusic(12);
    }

    /// <summary>
    /// Clears the slot selection and animates the picker closed.
    /// </summary>
    public void chooseKickerClickUp(GameObject i)
    {
        chooseKicker = -1;
        UIController.instance.onMusic(12);
        // iTween shrinks the popup horizontally to zero width and then calls
        // setActiveFalsePopupOff on the target object, passing it the popup itself, whose parent
        // the handler hides.
        iTween.ScaleTo(kickerListParent.transform.GetChild(0).gameObject,
                          iTween.Hash("scale", new Vector3(0, 1, 1),
                                      "time", 0.25f,
                                      "easetype", iTween.EaseType.easeOutQuint,
                                      "oncomplete", "setActiveFalsePopupOff",
                                      "oncompleteparams", kickerListParent.transform.GetChild(0).gameObject));
    }

    /// <summary>
    /// Puts kicker ID into the selected slot, saves the lineup and closes the picker; with no slot
    /// selected it only redraws.
    /// </summary>
    public void changeKicker(string ID)
    {
        if (chooseKicker >= 0)
        {
            // An ID already in the lineup is rejected; the early return also skips the redraw
            // below.
            for (int i = 0; i < kickerIDs.Count; i++)
            {
                if (kickerIDs[i] == ID)
                {
                    return;
                }
            }
            // chooseKicker is 1-based, so slot 3 writes kickerIDs[2].
            kickerIDs[chooseKicker - 1] = ID;
            JSONArray lineup = new JSONArray();
            for (int i = 0; i < kickerIDs.Count; i++)
            {

                lineup.Add(kickerIDs[i]);
            }
            // The same lineup string is written to keys 1 and 2.
            SaveGame.instance.setKey(lineup.ToString(), StaticVar.keySaveGame[1]);
            SaveGame.instance.setKey(lineup.ToString(), StaticVar.keySaveGame[2]);
            chooseKickerClickUp(kickerListParent.transform.GetChild(0).gameObject);
        }
        // The redraw runs whether or not a slot was selected, refreshing the lineup marks, Mode's
        // formation kickers and the slot sprites.
        loadKicker();
        Mode.instance.loadFormationKicker();
        updateFormation(formationChoose);

    }

    /// <summary>
    /// Switches to formation code i only when it is below the value at key 21; a stored 12 allows
    /// 0, 1, 2, 10 and 11 but not 12.
    /// </summary>
    public void chooseFormation(int i)
    {
        if (SaveGame.instance.getKey(StaticVar.keySaveGame[21], 0) > i)
        {
            // Keys 3 and 4 both get the new code.
            SaveGame.instance.setKey(i, StaticVar.keySaveGame[3]);
            SaveGame.instance.setKey(i, StaticVar.keySaveGame[4]);
            Mode.instance.loadFormationKicker();
            UIController.instance.onMusic(12);
            loadCustomize();
        }
    }



    /// <summary>
    /// Steps to the next code in formationNumber when it is below the value at key 21.
    /// </summary>
    public void chooseFormationNext()
    {
        int currentChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0);
        int index = System.Array.IndexOf(formationNumber, currentChoose);
        int max = SaveGame.instance.getKey(StaticVar.keySaveGame[21], 0);
        // With current code 2 and a stored 11 the step goes to 10; with a stored 10 it does not,
        // since 10 is not below 10.
        if ((index < formationNumber.Length - 1) && formationNumber[index] < max && max > formationNumber[index + 1])
        {
            SaveGame.instance.setKey(formationNumber[index + 1], StaticVar.keySaveGame[3]);
            SaveGame.instance.setKey(formationNumber[index + 1], StaticVar.keySaveGame[4]);
            Mode.instance.loadFormationKicker();
            UIController.instance.onMusic(12);
            loadCustomize();
        }
    }

    /// <summary>
    /// Steps back one code with no check against key 21, since earlier codes are smaller.
    /// </summary>
    public void chooseFormationPrevious()
    {
        int currentChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0);
        int index = System.Array.IndexOf(formationNumber, currentChoose);
        // A code not found (index -1) or already first (index 0) leaves the formation unchanged.
        if (index > 0)
        {
            SaveGame.instance.setKey(formationNumber[index - 1], StaticVar.keySaveGame[3]);
            SaveGame.instance.setKey(formationNumber[index - 1], StaticVar.keySaveGame[4]);
            Mode.instance.loadFormationKicker();
            UIController.instance.onMusic(12);
            loadCustomize();
        }
    }

    /// <summary>
    /// For player 1, j of -1 only redraws the buttons from the saved code; otherwise j is saved to
    /// key 3 alone when below the value at key 21, and the customize screen is reloaded.
    /// </summary>
    public void chooseFormationPlayer1(int j)
    {
        if (j == -1)
        {
            setFormationButton(0, -1);
        }
        else if (SaveGame.instance.getKey(StaticVar.keySaveGame[21], 0) > j)
        {
            SaveGame.instance.setKey(j, StaticVar.keySaveGame[3]);
            Mode.instance.loadFormationKicker();
            loadCustomize();
            setFormationButton(0, j);
            UIController.instance.onMusic(12);
        }
    }

    /// <summary>
    /// For player 2, the code goes to key 4 alone; unlike player 1, the customize screen is not
    /// reloaded.
    /// </summary>
    public void chooseFormationPlayer2(int j)
    {
        if (j == -1)
        {
            setFormationButton(1, -1);
        }
        else if (SaveGame.instance.getKey(StaticVar.keySaveGame[21], 0) > j)
        {
            SaveGame.instance.setKey(j, StaticVar.keySaveGame[4]);
            Mode.instance.loadFormationKicker();
            setFormationButton(1, j);
            UIController.instance.onMusic(12);
        }
    }

    /// <summary>
    /// Redraws one multiplayer formation grid: i 0 uses multiplayerPanel child 0, any other i uses
    /// child 1, and j is the code to highlight, with -1 meaning the saved code for that player.
    /// </summary>
    public void setFormationButton(int i, int j)
    {
        if (j == -1)
        {
            if (i == 0)
            {
                j = SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0);
            }
            else
            {
                j = SaveGame.instance.getKey(StaticVar.keySaveGame[4], 0);
            }
        }
        // The value at key 21 limits which grid buttons show unlocked.
        int max = SaveGame.instance.getKey(StaticVar.keySaveGame[21], 0);
        if (i == 0)
        {
            Transform formation = multiplayerPanel.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0);
            // formationChoose is refreshed from key 3 here whichever player is drawn.
            formationChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0);
            // All nine buttons are first dimmed to alpha 0.6 with their last child hidden; groups
            // 1 and 2 also show their second-to-last child as the lock overlay.
            for (int p = 0; p < 3; p++)
            {
                for (int j1 = 0; j1 < 3; j1++)
                {
                    formation.GetChild(p).GetChild(j1).GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
                    formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 1).gameObject.SetActive(false);
                    if (p == 1 || p == 2)
                    {
                        formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 2).gameObject.SetActive(true);
                    }
                    else
                    {
                        formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                    }
                }
            }
            if (max > 10)
            {
                // max % 10 % 4 gives how many variants of the group have their lock overlay
                // hidden. For example max 12 gives 2, so variants 0 and 1 of group 1 show
                // unlocked; above 20 all three do. Group 0 never shows the overlay.
                for (int j1 = 0; j1 < (max > 20 ? 3 : max % 10 % 4); j1++)
                {
                    formation.GetChild(1).GetChild(j1).GetChild(formation.GetChild(1).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                }
            }
            // A max above 20 uses the same count for group 2.
            if (max > 20)
            {
                for (int j1 = 0; j1 < max % 10 % 4; j1++)
                {
                    formation.GetChild(2).GetChild(j1).GetChild(formation.GetChild(2).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                }
            }


            // The chosen code's button is drawn at full alpha with its last child shown; j % 10
            // picks the variant inside the group.
            if (j < 10)
            {
                formation.transform.GetChild(0).GetChild(j % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                formation.GetChild(0).GetChild(j % 10).GetChild(formation.GetChild(0).GetChild(j % 10).childCount - 1).gameObject.SetActive(true);
            }
            else if (j < 20)
            {
                formation.transform.GetChild(1).GetChild(j % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                formation.GetChild(1).GetChild(j % 10).GetChild(formation.GetChild(1).GetChild(j % 10).childCount - 1).gameObject.SetActive(true);
            }
            else
            {
                formation.transform.GetChild(2).GetChild(j % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                formation.GetChild(2).GetChild(j % 10).GetChild(formation.GetChild(2).GetChild(j % 10).childCount - 1).gameObject.SetActive(true);
            }


        }
        else
        {
            // Player 2 grid: the same steps as player 1, on multiplayerPanel child 1.
            Transform formation = multiplayerPanel.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0);
            // As in the player 1 branch, formationChoose comes from key 3, not key 4.
            formationChoose = SaveGame.instance.getKey(StaticVar.keySaveGame[3], 0);
            for (int p = 0; p < 3; p++)
            {
                for (int j1 = 0; j1 < 3; j1++)
                {
                    formation.GetChild(p).GetChild(j1).GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
                    formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 1).gameObject.SetActive(false);
                    if (p == 1 || p == 2)
                    {
                        formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 2).gameObject.SetActive(true);
                    }
                    else
                    {
                        formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                    }
                }
            }
            // Unlock counts follow the player 1 rule: a stored 12 unlocks two variants of group 1,
            // and a stored 21 unlocks all of group 1 and one of group 2.
            if (max > 10)
            {
                for (int j1 = 0; j1 < (max > 20 ? 3 : max % 10 % 4); j1++)
                {
                    formation.GetChild(1).GetChild(j1).GetChild(formation.GetChild(1).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                }
            }
            if (max > 20)
            {
                for (int j1 = 0; j1 < max % 10 % 4; j1++)
                {
                    formation.GetChild(2).GetChild(j1).GetChild(formation.GetChild(2).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                }
            }


            // Highlights code j on the player 2 grid.
            if (j < 10)
            {
                formation.transform.GetChild(0).GetChild(j % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                formation.GetChild(0).GetChild(j % 10).GetChild(formation.GetChild(0).GetChild(j % 10).childCount - 1).gameObject.SetActive(true);
            }
            else if (j < 20)
            {
                formation.transform.GetChild(1).GetChild(j % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                formation.GetChild(1).GetChild(j % 10).GetChild(formation.GetChild(1).GetChild(j % 10).childCount - 1).gameObject.SetActive(true);
            }
            else
            {
                formation.transform.GetChild(2).GetChild(j % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                formation.GetChild(2).GetChild(j % 10).GetChild(formation.GetChild(2).GetChild(j % 10).childCount - 1).gameObject.SetActive(true);
            }
        }


    }

    /// <summary>
    /// Shows only the selected formation's slot group under customizePanel and moves each slot to
    /// its position in the matching StaticVar formation string.
    /// </summary>
    private void setFormationKicker(int i)
    {
        Transform formationList = customizePanel.transform.GetChild(0).GetChild(0);
        // All nine formation containers are hidden before the selected one is shown, so switching
        // never leaves two visible.
        formationList.GetChild(0).GetChild(0).gameObject.SetActive(false);
        formationList.GetChild(0).GetChild(1).gameObject.SetActive(false);
        formationList.GetChild(0).GetChild(2).gameObject.SetActive(false);
        formationList.GetChild(1).GetChild(0).gameObject.SetActive(false);
        formationList.GetChild(1).GetChild(1).gameObject.SetActive(false);
        formationList.GetChild(1).GetChild(2).gameObject.SetActive(false);
        formationList.GetChild(2).GetChild(0).gameObject.SetActive(false);
        formationList.GetChild(2).GetChild(1).gameObject.SetActive(false);
        formationList.GetChild(2).GetChild(2).gameObject.SetActive(false);
        if (i < 10)
        {
            formationList.GetChild(0).GetChild(i % 10).gameObject.SetActive(true);
            Transform formation = formationList.GetChild(0).GetChild(i % 10);
            // The string holds one array per variant; i % 10 picks the variant's array of "x_y"
            // entries.
            JSONNode dataMap = JSONNode.Parse(StaticVar.Formation_5)[i % 10];
            foreach (Transform kicker in formation.transform)
            {
                // A slot's name is its 1-based number, so slot "3" reads entry 2.
                string t = dataMap[int.Parse(kicker.name) - 1];
                // Entry "2_-1" places the slot at (164, -80), x scaled by 82 and y by 80.
                kicker.GetComponent<RectTransform>().localPosition = new Vector3(float.Parse(t.Split('_')[0]) * 82, float.Parse(t.Split('_')[1]) * 80, 0);
            }

        }
        else if (i < 20)
        {
            formationList.GetChild(1).GetChild(i % 10).gameObject.SetActive(true);
            Transform formation = formationList.GetChild(1).GetChild(i % 10);
            JSONNode dataMap = JSONNode.Parse(StaticVar.Formation_6)[i % 10];
            foreach (Transform kicker in formation.transform)
            {
                string t = dataMap[int.Parse(kicker.name) - 1];
                kicker.GetComponent<RectTransform>().localPosition = new Vector3(float.Parse(t.Split('_')[0]) * 82, float.Parse(t.Split('_')[1]) * 80, 0);
            }
        }
        else
        {
            formationList.GetChild(2).GetChild(i % 10).gameObject.SetActive(true);
            Transform formation = formationList.GetChild(2).GetChild(i % 10);
            JSONNode dataMap = JSONNode.Parse(StaticVar.Formation_7)[i % 10];
            foreach (Transform kicker in formation.transform)
            {
                string t = dataMap[int.Parse(kicker.name) - 1];
                kicker.GetComponent<RectTransform>().localPosition = new Vector3(float.Parse(t.Split('_')[0]) * 82, float.Parse(t.Split('_')[1]) * 80, 0);
            }
        }
    }

    /// <summary>
    /// Redraws the formation grid on customizePanel2 with the same dim, lock and unlock rules as
    /// the multiplayer grids, then highlights code i.
    /// </summary>
    private void setFormationButton(int i)
    {
        int max = SaveGame.instance.getKey(StaticVar.keySaveGame[21], 0);
        Transform formation = customizePanel2.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0);
        for (int p = 0; p < 3; p++)
        {
            for (int j1 = 0; j1 < 3; j1++)
            {
                formation.GetChild(p).GetChild(j1).GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
                formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 1).gameObject.SetActive(false);
                if (p == 1 || p == 2)
                {
                    formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 2).gameObject.SetActive(true);
                }
                else
                {
                    formation.GetChild(p).GetChild(j1).GetChild(formation.GetChild(p).GetChild(j1).childCount - 2).gameObject.SetActive(false);
                }
            }
        }
        // The unlock count comes from the value at key 21 as in the multiplayer grids.
        if (max > 10)
        {
            for (int j1 = 0; j1 < (max > 20 ? 3 : max % 10 % 4); j1++)
            {
                formation.GetChild(1).GetChild(j1).GetChild(formation.GetChild(1).GetChild(j1).childCount - 2).gameObject.SetActive(false);
            }
        }
        if (max > 20)
        {
            for (int j1 = 0; j1 < max % 10 % 4; j1++)
            {
                formation.GetChild(2).GetChild(j1).GetChild(formation.GetChild(2).GetChild(j1).childCount - 2).gameObject.SetActive(false);
            }
        }

        // The selected button gets full alpha and its last child as the selection mark.
        if (i < 10)
        {
            formation.transform.GetChild(0).GetChild(i % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            formation.GetChild(0).GetChild(i % 10).GetChild(formation.GetChild(0).GetChild(i % 10).childCount - 1).gameObject.SetActive(true);
        }
        else if (i < 20)
        {
            formation.transform.GetChild(1).GetChild(i % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            formation.GetChild(1).GetChild(i % 10).GetChild(formation.GetChild(1).GetChild(i % 10).childCount - 1).gameObject.SetActive(true);
        }
        else
        {
            formation.transform.GetChild(2).GetChild(i % 10).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            formation.GetChild(2).GetChild(i % 10).GetChild(formation.GetChild(2).GetChild(i % 10).childCount - 1).gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// Upgrades the kicker named by nameKickerUpgrade, paying the level's coin cost and spending
    /// its block threshold, then saves both lists and redraws.
    /// </summary>
    public void upgradeOk()
    {
        // Keys 28 and 29 hold JSON arrays of kicker entries, with levels under "Level" and blocks
        // under "Block"; both are indexed by the same i, so the two arrays must list kickers in
        // the same order.
        JSONNode kickerLevels = JSONNode.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[28]));
        JSONNode kickerBlocks = JSONNode.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[29]));
        for (int i = 0; i < kickerBlocks.Count; i++)
        {
            // Only the first matching ID is handled, thanks to the break; with no match nothing
            // changes.
            if (kickerBlocks[i]["ID"] == nameKickerUpgrade)
            {
                // Cost and threshold are both read at level - 1, so a level-1 kicker pays
                // costUpgrades[0].
                if (StaticVar.checkCoin(StaticVar.costUpgrades[kickerLevels[i]["Level"].AsInt - 1]))
                {
                    SaveGame.instance.changeCoin(-StaticVar.costUpgrades[kickerLevels[i]["Level"].AsInt - 1]);
                    // Extra blocks carry over: with a threshold of 20, 25 blocks leave 5 after the
                    // upgrade.
                    kickerBlocks[i]["Block"].AsInt -= StaticVar.levelKicker[kickerLevels[i]["Level"].AsInt - 1];
                    // SimpleJSON's AsInt setter writes into the parsed node, so the serialized
                    // lists below hold the new values.
                    kickerLevels[i]["Level"].AsInt++;
                    Debug.Log(kickerBlocks[i]["ID"] + "   " + kickerBlocks[i]["Block"].AsInt + "  " + kickerLevels[i]["Level"].AsInt + "   " + kickerLevels[i]["ID"]);
                    SaveGame.instance.setKey(kickerLevels.ToString(), StaticVar.keySaveGame[28]);
                    SaveGame.instance.setKey(kickerBlocks.ToString(), StaticVar.keySaveGame[29]);
                    loadKicker();
                    nameKickerUpgrade = string.Empty;
                    // Closes customizePanel2 child 3 after a successful upgrade.
                    customizePanel2.transform.GetChild(3).gameObject.SetActive(false);
                    UIController.instance.setNoticationText("Congratulations successful upgrade !!!");
                }
                else
                {
                    // The failure notice quotes the gold cost of the current level.
                    UIController.instance.setNoticationText("You are not enough " + StaticVar.convertGoldIntToString(StaticVar.costUpgrades[kickerLevels[i]["Level"].AsInt - 1]) + " gold !!!");
                }

                break;
            }
        }
    }

    /// <summary>
    /// Places the small preview dots inside every formation button on customizePanel2 and on both
    /// multiplayer grids, reading variants 0 to 2 of each group from the formation strings.
    /// </summary>
    public void loadDefaultFormationButton()
    {
        JSONNode node = JSONNode.Parse(StaticVar.Formation_5);
        for (int i = 0; i < 3; i++)
        {
            Transform formation = customizePanel2.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(i);
            Transform formation2 = multiplayerPanel.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(i);
            Transform formation3 = multiplayerPanel.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(i);
            // Here entry j goes to child j by position, whereas setFormationKicker matches slots
            // by name.
            for (int j = 0; j < node[i].Count; j++)
            {
                string t = node[i][j];
                float a = float.Parse(t.Split('_')[0]);
                float b = float.Parse(t.Split('_')[1]);
                // The same "x_y" entry is scaled by 21×22 for the customize grid and by 13.5×14
                // for the smaller multiplayer grids.
                formation.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 21, b * 22);
                formation2.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 13.5f, b * 14);
                formation3.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 13.5f, b * 14);

            }
        }
        // Group 1 repeats the layout with the 6-slot formations.
        node = JSONNode.Parse(StaticVar.Formation_6);
        for (int i = 0; i < 3; i++)
        {
            Transform formation = customizePanel2.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(1).GetChild(i);
            Transform formation2 = multiplayerPanel.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(i);
            Transform formation3 = multiplayerPanel.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(i);
            for (int j = 0; j < node[i].Count; j++)
            {
                string t = node[i][j];
                float a = float.Parse(t.Split('_')[0]);
                float b = float.Parse(t.Split('_')[1]);
                formation.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 21, b * 22);
                formation2.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 13.5f, b * 14);
                formation3.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 13.5f, b * 14);
            }
        }
        // Group 2 repeats the layout with the 7-slot formations.
        node = JSONNode.Parse(StaticVar.Formation_7);
        for (int i = 0; i < 3; i++)
        {
            Transform formation = customizePanel2.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(2).GetChild(i);
            Transform formation2 = multiplayerPanel.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(2).GetChild(i);
            Transform formation3 = multiplayerPanel.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetChild(2).GetChild(i);
            for (int j = 0; j < node[i].Count; j++)
            {
                string t = node[i][j];
                float a = float.Parse(t.Split('_')[0]);
                float b = float.Parse(t.Split('_')[1]);
                formation.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 21, b * 22);
                formation2.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 13.5f, b * 14);
                formation3.GetChild(j).GetComponent<RectTransform>().localPosition = new Vector2(a * 13.5f, b * 14);
            }
        }

    }
}
