/*
 * Runs the main menu: it switches between the home, shop and customize panels, draws level
 * progress on the single-player map, and grants daily, timed-box, ball-gift and lucky-chest
 * rewards. Rewards resolve into kickers, balls, gift boxes or gold, and each one is announced
 * through UIController.setNotication. Progress lives in SaveGame strings: kicker ownership and
 * block counts are JSON arrays, ball ownership is a comma-joined list, and gift slots and the
 * daily gift use underscore-joined fields. changePanel relies on isSlide, which Awake sets and
 * dlaySlide clears for half a second after each switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	/// <summary>
	/// Keeps one MenuController as the static instance and destroys any later copy's GameObject.
	/// Sets isSlide here so that changePanel accepts the first tap.
	/// </summary>
	private void Awake()
	{
		if (MenuController.instance == null)
		{
			MenuController.instance = this;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		this.isSlide = true;
	}

	/// <summary>
	/// The ad check is delayed by two seconds through Invoke, so that RealTime and the ads bridge
	/// have had their own Awake and Start run first.
	/// </summary>
	private void Start()
	{
		Mode.instance.player1Name = "Player 1";
		Mode.instance.player2Name = "Player 2";
		this.loadLevel();
		SoundController.instance.loadSettingPanel();
		SoundController.instance.turnOnSound(0);
		SoundController.instance.turnOffSound(1);
		base.Invoke("checkRemoveads", 2f);
	}

	/// <summary>
	/// Acts only when a start time is stored without a time-limit key. Once at least 10080 units of
	/// RealTime.minutes have passed, it sets the bridge flag and deletes the start key, so later
	/// calls do nothing.
	/// </summary>
	public void checkRemoveads()
	{
		if (!PlayerPrefs.HasKey("RemoveadsTimeLimit") && PlayerPrefs.HasKey("RemoveadsTime"))
		{
			int removeadsTime = PlayerPrefs.GetInt("RemoveadsTime");
			if (RealTime.instance.minutes - removeadsTime >= 10080)
			{
				LormeTix.Bridge.BridgeController.instance.CanShowAds = false;
				PlayerPrefs.DeleteKey("RemoveadsTime");
			}
			else
			{
				Debug.Log("dfsefgsrg" + (RealTime.instance.minutes - removeadsTime));
			}
		}
	}

	/// <summary>
	/// Each Escape press closes one panel: the single-player panel first, and the multiplayer panel
	/// only if single-player is already closed.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.singleplayerPanel.activeSelf)
			{
				this.singleplayerPanel.SetActive(false);
			}
			else if (this.multiplayerPanel.activeSelf)
			{
				this.multiplayerPanel.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Blocks changePanel for f seconds. Every caller passes the same 0.5 s, so overlapping runs
	/// restore the flag in the order they started.
	/// </summary>
	private IEnumerator dlaySlide(float f)
	{
		this.isSlide = false;
		yield return new WaitForSeconds(f);
		this.isSlide = true;
	}

	/// <summary>
	/// Panel codes: 0 is home, 1 is the shop, -1 is customize, and 2 is the shop with its scrollbar
	/// set to 0 instead of 1. The vibration and click sound play for any code while unlocked, even
	/// when nothing then changes. bottom[0..2] are the highlights for home, shop and customize, and
	/// exactly one of them is switched on.
	/// </summary>
	public void changePanel(int i)
	{
		float slideDelay = 0.5f;
		if (this.isSlide)
		{
			SoundController.instance.Vibrate(40L);
			UIController.instance.onMusic(12);
			if (i == 0)
			{
				if (!this.homePanel.activeSelf)
				{
					BlackBG.instance.setTrigger(i.ToString());
					this.bottom[0].SetActive(true);
					this.bottom[1].SetActive(false);
					this.bottom[2].SetActive(false);
					base.StartCoroutine(this.dlaySlide(slideDelay));
				}
			}
			else if (i == 1)
			{
				if (!this.shopPanel.activeSelf)
				{
					// Leaving home plays the home animator's "Out" trigger and only stores the
					// target id in BlackBG. Leaving any other panel calls BlackBG.setTrigger
					// directly.
					if (this.homePanel.activeSelf)
					{
						BlackBG.instance.id = i.ToString();
						this.homePanelAnimator.SetTrigger("Out");
					}
					else
					{
						BlackBG.instance.setTrigger(i.ToString());
					}
					this.bottom[0].SetActive(false);
					this.bottom[1].SetActive(true);
					this.bottom[2].SetActive(false);
					// The shop scrollbar is the third child two levels under the panel's first
					// child. It is set one second later, after the transition has run.
					base.StartCoroutine(this.delaySetScrollbar(this.shopPanel.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Scrollbar>(), 1f, 1f));
					base.StartCoroutine(this.dlaySlide(slideDelay));
				}
			}
			else if (i == -1)
			{
				if (!this.customizePanel.activeSelf)
				{
					// Kicker and ball lists are reloaded 1.3 s after the switch, later than the
					// 0.5 s lock.
					UnityEvent unityEvent = new UnityEvent();
					unityEvent.AddListener(delegate()
					{
						CustomizeController.instance.loadKicker();
						CustomizeController.instance.loadBall();
					});
					if (this.homePanel.activeSelf)
					{
						BlackBG.instance.id = i.ToString();
						this.homePanelAnimator.SetTrigger("Out");
					}
					else
					{
						BlackBG.instance.setTrigger(i.ToString());
					}
					this.bottom[0].SetActive(false);
					this.bottom[1].SetActive(false);
					this.bottom[2].SetActive(true);
					base.StartCoroutine(this.dlaySlide(slideDelay));
					base.StartCoroutine(this.delayEvent(1.3f, unityEvent));
				}
			}
			else if (i == 2 && !this.shopPanel.activeSelf)
			{
				if (this.homePanel.activeSelf)
				{
					BlackBG.instance.id = "1";
					this.homePanelAnimator.SetTrigger("Out");
				}
				else
				{
					BlackBG.instance.setTrigger("1");
				}
				this.bottom[0].SetActive(false);
				this.bottom[1].SetActive(true);
				this.bottom[2].SetActive(false);
				base.StartCoroutine(this.delaySetScrollbar(this.shopPanel.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Scrollbar>(), 0f, 1f));
				base.StartCoroutine(this.dlaySlide(slideDelay));
			}
		}
	}

	private IEnumerator delayEvent(float f, UnityEvent e)
	{
		yield return new WaitForSeconds(f);
		e.Invoke();
	}

	private IEnumerator delaySetScrollbar(Scrollbar scroll, float f, float time)
	{
		yield return new WaitForSeconds(time);
		scroll.value = f;
	}

	/// <summary>
	/// The saved level defaults to 0. The map has five rows of 15 nodes, taken from map children 8,
	/// 6, 4, 2 and 0 in that order. Each node below the level is marked done, the node equal to it
	/// is marked current, and then the method returns, leaving later nodes as authored. A level of
	/// 75 or more never matches, so all 75 nodes are marked done.
	/// </summary>
	public void loadLevel()
	{
		Transform map = this.singleplayerPanel.transform.GetChild(0).GetChild(0);
		int level = SaveGame.instance.getKey(StaticVar.keySaveGame[7], 0);
		// The scroll position is level/75 and is applied after 0.3 s. For example, level 30 gives
		// 0.4.
		base.StartCoroutine(this.setScroll(this.scroll, level / 75f, 0.3f));
		for (int i = 0; i < 9; i += 2)
		{
			Transform child = map.GetChild(8 - i).GetChild(0);
			for (int j = 0; j < 15; j++)
			{
				// For example, i = 4 and j = 3 give 2*15+3 = node 33. Level 17 is found at i = 2
				// (map child 6) and j = 2.
				int nodeLevel = i / 2 * 15 + j;
				if (nodeLevel == level)
				{
					if (j > 0)
					{
						// Child 0 holds the links between nodes. Link j-1 joins node j to the node
						// before it, so the first node of a row has no link.
						child.GetChild(0).GetChild(j - 1).gameObject.SetActive(true);
					}
					child.GetChild(1).GetChild(j).GetChild(1).gameObject.SetActive(true);
					child.GetChild(1).GetChild(j).GetChild(2).gameObject.SetActive(false);
					return;
				}
				if (nodeLevel < level)
				{
					if (j > 0)
					{
						child.GetChild(0).GetChild(j - 1).gameObject.SetActive(true);
					}
					child.GetChild(1).GetChild(j).GetChild(1).gameObject.SetActive(false);
					child.GetChild(1).GetChild(j).GetChild(2).gameObject.SetActive(false);
					child.GetChild(1).GetChild(j).GetChild(0).GetChild(0).gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Works the same way as delaySetScrollbar: it waits, then sets the value.
	/// </summary>
	private IEnumerator setScroll(Scrollbar scroll, float value, float time)
	{
		yield return new WaitForSeconds(time);
		scroll.value = value;
	}

	/// <summary>
	/// The saved value reads "date_day_remaining". A claim is allowed only while day is not 7 and
	/// remaining is 0 or less, and it pays reward index day-1 before the date check. For example,
	/// "D_3_0" with today D pays index 2 (a 2-star kicker) and saves "D_4_3600". A different stored
	/// date pays and then restarts at day 1 with 60.
	/// </summary>
	public void earnDailyGift()
	{
		string key = SaveGame.instance.getKey(StaticVar.keySaveGame[16]);
		string[] parts = key.Split('_');
		int day = int.Parse(parts[1]);
		int[] delays = new int[]
		{
			60,
			300,
			900,
			3600,
			14400,
			28800
		};
		if (day != 7 && int.Parse(parts[2]) <= 0)
		{
			this.earnGiftFinish(day - 1);
			if (parts[0] == RealTime.instance.date)
			{
				if (day < 6)
				{
					SaveGame.instance.setKey(RealTime.instance.date + "_" + (day + 1) + "_" + delays[day], StaticVar.keySaveGame[16]);
				}
				else
				{
					// Day 6 moves to day 7 with 0 remaining. The day != 7 test then blocks every
					// later claim until the date changes.
					string lastDay = RealTime.instance.date + "_" + (day + 1) + "_" + 0;
					SaveGame.instance.setKey(lastDay, StaticVar.keySaveGame[16]);
				}
			}
			else
			{
				string firstDay = RealTime.instance.date + "_1_" + delays[0];
				SaveGame.instance.setKey(firstDay, StaticVar.keySaveGame[16]);
			}
		}
	}

	/// <summary>
	/// Indices 0 to 5 match the daily days 1 to 6, and any other value grants nothing. Index 4
	/// gives a gift box while UIController reports a free slot, and 50000 gold otherwise.
	/// </summary>
	public void earnGiftFinish(int i)
	{
		if (i == 0)
		{
			this.addGoldSpin(5000);
		}
		else if (i == 1)
		{
			this.addGoldSpin(10000);
		}
		else if (i == 2)
		{
			this.randomKickerAnyStar(2);
		}
		else if (i == 3)
		{
			this.randomBallAnyStar(2);
		}
		else if (i == 4)
		{
			if (UIController.instance.checkAddGift() != -1)
			{
				UIController.instance.addGift(2);
			}
			else
			{
				this.addGoldSpin(50000);
			}
		}
		else if (i == 5)
		{
			this.randomKickerAnyStar(3);
		}
	}

	/// <summary>
	/// Slot i holds "label_duration_start". A "Null" label means the slot is empty. A start of "0"
	/// means the timer has not begun, so the first call stamps the current RealTime seconds. A
	/// later call opens the box once elapsed &gt;= duration. For example, "4H_X_1000" opens when
	/// seconds reach 1000+X.
	/// </summary>
	public void earnGift(int i)
	{
		string key = SaveGame.instance.getKey(StaticVar.keySaveGame[i]);
		string[] parts = key.Split('_');
		if (parts[0] != "Null")
		{
			if (parts[2] == "0")
			{
				SaveGame.instance.setKey(parts[0] + "_" + parts[1] + "_" + RealTime.instance.seconds, StaticVar.keySaveGame[i]);
			}
			else if (RealTime.instance.seconds - int.Parse(parts[2]) >= int.Parse(parts[1]))
			{
				if (parts[0] == "2H")
				{
					// The label picks one of three icons under the gift panel. Any other label
					// shows the panel with whatever icons were left active.
					this.ballGiftTransform.GetChild(0).GetChild(0).gameObject.SetActive(true);
					this.ballGiftTransform.GetChild(0).GetChild(1).gameObject.SetActive(false);
					this.ballGiftTransform.GetChild(0).GetChild(2).gameObject.SetActive(false);
				}
				else if (parts[0] == "4H")
				{
					this.ballGiftTransform.GetChild(0).GetChild(0).gameObject.SetActive(false);
					this.ballGiftTransform.GetChild(0).GetChild(1).gameObject.SetActive(true);
					this.ballGiftTransform.GetChild(0).GetChild(2).gameObject.SetActive(false);
				}
				else if (parts[0] == "8H")
				{
					this.ballGiftTransform.GetChild(0).GetChild(0).gameObject.SetActive(false);
					this.ballGiftTransform.GetChild(0).GetChild(1).gameObject.SetActive(false);
					this.ballGiftTransform.GetChild(0).GetChild(2).gameObject.SetActive(true);
				}
				this.ballGiftTransform.gameObject.SetActive(true);
				// Clears the slot back to the empty form that the "Null" check recognises.
				string emptyGift = "Null_0_0";
				Debug.Log("earn     " + (RealTime.instance.seconds - int.Parse(parts[2])));
				SaveGame.instance.setKey(emptyGift, StaticVar.keySaveGame[i]);
			}
		}
		else
		{
			Debug.Log("earn     " + key);
		}
	}

	/// <summary>
	/// Code 0 fills up to three free slots with the 2H, 4H and 8H boxes, each unstarted (start 0).
	/// It asks checkAddGift again before each add, so each box takes whichever slot is free at that
	/// moment. Any other code empties slot i.
	/// </summary>
	public void addGift(int i)
	{
		if (i == 0)
		{
			if (UIController.instance.checkAddGift() != -1)
			{
				UIController.instance.addGift("2H_" + StaticVar.timeArray[0] + "_0", UIController.instance.checkAddGift());
			}
			if (UIController.instance.checkAddGift() != -1)
			{
				UIController.instance.addGift("4H_" + StaticVar.timeArray[1] + "_0", UIController.instance.checkAddGift());
			}
			if (UIController.instance.checkAddGift() != -1)
			{
				UIController.instance.addGift("8H_" + StaticVar.timeArray[2] + "_0", UIController.instance.checkAddGift());
			}
		}
		else
		{
			SaveGame.instance.setKey("Null_0_0", StaticVar.keySaveGame[i]);
		}
	}

	/// <summary>
	/// Each tier rolls 0–99, because Random.Range(0,1000) excludes 1000 and % 100 folds the result.
	/// The roll is then compared with running sums of the chances table. Tier 0's sums are 15, 55,
	/// 70, 85 and 95, and the remaining 5 give a 2-star ball. For example, a roll of 60 is at least
	/// 55 and below 70, so it gives 10000 gold.
	/// </summary>
	public void earnBallGift(int i)
	{
		SoundController.instance.turnOnMusic(16);
		if (i == 0)
		{
			int[] chances = new int[]
			{
				15,
				40,
				15,
				15,
				10,
				5
			};
			int roll = UnityEngine.Random.Range(0, 1000) % 100;
			if (roll < chances[0])
			{
				this.addGoldSpin(1000);
			}
			else if (roll < chances[0] + chances[1])
			{
				this.addGoldSpin(5000);
			}
			else if (roll < chances[0] + chances[1] + chances[2])
			{
				this.addGoldSpin(10000);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3])
			{
				this.randomKickerAnyStar(2);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4])
			{
				this.addGoldSpin(20000);
			}
			else
			{
				this.randomBallAnyStar(2);
			}
		}
		else if (i == 1)
		{
			// The sums are 10, 30, 45, 50, 80 and 90, and the last 10 give a 2-star ball.
			int[] chances = new int[]
			{
				10,
				20,
				15,
				5,
				30,
				10,
				10
			};
			int roll = UnityEngine.Random.Range(0, 1000) % 100;
			if (roll < chances[0])
			{
				this.addGoldSpin(5000);
			}
			else if (roll < chances[0] + chances[1])
			{
				this.addGoldSpin(10000);
			}
			else if (roll < chances[0] + chances[1] + chances[2])
			{
				this.addGoldSpin(20000);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3])
			{
				this.addGoldSpin(50000);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4])
			{
				this.randomKickerAnyStar(2);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5])
			{
				this.randomKickerAnyStar(3);
			}
			else
			{
				this.randomBallAnyStar(2);
			}
		}
		else if (i == 2)
		{
			// The sums are 28, 38, 43, 73, 88, 89 and 90, and the remaining 10 give a 2-star ball.
			// The 4-star kicker and the 3-star ball each take a single roll value.
			int[] chances = new int[]
			{
				28,
				10,
				5,
				30,
				15,
				1,
				1,
				10
			};
			int roll = UnityEngine.Random.Range(0, 1000) % 100;
			if (roll < chances[0])
			{
				this.addGoldSpin(10000);
			}
			else if (roll < chances[0] + chances[1])
			{
				this.addGoldSpin(100000);
			}
			else if (roll < chances[0] + chances[1] + chances[2])
			{
				this.addGoldSpin(50000);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3])
			{
				this.randomKickerAnyStar(2);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4])
			{
				this.randomKickerAnyStar(3);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5])
			{
				this.randomKickerAnyStar(4);
			}
			else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5] + chances[6])
			{
				this.randomBallAnyStar(3);
			}
			else
			{
				this.randomBallAnyStar(2);
			}
		}
	}

	/// <summary>
	/// Chest codes 0 and 1 share one table. The first open of each chest kind is fixed: a "Lucky0"
	/// or "Lucky2" PlayerPrefs flag records that it has happened, and from then on opens are
	/// random. Single-item rewards notify themselves. Chest 2 collects ten items into one list and
	/// sends them in a single notification.
	/// </summary>
	public void earnLuckyChest(int i)
	{
		SoundController.instance.turnOnMusic(16);
		if (i == 0 || i == 1)
		{
			if (PlayerPrefs.HasKey("Lucky0"))
			{
				// Sums to 100; the final 1 is the else branch that gives a 3-star kicker.
				int[] chances = new int[]
				{
					31,
					30,
					10,
					3,
					20,
					5,
					1
				};
				int roll = UnityEngine.Random.Range(0, 1000) % 100;
				if (roll < chances[0])
				{
					this.addGoldSpin(2000);
				}
				else if (roll < chances[0] + chances[1])
				{
					this.addGoldSpin(5000);
				}
				else if (roll < chances[0] + chances[1] + chances[2])
				{
					this.randomKickerAnyStar(2);
				}
				else if (roll < chances[0] + chances[1] + chances[2] + chances[3])
				{
					this.randomBallAnyStar(2);
				}
				else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4])
				{
					// A gift box needs a free slot from UIController, and 5000 gold stands in when
					// none is free.
					if (UIController.instance.checkAddGift() != -1)
					{
						UIController.instance.addGift(0);
					}
					else
					{
						this.addGoldSpin(5000);
					}
				}
				else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5])
				{
					this.addGoldSpin(10000);
				}
				else
				{
					this.randomKickerAnyStar(3);
				}
			}
			else
			{
				PlayerPrefs.SetInt("Lucky0", 0);
				PlayerPrefs.Save();
				this.randomKickerAnyStar(3);
			}
		}
		else if (i == 2)
		{
			// The sums are 8, 13, 33, 53, 54, 55, 75, 80 and 90, and the last 10 give an 8H box or
			// 30000 gold. Nine rolls plus the fixed 4-star kicker make ten entries.
			int[] chances = new int[]
			{
				8,
				5,
				20,
				20,
				1,
				1,
				20,
				5,
				10,
				10
			};
			List<object> list = new List<object>();
			if (PlayerPrefs.HasKey("Lucky2"))
			{
				for (int j = 0; j < 9; j++)
				{
					int roll = UnityEngine.Random.Range(0, 1000) % 100;
					if (roll < chances[0])
					{
						list.Add(20000);
					}
					else if (roll < chances[0] + chances[1])
					{
						list.Add(50000);
					}
					else if (roll < chances[0] + chances[1] + chances[2])
					{
						// The two-argument overloads return the reward instead of notifying, so
						// the whole chest appears in one notification.
						list.Add(this.randomKickerAnyStar(2, 0));
					}
					else if (roll < chances[0] + chances[1] + chances[2] + chances[3])
					{
						list.Add(this.randomKickerAnyStar(3, 0));
					}
					else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4])
					{
						list.Add(this.randomKickerAnyStar(4, 0));
					}
					else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5])
					{
						list.Add(this.randomKickerAnyStar(5, 0));
					}
					else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5] + chances[6])
					{
						list.Add(this.randomBallAnyStar(2, 0));
					}
					else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5] + chances[6] + chances[7])
					{
						list.Add(this.randomBallAnyStar(3, 0));
					}
					else if (roll < chances[0] + chances[1] + chances[2] + chances[3] + chances[4] + chances[5] + chances[6] + chances[7] + chances[8])
					{
						if (UIController.instance.checkAddGift() != -1)
						{
							UIController.instance.addGift("4H_" + StaticVar.timeArray[1] + "_0", UIController.instance.checkAddGift());
							list.Add("Gift_4H");
						}
						else
						{
							list.Add(10000);
						}
					}
					else if (UIController.instance.checkAddGift() != -1)
					{
						UIController.instance.addGift("8H_" + StaticVar.timeArray[2] + "_0", UIController.instance.checkAddGift());
						list.Add("Gift_8H");
					}
					else
					{
						list.Add(30000);
					}
				}
				list.Add(this.randomKickerAnyStar(4, 0));
				UIController.instance.setNotication(list);
			}
			else
			{
				PlayerPrefs.SetInt("Lucky2", 0);
				PlayerPrefs.Save();
				list.Add(10000);
				// A box that finds no free slot gives gold in its place, as the random chests do.
				if (UIController.instance.checkAddGift() != -1)
				{
					UIController.instance.addGift("4H_" + StaticVar.timeArray[1] + "_0", UIController.instance.checkAddGift());
					list.Add("Gift_4H");
				}
				else
				{
					list.Add(10000);
				}
				// The first chest 2 raises kickerData[0]'s block count three times and lists it
				// three times, with ten entries in total.
				this.addKicker(Mode.instance.kickerData[0]);
				this.addKicker(Mode.instance.kickerData[0]);
				this.addKicker(Mode.instance.kickerData[0]);
				list.Add(Mode.instance.kickerData[0]);
				Debug.Log("aaaaaaaa   " + StaticVar.timeArray[2]);
				if (UIController.instance.checkAddGift() != -1)
				{
					UIController.instance.addGift("8H_" + StaticVar.timeArray[2] + "_0", UIController.instance.checkAddGift());
					list.Add("Gift_8H");
				}
				else
				{
					list.Add(30000);
				}
				list.Add(15000);
				list.Add(Mode.instance.kickerData[0]);
				list.Add(30000);
				if (UIController.instance.checkAddGift() != -1)
				{
					UIController.instance.addGift("2H_" + StaticVar.timeArray[0] + "_0", UIController.instance.checkAddGift());
					list.Add("Gift_2H");
				}
				else
				{
					list.Add(5000);
				}
				list.Add(Mode.instance.kickerData[0]);
				list.Add(this.randomKickerAnyStar(4, 0));
				UIController.instance.setNotication(list);
			}
			// Only int entries are credited, which covers gold amounts and the ints that the
			// two-argument random methods return when no item could be given. Kickers, balls and
			// gift strings are skipped.
			foreach (object reward in list)
			{
				if (reward.GetType() == typeof(int))
				{
					SaveGame.instance.changeCoin((int)reward);
				}
			}
		}
	}

	/// <summary>
	/// Wraps the amount in a one-item list for setNotication. No SaveGame coin call is made here.
	/// </summary>
	public void addGoldSpin(int i)
	{
		List<object> list = new List<object>();
		list.Add(i);
		UIController.instance.setNotication(list);
	}

	/// <summary>
	/// Key 29 holds a JSON array of {ID, Block} entries. Only the first matching entry is
	/// incremented and saved, and with no match nothing is written and the kicker list is not
	/// reloaded.
	/// </summary>
	public void addKicker(KickerInfo k)
	{
		JSONNode blockData = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[29]));
		for (int i = 0; i < blockData.Count; i++)
		{
			if (blockData[i]["ID"] == k.iD)
			{
				blockData[i]["Block"].AsInt++;
				SaveGame.instance.setKey(blockData.ToString(), StaticVar.keySaveGame[29]);
				CustomizeController.instance.loadKicker();
				break;
			}
		}
	}

	/// <summary>
	/// Picks a random kicker with the given star; at least one must exist, because
	/// Random.Range(0,0) returns 0. An unowned kicker is appended to the owned-ID array under key 0
	/// and Mode's ownership is reloaded. An owned one raises its block count instead. No
	/// notification is sent if that kicker has no block entry.
	/// </summary>
	public void randomKickerAnyStar(int star)
	{
		List<KickerInfo> list = new List<KickerInfo>();
		foreach (KickerInfo kickerInfo in Mode.instance.kickerData)
		{
			if (kickerInfo.star == star)
			{
				list.Add(kickerInfo);
			}
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		List<object> notification = new List<object>();
		if (!ShopController.instance.checkKickerBuy(list[index].iD))
		{
			JSONNode ownedKickers = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[0]));
			ownedKickers.Add(list[index].iD);
			SaveGame.instance.setKey(ownedKickers.ToString(), StaticVar.keySaveGame[0]);
			Mode.instance.loadKickerOwn();
			notification = new List<object>();
			notification.Add(list[index]);
			UIController.instance.setNotication(notification);
		}
		else
		{
			JSONNode blockData = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[29]));
			for (int j = 0; j < blockData.Count; j++)
			{
				if (blockData[j]["ID"] == list[index].iD)
				{
					blockData[j]["Block"].AsInt++;
					SaveGame.instance.setKey(blockData.ToString(), StaticVar.keySaveGame[29]);
					notification = new List<object>();
					notification.Add(list[index]);
					UIController.instance.setNotication(notification);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same selection as the one-argument form, but it returns the kicker and sends nothing. It
	/// returns 0 when an owned kicker has no block entry, and the lucky chest then credits 0 coins.
	/// </summary>
	public object randomKickerAnyStar(int star, int i)
	{
		List<KickerInfo> list = new List<KickerInfo>();
		foreach (KickerInfo kickerInfo in Mode.instance.kickerData)
		{
			if (kickerInfo.star == star)
			{
				list.Add(kickerInfo);
			}
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		if (!ShopController.instance.checkKickerBuy(list[index].iD))
		{
			JSONNode ownedKickers = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[0]));
			ownedKickers.Add(list[index].iD);
			SaveGame.instance.setKey(ownedKickers.ToString(), StaticVar.keySaveGame[0]);
			Mode.instance.loadKickerOwn();
			return list[index];
		}
		JSONNode blockData = JSON.Parse(SaveGame.instance.getKey(StaticVar.keySaveGame[29]));
		for (int j = 0; j < blockData.Count; j++)
		{
			if (blockData[j]["ID"] == list[index].iD)
			{
				blockData[j]["Block"].AsInt++;
				SaveGame.instance.setKey(blockData.ToString(), StaticVar.keySaveGame[29]);
				return list[index];
			}
		}
		return 0;
	}

	/// <summary>
	/// Ownership is read from the saved comma list, but the "owns every ball" test uses Mode's
	/// cached ballOwned array. When every ball is owned, or no unowned ball has this star, 2 stars
	/// give 20000 gold and 3 stars give 100000. Any other star sends an empty notification.
	/// </summary>
	public void randomBallAnyStar(int star)
	{
		List<BallData> list = Mode.instance.ballData;
		string[] ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[27]).Split(',');
		if (Mode.instance.ballOwned.Length >= list.Count)
		{
			List<object> notification = new List<object>();
			if (star == 2)
			{
				notification.Add(20000);
			}
			else if (star == 3)
			{
				notification.Add(100000);
			}
			UIController.instance.setNotication(notification);
		}
		else
		{
			List<BallData> candidates = new List<BallData>();
			for (int i = 0; i < list.Count; i++)
			{
				if (Array.IndexOf<string>(ballOwned, list[i].id) < 0 && list[i].star == star)
				{
					candidates.Add(list[i]);
				}
			}
			if (candidates.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, candidates.Count);
				BallData ballData = candidates[index];
				// Appends ",id" to the saved list and re-splits it, so the Mode cache matches the
				// save for the next draw.
				SaveGame.instance.setKey(SaveGame.instance.getKey(StaticVar.keySaveGame[27]) + "," + ballData.id, StaticVar.keySaveGame[27]);
				Mode.instance.ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[27]).Split(',');
				List<object> notification = new List<object>();
				notification.Add(ballData);
				UIController.instance.setNotication(notification);
			}
			else
			{
				List<object> notification = new List<object>();
				if (star == 2)
				{
					notification.Add(20000);
				}
				else if (star == 3)
				{
					notification.Add(100000);
				}
				UIController.instance.setNotication(notification);
			}
		}
	}

	/// <summary>
	/// Returns the ball, or the same gold amounts as the one-argument form, without notifying.
	/// Stars other than 2 or 3 with no ball available return 0.
	/// </summary>
	public object randomBallAnyStar(int star, int i)
	{
		List<BallData> list = Mode.instance.ballData;
		string[] ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[27]).Split(',');
		if (Mode.instance.ballOwned.Length >= list.Count)
		{
			if (star == 2)
			{
				return 20000;
			}
			if (star == 3)
			{
				return 100000;
			}
		}
		else
		{
			List<BallData> candidates = new List<BallData>();
			for (int j = 0; j < list.Count; j++)
			{
				if (Array.IndexOf<string>(ballOwned, list[j].id) < 0 && list[j].star == star)
				{
					candidates.Add(list[j]);
				}
			}
			if (candidates.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, candidates.Count);
				BallData ballData = candidates[index];
				SaveGame.instance.setKey(SaveGame.instance.getKey(StaticVar.keySaveGame[27]) + "," + ballData.id, StaticVar.keySaveGame[27]);
				Mode.instance.ballOwned = SaveGame.instance.getKey(StaticVar.keySaveGame[27]).Split(',');
				return ballData;
			}
			if (star == 2)
			{
				return 20000;
			}
			if (star == 3)
			{
				return 100000;
			}
		}
		return 0;
	}

	public static MenuController instance;

	public GameObject singleplayerPanel;

	public GameObject multiplayerPanel;

	public GameObject customizePanel;

	public GameObject homePanel;

	public GameObject shopPanel;

	public Animator customizePanelAnimator;

	public Animator homePanelAnimator;

	public Animator shopPanelAnimator;

	/// <summary>
	/// Tab highlights indexed 0 = home, 1 = shop, 2 = customize, as changePanel switches them.
	/// </summary>
	public GameObject[] bottom;

	/// <summary>
	/// When false, changePanel ignores input. dlaySlide clears it for the half second after each
	/// switch.
	/// </summary>
	private bool isSlide;

	public Transform ballGiftTransform;

	/// <summary>
	/// The single-player map's scrollbar, which loadLevel positions at level/75.
	/// </summary>
	public Scrollbar scroll;
}
