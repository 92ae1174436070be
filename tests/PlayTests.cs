/*
 * Drives the play screen end to end: each fact boots the game and reaches a running level in one
 * of two ways. Play goes straight through the hub's load screen. TapOnTheMap followed by
 * StartOnTheReadyScreen goes the way a player does, through the main menu, the map and the ready
 * screen. The facts then act through side buttons, taps, swipes and stepped frames, and read the
 * screen's private state, such as the current piece and the court, through the reflection helper
 * Get. The needed order is boot, set statics on GlobalGameDate and GameRunControler, open the load
 * or map screen, then wait for mbStartGame and run one more second. Each fact also asserts that
 * Host.Errors is empty.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The play screen: a level opened by the hub's load screen (GameLoadGameRun, as the ready screen
/// opens it) plays through GameRunControler, its buttons, the touches and its frames.
/// </summary>
public class PlayTests
{
    // Shape numbers (type * 4 + rotation): the I piece lies on row 1 of its five-wide frame, the
    // O piece takes columns 1 and 2 of rows 0 and 1.
    const int I = 0, O = 4;

    /// <summary>The hub's load screen opens the level; returns the play screen once play has started.</summary>
    static GameRunControler Play(int level, int control = 1, int mode = 0, int pet = 1, int good = 0)
    {
        GameGUIControler hub = Game.Boot();
        // The statics are written after Game.Boot and before ShowGameLoad, so the level being
        // built can read the values put here.
        GameRunControler.dvn[0] = good;   // a good taken in, as the ready screen hands it over
        GlobalGameDate.eos = mode;
        GlobalGameDate.eor = level;
        GlobalGameDate.ࢪ = control;
        GlobalGameDate.ࡼ = pet;
        GameLoadGameRun.LoadGuanKaType = 0;
        hub.ShowGameLoad();
        GameRunControler run = null;
        // The lambda assigns run as a side effect, so the found screen is returned once the wait
        // succeeds. The && keeps Get from being called while no GameRunControler exists yet, and
        // the unboxing cast requires mbStartGame to hold a bool.
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && (bool)Get(run, "mbStartGame"), 10f), Errors());
        // Returning only after this extra second lets the facts' positions and timings start from
        // a settled board.
        Host.Run(1f);   // the board zooms in
        return run;
    }

    /// <summary>
    /// Reads a field or property by name, whatever its access level, from the object's runtime type
    /// or any base type.
    /// </summary>
    static object Get(object o, string name)
    {
        // The walk climbs BaseType itself because GetField and GetProperty with NonPublic do not
        // return private members declared on a base class. On each level a field is tried before a
        // property of the same name.
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = t.GetField(name, all);
            if (f != null) return f.GetValue(o);
            PropertyInfo p = t.GetProperty(name, all);
            if (p != null) return p.GetValue(o);
        }
        // Reached only when no type in the chain declares the name, so a misspelt or renamed
        // member fails the fact loudly instead of reading as null.
        throw new System.MissingMemberException(name);
    }

    /// <summary>
    /// Both readers cast the private value. The piece returned is the live object, so a fact can
    /// keep it and later compare it by reference to see whether a new piece has come.
    /// </summary>
    static TileShow Piece(GameRunControler run) { return (TileShow)Get(run, "mCurTile"); }
    static Court CourtOf(GameRunControler run) { return (Court)Get(run, "court"); }

    /// <summary>Locks I pieces on the court so that row 23 is full but for columns 8 and 9.</summary>
    static void FillBottomRowButTwo(GameRunControler run)
    {
        foreach (int x in new[] { 0, 4 })
        {
            TileShow filler = new TileShow(run.transform, null, I, null);
            filler.setOffset(x, 22);
            // placeTile locks the filler straight into the court without going through a drop, so
            // it neither counts as a step nor clears anything.
            CourtOf(run).placeTile(filler);
        }
    }

    static void Press(GameRunControler run, string key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // First throws when no side button has that name, so a wrong key string fails at once.
            // Each press is followed by one frame so the move has taken effect before the next
            // press or assertion.
            Host.Click(run.SideButtons.First(b => b.name == key));
            Host.Step();
        }
    }

    /// <summary>Clears the bottom row with an O piece steered into its gap.</summary>
    internal static void ClearARow(GameRunControler run)
    {
        FillBottomRowButTwo(run);
        // The current piece is reshaped in place to an O, whose columns 1 and 2 of the frame
        // become the two cells that fill the gap.
        TileShow piece = Piece(run);
        piece.setShape(O);
        // Four steps right are meant to bring the O's two columns over columns 8 and 9. This
        // depends on where the piece spawns, so a changed spawn column would make the drop miss
        // the gap.
        Press(run, "Right", 4);
        Press(run, "FastDown");
    }

    /// <summary>
    /// Used as the assertion message, so a failed wait shows every error the host logged, one per
    /// line.
    /// </summary>
    static string Errors() { return string.Join("\n", Host.Errors.Select(e => e.ToString())); }

    [Fact]
    public void TheKeysMoveRotateAndDropThePieceWhichLocksAndTheNextComes()
    {
        GameRunControler run = Play(1);
        TileShow piece = Piece(run);
        // The start position and shape are captured so that each press can be checked as a
        // relative change.
        int x = piece.getOffsetX(), y = piece.getOffsetY(), shape = piece.getShape();

        Press(run, "Left");
        Assert.Equal(x - 1, piece.getOffsetX());
        // After one step left, two steps right give a net change of plus one: x - 1 + 2 = x + 1.
        Press(run, "Right", 2);
        Assert.Equal(x + 1, piece.getOffsetX());
        Press(run, "Down");
        Assert.Equal(y + 1, piece.getOffsetY());
        Press(run, "RightRotate");
        Assert.NotEqual(shape, piece.getShape());

        Press(run, "FastDown");
        // The lock is detected by the current piece object changing, because the same TileShow
        // instance is kept in piece.
        Assert.True(Game.Until(() => Piece(run) != piece, 10f));
        // The single hard drop is the only lock in this fact, so exactly one step is counted.
        Assert.Equal(1u, run.gameManager.usedSteps);
        Assert.True(CourtOf(run).CheckCourtMaxHeight() > 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATapRotatesThePieceAndATapOnASuggestedPlaceDropsItThere()
    {
        // control 0 sets the touch controls, where taps on the piece and on suggested places
        // replace the side keys.
        GameRunControler run = Play(1, control: 0);
        TileShow piece = Piece(run);
        int shape = piece.getShape();
        TeachTests.Tap(piece.mBlocks[0]);
        Assert.NotEqual(shape, piece.getShape());

        // Takes the first non-null entry of dud whose tile is visible. Its offset is read before
        // the tap so the landed piece can be compared against it.
        TileShow place = GameRunControler.dud.First(p => p != null && p.CheckTileVisible());
        int x = place.getOffsetX(), y = place.getOffsetY();
        TeachTests.Tap(place.mBlocks[0]);
        Assert.True(Game.Until(() => Piece(run) != piece, 5f));
        // The piece kept from before the tap is now locked at the suggested place's offsets, not
        // at wherever it was hanging.
        Assert.Equal(x, piece.getOffsetX());
        Assert.Equal(y, piece.getOffsetY());
        Assert.Equal(1u, run.gameManager.usedSteps);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFullRowClearsAndScores()
    {
        GameRunControler run = Play(1);
        TileShow piece = Piece(run);
        ClearARow(run);

        Assert.True(Game.Until(() => Piece(run) != piece, 10f));
        Assert.Equal(1, CourtOf(run).CheckCourtMaxHeight());   // the O's top half fell into the row
        Assert.True(run.gameManager.showScore > 0);
        // The score shown by gameManager and the static gameScore must agree after the clear, cast
        // because the two are compared as ints.
        Assert.Equal((int)run.gameManager.showScore, GameRunControler.gameScore);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AGoodTakenIntoTheLevelActsAtTheFirstLock()
    {
        // good is written into dvn[0] by Play before the level loads.
        GameRunControler run = Play(1, good: 6);   // the score bomb
        TileShow piece = Piece(run);
        Press(run, "FastDown");

        Assert.True(Game.Until(() => run.gameManager.showScore > 0, 10f));
        // One hard drop locks one piece, and the score reads exactly 1000 after it.
        Assert.Equal(1000, (int)run.gameManager.showScore);
        // dvn[0] is back to 0 after the lock, so the good is used up rather than applied again at
        // later locks.
        Assert.Equal(0, GameRunControler.dvn[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePetsSkillTakesTheTopRowsAwayEvery30Seconds()
    {
        GameRunControler run = Play(1, pet: 2);
        FillBottomRowButTwo(run);
        // One filled row, the bottom one with its two-cell gap, gives a height of 1 before any
        // time passes.
        Assert.Equal(1, CourtOf(run).CheckCourtMaxHeight());

        // The loop stops as soon as the court is empty, or after 70 half-second steps, which is 35
        // s, a little past the 30 s period.
        for (int i = 0; i < 70 && CourtOf(run).CheckCourtMaxHeight() > 0; i++) Host.Step(0.5f);

        Assert.Equal(0, CourtOf(run).CheckCourtMaxHeight());
        // At least 30 s of play time must have passed when the rows went away, tying the removal
        // to the period rather than to the first frames.
        Assert.True(run.gameManager.showSpeed >= 30f);
        // After the removal, ࢆ has to read false within 5 s.
        Assert.True(Game.Until(() => !(bool)Get(run, "ࢆ"), 5f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReachingTheScoreGoalPassesTheLevelAndOpensTheWinScreen()
    {
        GameRunControler run = Play(1);
        // showScore is set directly to one below showType, so any points from the clear reach it.
        run.gameManager.showScore = run.gameManager.showType - 1;   // the goal is one point away
        ClearARow(run);

        Assert.True(Game.Until(() => GameObject.Find("GameWin") != null, 20f), Errors());
        Assert.Equal(1, run.gameManager.CheckGamePass(CourtOf(run)));
        // Once the win screen is up, dsm reads -100.
        Assert.Equal(-100, (int)Get(run, "dsm"));
        GameWinControler win = GameObject.Find("GameWin").GetComponent<GameWinControler>();
        // The win screen holds a reference to the very play screen that finished, which its
        // buttons use.
        Assert.Same(run, win.GameRunCont);
        Assert.Equal(1, win.StarCount);   // above the one-star line, under the two-star one
        // The first level's entry in array_LevelStarCount is compared as an int after the pass.
        Assert.Equal(3, (int)GlobalGameDate.array_LevelStarCount[0]);   // passed with one star
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UsingUpTheStepsFailsTheLevelAndOpensTheFailScreen()
    {
        GameRunControler run = Play(7);
        // Setting usedSteps to failBelow - 1 means the next lock brings usedSteps up to failBelow.
        run.gameManager.usedSteps = (uint)run.gameManager.failBelow - 1;   // one piece is left
        Press(run, "FastDown");

        Assert.True(Game.Until(() => GameObject.Find("GameFail") != null, 20f), Errors());
        // At this point the check for game over returns -1 and the check for a pass returns 0 on
        // the current court.
        Assert.Equal(-1, run.gameManager.CheckGameOver());
        Assert.Equal(0, run.gameManager.CheckGamePass(CourtOf(run)));
        // eoy[6] is counted for level 7, so the index is the level number minus one.
        Assert.Equal(1, (int)GlobalGameDate.eoy[6]);   // the level's fails
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBackKeyPausesAndFreezesTheBoardUntilThePauseScreenCloses()
    {
        GameRunControler run = Play(1);
        TileShow piece = Piece(run);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        GameObject pause = GameObject.Find("GamePause");
        Assert.NotNull(pause);
        Assert.Same(run, pause.GetComponent<GamePauseControler>().mGameRunControler);
        // The piece is hidden while the pause screen is open.
        Assert.False(piece.CheckTileVisible());
        float played = run.gameManager.showSpeed;
        Host.Run(1f);
        // showSpeed does not advance during a second of paused frames, so the play clock is
        // frozen.
        Assert.Equal(played, (float)run.gameManager.showSpeed);

        Host.Click(pause.GetComponent<GamePauseControler>().CloseButton);
        Assert.True(Game.Until(() => GameObject.Find("GamePause") == null, 5f), Errors());
        Assert.True(piece.CheckTileVisible());
        Host.Run(1f);
        // After closing, showSpeed grows again, and the following Left press must not log an
        // error.
        Assert.True(run.gameManager.showSpeed > played);
        Press(run, "Left");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARetryBuildsTheLevelAgainFromItsStart()
    {
        GameRunControler run = Play(1);
        // The old manager is kept so the fact can show that a retry builds a new one rather than
        // resetting it.
        GameManager first = run.gameManager;
        ClearARow(run);
        Assert.True(Game.Until(() => run.gameManager.showScore > 0, 10f));

        GlobalGameDate.array_LevelStarCount[0] = 5;   // passed with two stars before
        // GameOverReStart is called directly with a null argument. The fact then waits for
        // mbStartGame to be true again before checking the rebuilt level.
        run.GameOverReStart(null);   // the result screens' retry
        Assert.True(Game.Until(() => (bool)Get(run, "mbStartGame"), 10f), Errors());
        Host.Run(1f);

        Assert.NotSame(first, run.gameManager);
        // Unity's overloaded == makes a destroyed object compare equal to null even though the
        // reference still exists.
        Assert.True(first == null);   // destroyed
        Assert.Equal(0, (int)run.gameManager.showScore);
        Assert.Equal(0u, run.gameManager.usedSteps);
        // The rows placed by ClearARow are gone, so the court is rebuilt from the level's start,
        // not kept.
        Assert.Equal(0, CourtOf(run).CheckCourtMaxHeight());
        TileShow piece = Piece(run);
        Assert.True(piece.CheckTileVisible());
        Press(run, "FastDown");
        Assert.True(Game.Until(() => run.gameManager.usedSteps == 1, 10f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InTheClassicGamePiecesFallARowASecondAndLinesInARowCountAsCombos()
    {
        // mode 2 is the mode in which the piece falls on its own, unlike the level modes.
        GameRunControler run = Play(1, mode: 2);
        TileShow piece = Piece(run);
        int y = piece.getOffsetY();
        // 2.05 s rather than 2 s leaves a small margin so that the second one-row fall has surely
        // happened.
        Host.Run(2.05f);
        Assert.Equal(y + 2, piece.getOffsetY());

        ClearARow(run);
        Assert.True(Game.Until(() => run.gameManager.showScore > 0, 10f));
        int single = run.gameManager.showScore;
        Assert.True(Game.Until(() => Piece(run).CheckTileVisible(), 2f));
        ClearARow(run);   // the O left on the bottom row fills its gap: a second clear in a row
        Assert.True(Game.Until(() => run.gameManager.showScore > single, 10f));
        // The second clear's gain is 1.5 times the first, with integer halving. For example, a
        // single of 100 makes the second gain 150 and the score 250.
        Assert.Equal(single + single / 2, run.gameManager.showScore - single);   // half as much again
        // ComboNum is 1 after two clears in a row.
        Assert.Equal(1, GameRunControler.ComboNum);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuittingFromThePauseScreenCountsAFailAndGoesBackToTheMap()
    {
        GameRunControler run = Play(2);
        // The pause screen is opened with the on-screen pause button instead of the back key, and
        // the exit is then clicked on it.
        Host.Click(run.PauseButton);
        Host.Step();
        Host.Click(GameObject.Find("GamePause").GetComponent<GamePauseControler>().ExitButton);

        Assert.True(Game.Until(() => GameObject.Find("GameMap") != null, 10f), Errors());
        // The play screen has been destroyed on the way back to the map, so the Unity null
        // comparison holds.
        Assert.True(run == null);
        // eoy[1] is the entry for level 2, counted once by the quit.
        Assert.Equal(1, (int)GlobalGameDate.eoy[1]);
        Assert.Empty(Host.Errors);
    }
    [Fact]
    public void SurvivingTheTimeOfACrazyLevelPassesItAndOpensTheWinScreen()
    {
        GameRunControler run = Play(12);
        Press(run, "FastDown");
        // The wait ensures the first lock has been counted before the clock is moved, so the timed
        // end cannot race with it.
        Assert.True(Game.Until(() => run.gameManager.usedSteps == 1, 10f));
        // showSpeed is set to half a second short of showType.
        run.gameManager.showSpeed = run.gameManager.showType - 0.5f;   // half a second to survive

        // Instantiated prefabs are named with a "(Clone)" suffix, so this finds the spawned effect
        // object by name within 2 s.
        Assert.True(Game.Until(() => GameObject.Find("timeout(Clone)") != null, 2f));
        Assert.Equal(1, (int)Get(run, "dsm"));                   // the finishing waits for the effect
        Assert.True(Game.Until(() => GameObject.Find("GameWin") != null, 20f), Errors());
        // dsm moves from 1 to -100 only after the win screen has opened.
        Assert.Equal(-100, (int)Get(run, "dsm"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APassTakesTheStackAwayRowByRowAndTheFourthRowInARowMakesThePetCheer()
    {
        GameRunControler run = Play(1);
        UIAnimationButton pet = run.dqv[0];
        for (int y = 18; y < 22; y++)
        {
            TileShow filler = new TileShow(run.transform, null, I, null);
            filler.setOffset(0, y);
            CourtOf(run).placeTile(filler);                  // rows 19 to 22, columns 0 to 3
        }
        // The goal is put one point away, so the row ClearARow clears passes the level with the
        // four placed rows still standing.
        run.gameManager.showScore = run.gameManager.showType - 1;
        ClearARow(run);                                      // the goal: four rows are left

        // dqv[0] is taken as the pet before play. The wait compares its last animation with its
        // first press animation.
        Assert.True(Game.Until(() => pet.lastAnimName == pet.arrAnimPress[0], 10f), Errors());
        Assert.True(Game.Until(() => GameObject.Find("GameWin") != null, 20f), Errors());
        // All four rows left by the pass are gone by the time the win screen exists.
        Assert.Equal(0, CourtOf(run).CheckCourtMaxHeight());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InALevelThePieceWaitsForThePlayerWhileAStageRaisesTheStackAtTheLevelsPace()
    {
        GameRunControler run = Play(16);                     // the view rises 2 rows every 15 s
        TileShow piece = Piece(run);
        int y = piece.getOffsetY();

        Assert.True(Game.Until(() => CourtOf(run).CheckCourtMaxHeight() > 0, 20f), Errors());
        // When the stack first rises, showSpeed is checked to lie within 0.1 above ࢷ.
        Assert.InRange((float)run.gameManager.showSpeed, run.gameManager.ࢷ, run.gameManager.ࢷ + 0.1f);
        // After one rise the height equals ViewMoveStep, because the rise itself added the rows to
        // an empty court.
        Assert.Equal(run.gameManager.ViewMoveStep, CourtOf(run).CheckCourtMaxHeight());
        // The same piece object remains current, so no lock happened while the stack rose.
        Assert.Same(piece, Piece(run));
        Assert.Equal(y, piece.getOffsetY());                 // no gravity outside the timed modes
        Assert.Empty(Host.Errors);
    }

    // ---- the results of a level, as a player reaches them from the map and the ready screen

    /// <summary>A returning player who has passed the levels before this one opens the map from
    /// the main menu and taps the level's button on its page.</summary>
    static GameMapControler TapOnTheMap(int level)
    {
        Game.Boot();
        // The test's own comment says these two flags set past the first teaching and signed in
        // today; the code only writes them before the menu is shown.
        GlobalGameDate.currentLevel = 1;                     // past the first teaching
        GlobalGameDate.bIsSignInToday = false;               // signed in today
        // Levels 1 to level - 1 get 3 in array_LevelStarCount, so the chosen level is reachable
        // from the map.
        for (int i = 0; i < level - 1; i++) GlobalGameDate.array_LevelStarCount[i] = 3;
        Assert.True(Game.Until(() => GameObject.Find("GameMainMeun") != null), Errors());
        Host.Step();
        Assert.True(Host.Click(GameObject.Find("GameMainMeun").GetComponent<GameMainMeun>().LevelButton));
        Assert.True(Game.Until(() => GameObject.Find("GameMap") != null), Errors());
        Host.Step();
        GameMapControler map = GameObject.Find("GameMap").GetComponent<GameMapControler>();
        while (map.levelLabels[0].text != ((level - 1) / 10 * 10 + 1).ToString()) Host.Click(map.nextPageButton);
        // The button index is the level's place on its page. Level 11 gives (11 - 1) % 10 = 0, and
        // level 8 gives 7.
        Assert.True(Host.Click(map.levelButtons[(level - 1) % 10]));
        Host.Step();
        return map;
    }

    /// <summary>The ready screen the map opened starts the level with its Start button.</summary>
    static GameRunControler StartOnTheReadyScreen()
    {
        Assert.True(Game.Until(() => GameObject.Find("GameReadyStart") != null), Errors());
        Host.Step();
        Assert.True(Host.Click(GameObject.Find("GameReadyStart").GetComponent<GameReadyControler>().btn_Start));
        GameRunControler run = null;
        // The same wait as in Play: run is captured inside the condition and mbStartGame is read
        // only once the screen exists.
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && (bool)Get(run, "mbStartGame"), 10f), Errors());
        Host.Run(1f);
        return run;
    }

    /// <summary>Taps the mode button (its shown sprite names the mode a tap changes to) until the
    /// side keys are the controls.</summary>
    static void KeyMode(GameRunControler run)
    {
        // At most three taps. Each tap clicks whichever of the three mode buttons is enabled, so
        // only one is expected to be enabled at a time.
        for (int i = 0; i < 3 && GlobalGameDate.ࢪ != 1; i++)
        {
            Host.Click(new[] { run.Button_Touch, run.Button_Key, run.Button_CrossScreen }.First(s => s.enabled));
            Host.Step();
        }
        // Fails the calling fact if three taps did not set ࢪ to 1.
        Assert.Equal(1, GlobalGameDate.ࢪ);
    }

    [Fact]
    public void TheModeButtonTurnsTouchIntoCrossScreenThenKeysAndBack()
    {
        TapOnTheMap(6);
        GameRunControler run = StartOnTheReadyScreen();
        Assert.Equal(0, GlobalGameDate.ࢪ);                   // a new player plays by touch
        // In touch play the first side button's object is inactive.
        Assert.False(run.SideButtons[0].gameObject.activeSelf);
        Assert.True(Host.Click(run.Button_CrossScreen));     // the sprite shown
        Host.Step();
        Assert.Equal(2, GlobalGameDate.ࢪ);
        Assert.True(run.Button_Key.enabled);
        Assert.True(Host.Click(run.Button_Key));
        Host.Step();
        Assert.Equal(1, GlobalGameDate.ࢪ);
        // Only ࢪ equal to 1 shows every side button, which the Left press then uses.
        Assert.True(run.SideButtons.All(b => b.gameObject.activeSelf));
        TileShow piece = Piece(run);
        int x = piece.getOffsetX();
        Press(run, "Left");
        Assert.Equal(x - 1, piece.getOffsetX());
        Assert.True(run.Button_Touch.enabled);
        Assert.True(Host.Click(run.Button_Touch));
        Host.Step();
        Assert.Equal(0, GlobalGameDate.ࢪ);
        Assert.False(run.SideButtons[0].gameObject.activeSelf);
        Assert.Empty(Host.Errors);
        Host.Click(run.Button_CrossScreen);                   // the chosen mode is kept
        Host.Step();
        // The value 2 set by the last tap is read back after Fresh.Restart, so the choice outlives
        // a restart.
        Fresh.Restart();
        Assert.Equal(2, GlobalGameDate.ࢪ);
    }

    [Fact]
    public void ASwipeRightOrATapOnTheHoldAreaKeepsThePieceAndTakesItBackForTheDailyTask()
    {
        TapOnTheMap(5);
        int task = -1;
        while (task < 0)
        {
            GlobalGameDate.RandomTaskList(false);            // the day's draw, until it draws "use HOLD"
            // FindIndex gives -1 when 5 is not among the drawn tasks, which keeps the loop
            // redrawing. Otherwise the index selects the task's TaskPerformance entry.
            task = System.Array.FindIndex(GlobalGameDate.TasksIndexList, t => t == 5);
        }
        GameRunControler run = StartOnTheReadyScreen();
        Assert.Equal(0, GlobalGameDate.ࢪ);
        TileShow first = Piece(run);
        // The touch moves 150 pixels right and 10 down, a swipe that is mainly horizontal and to
        // the right, ended at the point it moved to.
        Host.Touch(new Vector2(300, 600), TouchPhase.Began);
        Host.Step();
        Host.Touch(new Vector2(450, 610), TouchPhase.Moved);
        Host.Step();
        Host.Touch(new Vector2(450, 610), TouchPhase.Ended);
        Host.Step();
        TileShow second = Piece(run);
        Assert.NotSame(first, second);                      // the next piece comes
        // The kept piece's first block is now parented under BlockSkillPostion[0].
        Assert.Same(run.BlockSkillPostion[0].transform, first.mBlocks[0].transform.parent);   // shown in the HOLD
        // The task's counter reads 1 after the first use.
        Assert.Equal(1, (int)GlobalGameDate.TaskPerformance[task]);

        // A tap on a suggested place locks the second piece, because the held piece can only come
        // back once a lock has happened.
        TeachTests.Tap(GameRunControler.dud.First(p => p != null && p.CheckTileVisible()).mBlocks[0]);
        Assert.True(Game.Until(() => Piece(run) != second, 5f));
        Host.Run(1f);                                        // the lock settles
        Assert.True(Host.Click(run.BlockSkillPostion[0]));  // the tap on the HOLD area takes it back
        Host.Step();
        // The held piece object itself becomes current again, and the task counter reaches 2.
        Assert.Same(first, Piece(run));
        Assert.Equal(2, (int)GlobalGameDate.TaskPerformance[task]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InTheFirstFiveLevelsRunningOutOfStepsGives25MoreWithAHintThatATapCloses()
    {
        TapOnTheMap(2);
        GameRunControler run = StartOnTheReadyScreen();
        KeyMode(run);
        // Same one-left setup as the fail fact, but on level 2, where running out brings a
        // teaching screen instead of the fail screen.
        run.gameManager.usedSteps = (uint)run.gameManager.failBelow - 1;   // one piece is left
        Press(run, "FastDown");

        Assert.True(Game.Until(() => GameObject.Find("GameTeachLevelDie") != null, 10f), Errors());
        // failBelow is read as 20 + 25 after the extension.
        Assert.Equal(20 + 25, run.gameManager.failBelow);
        Host.Run(2f);                                        // the hint has come up
        // The tap lands on a block of the current piece, which is what closes the teaching screen
        // here.
        TeachTests.Tap(Piece(run).mBlocks[0]);
        Assert.True(Game.Until(() => GameObject.Find("GameTeachLevelDie") == null, 5f), Errors());
        TileShow piece = Piece(run);
        int x = piece.getOffsetX();
        Press(run, "Left");                                  // play goes on
        Assert.Equal(x - 1, piece.getOffsetX());
        Host.Click(run.PauseButton);
        Host.Step();
        Assert.NotNull(GameObject.Find("GamePause"));
        // GameFail is still absent after play went on and the pause screen was opened.
        Assert.Null(GameObject.Find("GameFail"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFailScreensRetryTakesTapsOnceItHasShownAndPlaysTheLevelAgain()
    {
        TapOnTheMap(7);
        GameRunControler run = StartOnTheReadyScreen();
        KeyMode(run);
        GameManager first = run.gameManager;
        run.gameManager.usedSteps = (uint)run.gameManager.failBelow - 1;
        Press(run, "FastDown");
        Assert.True(Game.Until(() => GameObject.Find("GameFail") != null, 20f), Errors());
        GameWinControler fail = GameObject.Find("GameFail").GetComponent<GameWinControler>();
        // A click this early has no effect: after half a second the same GameManager is still in
        // place.
        Host.Click(fail.btn_Continue);                       // not yet: the screen is still showing
        Host.Run(0.5f);
        Assert.Same(first, run.gameManager);

        // Another second has passed since the fail screen appeared, so this second click on
        // btn_Continue starts the retry.
        Host.Run(1f);
        Host.Click(fail.btn_Continue);
        // The wait needs both the fail screen gone and a restarted level, so it cannot pass on the
        // old level's flag before the rebuild.
        Assert.True(Game.Until(() => GameObject.Find("GameFail") == null && (bool)Get(run, "mbStartGame"), 10f), Errors());
        Assert.NotSame(first, run.gameManager);
        Assert.Equal(0u, run.gameManager.usedSteps);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWonLevelOfAGoalOtherThanScoreIsRecordedWithItsStar()
    {
        GameMapControler map = TapOnTheMap(8);
        GameRunControler run = StartOnTheReadyScreen();
        KeyMode(run);
        Piece(run).setShape(1);                              // an upright I over the gap of its crates
        Press(run, "Left", 3);
        Press(run, "FastDown");

        Assert.True(Game.Until(() => GameObject.Find("GameWin") != null, 20f), Errors());
        Assert.True(run.gameManager.showScore < 1000);      // under the default one-star line
        // Index 7 is level 8, the level played, read as 3 after the win.
        Assert.Equal(3, (int)GlobalGameDate.array_LevelStarCount[7]);
        // GetLevelState(8) is the next level, level 9, now reported as LEVEL_OPEN.
        Assert.Equal(GameMapControler.LEVEL_OPEN, map.GetLevelState(8));   // the next level opens
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EveryLevelOfTheMapHasItsFileAndItsReadyScreenNamesItsGoal()
    {
        TapOnTheMap(6);
        Assert.True(Game.Until(() => GameObject.Find("GameReadyStart") != null), Errors());
        Host.Step();
        GameReadyControler ready = GameObject.Find("GameReadyStart").GetComponent<GameReadyControler>();
        // Reads the ready screen's private list of goal titles, indexed by the expression below.
        string[] goals = (string[])Get(ready, "mStrGoodsTips");
        // Loops over as many levels as array_LevelStarCount has entries. Each must load from
        // Resources as "Level/InitLevel" plus its number, or the cast or GetComponent fails.
        for (int level = 1; level <= GlobalGameDate.array_LevelStarCount.Length; level++)   // the map's 160
        {
            GameManager goal = ((GameObject)Resources.Load("Level/InitLevel" + level)).GetComponent<GameManager>();
            // eor is set before InitStart so the ready screen rebuilds its title for that level
            // without a new map tap.
            GlobalGameDate.eor = level;
            ready.InitStart();
            // gems; a score in a time or a step limit; then survive, clear the crates, lines, shapes, heights
            Assert.Equal(goals[goal.initType == 0 ? 0 : goal.initType == 1 ? goal.failType : goal.initType + 1], ready.mLabel_Title.text);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithTenLevelsPassedFortyGoldOpenTheRegionAndItsFirstLevelPlays()
    {
        GameMapControler map = TapOnTheMap(11);
        // Level 11 is opened with ten levels passed, and the map shows the lock screen instead of
        // a ready screen.
        Assert.True(Game.Until(() => GameObject.Find("GameLevelLock") != null), Errors());
        Host.Step();
        GlobalGameDate.Gold = 40;
        Assert.True(Host.Click(GameObject.Find("GameLevelLock").GetComponent<GameLevelLockControler>().OpenNow));
        // The wait is for array_LevelLock[0] to read 2, and the 40 gold set before the click is
        // spent down to 0.
        Assert.True(Game.Until(() => GlobalGameDate.array_LevelLock[0] == 2, 5f), Errors());
        Assert.Equal(0, (int)GlobalGameDate.Gold);

        // levelButtons[0] is the first level of the page now shown, level 11, as the eor check
        // below confirms.
        Assert.True(Host.Click(map.levelButtons[0]));
        Assert.True(Game.Until(() => GameObject.Find("GameReadyStart") != null), Errors());
        Host.Step();
        // The title is compared with an exact literal, so it must match the label's text character
        // for character.
        Assert.Equal("任务目标：规定步骤内达到目标积分", GameObject.Find("GameReadyStart").GetComponent<GameReadyControler>().mLabel_Title.text);
        GameRunControler run = StartOnTheReadyScreen();
        Assert.Equal(11, GlobalGameDate.eor);
        // initType 1 is the case where the ready screen's title is chosen by failType.
        Assert.Equal(1, run.gameManager.initType);
        Host.Run(2f);
        // After two seconds the first piece of the newly opened region's level is visible.
        Assert.True(Piece(run).CheckTileVisible());
        Assert.Empty(Host.Errors);
    }
}
