/*
 * Runs a tiered best-score screen with two views. View 0 shows the player's best score, its tier
 * in bzy, the next tier's two goals and a strip of friend ranks. View 1 lets the player pick goods
 * and pay for them before a run. Start wires the buttons and then calls Init, which cleans the
 * goods selection, fills the labels and reward texts, rebuilds the friend items and reopens the
 * view kept in the static ࡁ. Update fires a delayed reward or goods-lock check, and
 * StartButtonOnClick leads to StartGameOK, which uses up the goods and opens the loading screen.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class GameFlashRankControler : MonoBehaviour
{
	/// <summary>
	/// Per-tier requirement beside the score threshold, indexed by tier. It is read with level + 1,
	/// so it must stay longer than bzy. Tiers 1–2 compare it with GlobalGameDate._MyRank, 3–4 with passedLevelCount
	/// and 5–6 with iSigninCount (see CheckLevelUseNum). A zero means the tier has no extra requirement.
	/// </summary>
	public static int[] ࠌ = new int[]
	{
		0,
		3,
		6,
		15,
		25,
		3,
		7,
		0,
		0,
		0,
		0,
		0,
		0
	};

	/// <summary>
	/// These lists are static, so they outlive this component; Init clears goodsItems and rankItems
	/// before anything is rebuilt. rankFriends is scratch space that whichever friend-list builder
	/// runs last refills.
	/// </summary>
	private static readonly List<MyFriends> rankFriends = new List<MyFriends>();

	/// <summary>
	/// Holds friends found beating the player's best score. It is either picked fresh and saved in
	/// InitFriendRank, or read back from the save there.
	/// </summary>
	private static readonly List<MyFriends> flashFriends = new List<MyFriends>();

	/// <summary>
	/// Holds the items spawned by UpdataFriendRankEndOfFrame, so UpdataFriendRank can destroy them
	/// before respawning.
	/// </summary>
	private static readonly List<GameFlashRankItem> rankItems = new List<GameFlashRankItem>();

	/// <summary>
	/// Holds the six goods slot items. InitGoodsView builds them once and afterwards only
	/// re-initialises them in place.
	/// </summary>
	private static readonly List<GameFlashRankGoodsItem> goodsItems = new List<GameFlashRankGoodsItem>();

	[FormerlySerializedAs("byz")]
	public UIEventListener addFriendButton;

	/// <summary>
	/// bza is wired to NextButtonOnClick and bzb to StartButtonOnClick. SelectView keeps exactly
	/// one of the two active.
	/// </summary>
	public UIEventListener bza;

	public UIEventListener bzb;

	[FormerlySerializedAs("ࢯ")]
	public UIEventListener exitButton;

	/// <summary>
	/// Every listener in this array opens the level-get popup with argument 0.
	/// </summary>
	public UIEventListener[] ࡕ;

	[FormerlySerializedAs("ࢉ")]
	public UIEventListener rulesButton;

	public UIEventListener ࢴ;

	public UISprite bzc;

	public UISprite ࡐ;

	[FormerlySerializedAs("bzd")]
	public UILabel bestScoreLabel;

	[FormerlySerializedAs("ࢲ")]
	public UISprite levelSprite;

	[FormerlySerializedAs("ࡆ")]
	public UISprite powerSprite;

	[FormerlySerializedAs("ࠀ")]
	public UISprite levelNameSprite;

	public GameObject ࡻ;

	public UISprite ࢂ;

	[FormerlySerializedAs("bze")]
	public UISprite maxLevelSprite;

	[FormerlySerializedAs("ࢿ")]
	public UILabel nextLevelScoreLabel;

	public UILabel bzf;

	public GameObject ࢡ;

	public GameObject[] ࡾ;

	public UILabel bzg;

	[FormerlySerializedAs("bzh")]
	public UILabel resetTimeLabel;

	public GameFlashRankItem ࠎ;

	public UIBetterGrid bzi;

	public GameObject[] bzj;

	/// <summary>
	/// Holds the current view: 0 for score and friends, 1 for goods. It is static, so it survives
	/// the panel being recreated and Init reopens the same view. Update, ExitOnClick,
	/// RewardRuleClick, GoodsTeachOnClick and ShowGameGetReward all branch on it.
	/// </summary>
	public static int ࡁ = 0;

	public GameFlashRankGoodsItem ࢺ;

	public UISprite[] ࠃ;

	public UISprite[] bzk;

	[FormerlySerializedAs("bzl")]
	public UILabel goodsCostLabel;

	public UIAnimationButton ࢭ;

	public GameObject ࢬ;

	private GameGUIControler gameGUI;

	private Animator animator;

	[FormerlySerializedAs("bzm")]
	public UISprite startEffectTarget;

	public GameObject bzn;

	public GameObject bzo;

	public GameObject bzp;

	private GameObject startEffect;

	private bool noGoodsTipShown;

	/// <summary>
	/// Sets the delay in seconds between a view opening and Update's one-time reward or goods-lock
	/// check.
	/// </summary>
	public static float ࢢ = 0.5f;

	private float showTimer;

	/// <summary>
	/// Holds 0, or 1 when the next tier's score is reached, or 2 when its extra requirement is met.
	/// Both can't hold at once, because level is the highest tier whose two conditions both pass.
	/// </summary>
	private int rewardIndex;

	private float scoreRemain;

	/// <summary>
	/// Stays 0 until a start sequence begins and is then set to 1; only Init resets it. While it is
	/// 1, further start presses are ignored.
	/// </summary>
	private int startState = 0;

	/// <summary>
	/// Records which shortage prompt is open, so the dialog's OK handler knows which shop to open;
	/// 0 means none.
	/// </summary>
	private int shopType = 0;

	private int selectedCount = 0;

	/// <summary>
	/// Holds the numbers of up to three chosen goods that must be bought with Silver before the
	/// run.
	/// </summary>
	private int[] selectedGoods = new int[3];

	private int goodsCost = 0;

	/// <summary>
	/// Holds the score goal, the score status, the extra goal and the extra status.
	/// ShowGameGetReward passes them to the reward dialog.
	/// </summary>
	private string[] rewardTexts = new string[4];

	/// <summary>
	/// Holds the score threshold of each tier, with tier 10 as the top. Example: a best score of
	/// 160000 passes tiers 0 to 3 on score alone, and CheckLevelNum then also applies ࠌ.
	/// </summary>
	public static int[] bzy = new int[]
	{
		0,
		10000,
		50000,
		150000,
		300000,
		600000,
		1000000,
		1500000,
		3000000,
		6000000,
		10000000
	};

	/// <summary>
	/// Tier sprite names indexed by level. They must stay the same length as bzy; caa below follows
	/// the same rule.
	/// </summary>
	public static string[] bzz = new string[]
	{
		"zb-22a",
		"dw-28a",
		"dw-29a",
		"dw-30a",
		"dw-31a",
		"dw-32a",
		"dw-33a",
		"dw-34a",
		"dw-35a",
		"dw-36a",
		"dw-37a"
	};

	public static string[] caa = new string[]
	{
		"zb-65a",
		"zb-30a",
		"zb-31a",
		"zb-32a",
		"zb-33a",
		"zb-34a",
		"zb-35a",
		"zb-36a",
		"zb-37a",
		"zb-63a",
		"zb-64a"
	};

	/// <summary>
	/// Maps a tier to the condition panel in ࡾ and the unit in conditionUnits. Tiers 1–2 give 0,
	/// 3–4 give 1, 5–6 give 2 and the rest give 3. It has 13 entries, so level + 1 stays in range
	/// even at the top tier.
	/// </summary>
	private static readonly int[] conditionTypes = new int[]
	{
		0,
		0,
		0,
		1,
		1,
		2,
		2,
		3,
		3,
		3,
		3,
		3,
		3
	};

	/// <summary>
	/// Holds the unit suffix for each condition type: level, stage, count, and none for type 3.
	/// </summary>
	private static readonly string[] conditionUnits = new string[]
	{
		"级",
		"关",
		"次",
		string.Empty
	};

	/// <summary>
	/// Holds the score steps used by getCurRankScore. Past the last entry (200000), the steps
	/// continue every 100000.
	/// </summary>
	public static int[] cac = new int[]
	{
		0,
		10000,
		30000,
		50000,
		70000,
		90000,
		130000,
		160000,
		200000
	};

	/// <summary>
	/// Holds the local x,y of the six goods slots: a row at y 224 and a row at y -73, with columns
	/// at -226, 0 and 226.
	/// </summary>
	public static int[,] goodsSlotPositions = new int[,]
	{
		{
			-226,
			224
		},
		{
			0,
			224
		},
		{
			226,
			224
		},
		{
			-226,
			-73
		},
		{
			0,
			-73
		},
		{
			226,
			-73
		}
	};

	/// <summary>
	/// Marks goods 4 and 6 (indices 3 and 5) as free. StartButtonOnClick counts them as available
	/// even when none are held.
	/// </summary>
	private static readonly bool[] freeGoods = new bool[]
	{
		false,
		false,
		false,
		true,
		false,
		true
	};

	public static int rewardSilverPer10000 = 33;

	/// <summary>
	/// Needs gameGUI and animator from Start, because SelectView and CheckFlashTeach use them.
	/// </summary>
	private void Init()
	{
		this.startState = 0;
		this.showTimer = 0f;
		this.noGoodsTipShown = false;
		// Starts background track 0 only when nothing is playing, so reopening the screen doesn't
		// restart the music.
		if (!this.gameGUI.mGameMusicAudioContronler.CheckBGMusicPlay())
		{
			this.gameGUI.mGameMusicAudioContronler.BGMusicPlay(0);
		}
		this.gameGUI.gameShowTopData.RefrashExp();
		CTools.ArrayCopy(GlobalGameDate.epp, GlobalGameDate.epc);
		for (int i = 0; i < GlobalGameDate.epp.Length; i++)
		{
			// Clears a selected item when none are owned and none are prepaid (array_GoodsCount counts the
			// prepaid ones).
			if ((int)GlobalGameDate.epp[i] > 0 && (int)GlobalGameDate.ࢂ[(int)GlobalGameDate.epp[i] - 1] == 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] == 0)
			{
				GlobalGameDate.epp[i] = 0;
			}
		}
		// Drops references to items from an earlier instance of this panel; otherwise
		// InitGoodsView would reuse objects that no longer exist.
		GameFlashRankControler.goodsItems.Clear();
		GameFlashRankControler.rankItems.Clear();
		// Runs before the labels are filled because it may empty epp, start a run at once, or
		// switch to view 1.
		this.CheckFlashTeach();
		for (int i = 0; i < GlobalGameDate.ࢂ.Length; i++)
		{
			// A non-negative result is treated as the epp slot holding goods i, and that slot is
			// emptied when GlobalGameDate.ࢂ[i] is not positive.
			int useIndex = GlobalGameDate.CheckGoodsUse(i);
			if (useIndex >= 0 && (int)GlobalGameDate.ࢂ[i] <= 0)
			{
				GlobalGameDate.epp[useIndex] = 0;
			}
		}
		// Setting every GlobalGameDate.ࡾ entry to 1 makes InitGameGoodsBar show all slots as open.
		for (int i = 0; i < GlobalGameDate.ࡾ.Length; i++)
		{
			GlobalGameDate.ࡾ[i] = 1;
		}
		this.bza.gameObject.SetActive(true);
		this.bzb.gameObject.SetActive(false);
		int bestScore = GlobalGameDate.era[0];
		// Example: with a score of 160000, _MyRank 5 and passedLevelCount 10, tier 1 passes, tier
		// 2 lacks 1, tier 3 lacks 5, so the level is 1.
		int level = GameFlashRankControler.CheckLevelNum(bestScore);
		this.bestScoreLabel.text = bestScore.ToString();
		this.levelSprite.spriteName = GameFlashRankControler.bzz[level];
		this.powerSprite.spriteName = GameFlashRankControler.caa[level];
		if (level > 0)
		{
			// Tier 1 gives "dw-47a" and tier 10 gives "dw-38a".
			this.levelNameSprite.spriteName = "dw-" + (47 - level + 1) + "a";
		}
		else
		{
			this.levelNameSprite.spriteName = string.Empty;
		}
		this.ࡻ.SetActive(false);
		// Level 10 is the last bzy index, so the next-tier score widgets are swapped for
		// maxLevelSprite.
		if (level >= GameFlashRankControler.bzy.Length - 1)
		{
			this.ࢂ.gameObject.SetActive(false);
			this.maxLevelSprite.gameObject.SetActive(true);
		}
		else
		{
			this.ࢂ.gameObject.SetActive(true);
			this.maxLevelSprite.gameObject.SetActive(false);
			// Integer division into units of ten thousand: 50000 shows as "5" and 1000000 as
			// "100".
			this.nextLevelScoreLabel.text = (GameFlashRankControler.bzy[level + 1] / 10000).ToString();
			// Example: best 32000 and next threshold 50000 gives 18000 short, which is 1.8 before
			// CTools.GetFloatUseNum with 1.
			float remain = (float)(GameFlashRankControler.bzy[level + 1] - bestScore) * 1f / 10000f;
			remain = CTools.GetFloatUseNum(remain, 1);
			if (remain > 0f)
			{
				this.bzf.text = "(还差" + remain + "万)";
				this.scoreRemain = remain;
			}
			else
			{
				this.bzf.text = "(已达成)";
				// The score is met but the tier wasn't reached, so the extra requirement is what
				// is still missing.
				this.rewardIndex = 1;
			}
			// Filled only below the top tier. Entries 2 and 3 are set below in either branch.
			this.rewardTexts[0] = "最高分达到" + this.nextLevelScoreLabel.text + "万分";
			this.rewardTexts[1] = this.bzf.text;
		}
		for (int i = 0; i < this.ࡾ.Length; i++)
		{
			this.ࡾ[i].SetActive(false);
		}
		// Shows only the condition panel that matches the next tier's type. At the top tier
		// conditionTypes[11] is 3.
		this.ࡾ[GameFlashRankControler.conditionTypes[level + 1]].SetActive(true);
		// Tiers 7 and up, and the case after the top tier, have a zero requirement, so the else
		// branch hides bzg.
		if (GameFlashRankControler.ࠌ[level + 1] > 0)
		{
			UILabel componentInChildren = this.ࡾ[GameFlashRankControler.conditionTypes[level + 1]].GetComponentInChildren<UILabel>();
			componentInChildren.text = GameFlashRankControler.ࠌ[level + 1].ToString();
			// Example: for tier 2 with _MyRank 4, CheckLevelUseNum gives 6 - 4 = 2, shown with the
			// level unit.
			int remainNum = GameFlashRankControler.CheckLevelUseNum(level + 1);
			this.bzg.gameObject.SetActive(true);
			if (remainNum > 0)
			{
				this.bzg.text = string.Concat(new object[]
				{
					"(还差",
					remainNum,
					GameFlashRankControler.conditionUnits[GameFlashRankControler.conditionTypes[level + 1]],
					")"
				});
			}
			else
			{
				this.bzg.text = "(已达成)";
				this.rewardIndex = 2;
			}
			// Only tiers 1–6 reach here, since they are the only ones with a non-zero ࠌ, so one
			// case always sets entry 2.
			switch (level + 1)
			{
			case 1:
			case 2:
				this.rewardTexts[2] = "角色等级达到" + componentInChildren.text + "级";
				break;
			case 3:
			case 4:
				this.rewardTexts[2] = "关卡模式第" + componentInChildren.text + "关";
				break;
			case 5:
			case 6:
				this.rewardTexts[2] = "签到次数超过" + componentInChildren.text + "次";
				break;
			}
			this.rewardTexts[3] = this.bzg.text;
		}
		else
		{
			this.bzg.gameObject.SetActive(false);
			this.rewardTexts[2] = "无";
			this.rewardTexts[3] = string.Empty;
		}
		// UpdataFriendRank defers its rebuild to the end of the frame. SelectView then reopens the
		// view remembered in ࡁ.
		this.UpdataFriendRank();
		this.SelectView(GameFlashRankControler.ࡁ);
	}

	/// <summary>
	/// Builds rankFriends from the three selected-friend slots, the friends recorded as beating the
	/// player, and the player, sorted by flash in descending order. It then spawns one item per
	/// entry along the grid.
	/// </summary>
	public void InitFriendRank()
	{
		int bestScore = GlobalGameDate.era[0];
		Server_Player.FriendsList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		GameFlashRankControler.rankFriends.Clear();
		// All three slots are added even when empty, unlike UpdataFriendRankEndOfFrame, which
		// skips empty IDs.
		for (int i = 0; i < 3; i++)
		{
			MyFriends myFriends = new MyFriends();
			myFriends.playername = GlobalGameDate.SelectMyFriendNameList[i];
			myFriends.UserHead = (int)GlobalGameDate.SelectMyFriendHeadList[i];
			myFriends.flash = (int)GlobalGameDate.SelectMyFriendScoreList[i];
			GameFlashRankControler.rankFriends.Add(myFriends);
		}
		GameFlashRankControler.flashFriends.Clear();
		// When eri is positive, the beating friends are picked again from the server list, eri is
		// reset to 0 and both lists are saved. Otherwise the saved picks are reused.
		if ((int)GlobalGameDate.eri > 0)
		{
			for (int i = 0; i < 3; i++)
			{
				// Only the first three entries of the sorted server list are checked. If the
				// player is among them, or they don't beat the best score, fewer than three are
				// added.
				if (Server_Player.FriendsList.Count > i && Server_Player.FriendsList[i].flash > bestScore && !Server_Player.FriendsList[i].userid.Equals((string)GlobalGameDate.PlayerID))
				{
					MyFriends serverFriend = Server_Player.FriendsList[i];
					MyFriends myFriends = new MyFriends();
					myFriends.playername = serverFriend.playername;
					myFriends.UserHead = serverFriend.UserHead;
					myFriends.flash = serverFriend.flash;
					GameFlashRankControler.rankFriends.Add(myFriends);
					GameFlashRankControler.flashFriends.Add(myFriends);
				}
			}
			GlobalGameDate.eri = 0;
			GlobalGameDate.SaveFlashRank();
			GlobalGameDate.SaveGameFlashFriends(GameFlashRankControler.flashFriends);
		}
		else
		{
			GlobalGameDate.ReadGameFlashFriends(GameFlashRankControler.flashFriends);
			for (int i = 0; i < GameFlashRankControler.flashFriends.Count; i++)
			{
				GameFlashRankControler.rankFriends.Add(GameFlashRankControler.flashFriends[i]);
			}
		}
		// Tagged with userid "me" so this entry is distinct from any server friend.
		MyFriends me = new MyFriends();
		me.playername = (string)GlobalGameDate.PlayerName;
		me.UserHead = GlobalGameDate.PlayerHead;
		me.flash = GlobalGameDate.era[0];
		me.userid = "me";
		GameFlashRankControler.rankFriends.Add(me);
		GameFlashRankControler.rankFriends.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		// Item i is placed at cellWidth * (i + 1), so the first item sits one cell in from the
		// grid origin.
		float cellWidth = this.bzi.cellSize;
		for (int i = 0; i < GameFlashRankControler.rankFriends.Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.ࠎ.gameObject) as GameObject;
			gameObject.transform.parent = this.bzi.transform;
			gameObject.transform.localPosition = CTools.getVector3(cellWidth * (float)(i + 1), 0f, 0f);
			gameObject.transform.localScale = CTools.getVector3(1f, 1f, 1f);
			GameFlashRankItem component = gameObject.GetComponent<GameFlashRankItem>();
			component.Init(GameFlashRankControler.rankFriends[i], i, this);
		}
	}

	/// <summary>
	/// Destroys the current rank items and rebuilds the list one frame later.
	/// </summary>
	public void UpdataFriendRank()
	{
		// Walks backwards over the static list and then clears it, so no stale item stays
		// referenced.
		for (int i = GameFlashRankControler.rankItems.Count - 1; i >= 0; i--)
		{
			GameFlashRankItem gameFlashRankItem = GameFlashRankControler.rankItems[i];
			UnityEngine.Object.Destroy(gameFlashRankItem.gameObject);
		}
		GameFlashRankControler.rankItems.Clear();
		// Object.Destroy takes effect late in the frame. Waiting for the end of the frame lets the
		// grid re-sort without the old children before the new ones are added.
		base.StartCoroutine(this.UpdataFriendRankEndOfFrame());
	}

	private IEnumerator UpdataFriendRankEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		this.bzi.SortBasedOnScrollMovement();
		UIScrollView scrollView = this.bzi.transform.parent.GetComponent<UIScrollView>();
		// With no selected friends, the scroll view is disabled and ࢡ is shown in place of the
		// list.
		if (GameFlashWorldRankSelectControler.CheckSelectFriendNum() > 0)
		{
			scrollView.enabled = true;
			this.ࢡ.SetActive(false);
			GameFlashRankControler.rankFriends.Clear();
			// Entries with an empty ID are skipped, and the player is added last before sorting.
			for (int i = 0; i < GlobalGameDate.SelectMyFriendList.Length; i++)
			{
				if (!string.IsNullOrEmpty(GlobalGameDate.SelectMyFriendList[i]))
				{
					MyFriends friend = new MyFriends();
					friend.userid = GlobalGameDate.SelectMyFriendList[i];
					friend.playername = GlobalGameDate.SelectMyFriendNameList[i];
					friend.UserHead = (int)GlobalGameDate.SelectMyFriendHeadList[i];
					friend.flash = (int)GlobalGameDate.SelectMyFriendScoreList[i];
					GameFlashRankControler.rankFriends.Add(friend);
				}
			}
			MyFriends me = new MyFriends();
			me.playername = (string)GlobalGameDate.PlayerName;
			me.UserHead = (int)GlobalGameDate.PlayerHead;
			me.flash = GlobalGameDate.era[0];
			me.userid = "me";
			GameFlashRankControler.rankFriends.Add(me);
			GameFlashRankControler.rankFriends.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
			float cellWidth = this.bzi.cellSize;
			for (int i = 0; i < GameFlashRankControler.rankFriends.Count; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.ࠎ.gameObject) as GameObject;
				gameObject.transform.parent = this.bzi.transform;
				gameObject.transform.localPosition = CTools.getVector3(cellWidth * (float)(i + 1), 0f, 0f);
				gameObject.transform.localScale = CTools.getVector3(1f, 1f, 1f);
				GameFlashRankItem item = gameObject.GetComponent<GameFlashRankItem>();
				item.Init(GameFlashRankControler.rankFriends[i], i, this);
				GameFlashRankControler.rankItems.Add(item);
			}
		}
		else
		{
			scrollView.enabled = false;
			this.ࢡ.SetActive(true);
		}
	}

	/// <summary>
	/// Refreshes the reset countdown every frame and runs the one-time delayed check after a view
	/// opens. Escape or Home act as the exit button.
	/// </summary>
	private void Update()
	{
		// Uses local time and counts down to midnight. At 14:20 this shows 9 hours and 39 minutes.
		int hours = 23 - System.DateTime.Now.Hour;
		int minutes = 59 - System.DateTime.Now.Minute;
		this.resetTimeLabel.text = hours + "时" + minutes + "分后重置";
		// showTimer passes ࢢ only once per arming. SelectView(1) re-arms it, and CheckFlashTeach
		// can push it past ࢢ to skip the check.
		if (this.showTimer < GameFlashRankControler.ࢢ)
		{
			this.showTimer += Time.deltaTime;
			// The check is skipped if exitButton can't be clicked at that moment, for example when
			// a dialog has disabled it.
			if (this.showTimer >= GameFlashRankControler.ࢢ && CTools.GetCanOnClick(this.exitButton))
			{
				if (GameFlashRankControler.ࡁ == 1)
				{
					GameGoodsShowLockControler.CheckShowGameGoodsLock(base.gameObject);
				}
				else
				{
					this.ShowGameGetReward();
				}
			}
		}
		bool keyDown = Input.GetKeyDown(KeyCode.Escape);
		bool keyDown2 = Input.GetKeyDown(KeyCode.Home);
		if (keyDown || keyDown2)
		{
			if (CTools.GetCanOnClick(this.exitButton))
			{
				this.ExitOnClick(null);
			}
		}
	}

	private void Start()
	{
		// gameGUI and animator must be set before Init, which depends on both.
		this.gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		this.animator = base.GetComponent<Animator>();
		this.addFriendButton.onClick = new UIEventListener.VoidDelegate(this.AddFriendOnClick);
		this.bza.onClick = new UIEventListener.VoidDelegate(this.NextButtonOnClick);
		this.bzb.onClick = new UIEventListener.VoidDelegate(this.StartButtonOnClick);
		this.exitButton.onClick = new UIEventListener.VoidDelegate(this.ExitOnClick);
		this.rulesButton.onClick = new UIEventListener.VoidDelegate(this.RewardRuleClick);
		for (int i = 0; i < this.ࡕ.Length; i++)
		{
			this.ࡕ[i].onClick = new UIEventListener.VoidDelegate(this.GetRewardOnClick);
		}
		this.ࢴ.onClick = new UIEventListener.VoidDelegate(this.GoodsTeachOnClick);
		this.Init();
	}

	private void GetRewardOnClick(GameObject obj)
	{
		this.gameGUI.ShowGameFlashLevelGet(0);
	}

	private void GoodsTeachOnClick(GameObject obj)
	{
		// In view 1 this opens goods-lock prefab 47 for GetGoodsIndex(5); in view 0 it opens the
		// world-rank prefab 136. Both disable this panel's buttons first.
		if (GameFlashRankControler.ࡁ == 1)
		{
			this.gameGUI.gameShowTopData.SetButtonCanOnClick(false);
			CTools.SetButtonCanOnClick(base.gameObject, false);
			GameObject gameObject = this.gameGUI.CreateGUIPrefab(47);
			GameGoodsLockControler component = gameObject.GetComponent<GameGoodsLockControler>();
			component.LockOKObj = base.gameObject;
			component.GoodsIndex = GameReadyControler.GetGoodsIndex(5);
		}
		else
		{
			this.gameGUI.gameShowTopData.SetButtonCanOnClick(false);
			CTools.SetButtonCanOnClick(base.gameObject, false);
			GameObject gameObject2 = this.gameGUI.CreateGUIPrefab(136);
			GameFlashWorldRankControler component2 = gameObject2.GetComponent<GameFlashWorldRankControler>();
			component2.parentButtonObject = base.gameObject;
		}
	}

	private void RewardRuleClick(GameObject obj)
	{
		if (GameFlashRankControler.ࡁ == 1)
		{
			// Shows rules dialog 134 in the goods view and 118 in the score view.
			this.gameGUI.UI_SureBuy(base.gameObject, 134, string.Empty, 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
		else
		{
			this.gameGUI.UI_SureBuy(base.gameObject, 118, string.Empty, 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
	}

	/// <summary>
	/// From view 1 this goes back to view 0, and from view 0 it returns to the main menu. Other
	/// view values do nothing.
	/// </summary>
	private void ExitOnClick(GameObject obj)
	{
		int selectIndex = GameFlashRankControler.ࡁ;
		if (selectIndex != 0)
		{
			if (selectIndex == 1)
			{
				this.SelectView(0);
			}
		}
		else
		{
			this.gameGUI.ShowGameMainMeun();
		}
	}

	private void NextButtonOnClick(GameObject obj)
	{
		this.SelectView(1);
	}

	/// <summary>
	/// UI_SureBuy calls this by name. It opens shop 1 after a Silver shortage and shop 2 after a ࡢ
	/// shortage; any other dialog just closes.
	/// </summary>
	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(base.gameObject, true);
		if (this.shopType == 1)
		{
			this.gameGUI.ShowGameGlodSliverShop(1);
		}
		else if (this.shopType == 2)
		{
			this.gameGUI.ShowGameGlodSliverShop(2);
		}
		this.shopType = 0;
	}

	private void UI_SureDialog_ResultCancel()
	{
		this.gameGUI.gameShowTopData.SetButtonCanOnClick(true);
		CTools.SetBoxCollider(base.gameObject, true);
		this.shopType = 0;
	}

	/// <summary>
	/// Passing null, as CheckFlashTeach does, skips the ࡢ check, payment and prompt and goes
	/// straight to StartGameOK. A button press instead checks ࡢ, charges Silver for goods without
	/// stock, may show a one-time tip, and then plays the flying start effect.
	/// </summary>
	private void StartButtonOnClick(GameObject obj)
	{
		// Makes the start run once per Init, even if it is pressed again while the start effect
		// plays.
		if (this.startState != 0)
		{
			return;
		}
		if (obj != null && (int)GlobalGameDate.ࡢ < 2)
		{
			this.shopType = 2;
			this.gameGUI.gameShowTopData.SetButtonCanOnClick(false);
			this.gameGUI.UI_SureBuy(base.gameObject, 50, "精力不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
		else
		{
			this.selectedCount = 0;
			this.goodsCost = 0;
			for (int i = 0; i < this.selectedGoods.Length; i++)
			{
				this.selectedGoods[i] = 0;
			}
			// Same rule as InitGameGoodsBar, so the amount charged matches goodsCostLabel. Only
			// slots whose goods have a zero array_GoodsCount are charged.
			for (int j = 0; j < GlobalGameDate.epp.Length; j++)
			{
				if ((int)GlobalGameDate.epp[j] > 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[j] - 1] == 0)
				{
					this.selectedGoods[this.selectedCount] = (int)GlobalGameDate.epp[j];
					this.selectedCount++;
					this.goodsCost += GameReadyControler.btnGoodsWorth[(int)GlobalGameDate.epp[j] - 1];
				}
			}
			// Buying raises array_GoodsCount for each item, and StartGameOK later uses up one of
			// each. A later press after a dialog won't charge again because the count is no longer
			// zero.
			if (this.selectedCount > 0 && obj != null)
			{
				if ((int)GlobalGameDate.Silver >= this.goodsCost)
				{
					// Example: two unstocked goods worth 500 and 800 cost 1300, taking Silver from
					// 2000 to 700.
					GlobalGameDate.Silver = (int)GlobalGameDate.Silver - this.goodsCost;
					for (int j = 0; j < this.selectedGoods.Length; j++)
					{
						if (this.selectedGoods[j] > 0)
						{
							GlobalGameDate.array_GoodsCount[this.selectedGoods[j] - 1]++;
						}
					}
				}
				else
				{
					// Nothing is deducted on a shortage. The method returns and the dialog's OK
					// handler opens shop 1.
					this.shopType = 1;
					this.gameGUI.gameShowTopData.SetButtonCanOnClick(false);
					this.gameGUI.UI_SureBuy(base.gameObject, 50, "银币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
					return;
				}
			}
			bool hasSelectedGoods = false;
			bool hasAvailableGoods = false;
			for (int k = 0; k < GlobalGameDate.epp.Length; k++)
			{
				if ((int)GlobalGameDate.epp[k] > 0)
				{
					hasSelectedGoods = true;
					break;
				}
			}
			// Goods count as available when GlobalGameDate.ࢂ holds some or the goods are marked
			// free.
			for (int l = 0; l < GlobalGameDate.ࢂ.Length; l++)
			{
				if ((int)GlobalGameDate.ࢂ[l] > 0 || GameFlashRankControler.freeGoods[l])
				{
					hasAvailableGoods = true;
					break;
				}
			}
			// The tip appears at most once per Init. After it closes, the next press starts the
			// run.
			if (!this.noGoodsTipShown && !hasSelectedGoods && hasAvailableGoods && obj != null)
			{
				this.noGoodsTipShown = true;
				this.gameGUI.UI_SureBuy(base.gameObject, 28, "你没有携带任何道具，道具可以帮助你争取更高分数!", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
			else
			{
				this.startState = 1;
				if (obj != null)
				{
					// The flying start object begins at the top-left of the screen and moves to
					// just left of startEffectTarget.
					Vector3 vector = this.gameGUI.mCamera.ScreenToWorldPoint(CTools.getVector3(0f, Screen.height, 1100f));
					GameObject gameObject = this.CreatObj(this.bzn, vector.x, vector.y, vector.z, this.gameGUI.GUIParent);
					MoveObject component = gameObject.GetComponent<MoveObject>();
					component.SetVector(CTools.getVector3(this.startEffectTarget.gameObject.transform.position.x - 30f, this.startEffectTarget.gameObject.transform.position.y, this.startEffectTarget.gameObject.transform.position.z));
					component.TimeBool = true;
					component.SendGameObjLoadName = base.gameObject.name;
					UIAnimationButton component2 = gameObject.GetComponent<UIAnimationButton>();
					component2.scriptName = base.gameObject.name;
					// startEffect is a child of the flying object; StartGameInit destroys it and
					// adds bzp in its place.
					this.startEffect = this.CreatObj(this.bzo, 0f, 0f, 0f, gameObject.transform);
				}
				else
				{
					this.StartGameOK(null);
				}
			}
		}
	}

	private void StartGameInit(GameObject Object)
	{
		this.gameGUI.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickRenPhone);
		UIAnimationButton component = Object.GetComponent<UIAnimationButton>();
		component.setPressState();
		if (this.startEffect != null)
		{
			UnityEngine.Object.Destroy(this.startEffect);
		}
		GameObject gameObject = this.CreatObj(this.bzp, 0f, 0f, 0f, Object.transform);
	}

	private void StartGameOK(GameObject Object)
	{
		// eos is set to 1 before the goods loop, so the analytics label below reads the second
		// branch unless eot is positive.
		GlobalGameDate.eos = 1;
		GlobalGameDate.eor = -1;
		this.gameGUI.mGameMusicAudioContronler.BGMusicPause();
		for (int i = 0; i < GameRunControler.dvn.Length; i++)
		{
			GameRunControler.dvn[i] = 0;
		}
		// Each slot whose goods are in stock uses one and is copied into dvn. Slots without stock
		// leave dvn at 0 and carry nothing.
		for (int i = 0; i < GlobalGameDate.epp.Length; i++)
		{
			if ((int)GlobalGameDate.epp[i] > 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] > 0)
			{
				GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1]--;
				GameRunControler.dvn[i] = (int)GlobalGameDate.epp[i];
				GlobalGameDate.eqv++;
				// Example with WeeklyType 0: the use is logged only when Gold is at most 1000 or
				// Silver at most 250000.
				if ((int)GlobalGameDate.Gold <= 1000 * (GlobalGameDate.WeeklyType + 1) || (int)GlobalGameDate.Silver <= 250000 * (GlobalGameDate.WeeklyType + 1))
				{
					GameTalkingData.getInstance().OnUse(GameReadyControler.btnGoodsName[(int)GlobalGameDate.epp[i] - 1], 1);
					GameTalkingData.getInstance().AddDic("GoodName", GameReadyControler.btnGoodsName[(int)GlobalGameDate.epp[i] - 1]);
					GameTalkingData.getInstance().AddDic("GoodNum", 1);
					if (GlobalGameDate.eot > 0)
					{
						GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
					}
					else if (GlobalGameDate.eos == 1)
					{
						GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
					}
					else
					{
						GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.eor + "关");
					}
					GameTalkingData.getInstance().OnEvent("UseGood");
				}
			}
		}
		// Only a real button press spends 2 ࡢ (when epj is 0), counts task 12, restores the
		// selection through epc and saves. The tutorial path with null does none of this.
		if (Object != null)
		{
			if ((int)GlobalGameDate.epj == 0)
			{
				GlobalGameDate.ࡢ = (int)GlobalGameDate.ࡢ - 2;
			}
			GlobalGameDate.TaskCount(12, 2);
			// Clamps at zero after the subtraction.
			if ((int)GlobalGameDate.ࡢ <= 0)
			{
				GlobalGameDate.ࡢ = 0;
			}
			CTools.ArrayCopy(GlobalGameDate.epc, GlobalGameDate.epp);
			GlobalGameDate.SaveGold();
			GlobalGameDate.SaveGoods();
		}
		GameRankControler.IsChallengeWinFriend = true;
		GameRankControler.ChallengeWinFriend = Server_Player.GetFriendsExist(Server_Player.FriendsList, (string)GlobalGameDate.PlayerID);
		Server_Player.FriendsList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		// Records the player's 1-based place in the server list after sorting by flash, as rank i
		// + 1.
		for (int i = 0; i < Server_Player.FriendsList.Count; i++)
		{
			if (Server_Player.FriendsList[i].userid.Equals((string)GlobalGameDate.PlayerID))
			{
				GameRankControler.ChallengeWinFriend.Rank = i + 1;
			}
		}
		this.gameGUI.gameShowTopData.SetTopDataVisible(0, false);
		GameLoadGameRun.LoadGuanKaType = 0;
		this.gameGUI.ShowGameLoad();
		// ࢬ is spawned at z 1100, and its animation and particle components are given this
		// object's name.
		GameObject gameObject = CTools.CreatObj(this.ࢬ, 0f, 0f, 1100f, this.gameGUI.GUIParent);
		UIAnimationButton[] components = gameObject.GetComponents<UIAnimationButton>();
		for (int i = 0; i < components.Length; i++)
		{
			components[i].scriptName = base.gameObject.name;
		}
		ParticleOver[] components2 = gameObject.GetComponents<ParticleOver>();
		for (int i = 0; i < components2.Length; i++)
		{
			components2[i].objname = base.gameObject.name;
		}
	}

	/// <summary>
	/// Places the copy in parent-local space with no rotation; scale is left unchanged.
	/// </summary>
	public GameObject CreatObj(GameObject temp, float PosX, float PosY, float PosZ, Transform parent)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(temp) as GameObject;
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = CTools.getVector3(PosX, PosY, PosZ);
		gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		return gameObject;
	}

	private void GameRunShowOK(GameObject Object)
	{
		Debug.Log("GameFlashRankControler GameRunShowOK");
	}

	private void GameRunLoad(GameObject Object)
	{
		Debug.Log("GameFlashRankControler GameRunLoad");
	}

	private void AddFriendOnClick(GameObject obj)
	{
		this.gameGUI.gameShowTopData.SetButtonCanOnClick(false);
		CTools.SetButtonCanOnClick(base.gameObject, false);
		GameObject gameObject = this.gameGUI.CreateGUIPrefab(135);
		GameFlashWorldRankSelectControler component = gameObject.GetComponent<GameFlashWorldRankSelectControler>();
		component.FlashRank = base.gameObject;
	}

	/// <summary>
	/// Stores the view in the static ࡁ, switches the animator State (2 for view 0, 1 for view 1)
	/// and swaps the next and start buttons. Values other than 0 and 1 are only stored.
	/// </summary>
	private void SelectView(int SelectIndex)
	{
		GameFlashRankControler.ࡁ = SelectIndex;
		switch (GameFlashRankControler.ࡁ)
		{
		case 0:
			this.animator.SetInteger("State", 2);
			this.bza.gameObject.SetActive(true);
			this.bzb.gameObject.SetActive(false);
			this.bzc.spriteName = "zb-61a";
			this.ࡐ.spriteName = "zb-75a";
			break;
		case 1:
			// Re-arms Update's delayed goods-lock check each time the goods view opens.
			this.showTimer = 0f;
			this.animator.SetInteger("State", 1);
			this.bza.gameObject.SetActive(false);
			this.bzb.gameObject.SetActive(true);
			this.bzc.spriteName = "gf-1a";
			this.ࡐ.spriteName = "zb-62a";
			this.InitGoodsView();
			break;
		}
	}

	/// <summary>
	/// Shows ࢭ at (50, 0) for index 0, the score goal, and at (50, -110) for any other index.
	/// </summary>
	public void RefrashGetRewardAnim(int SelectIndex)
	{
		this.ࢭ.gameObject.SetActive(true);
		if (SelectIndex == 0)
		{
			this.ࢭ.transform.localPosition = CTools.getVector3(50f, 0f, 0f);
		}
		else
		{
			this.ࢭ.transform.localPosition = CTools.getVector3(50f, -110f, 0f);
		}
	}

	/// <summary>
	/// Returns the highest index whose erj entry is positive, or 0 when none are.
	/// </summary>
	private int GetFlashLevelRewardIndexMax()
	{
		int result = 0;
		for (int i = 0; i < GlobalGameDate.erj.Length; i++)
		{
			if ((int)GlobalGameDate.erj[i] > 0)
			{
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns true when it opened a popup. At most one popup opens per call, and only in view 0.
	/// </summary>
	private bool ShowGameGetReward()
	{
		if (GameFlashRankControler.ࡁ == 0)
		{
			int bestScore = GlobalGameDate.era[0];
			int level = GameFlashRankControler.CheckLevelNum(bestScore);
			// A newly reached tier above erk first shows the level-get popup. It is recorded in
			// erk and saved, so it appears once per tier.
			if (level > 0 && level > (int)GlobalGameDate.erk)
			{
				GlobalGameDate.erk = level;
				this.gameGUI.ShowGameFlashLevelGet(1);
				GlobalGameDate.SaveFlashRank();
				return true;
			}
			// Example: erh 1, level 1, ࢽ 0 and rewardIndex 1 opens the dialog and stores ࢽ 1. A
			// later visit at the same level only animates, until the level rises past erh.
			if (this.rewardIndex > 0 && ((int)GlobalGameDate.erh < level || ((int)GlobalGameDate.erh == level && (int)GlobalGameDate.ࢽ == 0)))
			{
				CTools.SetBoxCollider(base.gameObject, false);
				GameObject gameObject = this.gameGUI.CreateGUIPrefab(119);
				GameFlashRankRewardControler component = gameObject.GetComponent<GameFlashRankRewardControler>();
				component.rewardType = this.rewardIndex - 1;
				component.parentObject = base.gameObject;
				component.InitStart(this.rewardTexts);
				GlobalGameDate.erh = level;
				GlobalGameDate.ࢽ = this.rewardIndex;
				GlobalGameDate.SaveFlashRank();
				return true;
			}
			// Even without a popup, the reward animation marks which goal is met.
			if (this.rewardIndex > 0)
			{
				this.RefrashGetRewardAnim(this.rewardIndex - 1);
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the score step index places above value's step. Below 200000 it reads cac. From
	/// 200000 up it uses 100000 steps counted from 200000.
	/// </summary>
	public static int getCurRankScore(int value, int index)
	{
		int rankIndex = -1;
		int result = 0;
		for (int i = 0; i < GameFlashRankControler.cac.Length; i++)
		{
			// Picks the highest step not above value, but only while value is below the last step.
			if (value >= GameFlashRankControler.cac[i] && value < GameFlashRankControler.cac[GameFlashRankControler.cac.Length - 1])
			{
				rankIndex = i;
			}
		}
		if (rankIndex > -1 && rankIndex + index < GameFlashRankControler.cac.Length)
		{
			result = GameFlashRankControler.cac[rankIndex + index];
		}
		else if (rankIndex > -1)
		{
			// Example: value 180000 with index 2 gives step 7. 7 + 2 passes the table, so the
			// result is (7 + 2 - 9 + 1) * 100000 + 200000 = 300000.
			result = (rankIndex + index - GameFlashRankControler.cac.Length + 1) * 100000 + GameFlashRankControler.cac[GameFlashRankControler.cac.Length - 1];
		}
		else
		{
			// Example: value 250000 gives step 9 + 50000 / 100000 = 9. Index 1 then gives 300000,
			// and index 0 gives 200000.
			rankIndex = (value - GameFlashRankControler.cac[GameFlashRankControler.cac.Length - 1]) / 100000 + GameFlashRankControler.cac.Length;
			result = (rankIndex + index - GameFlashRankControler.cac.Length) * 100000 + GameFlashRankControler.cac[GameFlashRankControler.cac.Length - 1];
		}
		return result;
	}

	/// <summary>
	/// Returns how much of tier checkLevel's extra requirement is still missing, never below 0.
	/// Tiers without a case (0 and 7 up) return 0.
	/// </summary>
	public static int CheckLevelUseNum(int checkLevel)
	{
		int remain = 0;
		switch (checkLevel)
		{
		case 1:
		case 2:
			remain = GameFlashRankControler.ࠌ[checkLevel] - GlobalGameDate._MyRank;
			break;
		case 3:
		case 4:
			remain = GameFlashRankControler.ࠌ[checkLevel] - GlobalGameDate.passedLevelCount;
			break;
		case 5:
		case 6:
			remain = GameFlashRankControler.ࠌ[checkLevel] - GlobalGameDate.iSigninCount;
			break;
		}
		if (remain < 0)
		{
			remain = 0;
		}
		return remain;
	}

	/// <summary>
	/// Returns the highest tier whose score and extra requirement both pass. An unmet tier doesn't
	/// block higher ones, so a tier can be skipped.
	/// </summary>
	public static int CheckLevelNum(int CheckNum)
	{
		int result = 0;
		for (int i = 0; i < GameFlashRankControler.bzy.Length; i++)
		{
			if (CheckNum >= GameFlashRankControler.bzy[i] && GameFlashRankControler.CheckLevelUseNum(i) <= 0)
			{
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Uses score only, without ࠌ. Example: 160000 gives tier 3.
	/// </summary>
	public static int CheckFriendLevelNum(int CheckNum)
	{
		int result = 0;
		for (int i = 0; i < GameFlashRankControler.bzy.Length; i++)
		{
			if (CheckNum >= GameFlashRankControler.bzy[i])
			{
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// When eou is 0, eey is forced to 1. With eey 1, every slot is emptied and a run starts at
	/// once through StartButtonOnClick(null).
	/// </summary>
	private void CheckFlashTeach()
	{
		if (GlobalGameDate.eou == 0)
		{
			GameTeachData.eey = 1;
		}
		if (GameTeachData.eey == 1)
		{
			for (int i = 0; i < GlobalGameDate.epp.Length; i++)
			{
				GlobalGameDate.epp[i] = 0;
			}
			// Pushes showTimer past ࢢ so Update's delayed check doesn't fire, unless SelectView(1)
			// resets it later.
			this.showTimer = 3f;
			this.StartButtonOnClick(null);
		}
		// Runs once, since eou then moves to 2. It empties the slots and adds 2 to ࡢ capped at 40
		// (39 becomes 40), saves, and opens the goods view.
		if (GlobalGameDate.eou == 1)
		{
			CTools.InitArray(ref GlobalGameDate.epp, 0);
			GlobalGameDate.ࡢ = (int)GlobalGameDate.ࡢ + 2;
			if ((int)GlobalGameDate.ࡢ > 40)
			{
				GlobalGameDate.ࡢ = 40;
			}
			GlobalGameDate.eou = 2;
			GlobalGameDate.SaveFlashRank();
			this.SelectView(1);
		}
	}

	/// <summary>
	/// Slots whose GlobalGameDate.ࡾ is 0 show bzk. Open slots show the selected goods' sprite in ࠃ,
	/// or nothing when the slot is empty.
	/// </summary>
	public void InitGameGoodsBar()
	{
		for (int i = 0; i < GlobalGameDate.ࡾ.Length; i++)
		{
			if ((int)GlobalGameDate.ࡾ[i] == 0)
			{
				this.ࠃ[i].gameObject.SetActive(false);
				this.bzk[i].gameObject.SetActive(true);
			}
			else
			{
				this.bzk[i].gameObject.SetActive(false);
				if ((int)GlobalGameDate.epp[i] > 0)
				{
					this.ࠃ[i].gameObject.SetActive(true);
					this.ࠃ[i].spriteName = GameReadyControler.gameShopBuyGoodBg[(int)GlobalGameDate.epp[i] - 1];
				}
				else
				{
					this.ࠃ[i].gameObject.SetActive(false);
				}
			}
		}
		// Totals the price of selected goods that have no stock; StartButtonOnClick charges the
		// same amount.
		int cost = 0;
		for (int i = 0; i < GlobalGameDate.epp.Length; i++)
		{
			if ((int)GlobalGameDate.epp[i] > 0 && (int)GlobalGameDate.array_GoodsCount[(int)GlobalGameDate.epp[i] - 1] == 0)
			{
				cost += GameReadyControler.btnGoodsWorth[(int)GlobalGameDate.epp[i] - 1];
			}
		}
		this.goodsCostLabel.text = cost.ToString();
	}

	/// <summary>
	/// The first call uses the template ࢺ as slot 0 and clones five more beside it. Later calls
	/// re-initialise and reposition the same six.
	/// </summary>
	private void InitGoodsView()
	{
		this.InitGameGoodsBar();
		if (GameFlashRankControler.goodsItems.Count > 0)
		{
			for (int i = 0; i < 6; i++)
			{
				GameFlashRankGoodsItem gameFlashRankGoodsItem = GameFlashRankControler.goodsItems[i];
				gameFlashRankGoodsItem.Init(GameReadyControler.array_GoodsIndex[i] - 1, GameFlashRankControler.freeGoods[GameReadyControler.array_GoodsIndex[i] - 1], this);
				gameFlashRankGoodsItem.transform.localPosition = CTools.getVector3((float)GameFlashRankControler.goodsSlotPositions[i, 0], (float)GameFlashRankControler.goodsSlotPositions[i, 1], 0f);
			}
		}
		else
		{
			for (int i = 0; i < 6; i++)
			{
				GameFlashRankGoodsItem gameFlashRankGoodsItem2 = null;
				if (i == 0)
				{
					// The template itself becomes slot 0, so it must already sit under the
					// intended parent.
					gameFlashRankGoodsItem2 = this.ࢺ;
				}
				else
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.ࢺ.gameObject) as GameObject;
					gameFlashRankGoodsItem2 = gameObject.GetComponent<GameFlashRankGoodsItem>();
					gameObject.transform.parent = this.ࢺ.transform.parent;
					gameObject.transform.localScale = CTools.getVector3(1f, 1f, 1f);
				}
				gameFlashRankGoodsItem2.Init(GameReadyControler.array_GoodsIndex[i] - 1, GameFlashRankControler.freeGoods[GameReadyControler.array_GoodsIndex[i] - 1], this);
				gameFlashRankGoodsItem2.name = "GoodsItem" + i;
				gameFlashRankGoodsItem2.transform.localPosition = CTools.getVector3((float)GameFlashRankControler.goodsSlotPositions[i, 0], (float)GameFlashRankControler.goodsSlotPositions[i, 1], 0f);
				GameFlashRankControler.goodsItems.Add(gameFlashRankGoodsItem2);
			}
		}
	}

	/// <summary>
	/// Re-initialises the slot items without moving them, for use after the selection or stock
	/// changes.
	/// </summary>
	public void RefrashGoodsView()
	{
		for (int i = 0; i < GameFlashRankControler.goodsItems.Count; i++)
		{
			GameFlashRankGoodsItem gameFlashRankGoodsItem = GameFlashRankControler.goodsItems[i];
			gameFlashRankGoodsItem.Init(GameReadyControler.array_GoodsIndex[i] - 1, GameFlashRankControler.freeGoods[GameReadyControler.array_GoodsIndex[i] - 1], this);
		}
	}
}
