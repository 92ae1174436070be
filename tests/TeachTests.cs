using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Cond = GameTeachLogic.TeachConditionType;
using Run = GameTeachLogic.TeachRunType;

public class TeachTests
{
    /// <summary>A teaching script as a level holds it: its conditions and its steps, on an object of the UI scene.</summary>
    static GameTeachLogic Script(Cond[] conditions, params Run[] steps)
    {
        return Host.Create("TeachScript", g =>
        {
            GameTeachLogic logic = g.GetComponent<GameTeachLogic>();
            logic.teach_c = conditions;
            logic.teach_r = steps;
        }, typeof(GameTeachLogic)).GetComponent<GameTeachLogic>();
    }

    static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    /// <summary>The level as the ready screen hands it to the hub's load screen; returns the play screen once play has started.</summary>
    static GameRunControler Play(int level)
    {
        GameGUIControler hub = Game.Boot();
        GlobalGameDate.eos = 0;
        GlobalGameDate.eor = level;
        GlobalGameDate.ࢪ = 1;
        GlobalGameDate.ࡼ = 1;
        GameLoadGameRun.LoadGuanKaType = 0;
        hub.ShowGameLoad();
        GameRunControler run = null;
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && (bool)Field(run, "mbStartGame"), 10f));
        return run;
    }

    /// <summary>A player at that teaching section opens the level from the hub's load screen.</summary>
    static void Load(int level, int section, int mode = 0)
    {
        GameGUIControler hub = Game.Boot();
        GlobalGameDate.eos = mode;
        GlobalGameDate.eor = level;
        GlobalGameDate.eny = section;
        GameLoadGameRun.LoadGuanKaType = 0;
        hub.ShowGameLoad();
    }

    /// <summary>The teaching dialog of that name, once it is open.</summary>
    static GameTileTeachControler Dialog(string name)
    {
        GameTileTeachControler dialog = null;
        Assert.True(Game.Until(() => (dialog = Object.FindObjectOfType<GameTileTeachControler>()) != null && dialog.name == name, 10f), name);
        return dialog;
    }

    /// <summary>The play screen, once its round has started.</summary>
    static GameRunControler Started()
    {
        GameRunControler run = null;
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && (bool)Field(run, "mbStartGame"), 10f), "the round starts");
        return run;
    }

    static void Press(GameRunControler run, string key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Host.Click(run.SideButtons.First(b => b.name == key));
            Host.Step();
        }
    }

    /// <summary>A tap on the board at a block (the touch begins and ends there), or anywhere.</summary>
    internal static void Tap(BlockTile block = null)
    {
        Camera camera = GameObject.Find("GameGUI").GetComponent<GameGUIControler>().mCamera;
        Vector2 at = block == null ? new Vector2(400, 600) : (Vector2)camera.WorldToScreenPoint(block.GetComponent<Collider>().bounds.center);
        Host.Touch(at, TouchPhase.Began);
        Host.Step();
        Host.Touch(at, TouchPhase.Ended);
        Host.Step();
    }

    static Run Step(int type, string obj = null, int gui = 0, int param = 0, string handle = null)
    {
        return new Run { teachRunTypeID = type, gameobjName = obj, guiID = gui, intParam = param, handleFunctionName = handle };
    }

    /// <summary>Holds while the saved teaching flag slot is 0 (CTools.compare: 2 is ==).</summary>
    static Cond[] WhileGlobal(int slot)
    {
        return new[] { new Cond { teachTypeID = GameTeachLogic.TEACH_COND_TYPE_GLOBAL, intoperationL = slot, intlockoptype = 2, intStandardL = 0 } };
    }

    [Fact]
    public void LevelTwosTeachingRunsToItsEndAndPlayGoesOn()
    {
        Load(2, 5);   // the section level 1's teaching leaves
        Dialog("GameTeachLevel3_1");
        GameRunControler run = Started();
        Assert.Null(GameObject.Find("GameTask"));

        // A tap closes the text and points at the suggested place; a tap there drops the piece and
        // ends the teaching, which saves the next section.
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.enx == 20, 5f));
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => GlobalGameDate.eny == 6, 5f));
        Host.Step();
        Assert.Null(Object.FindObjectOfType<GameTileTeachControler>());
        Assert.False(GlobalGameDate.ࢇ);
        Assert.Equal(1u, run.gameManager.usedSteps);
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => run.gameManager.usedSteps == 2u, 5f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachTeachingOfThePlayScreenOpensItsDialogAndItsRoundStarts()
    {
        // (level, section, dialog): the teachings that open their dialog as the round starts.
        foreach (var t in new[] { (7, 7, "GameTeachLevel3"), (4, 8, "GameTeachLevel5"), (13, 95, "GameTeachLevel11"), (12, 105, "GameTeachLevel16"),
            (8, 120, "GameTeachLevel21_1"), (6, 135, "GameTeachLevel26"), (14, 100, "GameTeachLevel14") })
        {
            Load(t.Item1, t.Item2);
            Dialog(t.Item3);
            Started();
            Assert.Null(GameObject.Find("GameTask"));
            Assert.Empty(Host.Errors);
        }

        // The flash mode's opens once the first piece is down (level 3's: see below).
        Load(-1, -1, 1);
        Started();
        Host.Run(1f);
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Dialog("GameTeachLevelFlash");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelThreesTeachingOpensTheGoalsPanelFromItsButtonAndRunsToItsEndThenTheButtonOpensThePanelInPlay()
    {
        // Its text opens once the first piece is down; a tap brings the hint at the goals button.
        Load(3, 6);
        GameRunControler run = Started();
        Host.Run(1f);
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Dialog("GameTeachLevel2");
        Assert.True(Game.Until(() => GlobalGameDate.enx == 10, 5f));
        Tap();
        Dialog("GameTeach7");
        Assert.True(Game.Until(() => GlobalGameDate.enx == 15, 5f));

        // The button opens the goals panel with its teaching; a tap moves it on and closes the panel.
        Assert.True(Host.Click(run.Button_Menu));
        Assert.True(Game.Until(() => GlobalGameDate.enx == 20, 5f));
        Assert.NotNull(GameObject.Find("GameTask"));
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.enx == 30, 5f));
        Assert.Null(GameObject.Find("GameTask"));

        // A tap closes the next text, the taught drop on the first suggested place brings the
        // closing text, and its tap ends the teaching, which saves the next section.
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.enx == 40, 5f));
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => GlobalGameDate.enx == 60, 5f));
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.eny == 8, 5f));
        Assert.False(GlobalGameDate.ࢇ);
        Host.Click(GameObject.Find("GameTitleRun1").GetComponent<GameTileControler>().bgEL);   // the guide tip
        Host.Step();
        Assert.Null(Object.FindObjectOfType<GameTileTeachControler>());
        uint placed = run.gameManager.usedSteps;
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => run.gameManager.usedSteps == placed + 1, 5f));
        Host.Run(1f);

        // In play the button opens the goals panel and holds the board; a tap closes it and play goes on.
        Assert.True(Host.Click(run.Button_Menu));
        Host.Step();
        Assert.NotNull(GameObject.Find("GameTask"));
        float time = run.gameManager.showSpeed;
        Host.Run(1f);
        Assert.Equal(time, (float)run.gameManager.showSpeed);
        Host.Click(GameObject.Find("GameTask").GetComponent<GameTaskControler>().OutListener);
        Assert.True(Game.Until(() => GameObject.Find("GameTask") == null, 5f));
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => run.gameManager.usedSteps == placed + 2, 5f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelFoursHoldTeachingRunsThroughTheHoldAreaToItsEndAndPlayGoesOn()
    {
        Load(4, 8);   // the section level 3's teaching leaves
        Dialog("GameTeachLevel5");
        GameRunControler run = Started();
        // The hand points at the HOLD: its tap keeps the piece; a tap and the taught drop follow.
        Assert.True(Game.Until(() => GlobalGameDate.enx == 15, 5f));
        Host.Click(run.BlockSkillPostion[0]);
        Assert.Equal(25, GlobalGameDate.enx);
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.enx == 30, 5f));
        Tap(GameRunControler.dud[0].mBlocks[0]);
        // The L comes back out of the HOLD and drops on its suggested place.
        Assert.True(Game.Until(() => GlobalGameDate.enx == 45, 5f));
        Host.Click(run.BlockSkillPostion[0]);
        Assert.Equal(50, GlobalGameDate.enx);
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => GlobalGameDate.enx == 65, 5f));
        Tap();
        // The I comes out of the HOLD; the last page's tap ends the teaching and saves the next section.
        Assert.True(Game.Until(() => GlobalGameDate.enx == 80, 5f));
        Host.Click(run.BlockSkillPostion[0]);
        Assert.True(Game.Until(() => GlobalGameDate.enx == 110, 5f));
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.eny == 90, 5f));
        Assert.False(GlobalGameDate.ࢇ);
        uint placed = run.gameManager.usedSteps;
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => run.gameManager.usedSteps == placed + 1, 5f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheGoalsPanelsTeachingsTurnTheirPagesThenCloseThePanelAndTheRoundStarts()
    {
        // (level, section, dialog, the section saved at the end)
        foreach (var t in new[] { (9, 75, "GameTeachLevel8", 80), (5, 90, "GameTeachLevel10", 135), (15, 115, "GameTeachLevel17", 1) })
        {
            Load(t.Item1, t.Item2);
            Dialog(t.Item3);
            Assert.NotNull(GameObject.Find("GameTask"));
            for (int i = 0; i < 10 && GlobalGameDate.eny == t.Item2; i++)
            {
                Tap();
                Host.Run(1f);
            }
            Assert.Equal(t.Item4, GlobalGameDate.eny);
            Started();
            Assert.Null(GameObject.Find("GameTask"));
            Assert.Null(Object.FindObjectOfType<GameTileTeachControler>());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TheReadyScreensTeachingsPointAtTheGoodsAndAtStart()
    {
        // After level 9's teaching (section 80), level 11's ready screen teaches taking goods: a tap
        // on the first goods opens its shop, as none are owned, and ends the teaching.
        Shop.Menu();
        GlobalGameDate.eny = 80;
        GlobalGameDate.mIsTeach1 = 125;   // a level was started before
        GlobalGameDate.ࢂ[5] = 1;
        Shop.Map().OpenLevel(11, 0);
        Dialog("GameTeachEquipGood");
        Assert.True(Game.Until(() => GlobalGameDate.enx == 10, 5f));
        GameReadyControler ready = Object.FindObjectOfType<GameReadyControler>();
        Assert.True(Host.Click(ready.transform.Find("Item1")));
        Assert.True(Game.Until(() => GameObject.Find("GameReadyBuy") != null, 5f));
        Assert.Same(ready, GameObject.Find("GameReadyBuy").GetComponent<GameShopBuyControler>().readyControl);
        Assert.Equal(105, GlobalGameDate.eny);
        Assert.False(GlobalGameDate.ࢇ);
        Host.Step();
        Assert.Null(Object.FindObjectOfType<GameTileTeachControler>());
        Assert.Empty(Host.Errors);

        // The first start's teaching (step 7, which the first teaching never reaches) points at
        // start; a press starts the level and ends it.
        Shop.Menu();
        GameMapControler map = Shop.Map();
        GlobalGameDate.mIsTeach1 = 0;
        GlobalGameDate.enx = 7;
        GlobalGameDate.ࢇ = true;
        map.OpenLevel(1, 0);
        Dialog("GameTeach2");
        Assert.True(Game.Until(() => GlobalGameDate.enx == 9, 5f));
        Assert.True(Host.Click(Object.FindObjectOfType<GameReadyControler>().btn_Start));
        Assert.True(Game.Until(() => GameObject.Find("GameRun") != null, 10f));
        Assert.Equal(125, GlobalGameDate.mIsTeach1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScriptVariablesAreSavedPerProfileNameAndReadBack()
    {
        Game.Boot();
        ScriptGlobleDate.GlobalSystemVariates[ScriptGlobleDate.NEWTEACH_ID] = 3;
        ScriptGlobleDate.SaveGlobalSystemVariates("Ann");
        ScriptGlobleDate.GlobalSystemVariates[ScriptGlobleDate.NEWTEACH_ID] = 5;
        ScriptGlobleDate.SaveGlobalSystemVariates(string.Empty);

        // The hub reads the unnamed profile's variables when the program starts again.
        Net.Restart();
        Assert.Equal(5, ScriptGlobleDate.GlobalSystemVariates[ScriptGlobleDate.NEWTEACH_ID]);
        ScriptGlobleDate.ReadGlobalSystemVariates("Ann");
        Assert.Equal(3, ScriptGlobleDate.GlobalSystemVariates[ScriptGlobleDate.NEWTEACH_ID]);
        ScriptGlobleDate.DeleteGlobalSystemVariates("Ann");
        ScriptGlobleDate.ReadGlobalSystemVariates("Ann");
        Assert.Equal(new int[128], ScriptGlobleDate.GlobalSystemVariates);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATeachingScriptWaitsForATouchAndForTheHandsAnimationThenEnds()
    {
        Game.Boot();
        UIAnimationButton hand = Host.Create("TeachHand", g => { UIAnimationButton b = g.GetComponent<UIAnimationButton>(); b.btnType = -4; b.isLoop = true; }, typeof(UIAnimationButton)).GetComponent<UIAnimationButton>();
        Host.Create("TeachPanel", g => g.GetComponent<GameTeachSetting>().gameObjList = new[] { hand.gameObject }, typeof(GameTeachSetting));
        Script(WhileGlobal(9),
            Step(GameTeachLogic.TEACH_RUN_WAITANYTOUCH),
            Step(GameTeachLogic.TEACH_RUN_SETPRESSSTATE, "TeachPanel", 0, handle: "Show"),
            Step(GameTeachLogic.TEACH_RUN_SETANIMATION, "TeachHand"),
            Step(GameTeachLogic.TEACH_RUN_LOCKFLOAT, gui: 9, param: 1));

        Host.Run(1f);
        Assert.True(GameTeachData.TeachRunning, "waits");
        Assert.True(hand.isNormal(), "normal");
        Host.Touch(new Vector2(100, 100), TouchPhase.Began);
        Host.Step();
        Assert.True(hand.isPress());
        Assert.True(GameTeachData.TeachRunning);
        Assert.True(Game.Until(() => GameTeachData.GlobalValues[9] == 1, 2f));
        Assert.False(GameTeachData.TeachRunning);
        Assert.Null(hand.animOverdControl);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATeachingThatSavedItsFlagIsNotShownAgainAfterARestart()
    {
        Game.Boot();
        Cond[] once = WhileGlobal(7);
        Run[] steps = {
            Step(GameTeachLogic.TEACH_RUN_CREATEGUI, gui: GameGUIControler.TEACH_LOGIC_LEVEL_1_1),
            Step(GameTeachLogic.TEACH_RUN_WAITANYTOUCH),
            Step(GameTeachLogic.TEACH_RUN_LOCKFLOAT, gui: 7, param: 1),
            Step(GameTeachLogic.TEACH_RUN_SAVEDATA) };
        Script(once, steps);
        Assert.True(Game.Until(() => GameObject.Find("TeachLogic_Level1_1") != null, 1f));
        Host.Touch(new Vector2(100, 100), TouchPhase.Began);
        Host.Run(0.2f);
        Assert.Equal(1, GameTeachData.GlobalValues[7]);

        // The hub reads the saved flags when the program starts again; the condition no longer holds.
        Net.Restart();
        Assert.Equal(1, GameTeachData.GlobalValues[7]);
        Script(once, steps);
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("TeachLogic_Level1_1"));
        Assert.False(GameTeachData.TeachRunning);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATeachingStepOnThePlayScreenWaitsUntilRowsAreRemoved()
    {
        GameRunControler run = Play(1);
        Script(WhileGlobal(8),
            Step(GameTeachLogic.TEACH_RUN_GAMERUNREMOVE, "GameRun"),
            Step(GameTeachLogic.TEACH_RUN_LOCKFLOAT, gui: 8, param: 1));
        Host.Step();
        Host.Step();
        Assert.True(GameTeachData.TeachRunning);
        Assert.NotNull(run.ࠀࣻ);

        // Row 23 full but for columns 8 and 9. A piece that lands in the middle fills no row and
        // does not end the step; an O piece in columns 8 and 9 does.
        Court court = (Court)Field(run, "court");
        foreach (int x in new[] { 0, 4 })
        {
            TileShow filler = new TileShow(run.transform, null, 0, null);
            filler.setOffset(x, 22);
            court.placeTile(filler);
        }
        object first = Field(run, "mCurTile");
        Press(run, "FastDown");
        Assert.True(Game.Until(() => Field(run, "mCurTile") != first, 5f));
        Host.Run(1f);
        Assert.True(GameTeachData.TeachRunning);
        ((TileShow)Field(run, "mCurTile")).setShape(4);
        Press(run, "Right", 4);
        Press(run, "FastDown");
        Assert.True(Game.Until(() => GameTeachData.GlobalValues[8] == 1, 5f));
        Assert.False(GameTeachData.TeachRunning);
        Assert.Null(run.ࠀࣻ);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelOnesTeachingShowsItsPagesWaitsForTheTaughtMovesAndEndsSoPlayGoesOn()
    {
        GameGUIControler hub = Game.Boot();
        GlobalGameDate.eny = 0;   // the teaching section of a player who is at level 1
        GlobalGameDate.eor = 1;
        GameLoadGameRun.LoadGuanKaType = 0;
        hub.ShowGameLoad();
        GameTileTeachControler dialog = null;
        Assert.True(Game.Until(() => (dialog = Object.FindObjectOfType<GameTileTeachControler>()) != null, 10f));
        GameRunControler run = Object.FindObjectOfType<GameRunControler>();
        Assert.Equal("GameTeachLevel1_1", dialog.name);
        Assert.True(GlobalGameDate.ࢇ);
        Assert.True((bool)Field(run, "mbStartGame"), "the round starts with no goals panel to close");

        // Each tap turns a page; the third closes the text and shows where to put the piece.
        foreach (int page in new[] { 1, 2 })
        {
            Tap();
            Assert.True(Game.Until(() => dialog.bgText0 == dialog.showTextAction[page], 3f));
        }
        Tap();
        Assert.True(Game.Until(() => GlobalGameDate.enx == 20, 5f));

        // The teaching waits for the taught move: a tap elsewhere does nothing, a tap on the
        // first suggested place drops the piece there.
        Tap();
        Host.Run(0.5f);
        Assert.Equal(20, GlobalGameDate.enx);
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => GlobalGameDate.enx == 41, 5f));
        Assert.Equal(1u, run.gameManager.usedSteps);

        // The next page teaches the rotate key; then a tap closes the teaching.
        Host.Click(GameObject.Find("TouchRightRotate"));
        Assert.True(Game.Until(() => GlobalGameDate.enx == 45, 5f));
        Tap();
        Assert.True(Game.Until(() => !GlobalGameDate.ࢇ, 5f));
        Host.Step();
        Assert.Null(GameObject.Find("GameTeachLevel1_1"));
        Assert.Equal(5, GlobalGameDate.eny);

        // Play goes on: a tap on the piece turns it, a tap on a suggested place drops it there.
        TileShow piece = (TileShow)Field(run, "mCurTile");
        int shape = piece.getShape();
        Tap(piece.mBlocks[0]);
        Assert.NotEqual(shape, piece.getShape());
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => run.gameManager.usedSteps == 2u, 5f));

        // The teaching state was saved: after a restart level 1 plays without it.
        hub = Net.Restart();
        Assert.Equal(5, GlobalGameDate.eny);
        GlobalGameDate.eor = 1;
        hub.ShowGameLoad();
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && (bool)Field(run, "mbStartGame"), 10f));
        Host.Run(1f);
        Assert.Null(Object.FindObjectOfType<GameTileTeachControler>());
        Assert.False(GlobalGameDate.ࢇ);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ANewPlayersFirstGameOpensTheTeachingDialogWhichWaitsForTheTaughtMove()
    {
        Game.Boot();
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null));
        Host.Step();
        Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().LevelButton);
        GameTileTeachControler dialog = null;
        Assert.True(Game.Until(() => (dialog = Object.FindObjectOfType<GameTileTeachControler>()) != null, 10f));
        Assert.Equal("GameTeachLevel1", dialog.name);

        // The dialog slides in, shows its text and waits for a tap, which shows the next page.
        Assert.True(Game.Until(() => GlobalGameDate.enx == 3, 5f));
        Assert.True(dialog.btnClose.gameObject.activeSelf);
        Tap();
        Assert.True(Game.Until(() => dialog.bgText0 == dialog.showTextAction[1], 3f));
        Assert.Equal(5, GlobalGameDate.enx);

        // The taught move is a tap on the first suggested place: a tap elsewhere does nothing.
        GameRunControler run = Object.FindObjectOfType<GameRunControler>();
        Assert.True((bool)Field(run, "mbStartGame"));
        Tap();
        Host.Run(0.5f);
        Assert.Equal(5, GlobalGameDate.enx);
        Assert.Equal(0u, run.gameManager.usedSteps);
        Tap(GameRunControler.dud[0].mBlocks[0]);
        Assert.True(Game.Until(() => GlobalGameDate.enx == 20, 5f));
        Assert.Equal(1u, run.gameManager.usedSteps);
        Assert.True(dialog.mp.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AScriptSetsAndAddsToItsVariablesOnceWhenItsConditionHoldsThenShowsItsTip()
    {
        Game.Boot();
        // Rule: global variable NEWTEACH_ID == 0 (CTools.compare: 2 is ==). Actions: set it to 1, add 4 to local 3, show a tip.
        Host.Create("Script", g =>
        {
            ScriptObjectTeaching script = g.GetComponent<ScriptObjectTeaching>();
            script.Rule = new[] { 0 };
            script.ValueType = new[] { 0 };
            script.IndexList = new[] { ScriptGlobleDate.NEWTEACH_ID };
            script.Condition = new[] { 2 };
            script.Value = new[] { 0 };
            script.ActionType = new[] { 0, 0, 1 };
            script.Action_Value_Col_Index = new[] { 0, 1 };
            script.Action_Value_Index = new[] { ScriptGlobleDate.NEWTEACH_ID, 3 };
            script.Action_Value_Value = new[] { 1, 4 };
            script.Action_Tag_Action_Value = new[] { 0, 1 };
            script.textName = new[] { "Tap here" };
            script.npcPositions = new[] { new Vector3(10, 20, 0) };
        }, typeof(ScriptObjectTeaching));
        ScriptGlobleDate.LocalSystemVariates[3] = 2;
        Host.Run(0.5f);
        Assert.Equal(1, ScriptGlobleDate.GlobalSystemVariates[ScriptGlobleDate.NEWTEACH_ID]);
        Assert.Equal(6, ScriptGlobleDate.LocalSystemVariates[3]);
        // Then the tag action shows its tip (GameTeach1) with its text, where it says.
        GameTileControler tip = GameObject.Find("GameTeach1").GetComponent<GameTileControler>();
        Assert.Equal("Tap here", tip.fotLabel.text);
        Assert.Equal(new Vector3(10, 20, 0), tip.transform.localPosition);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATeachingScriptStartsWhenItsScreenIsShownAndItsDelayRunsOut()
    {
        GameGUIControler hub = Game.Boot();
        Cond[] onMap = { new Cond { teachTypeID = GameTeachLogic.TEACH_COND_TYPE_GUI, intoperationL = GameGUIControler.GAME_MAP } };
        Run delay = Step(GameTeachLogic.TEACH_RUN_DELAY);
        delay.floatParamA = 1f;
        Script(onMap, delay, Step(GameTeachLogic.TEACH_RUN_LOCKINT, gui: 4, param: 1));
        Host.Run(0.5f);
        Assert.False(GameTeachData.TeachRunning);

        hub.ShowGameMap(true, true);
        Host.Run(0.5f);
        Assert.True(GameTeachData.TeachRunning);
        Assert.Equal(0, GameTeachData.LocalValues[4]);
        Assert.True(Game.Until(() => GameTeachData.LocalValues[4] == 1, 1f));
        Assert.False(GameTeachData.TeachRunning);
        Assert.Empty(Host.Errors);
    }
}
