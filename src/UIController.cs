/*
 * Runs the match screens and menus through one scene-level instance that other code reaches by the
 * static `instance` field. It shows goals, turn changes, pause, overtime and end-of-match panels,
 * plus reward notifications, and fills a loading bar while a scene loads asynchronously. Score,
 * time and turn data come from SingleplayController when StaticVar.checkMode() is true and from
 * MultiController otherwise. Coins, gift slots, the unlocked level and the formation step are read
 * and written through SaveGame keys picked by index into StaticVar.keySaveGame. At match end, dead
 * shows the panel after 3 s and pays the coins after 3.5 s. A random timed gift and a formation
 * unlock may be granted just before that panel appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using LormeTix.Bridge;
using Spine.Unity;
using Spine;

public class UIController : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake. A later copy destroys its own GameObject, so calls through
    /// `instance` always reach the first one.
    /// </summary>
    public static UIController instance;
    public enum TypeMusicSound { BuyCoin = 15 }
    public GameObject loadingPanel;
    public GameObject goalPanel;
    public GameObject  changeTurnPanel;
	public GameObject  deadBallPanel;
	public GameObject  pausePanel;
    public GameObject  deadPanel;
    public GameObject  plusTimePanel;
    public GameObject  settingPanel;
    public GameObject  topPanel;
    public GameObject  noticationTextPanel;
    public GameObject map;
    /// <summary>
    /// An empty Header only adds a blank heading in the Inspector above the gift panels.
    /// </summary>
    [Header("")]
    public GameObject  giftPanel;
    public GameObject  giftDailyPanel;

    public Text time;
    public Text timeTurn1;
    public Text timeTurn2;
    public Text score;
    public Text coin;
    public Text textLog;
    public Text noticationText;

    public GameObject[] dotTurns;

    /// <summary>
    /// Each active direct child of these two parents must carry a Kicker component, because setAnim
    /// calls GetComponent&lt;Kicker&gt; on it without a null check.
    /// </summary>
    public Transform team_1;
    public Transform team_2;

    /// <summary>
    /// Child layout used below. Child 0 is the single reward popup: slot 1 holds gold, slot 2 a
    /// kicker or ball card, slot 3 a gift. Child 1 is the match coin popup and child 2 the
    /// formation preview. Child 3 is the ten-reward board: slots 1..9, final slot 10, and child 0
    /// shown last.
    /// </summary>
    public Transform noticationPanel;

    /// <summary>
    /// init overwrites this with easeOutQuint, so whatever the Inspector holds is replaced at
    /// start. Every popup*Off tween uses it.
    /// </summary>
    public iTween.EaseType iTweenEaseTypeOff;
    /// <summary>
    /// Singleton guard. Only the first instance survives, and the object of any later copy is
    /// destroyed in the same frame.
    /// </summary>
    void Awake(){
		if (instance == null) {
			instance = this;
		} else {
			Destroy (gameObject);
		}
	}
    void Start(){ 
        init();
	}
    /// <summary>
    /// Called once from Start. It refreshes the coin label from the save, fixes the closing ease,
    /// and asks the bridge controller for an interstitial ad, passing null.
    /// </summary>
    public void init(){
        setCoin();
        iTweenEaseTypeOff = iTween.EaseType.easeOutQuint;
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(null);
    }
    /// <summary>
    /// Team 1 selects team_1, and any other value selects team_2. Inactive children are skipped, so
    /// only players currently on the field get the animation index.
    /// </summary>
    public void setAnim(int team, int anim){
        Transform t;
        if (team == 1) {
            t = team_1;
        } else {
            t = team_2;
        }
        foreach (Transform child in t) {
            if (child.gameObject.activeSelf) {
                child.GetComponent<Kicker>().setAnim(anim);
            }
        }
    }
    /// <summary>
    /// Text is appended only while the log label is active. Messages sent while it is hidden are
    /// dropped, not buffered.
    /// </summary>
    public void log(string s){
		if (textLog.gameObject.activeSelf) {
			textLog.text += "\n" + s;
		}
	}
    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it goes back to 1 here. Without that,
    /// a pause made at timeScale 0 would carry into the next scene. The bar fill is also zeroed so
    /// it does not start at the last load's value.
    /// </summary>
    public void loadMenu(){
        loadingPanel.SetActive(true);
		Time.timeScale = 1f;
		if(loadingPanel.transform.childCount > 0){
			loadingPanel.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0;
		}
		// Mode is written before the load starts, so the next scene can read which mode entry it
		// was opened with.
		Mode.instance.mode = StaticVar.mode[0];
		StartCoroutine(loadScene(StaticVar.mode[0]));
	}
	/// <summary>
	/// Same steps as loadMenu for mode entry 1. loadScene activates the loading panel itself.
	/// </summary>
	public void loadSingleplayer(){
        Time.timeScale = 1f;
		if(loadingPanel.transform.childCount > 0){
			loadingPanel.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0;
		}
		Mode.instance.mode = StaticVar.mode[1];
        StartCoroutine(loadScene(StaticVar.mode[1]));
	}
	/// <summary>
	/// The two InputFields sit under children 0 and 1 of the MultiplayerPanel object. An empty
	/// field keeps the player name stored earlier, and without that panel in the scene both names
	/// stay unchanged.
	/// </summary>
	public void loadMultiplayer(){
        if (GameObject.Find("MultiplayerPanel") != null){
            GameObject g = GameObject.Find("MultiplayerPanel");
            if(g.transform.GetChild(0).GetChild(0).GetComponent<InputField>().text.Length > 0){
                Mode.instance.player1Name = g.transform.GetChild (0).GetChild (0).GetComponent<InputField> ().text;
            }
            if(g.transform.GetChild(1).GetChild(0).GetComponent<InputField>().text.Length > 0){
                Mode.instance.player2Name = g.transform.GetChild (1).GetChild (0).GetComponent<InputField> ().text;
            }
        }
        Time.timeScale = 1f;
		if(loadingPanel.transform.childCount > 0){
			loadingPanel.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0;
		}
        Mode.instance.mode = StaticVar.mode[2];
        // Runs before the scene load, so the next scene finds the formation and kicker data
        // already set in Mode.
        Mode.instance.loadFormationKicker();
		StartCoroutine(loadScene(StaticVar.mode[2]));
	}
    /// <summary>
    /// AsyncOperation.progress stays at 0.9 until the scene is activated, so dividing by 0.9 maps
    /// loading onto a 0..1 fill. For example, progress 0.45 fills half the bar. The bar is updated
    /// once per frame until the load finishes.
    /// </summary>
    IEnumerator loadScene(string sceneName){
        loadingPanel.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        while (!async.isDone) {
            if (loadingPanel.transform.childCount > 0) {
                loadingPanel.transform.GetChild (0).GetComponent<Image>().fillAmount = async.progress / 0.9f;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Only levels up to the value stored under save key index 7 (default 0) can be opened. A
    /// higher i does nothing at all.
    /// </summary>
    public void loadSingleplayer(int i){
        if (i <= SaveGame.instance.getKey(StaticVar.keySaveGame[7], 0)) {
            Mode.instance.level = i;
            Mode.instance.trainer = new Trainer().convertTrainer (i);
            Mode.instance.loadFormationKicker();
			// These two team-2 assignments come after loadFormationKicker, so the trainer's
			// formation number and kickers are what the scene sees.
			Mode.instance.formationTeamNumber_2 = i;
            Mode.instance.kickerInfoTeam_2 = Mode.instance.trainer.Kickers;
			UIController.instance.onMusic (12);
            Turtorial.instance.setTutorial(14);
			UIController.instance.loadSingleplayer ();
        }
    }
	/// <summary>
	/// Showing is delayed by `time` seconds, while hiding happens at once. A hide call does not
	/// stop a show already waiting, which still activates g when its delay ends.
	/// </summary>
	public void delaySetGameobject(GameObject g, bool b, float time){
		if (b) {
			StartCoroutine (delayGameobject (g, b, time));
		} else {
			g.SetActive (b);
		}
	}
	/// <summary>
	/// The wait uses scaled time, so it stalls while Time.timeScale is 0. For DeadPanel, any gift
	/// and formation notifications are set up before the panel is activated.
	/// </summary>
	IEnumerator delayGameobject(GameObject g, bool b, float time){
		if (b) {
			yield return new WaitForSeconds (time);
			// A gift is rolled only with a free gift slot and in the SingleplayController mode.
			// checkAddGift is tested first so that addGift never receives slot -1.
			if (g.name == "DeadPanel" && UIController.instance.checkAddGift () != -1 && StaticVar.checkMode()) {
				// The levelGoldEarn JSON is indexed by trainer ID. Entries 1..3 act as percentage
				// weights for the three gift kinds.
				JSONNode levelEarn = JSONNode.Parse (StaticVar.levelGoldEarn) [Mode.instance.trainer.ID];
				int[] weights = new int[]{levelEarn [1].AsInt, levelEarn [2].AsInt, levelEarn [3].AsInt};
				// The roll is 0..99. With weights 60, 30 and 10: a roll of 45 gives kind 0, 75
				// gives kind 1, and 95 gives kind 2. Any roll not below w0+w1 falls into kind 2,
				// so weights summing under 100 push the rest onto kind 2.
				int rand = UnityEngine.Random.Range (0, 10000) % 100;
				if (rand < weights [0]) {
					rand = 0;
				} else if (rand < weights [0] + weights [1]) {
					rand = 1;
				} else {
					rand = 2;
				}
				addGift (rand);
			}
			// Checked at levels 9, 14, 19 and so on: ((level-4)%5==0 and level ≥ 9). Level 9 reads
			// formationLevel[2] and level 14 reads formationLevel[3]. The notification fires while
			// that entry differs from the value saved under key index 21. The "Formation" handler
			// then moves the saved value one step along formationLevel.
			if (g.name== "DeadPanel" && StaticVar.checkMode() && Mode.instance.level >= 9 && (Mode.instance.level - 4) % 5 == 0 && StaticVar.formationLevel [(Mode.instance.level - 4) / 5 + 1] != SaveGame.instance.getKey (StaticVar.keySaveGame [21], 0)) {
				List<object> list = new List<object> (); 
				list.Add ("Formation");
				UIController.instance.setNotication (list);
            }
			g.SetActive (b);
            Debug.Log("delayGameobject");
            // An interstitial ad is requested each time DeadPanel is shown through this path.
            if(g.name == "DeadPanel"){
                LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(null);
            }
		}
	}

    /// <summary>
    /// 0, 1 and 2 select the 2H, 4H and 8H gift with timeArray[i]. Any other value adds nothing.
    /// The stored text is "&lt;kind&gt;_&lt;time&gt;_0", which setTimeGift later splits on '_'.
    /// Callers must first make sure checkAddGift() is not -1, as delayGameobject does.
    /// </summary>
    public void addGift(int i){
        if (i == 0) {
            addGift ("2H_" + StaticVar.timeArray[0] + "_0", UIController.instance.checkAddGift());
            List<object> list = new List<object> (); 
            list.Add ("Gift_2H");
            UIController.instance.setNotication (list);
        } else if(i == 1) {
            addGift ("4H_" + StaticVar.timeArray[1] + "_0", UIController.instance.checkAddGift());
            List<object> list = new List<object> (); 
            list.Add ("Gift_4H");
            UIController.instance.setNotication (list);
        } else if(i == 2) {
            addGift ("8H_" + StaticVar.timeArray[2] + "_0", UIController.instance.checkAddGift());
            List<object> list = new List<object> (); 
            list.Add ("Gift_8H");
            UIController.instance.setNotication (list);
        }
    }
	/// <summary>
	/// Reads the second space-separated token, so a label such as "+ 300" gives 300. This is the "+
	/// n" format written by setNoticationGold. The label must hold a space followed by an integer,
	/// or int.Parse throws. The amount is paid in steps of n/30.
	/// </summary>
	public void setCountGold(Text t){
        int n = int.Parse(t.text.Split (' ') [1]);
        this.StartCoroutine (countGoldStep (n, n / 30));
	}

    /// <summary>
    /// Each call waits for end of frame, pays k coins and starts the next step with the rest. The
    /// final call pays the remainder, so the total paid is exactly i. With 300 and 10 it takes 30
    /// steps. With n under 30, k is raised to 1, so 20 coins take 20 frames. A zero or negative n
    /// is paid in one call. Deactivating this object stops the chain partway through.
    /// </summary>
    IEnumerator countGoldStep(int i, int k){
		yield return new WaitForEndOfFrame ();
		if(k < 1){
			k = 1;
		}
        if (i > k) {
			SaveGame.instance.changeCoin (k);
			i -= k;
            this.StartCoroutine (countGoldStep(i, k));
		} else {
			SaveGame.instance.changeCoin (i);
		}
		setCoin ();
	}
	/// <summary>
	/// Hands off to the bridge controller's leaderboard.
	/// </summary>
	public void rank (){
        LormeTix.Bridge.BridgeController.instance.ShowLeaderBoard();
	}
	/// <summary>
	/// Hands off to the bridge controller's share call, with null.
	/// </summary>
	public void share (){
        LormeTix.Bridge.BridgeController.instance.ShareGame(null);
	}
	/// <summary>
	/// Only lists of exactly 1 or 10 items do anything. Types are matched with GetType() equality,
	/// so a subclass of KickerInfo or BallData matches no branch. A single int shows only when it
	/// is above 0.
	/// </summary>
	public void setNotication(List<object> list){
		if (list.Count == 1) {
			if (list [0].GetType() == typeof(int)) {
				if ((int)list [0] > 0) {
					// Each branch fills one card, turns on that card's slot, turns off the other
					// two, and then shows popup child 0.
					setNoticationGold (noticationPanel.GetChild (0).GetChild (1).GetChild (2).GetComponent<Text> (),(int)list [0]);
					noticationPanel.GetChild (0).GetChild (1).gameObject.SetActive (true);
					noticationPanel.GetChild (0).GetChild (2).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (3).gameObject.SetActive (false);
					noticationPanel.GetChild (0).gameObject.SetActive (true);
				}
			} else if (list [0].GetType() == typeof(KickerInfo)) {
				setNoticationKicker (noticationPanel.GetChild (0).GetChild (2), (KickerInfo)list [0]);
				noticationPanel.GetChild (0).GetChild (1).gameObject.SetActive (false);
				noticationPanel.GetChild (0).GetChild (2).gameObject.SetActive (true);
				noticationPanel.GetChild (0).GetChild (3).gameObject.SetActive (false);
				noticationPanel.GetChild (0).gameObject.SetActive (true);
			} else if (list [0].GetType() == typeof(BallData)) {
				setNoticationBall (noticationPanel.GetChild (0).GetChild (2), (BallData)list [0]);
				noticationPanel.GetChild (0).GetChild (1).gameObject.SetActive (false);
				noticationPanel.GetChild (0).GetChild (2).gameObject.SetActive (true);
				noticationPanel.GetChild (0).GetChild (3).gameObject.SetActive (false);
				noticationPanel.GetChild (0).gameObject.SetActive (true);
			} else if (list [0].GetType() == typeof(string)) {
				if (list [0] == "Gift_8H") {
					setNoticationBallGift (noticationPanel.GetChild (0).GetChild (3).GetChild (1).GetComponent<Image> (), "Sprites/BallGifts/" + (string)list [0], noticationPanel.GetChild (0).GetChild (3).GetChild (2).GetComponent<Text> (), 1);
					noticationPanel.GetChild (0).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (2).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (3).gameObject.SetActive (true);
					noticationPanel.GetChild (0).gameObject.SetActive (true);
				} else if (list [0] == "Gift_4H"){
					setNoticationBallGift (noticationPanel.GetChild (0).GetChild (3).GetChild (1).GetComponent<Image> (), "Sprites/BallGifts/" + (string)list [0], noticationPanel.GetChild (0).GetChild (3).GetChild (2).GetComponent<Text> (), 1);
					noticationPanel.GetChild (0).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (2).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (3).gameObject.SetActive (true);
					noticationPanel.GetChild (0).gameObject.SetActive (true);
				} else if (list [0] == "Gift_2H"){
					setNoticationBallGift (noticationPanel.GetChild (0).GetChild (3).GetChild (1).GetComponent<Image> (), "Sprites/BallGifts/" + (string)list [0], noticationPanel.GetChild (0).GetChild (3).GetChild (2).GetComponent<Text> (), 1);
					noticationPanel.GetChild (0).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (2).gameObject.SetActive (false);
					noticationPanel.GetChild (0).GetChild (3).gameObject.SetActive (true);
					noticationPanel.GetChild (0).gameObject.SetActive (true);
				} else if (list [0] == "Formation"){
					// The saved formation value is located in formationLevel. If it is missing or
					// already the last entry, nothing is saved or shown.
					int n = SaveGame.instance.getKey (StaticVar.keySaveGame [21], 0);
					int m = Array.IndexOf (StaticVar.formationLevel, n);
					if (m >= 0 && m < StaticVar.formationLevel.Length - 1) {
						n = StaticVar.formationLevel [m + 1];
						SaveGame.instance.setKey (n, StaticVar.keySaveGame [21]);
						Debug.Log (n);
						// Values below 20 use the Formation_6 table and the rest use Formation_7.
						// The row is n%10-1, so n=13 reads row 2 of Formation_6 and n=21 reads row
						// 0 of Formation_7.
						if (n < 20) {
							JSONNode js = JSONNode.Parse (StaticVar.Formation_6) [n % 10 - 1];
							Transform preview = noticationPanel.GetChild (2).GetChild (1).GetChild (1);
							// The preview has seven markers. Each table entry "x_y" is parsed and
							// scaled by 21 and 23, so "1.5_2" places the marker at (31.5, 46).
							// Markers past the entry count are hidden.
							for (int t = 0; t < 7; t++) {
								if (t < js.Count) {
									string[] ss = ((string)js [t]).Split ('_');
									float f1 = float.Parse (ss [0]);
									float f2 = float.Parse (ss [1]);
									preview.GetChild (t).GetComponent<RectTransform> ().localPosition = new Vector2 (f1 * 21, f2 * 23);
								} else {
									preview.GetChild (t).gameObject.SetActive (false);
								}
							}
							noticationPanel.GetChild (2).gameObject.SetActive (true);
						} else {
							JSONNode js = JSONNode.Parse (StaticVar.Formation_7) [n % 10 - 1];
							Transform preview = noticationPanel.GetChild (2).GetChild (1).GetChild (1);
							for (int t = 0; t < 7; t++) {
								if (t < js.Count) {
									string[] ss = ((string)js [t]).Split ('_');
									float f1 = float.Parse (ss [0]);
									float f2 = float.Parse (ss [1]);
									preview.GetChild (t).GetComponent<RectTransform> ().localPosition = new Vector2 (f1 * 21, f2 * 23);
								} else {
									preview.GetChild (t).gameObject.SetActive (false);
								}
							}
							noticationPanel.GetChild (2).gameObject.SetActive (true);
						}
					}
				}
			}
		} else if (list.Count == 10) {
			// Ten items are revealed over time by a coroutine with a 0.5 s step.
			this.StartCoroutine (setTenNotication (list, 0.5f));
		}
	}
	/// <summary>
	/// Timeline with f=0.5: items 0..8 appear in slots 1..9, one every 0.5 s (4.5 s). After a 2 s
	/// wait slots 1..9 are cleared. Item 9 goes to slot 10, where only an int or a KickerInfo is
	/// drawn. After 1 s more, board child 0 appears. The waits use scaled time.
	/// </summary>
	IEnumerator setTenNotication(List<object> list, float f){
		// Both variants of the final slot are hidden first so that the previous run's final reward
		// is not visible during the reveal.
		noticationPanel.GetChild (3).GetChild (10).GetChild (0).gameObject.SetActive (false);
		noticationPanel.GetChild (3).GetChild (10).GetChild (1).gameObject.SetActive (false);
		noticationPanel.GetChild (3).gameObject.SetActive (true);
		noticationPanel.GetChild (3).GetChild (0).gameObject.SetActive (false);
        for (int i = 1; i < 10; i++) {
			// In each slot, child 0 is gold, child 1 the kicker or ball card, and child 2 the
			// gift.
			if (list [i - 1].GetType() == typeof(int)) {
				if ((int)list [i - 1] > 0) {
					setNoticationGold (noticationPanel.GetChild (3).GetChild (i).GetChild (0).GetChild(2).GetComponent<Text> (),(int)list [i - 1]);
					noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (true);
					noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (false);
				}
			} else if (list [i - 1].GetType() == typeof(KickerInfo)) {
				setNoticationKicker (noticationPanel.GetChild (3).GetChild (i).GetChild (1), (KickerInfo)list [i - 1]);
				noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (false);
				noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (true);
				noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (false);
			} else if (list [i - 1].GetType() == typeof(BallData)) {
				setNoticationBall (noticationPanel.GetChild (3).GetChild (i).GetChild (1), (BallData)list [i - 1]);
				noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (false);
				noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (true);
				noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (false);
			} else if (list [i - 1].GetType() == typeof(string)) {
				if (list [i - 1] == "Gift_8H") {
					setNoticationBallGift (noticationPanel.GetChild (3).GetChild (i).GetChild (2).GetChild(1).GetComponent<Image> (), "Sprites/BallGifts/" + (string)list [i - 1], noticationPanel.GetChild (3).GetChild (i).GetChild (2).GetChild(2).GetComponent<Text> (), 1);
					noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (true);
				} else if (list [i - 1] == "Gift_4H"){
					setNoticationBallGift (noticationPanel.GetChild (3).GetChild (i).GetChild (2).GetChild(1).GetComponent<Image> (), "Sprites/BallGifts/" + (string)list [i - 1], noticationPanel.GetChild (3).GetChild (i).GetChild (2).GetChild(2).GetComponent<Text> (), 1);
					noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (true);
				} else if (list [i - 1] == "Gift_2H"){
					setNoticationBallGift (noticationPanel.GetChild (3).GetChild (i).GetChild (2).GetChild(1).GetComponent<Image> (), "Sprites/BallGifts/" + (string)list [i - 1], noticationPanel.GetChild (3).GetChild (i).GetChild (2).GetChild(2).GetComponent<Text> (), 1);
					noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (false);
					noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (true);
				} 
			}
			yield return new WaitForSeconds (f);
		}
		yield return new WaitForSeconds (4*f);
		// All three variants are turned off in every slot before the final reward is shown alone.
		for (int i = 1; i < 10; i++) {
			noticationPanel.GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive (false);
			noticationPanel.GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive (false);
			noticationPanel.GetChild (3).GetChild (i).GetChild (2).gameObject.SetActive (false);
		}
		if (list [9].GetType() == typeof(int)) {
			if ((int)list [9] > 0) {
				setNoticationGold (noticationPanel.GetChild (3).GetChild (10).GetChild (0).GetChild(2).GetComponent<Text> (),(int)list [9]);
				noticationPanel.GetChild (3).GetChild (10).GetChild (0).gameObject.SetActive (true);
				noticationPanel.GetChild (3).GetChild (10).GetChild (1).gameObject.SetActive (false);
			}
		} else if (list [9].GetType() == typeof(KickerInfo)) {
			setNoticationKicker (noticationPanel.GetChild (3).GetChild (10).GetChild (1), (KickerInfo)list [9]);
			noticationPanel.GetChild (3).GetChild (10).GetChild (0).gameObject.SetActive (false);
			noticationPanel.GetChild (3).GetChild (10).GetChild (1).gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (2 * f);
		noticationPanel.GetChild (3).GetChild (0).gameObject.SetActive (true);
	}
	/// <summary>
	/// The "+ n" format is the one setCountGold parses back by splitting on the space.
	/// </summary>
	void setNoticationGold(Text t, int i){
		t.text = "+ " + i;
	}
	/// <summary>
	/// The sprite is loaded by Resources path. If nothing exists at that path, Resources.Load
	/// returns null and the image loses its sprite. j is shown as the quantity.
	/// </summary>
	void setNoticationBallGift(Image image, string s, Text t, int j){
		image.sprite = Resources.Load<Sprite> (s);
		t.text = "+ " + j;
	}
	/// <summary>
	/// Card layout: child 3 is the picture, child 1 the name, child 2 five star icons. Only the
	/// icon at position `star` is lit, so star 3 activates icon index 2 alone. A star outside 1..5
	/// leaves every icon off.
	/// </summary>
	void setNoticationBall(Transform t, BallData i){
        t.GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Balls/" + i.id);
        t.GetChild(3).GetComponent<Image>().SetNativeSize();
        t.GetChild(1).GetComponent<Text>().text = i.name;
        for (int x = 0; x < 5; x++) {
            if(x + 1 == i.star){
                t.GetChild(2).GetChild(x).gameObject.SetActive(true);
            } else {
                t.GetChild(2).GetChild(x).gameObject.SetActive(false);
            }
        }
	}
	/// <summary>
	/// Same card layout as setNoticationBall, with the picture taken from Sprites/Kickers by iD.
	/// </summary>
	void setNoticationKicker(Transform t, KickerInfo i){
        t.GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Kickers/" + i.iD);
        t.GetChild(3).GetComponent<Image>().SetNativeSize();
        t.GetChild(1).GetComponent<Text>().text = i.name;
        for (int x = 0; x < 5; x++) {
            if(x + 1 == i.star){
                t.GetChild(2).GetChild(x).gameObject.SetActive(true);
            } else {
                t.GetChild(2).GetChild(x).gameObject.SetActive(false);
            }
        }
	}
	/// <summary>
	/// 0 freezes scaled time, and any other value resumes at normal speed. The pause panel is
	/// refreshed first in both cases, so it shows the score and time as of this call.
	/// </summary>
	public void pause(int i){
		if (i == 0) {
			setPausePanel ();
			Time.timeScale = 0f;
		} else {
			setPausePanel ();
			Time.timeScale = 1f;
		}
	}
    /// <summary>
    /// Forwards to the controller of the current mode.
    /// </summary>
    public void readyPlay(){
        if (StaticVar.checkMode()) {
            SingleplayController.instance.readyPlay ();
        } else {
            MultiController.instance.readyPlay ();
        }
    }
	public void setTime(int time){
        this.time.text = RealTime.instance.secondToString(time) + "";
    }
	/// <summary>
	/// Does nothing when no coin label is assigned. The count shown is stored under save key index
	/// 6, with default 0.
	/// </summary>
	public void setCoin(){
        if (coin != null) {
            coin.text = SaveGame.instance.getKey (StaticVar.keySaveGame [6], 0) + "";
		}
	}
	/// <summary>
	/// Time is truncated to whole seconds before formatting. Header child 0 shows when slist[0]
	/// &gt; slist[1], child 2 when it is lower, and neither on a tie. The score reads as, for
	/// example, "2:1".
	/// </summary>
	public void setPausePanel(){
        List<int> slist;
        int time;
        if (StaticVar.checkMode()) {
            slist = SingleplayController.instance.score;
            time = (int)SingleplayController.instance.time;
        } else {
            slist = MultiController.instance.score;
            time = (int)MultiController.instance.time;
        }
		pausePanel.transform.GetChild (0).GetChild (0).GetChild (4).GetComponent<Text> ().text = slist[0] + ":" + slist[1];
        pausePanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "Time : " + RealTime.instance.secondToString(time);
		if (slist[0] > slist[1]) {
			pausePanel.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (true);
			pausePanel.transform.GetChild (0).GetChild (0).GetChild (2).gameObject.SetActive (false);
		} else if (slist[0] == slist[1]) {
			pausePanel.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (false);
			pausePanel.transform.GetChild (0).GetChild (0).GetChild (2).gameObject.SetActive (false);
		} else {
			pausePanel.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (false);
			pausePanel.transform.GetChild (0).GetChild (0).GetChild (2).gameObject.SetActive (true);
		}
	}
	public void setScore(string s){
        this.score.text = s;
	}
	/// <summary>
	/// Only the countdown of the side whose turn it is stays visible. A turn ID equal to IDShoot[0]
	/// uses the first label, and any other ID uses the second. The parent objects are toggled so
	/// the hidden side's frame goes away too.
	/// </summary>
	public void setTimeTurn(int timeTurn){
        if (StaticVar.checkMode()) {
            if (SingleplayController.instance.IDTurn == StaticVar.IDShoot [0]) {
				this.timeTurn1.transform.parent.gameObject.SetActive (true);
				this.timeTurn2.transform.parent.gameObject.SetActive (false);
				this.timeTurn1.text = timeTurn + "";
				this.timeTurn2.text = "";
            } else {
				this.timeTurn1.transform.parent.gameObject.SetActive (false);
				this.timeTurn2.transform.parent.gameObject.SetActive (true);
                this.timeTurn1.text = "";
                this.timeTurn2.text = timeTurn + "";
            }
        } else {
            if (MultiController.instance.IDTurn == StaticVar.IDShoot [0]) {
                this.timeTurn1.transform.parent.gameObject.SetActive (true);
                this.timeTurn2.transform.parent.gameObject.SetActive (false);
                this.timeTurn1.text = timeTurn + "";
                this.timeTurn2.text = "";
            } else {
                this.timeTurn1.transform.parent.gameObject.SetActive (false);
				this.timeTurn2.transform.parent.gameObject.SetActive (true);
                this.timeTurn1.text = "";
                this.timeTurn2.text = timeTurn + "";
            }
        }
	}
	public void goal(){
		goalPanel.SetActive (true);
	}
	public void deadBall(){
		deadBallPanel.SetActive (true);
	}
	/// <summary>
	/// Both labels first get "Player s Turn". For s of 1 or 2 this is replaced by the stored player
	/// name and the z rotation is reset to 0. Any other s keeps the generic text and the current
	/// rotation.
	/// </summary>
	public void changeTurn(bool b, int s){
		changeTurnPanel.transform.GetChild(0).GetComponent<Text>().text = "Player " + s + " Turn";
		changeTurnPanel.transform.GetChild(1).GetComponent<Text>().text = "Player " + s + " Turn";
		changeTurnPanel.SetActive (b);
        if (s == 1) {
            changeTurnPanel.transform.GetChild (0).GetComponent<Text> ().text = Mode.instance.player1Name + " Turn";
            changeTurnPanel.transform.GetChild (1).GetComponent<Text> ().text = Mode.instance.player1Name + " Turn";
            changeTurnPanel.transform.eulerAngles = new Vector3 (changeTurnPanel.transform.eulerAngles.x, changeTurnPanel.transform.eulerAngles.y, 0);
        } else if (s == 2) {
			changeTurnPanel.transform.GetChild (0).GetComponent<Text> ().text = Mode.instance.player2Name + " Turn";
			changeTurnPanel.transform.GetChild (1).GetComponent<Text> ().text = Mode.instance.player2Name + " Turn";
			changeTurnPanel.transform.eulerAngles = new Vector3 (changeTurnPanel.transform.eulerAngles.x, changeTurnPanel.transform.eulerAngles.y, 0);
        } else {
            
        }
        // Hiding the turn banner is what resets the joystick's kicker and circle, so callers must
        // call with false to hand control back.
        if (!b) {
            Joystick.instance.setKicker ();
			Joystick.instance.setCircle ();
        }
	}

	/// <summary>
	/// Outcome mapping: team 1 ahead gives team 1 animation 5 and team 2 animation 4, a tie gives
	/// both 5, and behind swaps them. Children 6 and 7 swap only on a win in the
	/// SingleplayController mode. Only index 0 counters earn coins.
	/// </summary>
	public void dead(bool b){
        List<int> slist;
        if (StaticVar.checkMode()) {
            slist = SingleplayController.instance.score;
        } else {
            slist = MultiController.instance.score;
        }
        deadPanel.transform.GetChild(6).gameObject.SetActive(true);
        deadPanel.transform.GetChild(7).gameObject.SetActive(false);
        deadPanel.transform.GetChild (0).GetChild (4).GetComponent<Text> ().text = slist[0] + ":" + slist[1];
		if (slist[0] > slist[1]) {
			deadPanel.transform.GetChild (0).GetChild (0).gameObject.SetActive (true);
			deadPanel.transform.GetChild (0).GetChild (2).gameObject.SetActive (false);
            if (StaticVar.checkMode()) {
                deadPanel.transform.GetChild(6).gameObject.SetActive(false);
                deadPanel.transform.GetChild(7).gameObject.SetActive(true);
            }
            setAnim(1, 5);
            setAnim(2, 4);
		} else if (slist[0] == slist[1]) {
			deadPanel.transform.GetChild (0).GetChild (0).gameObject.SetActive (false);
			deadPanel.transform.GetChild (0).GetChild (2).gameObject.SetActive (false);
            setAnim(2, 5);
            setAnim(1, 5);
		} else {
			deadPanel.transform.GetChild (0).GetChild (0).gameObject.SetActive (false);
			deadPanel.transform.GetChild (0).GetChild (2).gameObject.SetActive (true);
            setAnim(2, 5);
            setAnim(1, 4);
		}
        if (StaticVar.checkMode()) {
            // The trainer's Coin counts only on a win. Each shot, goal and goal2Bounce at index 0
            // adds 20, and a zero count hides its "+" label instead of showing "+ 0".
            int k = 0;
            if (SingleplayController.instance.score [0] > SingleplayController.instance.score [1]) {
                k = Mode.instance.trainer.Coin;
            }
            deadPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = SingleplayController.instance.shootCount[0] + " Shoots";
            if (SingleplayController.instance.shootCount[0] > 0) {
                deadPanel.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + SingleplayController.instance.shootCount[0] * 20;
                k += SingleplayController.instance.shootCount[0] * 20;
            } else {
                deadPanel.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            deadPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = SingleplayController.instance.score[0] + " Goals";
            if (SingleplayController.instance.score[0] > 0) {
                deadPanel.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + SingleplayController.instance.score[0] * 20;
                k += SingleplayController.instance.score[0] * 20;
            } else {
                deadPanel.transform.GetChild(2).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            deadPanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = SingleplayController.instance.goal2BounceTeam[0] + " Nice Goals";
            if (SingleplayController.instance.goal2BounceTeam[0] > 0) {
                deadPanel.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + SingleplayController.instance.goal2BounceTeam[0] * 20;
                k += SingleplayController.instance.goal2BounceTeam[0] * 20;
            } else {
                deadPanel.transform.GetChild(3).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            // The total is scaled by Mode.gold as a percentage, in whole coins, and paid as shown.
            // With k = 220 and gold = 10 the label reads "+ 242".
            k = k * (100 + Mode.instance.gold) / 100;
            deadPanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = "+ " + k;
            // Payment is queued 3.5 s out, 0.5 s after the panel appears at 3 s. It is scheduled
            // even when b is false. A total of 0 or less pays nothing and shows no popup.
            UnityEvent addGold = new UnityEvent();
            addGold.AddListener(() => {
                if (k > 0) {
                    SaveGame.instance.changeCoin(k);
                    noticationPanel.GetChild(1).GetChild(1).GetChild(2).GetComponent<Text>().text = "+ " + k;
                    noticationPanel.GetChild(1).gameObject.SetActive(true);
                }
            });
            StartCoroutine(delayAddGold(3.5f, addGold));
        } else {
            // This branch starts from a base of 100 and adds 10 for each shot, goal and
            // goal2Bounce. For 5 shots, 2 goals and 0 nice goals that is 170, and with gold 25 it
            // becomes 170*125/100 = 212 after integer division.
            int k = 100;
            deadPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = MultiController.instance.shootCount[0] + " Shoots";
            if (MultiController.instance.shootCount[0] > 0) {
                deadPanel.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + MultiController.instance.shootCount[0] * 10;
                k += MultiController.instance.shootCount[0] * 10;
            } else {
                deadPanel.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            deadPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = MultiController.instance.score[0] + " Goals";
            if (MultiController.instance.score[0] > 0) {
                deadPanel.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + MultiController.instance.score[0] * 10;
                k += MultiController.instance.score[0] * 10;
            } else {
                deadPanel.transform.GetChild(2).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            deadPanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = MultiController.instance.goal2BounceTeam[0] + " Nice Goals";
            if (MultiController.instance.goal2BounceTeam[0] > 0) {
                deadPanel.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = "+ " + MultiController.instance.goal2BounceTeam[0] * 10;
                k += MultiController.instance.goal2BounceTeam[0] * 10;
            } else {
                deadPanel.transform.GetChild(3).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            k = k * (100 + Mode.instance.gold) / 100;
            deadPanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = "+ " + k;
            UnityEvent addGold = new UnityEvent();
            addGold.AddListener(() => {
                if (k > 0) {
                    SaveGame.instance.changeCoin(k);
                    noticationPanel.GetChild(1).GetChild(1).GetChild(2).GetComponent<Text>().text = "+ " + k;
                    noticationPanel.GetChild(1).gameObject.SetActive(true);
                }
            });
            StartCoroutine(delayAddGold(3.5f, addGold));
        }
		delaySetGameobject(deadPanel, b, 3f);
	}
    /// <summary>
    /// Waits in scaled time, so a pause taken before it fires also delays the payment.
    /// </summary>
    IEnumerator delayAddGold(float f, UnityEvent e){
        yield return new WaitForSeconds(f);
        e.Invoke();
    }
    /// <summary>
    /// Reloads the scene of the current mode. Mode entries are written again, and the multiplayer
    /// path reads the names again only if a MultiplayerPanel exists.
    /// </summary>
    public void reset(){
        if (StaticVar.checkMode()) {
			loadSingleplayer ();
		} else {
			loadMultiplayer ();
		}
	}
	/// <summary>
	/// The level always advances. The trainer and team-2 data are rebuilt only when the new level
	/// is within the unlocked bound stored under save key index 7.
	/// </summary>
	public void nextMap(){
        if (StaticVar.checkMode()) {
            Mode.instance.level++;
            if (Mode.instance.level <= SaveGame.instance.getKey (StaticVar.keySaveGame [7], 0)) {
                Mode.instance.trainer = new Trainer().convertTrainer (Mode.instance.level);
                Mode.instance.loadFormationKicker();
                Mode.instance.formationTeamNumber_2 = Mode.instance.level;
                Mode.instance.kickerInfoTeam_2 = Mode.instance.trainer.Kickers;
            }
        }
        reset ();
	}

    /// <summary>
    /// The panel contents are filled only when it is being shown. Showing waits 3 s, while hiding
    /// is immediate.
    /// </summary>
    public void plusTime(bool b){
        if(b){
            setPlusPanel ();
        }
        delaySetGameobject (plusTimePanel, b, 3.0f);
    }
	/// <summary>
	/// Uses the same score, header and animation mapping as dead.
	/// </summary>
	public void setPlusPanel(){
        List<int> slist;
        if (StaticVar.checkMode()) {
            slist = SingleplayController.instance.score;
        } else {
            slist = MultiController.instance.score;
        }
        plusTimePanel.transform.GetChild (1).GetChild (4).GetComponent<Text> ().text = slist[0] + ":" + slist[1];
		if (slist[0] > slist[1]) {
			plusTimePanel.transform.GetChild (1).GetChild (0).gameObject.SetActive (true);
			plusTimePanel.transform.GetChild (1).GetChild (2).gameObject.SetActive (false);
            plusTimePanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Your team is winning !";
            setAnim(1, 5);
            setAnim(2, 4);
        } else if (slist[0] == slist[1]) {
			plusTimePanel.transform.GetChild (1).GetChild (0).gameObject.SetActive (false);
			plusTimePanel.transform.GetChild (1).GetChild (2).gameObject.SetActive (false);
            plusTimePanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Two teams are the same point !";
            setAnim(2, 5);
            setAnim(1, 5);
        } else {
			plusTimePanel.transform.GetChild (1).GetChild (0).gameObject.SetActive (false);
			plusTimePanel.transform.GetChild (1).GetChild (2).gameObject.SetActive (true);
            plusTimePanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Your team is losing !";
            setAnim(2, 5);
            setAnim(1, 4);
        }
        // The current score is compared with the value under save key index 22. With 3 saved, a
        // score of 3 reads "not your record" and 4 reads "your record". Nothing is saved here.
        if (slist[0] <= SaveGame.instance.getKey(StaticVar.keySaveGame[22], 0)) {
            plusTimePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = "This is not your record !";
        } else {
            plusTimePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = "This is your record !";
        }
        plusTimePanel.transform.GetChild(5).GetChild(0).GetComponent<Text>().text = "Do you want more time ?";
    }

    /// <summary>
    /// The left name is "You" in the SingleplayController mode and player1Name otherwise. The right
    /// name is always player2Name.
    /// </summary>
    public void setName(){
        if (StaticVar.checkMode()) {
            topPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "You";
        } else {
            topPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Mode.instance.player1Name;
        }
        topPanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Mode.instance.player2Name;
    }
    /// <summary>
    /// s1 is split on '_'. Field 1 equal to "7" dims the skeleton graphic to 60% alpha and shows
    /// "max". Otherwise field 2 is shown, so s1 needs at least three fields.
    /// </summary>
    public void setTimeGift(string s1, string[] array){
        if (s1.Split ('_') [1] != "7") {
            giftDailyPanel.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = s1.Split ('_') [2];
        } else {
            giftDailyPanel.transform.GetChild(0).GetComponent<SkeletonGraphic>().color = new Color(1,1,1,0.6f);
            giftDailyPanel.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "max";
        }
        // Entry i drives gift slot child i, so giftPanel needs at least array.Length children. An
        // empty entry or kind "Null" shows the empty view. Otherwise kind 2H, 4H or 8H picks icon
        // 0, 1 or 2 and the label "5M", "15M" or "60M", and field 1 is shown as text. Entries
        // follow addGift's "<kind>_<time>_0" layout. An unknown kind shows the filled view with
        // icons and label left as they were.
        for (int i = 0; i < array.Length; i++) {
            if(array[i].Length > 0){
                if (array [i].Split ('_') [0] == "Null") {
                    giftPanel.transform.GetChild (i).GetChild (0).gameObject.SetActive (true);
                    giftPanel.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
                } else {
                    giftPanel.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
                    giftPanel.transform.GetChild (i).GetChild (1).gameObject.SetActive (true);
                    if (array [i].Split ('_') [0] == "2H") {
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (0).gameObject.SetActive (true);
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (1).gameObject.SetActive (false);
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (2).gameObject.SetActive (false);
                    } else if (array [i].Split ('_') [0] == "4H") {
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (0).gameObject.SetActive (false);
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (1).gameObject.SetActive (true);
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (2).gameObject.SetActive (false);
                    } else if (array [i].Split ('_') [0] == "8H") {
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (0).gameObject.SetActive (false);
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (1).gameObject.SetActive (false);
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (3).GetChild (2).gameObject.SetActive (true);
                    }
                    if (array [i].Split ('_') [0] == "2H") {
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (1).GetComponent<Text> ().text = "5M";
                    } else if (array [i].Split ('_') [0] == "4H") {
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (1).GetComponent<Text> ().text = "15M";
                    }
                    if (array [i].Split ('_') [0] == "8H") {
                        giftPanel.transform.GetChild (i).GetChild (1).GetChild (1).GetComponent<Text> ().text = "60M";
                    }
                    giftPanel.transform.GetChild (i).GetChild (1).GetChild (2).GetComponent<Text> ().text = array [i].Split ('_') [1];
                }
            } else {
                giftPanel.transform.GetChild (i).GetChild (0).gameObject.SetActive (true);
                giftPanel.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
            }
        }
	}
    /// <summary>
    /// i is a SaveGame key index, in practice a free slot 17..20 returned by checkAddGift.
    /// </summary>
    public void addGift(string s, int i){
        Debug.Log (i + "   " + s);
        SaveGame.instance.setKey (s, StaticVar.keySaveGame [i]);
    }
    /// <summary>
    /// Scans the four gift slots under key indices 17..20 and returns the first whose first '_'
    /// field is "Null", or -1 when none is. A slot holding any other prefix counts as taken.
    /// </summary>
    public int checkAddGift(){
        for (int i = 17; i < 21; i++) {
            if (SaveGame.instance.getKey (StaticVar.keySaveGame [i]).Split ('_') [0] == "Null") {
                return i;
            }
        }
        return -1;
    }
    public void setNoticationText(string s){
        noticationText.text = s;
        noticationTextPanel.SetActive(true);
    }
    /// <summary>
    /// Hides the panel after f seconds. A timer from an earlier call keeps running, so it can hide
    /// text shown by a later call early.
    /// </summary>
    public void setNoticationText(string s, float f){
        noticationText.text = s;
        noticationTextPanel.SetActive(true);
        StartCoroutine(ienumeratorDelaySetActive(noticationTextPanel, f, false));
    }
    /// <summary>
    /// Only the first active child under map's child 0 is used, and the loop breaks there even if
    /// its child i has no SkeletonAnimation. A positive AddAnimation delay counts from the start of
    /// the queued "goal" entry. Passing goal's duration therefore starts the looping idle just as
    /// goal ends.
    /// </summary>
    public void setGoal(int i){
        foreach (Transform t in map.transform.GetChild(0)) {
            if (t.gameObject.activeSelf) {
                SkeletonAnimation s = t.GetChild(i).GetComponent<SkeletonAnimation>();
                if(s != null){
                    float f = s.SkeletonDataAsset.GetSkeletonData(true).FindAnimation("goal").Duration;
                    s.state.SetAnimation(0, "goal", false);
                    s.state.AddAnimation(0, "idle", true, f);
                }
                break;
            }
        }
    }
	/// <summary>
	/// The start scale is assigned from a Vector2, so z becomes 0 until the tween reaches
	/// Vector3.one. easeOutBack overshoots slightly before settling.
	/// </summary>
	public void popupScale(GameObject g, Vector2 vec, float time){
        g.transform.localScale = vec;
        iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", time, "easetype", iTween.EaseType.easeOutBack));
	}
    public void popupScale(GameObject g, Vector2 vec){
        g.transform.localScale = vec;
        iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
    /// <summary>
    /// The target moves to 300 units right of this object's position over a random 0.5–1 s. On
    /// completion iTween sends "setActive" to the moved object.
    /// </summary>
    public void fly(GameObject target){
        iTween.MoveTo(target, iTween.Hash("position", gameObject.transform.position + new Vector3(300,0,0), "time", UnityEngine.Random.Range(0.5f, 1f), "easetype", iTween.EaseType.easeOutBack, "oncomplete", "setActive"));
    }

    /// <summary>
    /// pause(0) runs only as the tween's completion callback. This matters because the grow-in runs
    /// on scaled time and would freeze if timeScale dropped to 0 first. iTween sends the callback
    /// to the tweened object, since no oncompletetarget is given.
    /// </summary>
    public void popupScalePause(GameObject g){
        g.transform.localScale = new Vector2(0, 0);
        iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "pause", "oncompleteparams", 0));
    }
    public void popupScale(GameObject g){
        g.transform.localScale = new Vector2(0, 0);
        iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
    /// <summary>
    /// Starts at zero height and full width, then grows to full size.
    /// </summary>
    public void popupScaleHorizontal(GameObject g){
        g.transform.localScale = new Vector2(1, 0);
        iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
    /// <summary>
    /// Starts at zero width and full height, then grows to full size.
    /// </summary>
    public void popupScaleVertical(GameObject g){
        g.transform.localScale = new Vector2(0, 1);
        iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
	public void popupScaleVertical(GameObject g, float time){
		g.transform.localScale = new Vector2(0, 1);
		iTween.ScaleTo(g, iTween.Hash("scale", Vector3.one, "time", time, "easetype", iTween.EaseType.easeOutBack));
	}
    /// <summary>
    /// Shakes g's position 0.2 on x over 0.2 s with a bouncing ease.
    /// </summary>
    public void ShakeRotation(GameObject g){
        iTween.ShakePosition(g, iTween.Hash("x", 0.2f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBounce));
    }
    public void ShakeRotation(GameObject g, Vector2 amount){
        iTween.ShakePosition(g, iTween.Hash("amount", amount, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBounce));
    }
    public void ShakeRotation(GameObject g, Vector2 amount, float time){
        iTween.ShakePosition(g, iTween.Hash("amount", amount, "time", time, "easetype", iTween.EaseType.easeInOutBounce));
    }
    public void ShakePosition(GameObject g){
        iTween.ShakePosition(g, iTween.Hash("x", 0.2f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBounce));
    }
    public void ShakePosition(GameObject g, Vector2 amount){
        iTween.ShakePosition(g, iTween.Hash("amount", amount, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBounce));
    }
    public void ShakePosition(GameObject g, Vector2 amount, float time){
        iTween.ShakePosition(g, iTween.Hash("amount", (Vector3)amount, "time", time, "easetype", iTween.EaseType.easeInOutBounce));
    }
    /// <summary>
    /// These setters give UI events fixed scrollbar positions from 0 to 1.
    /// </summary>
    public void setScroll0f(Scrollbar g){
        g.value = 0f;
    }
    public void setScroll1f(Scrollbar g){
        g.value = 1f;
    }
    public void setScroll0_5f(Scrollbar g){
        g.value = 0.5f;
    }
    public void setScroll0_25f(Scrollbar g){
        g.value = 0.25f;
    }
    public void setScroll0_75f(Scrollbar g){
        g.value = 0.75f;
    }
    /// <summary>
    /// Shrinks over 0.4 s with iTweenEaseTypeOff, then names setActiveFalsePopupOff with g as
    /// argument. The call goes to the tweened object, so a receiver for it must live there.
    /// </summary>
    public void popupScaleOff(GameObject g){
        iTween.ScaleTo(g, iTween.Hash("scale", (new Vector3(0, 0, 1)), "time", 0.4f, "easetype", iTweenEaseTypeOff, "oncomplete", "setActiveFalsePopupOff", "oncompleteparams", g));
    }

    public void popupScaleOff(GameObject g, Vector2 vec){
        iTween.ScaleTo(g, iTween.Hash("scale", (new Vector3(vec.x, vec.y, 1)), "time", 0.4f, "easetype", iTweenEaseTypeOff, "oncomplete", "setActiveFalsePopupOff", "oncompleteparams", g));
    }
    public void popupScaleOff(GameObject g, Vector2 vec, float time){
        iTween.ScaleTo(g, iTween.Hash("scale", (new Vector3(vec.x, vec.y, 1)), "time", time, "easetype", iTweenEaseTypeOff, "oncomplete", "setActiveFalsePopupOff", "oncompleteparams", g));
    }

    public void popupScaleHorizontalOff(GameObject g){
        iTween.ScaleTo(g, iTween.Hash("scale", (new Vector3(1, 0, 1)), "time", 0.4f, "easetype", iTweenEaseTypeOff, "oncomplete", "setActiveFalsePopupOff", "oncompleteparams", g));
    }
    public void popupScaleVerticalOff(GameObject g){
        iTween.ScaleTo(g, iTween.Hash("scale", (new Vector3(0, 1, 1)), "time", 0.4f, "easetype", iTweenEaseTypeOff, "oncomplete", "setActiveFalsePopupOff", "oncompleteparams", g));
    }
    /// <summary>
    /// Activates g after 0.25 s of scaled time.
    /// </summary>
    public void delaySetActive(GameObject g){
        StartCoroutine(ienumeratorDelaySetActive(g, 0.25f, true));
    }
    /// <summary>
    /// SetActive is called only when the state actually changes.
    /// </summary>
    IEnumerator ienumeratorDelaySetActive(GameObject g, float time, bool b){
        yield return new WaitForSeconds(time);
        if (g.activeSelf != b) {
            g.SetActive(b);
        }
    }
    /// <summary>
    /// Keeps the color and sets alpha to 0, so the text is hidden while staying active.
    /// </summary>
    public void setColorText(Text t){
        t.color = new Color(t.color.r, t.color.g, t.color.b, 0f);
    }
    /// <summary>
    /// Each settings toggle forwards to SoundController and then plays music index 12.
    /// </summary>
    public void setSound(GameObject g){
        SoundController.instance.setSound(g);
        onMusic (12);
    }
    public void setMusic(GameObject g){
        SoundController.instance.setMusic (g);
        onMusic (12);
    }
	public void setVibration(GameObject g){
		SoundController.instance.setVibration(g);
		onMusic (12);
	}
	/// <summary>
	/// Forwards the index to SoundController unchanged.
	/// </summary>
	public void onMusic(int i){
		SoundController.instance.turnOnMusic(i);
	}
}
