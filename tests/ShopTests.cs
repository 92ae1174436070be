using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void SignInPaysTheDaysRewardOnceADay()
    {
        Shop.Menu(signedInToday: false);
        // A fresh profile may sign in: the main menu opens the sign-in by itself.
        Assert.True(Game.Until(() => GameObject.Find("GameSignInNew") != null));
        GameSignInControler signIn = GameObject.Find("GameSignInNew").GetComponent<GameSignInControler>();
        Host.Step();
        Host.Click(signIn.SignInButton);
        Assert.True(Wall.Until(() => GlobalGameDate.iSigninCount == 1));
        // Day one pays 20 small energy bottles, and the server keeps the day.
        Assert.Equal(20, (int)GlobalGameDate.CrudeOilPacks[0]);
        Assert.False(GlobalGameDate.bIsSignInToday);
        Assert.Equal(System.DateTime.Today, GameServer.Store.Find((string)GlobalGameDate.PlayerID).SignedIn.Date);

        // A second press the same day only closes the window.
        Host.Run(1f);
        Host.Click(signIn.SignInButton);
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("GameSignInNew"));

        // Should the device take it for a new day, the server still refuses: nothing is paid, and
        // the button stays for another try.
        GlobalGameDate.bIsSignInToday = true;
        Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().ShowButtons[1]);
        Host.Step();
        Host.Click(GameObject.Find("GameSignInNew").GetComponent<GameSignInControler>().SignInButton);
        Assert.True(Wall.Until(() => GameObject.Find("GameShowTitle") != null));
        Assert.True(GlobalGameDate.bIsSignInToday);
        Assert.Equal(1, (int)GlobalGameDate.iSigninCount);
        Assert.Equal(20, (int)GlobalGameDate.CrudeOilPacks[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GoldBuysSilverAndEnergyBottlesAndIsRefusedWhenShort()
    {
        GameGoldSliverShopControler shop = Shop.GoldSilverShop();
        // The silver page's first row: 5000 silver for 20 gold.
        Host.Click(shop.ViewChangeButtons[1]);
        GlobalGameDate.Gold = 19;
        Host.Click(shop.ShopItems[1].buy_btn);
        Host.Step();
        Assert.Equal(0, (int)GlobalGameDate.Silver);
        Assert.Equal(19, (int)GlobalGameDate.Gold);
        Host.Click(GameObject.Find("GameShowSureTitle").GetComponent<DialogText>().btnNo);
        GlobalGameDate.Gold = 25;
        Host.Click(shop.ShopItems[1].buy_btn);
        Assert.Equal(5000, (int)GlobalGameDate.Silver);
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        // The energy page's first row: 10 small bottles for 10 gold, shown and usable there.
        Host.Click(shop.ViewChangeButtons[2]);
        GlobalGameDate.Gold = 10;
        Host.Click(shop.ShopItems[2].buy_btn);
        Assert.Equal(0, (int)GlobalGameDate.Gold);
        Assert.Equal("x10", shop.EnergyPackCount[0].text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheTopBarOpensTheSilverPageAndTheEnergyPageUsesTheBottlesRewardsGave()
    {
        GameGUIControler hub = Game.Boot();
        // A new player: the starter gift pays 10 small bottles, the first sign-in 20 more.
        Assert.True(Game.Until(() => GameObject.Find("GameGoodsLockOK") != null, 3f));
        Host.Step();
        Host.Click(GameObject.Find("GameGoodsLockOK").GetComponent<GameGoodsLockOKControler>().ExitButton);
        Assert.True(Wall.Until(() => GameObject.Find("GameSignInNew") != null && Server_Player.session == 1));
        Host.Step();
        GameSignInControler signIn = GameObject.Find("GameSignInNew").GetComponent<GameSignInControler>();
        Host.Click(signIn.SignInButton);
        Assert.True(Wall.Until(() => GlobalGameDate.iSigninCount == 1));
        Host.Run(1f);
        Host.Click(signIn.SignInButton);
        Host.Run(1f);
        // The top bar's silver button opens the silver page.
        Host.Click(hub.gameShowTopData.sliverButton);
        Host.Step();
        GameGoldSliverShopControler shop = GameObject.Find("GameGlodSliverShop").GetComponent<GameGoldSliverShopControler>();
        Host.Step();
        Assert.True(shop.ViewChangeContexts[1].gameObject.activeSelf);
        // The energy page shows the 30 bottles; one small bottle restores one point of spent energy.
        Host.Click(shop.ViewChangeButtons[2]);
        Assert.Equal("x30", shop.EnergyPackCount[0].text);
        GlobalGameDate.ࡢ = 30;
        Host.Click(shop.EnergyUseButtons[0]);
        Assert.Equal(31, (int)GlobalGameDate.ࡢ);
        Assert.Equal("x29", shop.EnergyPackCount[0].text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLotteryDrawsAPrizeForGoldAndPaysIt()
    {
        GameLotteryControler lottery = Shop.Lottery();
        // The first spin costs 9 gold; the wheel stops on the drawn slot, whose prize is paid when
        // its window closes.
        GlobalGameDate.Gold = 9;
        Host.Click(lottery.Start_OnClick);
        Assert.Equal(0, (int)GlobalGameDate.Gold);
        GameLotteryItem slot = Shop.Spun(lottery);
        int before = Shop.Owned(slot.mIDS);
        Host.Click(GameObject.Find("GameGoodsLockOK").GetComponent<GameGoodsLockOKControler>().ExitButton);
        Assert.Equal(before + slot.mAddValue, Shop.Owned(slot.mIDS));
        Host.Run(0.5f);
        // The next spin costs 12: with no gold the buy-gold window opens instead.
        Host.Click(lottery.Start_OnClick);
        Host.Step();
        Assert.NotNull(GameObject.Find("GameBuyGold"));
        Assert.Equal(1, GlobalGameDate.store_OpenLotteryCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLotteryNeverDrawsASlotWithoutWeight()
    {
        GameLotteryControler lottery = Shop.Lottery();
        foreach (GameLotteryItem item in lottery.mItems) item.mAdd = 0;
        lottery.mItems[5].mAdd = 1;
        GlobalGameDate.daijinquan = 4;
        for (int spin = 0; spin < 4; spin++)
        {
            Host.Click(lottery.Start_OnClick);
            Assert.Same(lottery.mItems[5], Shop.Spun(lottery));
            Host.Click(GameObject.Find("GameGoodsLockOK").GetComponent<GameGoodsLockOKControler>().ExitButton);
            Host.Run(0.2f);
        }
        Assert.Equal(0, GlobalGameDate.daijinquan);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APackBoughtWithMoneyIsAskedOfTheBillingWhichAnswersUnpaidSoNothingIsGiven()
    {
        GameGoldSliverShopControler shop = Shop.GoldSilverShop();
        AndroidJavaObject.Calls.Clear();
        Host.Click(shop.GiftButtons[0]);
        Assert.Contains("currentActivity.pay", AndroidJavaObject.Calls);
        Assert.False(shop.GetComponentInChildren<BoxCollider>().enabled);
        Host.Run(0.5f);
        // Unpaid: the shop's failure callback gives its buttons back, and the pack gives nothing.
        Assert.True(shop.GetComponentInChildren<BoxCollider>().enabled);
        Assert.Equal(0, (int)GlobalGameDate.Gold);
        Assert.Equal(0, (int)GlobalGameDate.Silver);
        Assert.False(GlobalGameDate.mFirstPayed);
        Assert.Contains(AnalyticsEvents.Events, e => e.StartsWith("ChargeRequest "));
        Assert.DoesNotContain(AnalyticsEvents.Events, e => e.StartsWith("ChargeSuccess "));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ADailyTaskPaysOnceItsGoalIsMet()
    {
        Shop.Menu();
        GameMapControler map = Shop.Map();
        // The first task is met in play; it pays its reward from the daily task window.
        int goods = GlobalGameDate.TaskGoodsList[0], amount = GlobalGameDate.TaskGoodsNum[0];
        int before = Shop.Owned(goods);
        int type = GlobalGameDate.TasksIndexList[0];
        for (int i = 0; i < 100 && GlobalGameDate.TaskComplete[0] == 0; i++)
            GlobalGameDate.TaskCount(type, type == 1 || type == 4 ? (int)GlobalGameDate.TaskTypeCondition[0] : 1);
        Assert.Equal(1, (int)GlobalGameDate.TaskComplete[0]);
        Host.Click(map.dayTaskButton);
        Host.Step();
        GameDayTaskControler tasks = GameObject.Find("GameDayTask").GetComponent<GameDayTaskControler>();
        Host.Click(tasks.TaskTypeBTs[1]);
        Host.Step();
        Assert.Null(GameObject.Find("GameGoodsLockOK"));
        Host.Click(tasks.TaskTypeBTs[0]);
        Host.Step();
        Host.Click(GameObject.Find("GameGoodsLockOK").GetComponent<GameGoodsLockOKControler>().ExitButton);
        Host.Step();
        Assert.Equal(before + amount, Shop.Owned(goods));
        Assert.Equal(2, (int)GlobalGameDate.TaskComplete[0]);
        // Paid once: the task's button does nothing more.
        Host.Click(tasks.TaskTypeBTs[0]);
        Host.Step();
        Assert.Null(GameObject.Find("GameGoodsLockOK"));
        // The exit closes the window once its clip ends, and the map's buttons answer again.
        Host.Click(tasks.ExitBT);
        Host.Run(1.5f);
        Assert.Null(GameObject.Find("GameDayTask"));
        Assert.True(Host.Click(map.dayTaskButton));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDailyRewardPaysItsFirstGiftAfterAMinuteOnline()
    {
        Shop.Menu();
        GameMapControler map = Shop.Map();
        Host.Click(map.dayRewardButton);
        Host.Step();
        GameDayRewardControler reward = GameObject.Find("GameDayReward").GetComponent<GameDayRewardControler>();
        // The day's amounts stay when the window is closed and opened again.
        string[] amounts = reward.TaskTitles.Select(t => t.text).ToArray();
        Host.Click(reward.ExitBT);
        Assert.True(Game.Until(() => GameObject.Find("GameDayReward") == null, 3f));
        Host.Click(map.dayRewardButton);
        Host.Step();
        reward = GameObject.Find("GameDayReward").GetComponent<GameDayRewardControler>();
        Assert.Equal(amounts, reward.TaskTitles.Select(t => t.text));
        // Not yet: the first gift (silver) waits for a minute online.
        Host.Click(reward.GetTaskBTs[0]);
        Assert.Equal(0, (int)GlobalGameDate.Silver);
        Host.Run(61f, 0.5f);
        Host.Click(reward.GetTaskBTs[0]);
        int silver = GlobalGameDate.Silver;
        Assert.InRange(silver, 1000, 1999);
        Assert.Equal(1, (int)GlobalGameDate.OnlineTimeGetState[0]);
        Host.Click(reward.GetTaskBTs[0]);
        Assert.Equal(silver, (int)GlobalGameDate.Silver);
        // What it gave is saved with the taken slot.
        Fresh.Restart();
        GlobalGameDate.ReadDate();
        Assert.Equal(silver, (int)GlobalGameDate.Silver);
        Assert.Equal(1, (int)GlobalGameDate.OnlineTimeGetState[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APetIsBoughtChosenAndLevelledUpForItsPrice()
    {
        Shop.Menu();
        // The player has the first pet, at level 1, and uses it.
        GlobalGameDate.havePetCount[0] = 1;
        GlobalGameDate.PetsLevel[0] = 1;
        GlobalGameDate.ࡼ = 1;
        Host.Click(Shop.Map().petsButton);
        Host.Step();
        GamePetsControler pets = GameObject.Find("GamePets").GetComponent<GamePetsControler>();
        Host.Step();
        GamePetsItem second = pets.GetComponentsInChildren<GamePetsItem>().Single(p => p.petType == 1);
        Host.Click(second.petListener);
        Assert.Equal(1, GamePetsControler.selectPets);

        // The second pet costs 58 gold: refused with too little, bought with enough, then used.
        GlobalGameDate.Gold = 57;
        Host.Click(pets.lockButton);
        Host.Step();
        Assert.Equal(0, (int)GlobalGameDate.havePetCount[1]);
        Host.Click(GameObject.Find("GameShowSureTitle").GetComponent<DialogText>().btnNo);
        Host.Step();
        GlobalGameDate.Gold = 60;
        Host.Click(pets.lockButton);
        Assert.Equal(1, (int)GlobalGameDate.havePetCount[1]);
        Assert.Equal(2, (int)GlobalGameDate.Gold);
        Host.Click(pets.equipButton);
        Assert.Equal(2, (int)GlobalGameDate.ࡼ);

        // The first pet goes from level 1 to 2 for 20 gold; silver (2000 a level) is short.
        Host.Click(pets.GetComponentsInChildren<GamePetsItem>().Single(p => p.petType == 0).petListener);
        GlobalGameDate.Gold = 25;
        Host.Click(pets.upLevelButton);
        Host.Step();
        GamePetsUpLevelControler up = GameObject.Find("GamePetsUpLevel").GetComponent<GamePetsUpLevelControler>();
        Host.Step();
        Host.Click(up.UpSliverButton);
        Host.Step();
        Assert.Equal(1, (int)GlobalGameDate.PetsLevel[0]);
        Host.Click(GameObject.Find("GameShowSureTitle").GetComponent<DialogText>().btnNo);
        Host.Click(up.UpGoldButton);
        Assert.Equal(2, (int)GlobalGameDate.PetsLevel[0]);
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        Assert.Equal("40", up.NeedGoldNum.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void JewelChestsOpenAtTheirJewelCountAndPayWhenTaken()
    {
        Shop.Menu();
        GlobalGameDate.JewelNumber = 30;
        GameMapControler map = Shop.Map();
        Host.Click(map.jewelButton);
        Host.Step();
        GameJewelControler jewel = GameObject.Find("GameJewel").GetComponent<GameJewelControler>();
        Host.Step();
        // 30 jewels reach the chests of 15 and 30, not the one of 50; the rewards fly, then each
        // chest's window pays when closed. A second press while they fly takes nothing more.
        Host.Click(jewel.btn_Get);
        Host.Click(jewel.btn_Get);
        for (int chest = 0; chest < 2; chest++)
        {
            Assert.True(Game.Until(() => GameObject.Find("GameGoodsJewelOK") != null, 3f));
            Host.Step();
            Host.Click(GameObject.Find("GameGoodsJewelOK").GetComponent<GameGoodsJewelOKControler>().btnExit);
            Host.Step();
        }
        Assert.False(Game.Until(() => GameObject.Find("GameGoodsJewelOK") != null, 1f));
        Assert.Equal(new[] { 1, 1, 0 }, GlobalGameDate.GoodsJewelBuyGet.Take(3).Select(g => (int)g));
        Assert.Equal(1 + 2, (int)GlobalGameDate.Gold);
        Assert.Equal(250 + 500, (int)GlobalGameDate.Silver);
        Assert.Equal(1 + 2, (int)GlobalGameDate.CrudeOilPacks[1]);
        Assert.False(map.GetBoxOpen());
        Host.Click(jewel.btn_Exit);
        Host.Run(1.5f);
        Assert.Null(GameObject.Find("GameJewel"));
        Assert.True(Host.Click(map.jewelButton));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALockedRegionOpensWithItsStarsOrFortyGold()
    {
        // Levels 1 to 25 passed, so the regions from 11 (20 stars) and 26 (50 stars) are reached.
        Shop.Menu();
        for (int i = 0; i < 25; i++) GlobalGameDate.array_LevelStarCount[i] = 8;
        GlobalGameDate.array_LevelLock[0] = GlobalGameDate.array_LevelLock[1] = 1;
        GlobalGameDate.jxsl = 12;
        GameMapControler map = Shop.Map();
        Host.Click(map.nextPageButton);
        // 12 stars are too few: the lock window tells how many more.
        Host.Click(map.levelButtons[0]);
        Host.Step();
        GameLevelLockControler levelLock = GameObject.Find("GameLevelLock").GetComponent<GameLevelLockControler>();
        Host.Step();
        Assert.Equal("还需8颗星星解锁新关卡", levelLock.Star_NeedText.text);
        Host.Click(levelLock.Key_ExitOnClick);
        Host.Step();
        Assert.Equal(1, GlobalGameDate.array_LevelLock[0]);
        // With 20 the region opens at once.
        GlobalGameDate.jxsl = 20;
        Host.Click(map.levelButtons[0]);
        Assert.Equal(2, GlobalGameDate.array_LevelLock[0]);
        // The next region wants 50 stars, or 40 gold.
        Host.Click(map.nextPageButton);
        Host.Click(map.levelButtons[5]);
        Host.Step();
        levelLock = GameObject.Find("GameLevelLock").GetComponent<GameLevelLockControler>();
        Host.Step();
        GlobalGameDate.Gold = 45;
        Host.Click(levelLock.OpenNow);
        Assert.True(Game.Until(() => GlobalGameDate.array_LevelLock[1] == 2, 3f));
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALockedRegionOpensWithTheHelpOfThreeFriends()
    {
        GameGUIControler hub = Shop.Menu();
        for (int i = 0; i < 10; i++) GlobalGameDate.array_LevelStarCount[i] = 8;
        GlobalGameDate.array_LevelLock[0] = 1;
        // Three friends of the player have sent their help.
        lock (GameServer.Store)
        {
            Player me = GameServer.Store.Find((string)GlobalGameDate.PlayerID);
            for (int i = 0; i < 3; i++)
            {
                Player friend = GameServer.Store.AddPlayer("朋友" + i);
                me.Friends.Add(friend.Id);
                friend.Friends.Add(me.Id);
                GlobalGameDate.jExsCommonFriends[i] = friend.Id;
            }
        }
        hub.StartCoroutine(Server_Player.GetFriends());
        Assert.True(Wall.Until(() => Server_Player.FriendsList.Count == 4));
        GameMapControler map = Shop.Map();
        Host.Click(map.nextPageButton);
        Host.Click(map.levelButtons[0]);
        Host.Step();
        GameLevelLockControler levelLock = GameObject.Find("GameLevelLock").GetComponent<GameLevelLockControler>();
        Host.Step();
        Assert.Equal(new[] { "朋友0", "朋友1", "朋友2" }, levelLock.Name_Text.Select(l => l.text));
        Host.Click(levelLock.GetHelp);
        Assert.True(Game.Until(() => GlobalGameDate.array_LevelLock[0] == 2, 3f));
        // The helps are used up.
        Assert.Equal(new[] { "0", "0", "0" }, GlobalGameDate.jExsCommonFriends);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLevelAfterTheFurthestOpensForTwentyGold()
    {
        Shop.Menu();
        GameMapControler map = Shop.Map();
        GlobalGameDate.Gold = 25;
        Host.Click(map.levelButtons[1]);
        Host.Step();
        GameNextLevelLockControler next = GameObject.Find("GameNextLevelLock").GetComponent<GameNextLevelLockControler>();
        Host.Step();
        Assert.Equal(GameMapControler.LEVEL_LOCK, map.GetLevelState(1));
        Host.Click(next.mButtonOpenNow);
        Host.Step();
        Assert.Equal(GameMapControler.LEVEL_OPEN, map.GetLevelState(1));
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        Assert.Null(GameObject.Find("GameNextLevelLock"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABigLevelOpensWithEnoughStarsOrFortyGold()
    {
        Shop.Menu();
        GlobalGameDate.jxsl = 60;
        GameMapControler map = Shop.Map();
        // 60 stars open the first mode at once.
        Host.Click(map.bigLevelButtons[0]);
        Assert.Equal(1, (int)GlobalGameDate.mGoods[1]);
        Assert.Null(GameObject.Find("GameBigLevelLock"));
        // The second needs 120: its lock window opens it for 40 gold.
        GlobalGameDate.Gold = 45;
        Host.Click(map.bigLevelButtons[1]);
        Host.Step();
        GameBigLevelLockControler bigLock = GameObject.Find("GameBigLevelLock").GetComponent<GameBigLevelLockControler>();
        Assert.Equal("60/120", bigLock.m_LabelGift.text);
        Host.Click(bigLock.m_OpenButton);
        Host.Step();
        Assert.Equal(1, (int)GlobalGameDate.mGoods[2]);
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        Assert.Null(GameObject.Find("GameBigLevelLock"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheAnalyticsKeepTheEventsTheGameSends()
    {
        Shop.Menu();
        AnalyticsEvents.Events.Clear();
        // Leaving the game ends the session, coming back starts it (with the package's channel,
        // empty here); a menu button is an event of its own.
        Host.ApplicationPause(true);
        Host.ApplicationFocus(true);
        Host.ApplicationPause(false);
        Host.ApplicationFocus(true);
        Shop.Map();
        Assert.Equal(new[] { "OnEnd", "OnStart YOUR_TALKINGDATA_IOS_APP_ID ", "Umeng.Start YOUR_UMENG_APP_KEY ", "OnEvent MainMeunOnClick" },
            AnalyticsEvents.Events);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheStarterGiftOfAFreshProfilePaysItsBottlesAndSilverOnce()
    {
        Game.Boot();
        GlobalGameDate.bIsSignInToday = false;
        Assert.True(Game.Until(() => GameObject.Find("GameGoodsLockOK") != null, 3f));
        Host.Step();
        Assert.False(string.IsNullOrEmpty(GlobalGameDate.PlayerName));
        Host.Click(GameObject.Find("GameGoodsLockOK").GetComponent<GameGoodsLockOKControler>().ExitButton);
        Host.Run(2f);
        Assert.Equal(10, (int)GlobalGameDate.CrudeOilPacks[0]);
        Assert.Equal(600, (int)GlobalGameDate.Silver);
        Assert.Null(GameObject.Find("GameGoodsLockOK"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMonthCardPaysItsDayOnceAndItsWindowOnlyShowsIt()
    {
        // A first-kind card with 5 days left, whose day has come: 5 gold and 3 small bottles.
        Game.Boot();
        GlobalGameDate.PlayerName = "玩家";
        GlobalGameDate.bIsSignInToday = false;
        GlobalGameDate.MonthsCardUsedTimeCount = 5;
        GlobalGameDate.mSignDate = 1;
        Assert.True(Game.Until(() => GameObject.Find("GameGoodsLockOK") != null, 3f));
        Host.Step();
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        Assert.Equal(3, (int)GlobalGameDate.CrudeOilPacks[0]);
        Host.Click(GameObject.Find("GameGoodsLockOK").GetComponent<GameGoodsLockOKControler>().ExitButton);
        Host.Run(2f);
        Assert.Equal(5, (int)GlobalGameDate.Gold);
        Assert.Equal(3, (int)GlobalGameDate.CrudeOilPacks[0]);
        Assert.Equal(4, GlobalGameDate.MonthsCardUsedTimeCount);
        Assert.Null(GameObject.Find("GameGoodsLockOK"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RerollingTheDailyTasksIsFreeOnceThenCostsFiveGold()
    {
        Shop.Menu();
        Host.Click(Shop.Map().dayTaskButton);
        Host.Step();
        GameDayTaskControler tasks = GameObject.Find("GameDayTask").GetComponent<GameDayTaskControler>();
        GlobalGameDate.Gold = 7;
        for (int reroll = 0; reroll < 3; reroll++)
        {
            Host.Click(tasks.ReflashBT);
            Host.Step();
            Host.Click(GameObject.Find("GameShowSureTitle").GetComponent<DialogText>().btnYes);
            Host.Step();
        }
        // Free, then 5 gold; the third finds 2 gold and sends the player to buy gold.
        Assert.Equal(2, (int)GlobalGameDate.TaskReflash);
        Assert.Equal(2, (int)GlobalGameDate.Gold);
        Assert.NotNull(GameObject.Find("GameBuyGold"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFirstChargePackAnsweredPaidIsGivenOnceAndWithdrawn()
    {
        GameGoldSliverShopControler shop = Shop.GoldSilverShop();
        // This test's own call: the billing answers the next payment paid.
        AndroidJavaObject.AnswerNextPaymentPaid();
        Host.Click(shop.GiftButtons[0]);
        Host.Step();
        Assert.Equal(588, (int)GlobalGameDate.Gold);
        Assert.Equal(88888, (int)GlobalGameDate.Silver);
        Assert.True(GlobalGameDate.mFirstPayed);
        Assert.False(shop.GiftButtons[0].gameObject.activeSelf);
        Assert.Contains(AnalyticsEvents.Events, e => e.StartsWith("ChargeSuccess "));
        Assert.Empty(Host.Errors);
    }
}

static class Shop
{
    /// <summary>The main menu of a fresh profile that has a name (no starter gift), has played and, unless
    /// asked, has signed in today, so no window opens by itself.</summary>
    public static GameGUIControler Menu(bool signedInToday = true)
    {
        GameGUIControler hub = Game.Boot();
        GlobalGameDate.PlayerName = "玩家";
        GlobalGameDate.currentLevel = 1;
        if (signedInToday) GlobalGameDate.bIsSignInToday = false;
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null));
        Assert.True(Wall.Until(() => Server_Player.session == 1));   // logged in: no reply comes later
        Host.Run(1.5f);
        return hub;
    }

    /// <summary>The gold and silver shop, opened from the main menu's gold button.</summary>
    public static GameGoldSliverShopControler GoldSilverShop()
    {
        Menu();
        Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().ShowButtons[0]);
        Host.Step();
        GameGoldSliverShopControler shop = GameObject.Find("GameGlodSliverShop").GetComponent<GameGoldSliverShopControler>();
        Host.Step();
        return shop;
    }

    /// <summary>The map, opened from the main menu.</summary>
    public static GameMapControler Map()
    {
        Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().LevelButton);
        Assert.True(Game.Until(() => GameObject.Find("GameMap") != null));
        Host.Step();
        return GameObject.Find("GameMap").GetComponent<GameMapControler>();
    }

    /// <summary>The lottery, opened from the map.</summary>
    public static GameLotteryControler Lottery()
    {
        Menu();
        Host.Click(Map().lotteryButton);
        Host.Step();
        GameLotteryControler lottery = GameObject.Find("GameLottery").GetComponent<GameLotteryControler>();
        Host.Step();
        return lottery;
    }

    /// <summary>Runs a started spin until its prize window is up; returns the slot the wheel stopped on.</summary>
    public static GameLotteryItem Spun(GameLotteryControler lottery)
    {
        Assert.True(Game.Until(() => GameObject.Find("GameGoodsLockOK") != null, 60f));
        Host.Step();
        return lottery.MoveObj.transform.parent.GetComponent<GameLotteryItem>();
    }

    /// <summary>How many of a reward id the player holds (0-5 goods, 10-12 energy bottles, 13 gold, 14 silver).</summary>
    public static int Owned(int id)
    {
        if (id <= 5) return GlobalGameDate.array_GoodsCount[id];
        if (id <= 9) return GlobalGameDate.miPlayerGoodNum[id - 6];
        if (id <= 12) return GlobalGameDate.CrudeOilPacks[id - 10];
        return id == 13 ? (int)GlobalGameDate.Gold : (int)GlobalGameDate.Silver;
    }
}

/// <summary>Frames with a little wall time between them, for screens that wait on the server stand-in (real HTTP).</summary>
static class Wall
{
    public static bool Until(System.Func<bool> condition, float wallSeconds = 10f) { return Game.UntilAnswered(condition, wallSeconds); }
}
