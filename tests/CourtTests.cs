using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The court's rules and the level goals, through the game's own classes as the play screen
/// uses them: pieces are TileShows steered on a Court and locked with placeTile, rows go with
/// removeLines, and a level is the GameManager of its view, loaded as InitGameManager loads it.
/// The levels whose court starts with blocks (crates, ice, locks, steel, rubble) are played on the
/// play screen itself.
/// </summary>
public class CourtTests
{
    // Shape numbers (type * 4 + rotation): the I piece lies on row 1 of its frame, the O piece
    // takes columns 1 and 2 of rows 0 and 1.
    const int I = 0, IUp = 1, O = 4;

    readonly Court court = new Court();
    readonly Transform board;

    public CourtTests()
    {
        Fresh.Start();
        board = new GameObject("court").transform;
    }

    static GameManager Level(string name)
    {
        GameObject prefab = new MyResourcesManager("").GetObj("Level/", name);
        return ((GameObject)Object.Instantiate(prefab)).GetComponent<GameManager>();
    }

    static BlockTile[] Gems(int kind)
    {
        BlockTile gem = new GameObject("gem").AddComponent<BlockTile>();
        gem.mTileType = kind;
        return new[] { gem };
    }

    /// <summary>A new piece steered from its starting column to column x, dropped and locked.</summary>
    TileShow Drop(int shape, int x, GameManager level = null, BlockTile[] blocks = null)
    {
        TileShow piece = new TileShow(board, blocks, shape, level);
        while (piece.getOffsetX() > x && piece.moveLeftOnCourt(court)) { }
        while (piece.getOffsetX() < x && piece.moveRightOnCourt(court)) { }
        Assert.Equal(x, piece.getOffsetX());
        piece.fastDropOnCourt(court);
        court.placeTile(piece);
        return piece;
    }

    /// <summary>A piece locked where a tapped placement puts it (fastDrop with no path).</summary>
    void Put(int shape, int x, int y)
    {
        TileShow piece = new TileShow(board, null, shape, null);
        piece.setOffset(x, y);
        court.placeTile(piece);
    }

    bool Taken(int x, int y) { return court.getMatrix()[x, y].mTileState != 0; }

    [Fact]
    public void AFullRowClearsAndTheRowsAboveFall()
    {
        Drop(I, 0);
        Drop(I, 4);
        Assert.Equal(0, court.removeLines(null, null)[0]);
        Drop(O, 7);   // columns 8 and 9 of rows 22 and 23: row 23 is full

        int[] cleared = court.removeLines(null, null);

        Assert.Equal(1, cleared[0]);
        Assert.Equal(10, cleared[1]);
        Assert.Equal(23, cleared[4]);
        Assert.True(Taken(8, 23) && Taken(9, 23));
        Assert.False(Taken(8, 22) || Taken(0, 23));
        Assert.Equal(1, court.CheckCourtMaxHeight());
        BlockTile fallen = court.getMatrix()[8, 23].mBlock;
        Assert.True(Game.Until(() => !court.CheckBlockIsMove(), 1f));
        Assert.Equal(-23 * Court.bnn, fallen.transform.localPosition.y);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RowsClearedApartLetWhatLiesBetweenFallByOneAndWhatLiesAboveByTwo()
    {
        Put(I, 0, 22);
        Put(I, 4, 22);
        Put(O, 7, 22);                  // row 23 full, row 22 only columns 8 and 9
        Put(I, 0, 20);
        Put(I, 4, 20);                  // lying on row 21, over the empty cells of row 22
        Put(O, 7, 20);                  // row 21 full, row 20 only columns 8 and 9

        int[] cleared = court.removeLines(null, null);

        Assert.Equal(2, cleared[0]);
        Assert.Equal(21, cleared[4]);
        Assert.True(Taken(8, 23) && Taken(9, 22));
        Assert.False(Taken(0, 23) || Taken(8, 21));
        Assert.Equal(2, court.CheckCourtMaxHeight());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APieceCannotMoveIntoAWallOrABlock()
    {
        TileShow piece = new TileShow(board, null, O, null);
        while (piece.moveLeftOnCourt(court)) { }
        Assert.Equal(-1, piece.getOffsetX());          // its cells on column 0
        while (piece.moveRightOnCourt(court)) { }
        Assert.Equal(Court.mMaxX - 3, piece.getOffsetX());

        Drop(O, 7);                                     // columns 8 and 9 of rows 22 and 23
        piece = new TileShow(board, null, O, null);
        while (piece.getOffsetX() < 5 && piece.moveRightOnCourt(court)) { }
        piece.fastDropOnCourt(court);
        Assert.Equal(22, piece.getOffsetY());
        Assert.False(piece.moveRightOnCourt(court));    // the block beside it
        Assert.False(piece.moveDownOnCourt(court));     // the floor
        Assert.Equal(5, piece.getOffsetX());
        piece = Drop(O, 7);
        Assert.Equal(20, piece.getOffsetY());           // lands on the first O, not through it
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARotationAtTheEdgeKicksOffTheWallOrFails()
    {
        TileShow piece = new TileShow(board, null, I, null);
        Assert.Equal(1, piece.rotateRightOnCourt(court));   // upright in open air: turns in place
        while (piece.moveLeftOnCourt(court)) { }
        Assert.Equal(2, piece.rotateRightOnCourt(court));   // lying down needs a kick off the wall
        Assert.Equal(0, new CheckItem(piece.getShape(), piece.getOffsetX(), 0, 0).GetMinX());
        piece.rotateRightOnCourt(court);
        while (piece.moveRightOnCourt(court)) { }
        Assert.Equal(2, piece.rotateRightOnCourt(court));
        Assert.Equal(Court.mMaxX - 1, new CheckItem(piece.getShape(), piece.getOffsetX(), 0, 0).GetMaxX());

        Drop(O, 0);
        Drop(O, 0);                                         // columns 1 and 2 of rows 20 to 23
        piece = new TileShow(board, null, IUp, null);
        while (piece.moveLeftOnCourt(court)) { }
        piece.fastDropOnCourt(court);                       // upright on column 0 beside them
        Assert.Equal(20, piece.getOffsetY());
        Assert.Equal(0, piece.rotateRightOnCourt(court));   // no room to lie down anywhere
        Assert.Equal(IUp, piece.getShape());
        Assert.Equal(-2, piece.getOffsetX());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheGameIsOverOnceTheStackReachesTheRowsAboveTheView()
    {
        for (int i = 0; i < Court.COURT_HIGH / 2; i++)
        {
            Drop(O, 3);
        }
        Assert.Equal(Court.COURT_HIGH, court.CheckCourtMaxHeight());
        Assert.False(court.isGameOver());

        TileShow next = Drop(O, 3);

        Assert.Equal(Court.COURT_HIDDEN_ROWS - 2, next.getOffsetY());
        Assert.True(court.isGameOver());
        Assert.False(new TileShow(board, null, O, null).moveDownOnCourt(court));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimeAndStepLevelsAreMissedAtTheirLimitAndPassedAtTheirScore()
    {
        GameManager time = Level("InitLevel6");
        GameManager steps = Level("InitLevel7");
        Assert.Equal(0, time.CheckGameOver());
        time.showSpeed = 119.5f;
        steps.usedSteps = 29;
        Assert.Equal(0, time.CheckGameOver());
        Assert.Equal(0, steps.CheckGameOver());
        time.showSpeed = 120f;
        steps.usedSteps = 30;
        Assert.Equal(-1, time.CheckGameOver());
        Assert.Equal(-1, steps.CheckGameOver());

        time.showScore = 1500;
        Assert.Equal(0, time.CheckGamePass(court));
        Assert.Equal(5f, time.CheckGameFailProgress());
        time.showScore = 3000;
        Assert.Equal(1, time.CheckGamePass(court));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AStageLevelRaisesTheStackAndLiftsThePieceClearOfIt()
    {
        GameManager level = Level("InitLevel16");
        Drop(O, 3, level);                                  // columns 4 and 5 of rows 22 and 23
        TileShow piece = new TileShow(board, null, O, level);
        piece.fastDropOnCourt(court);
        Assert.Equal(20, piece.getOffsetY());               // resting on it, not yet locked

        // As the play screen does when ࢴ reaches ࢷ: the piece goes up first, then the view moves.
        piece.setOffsetY(piece.getOffsetY() - piece.CheckMoveDownOnCourt(court, level.ViewMoveStep));
        court.SetGameViewMoveUp(null, board, level.ViewMoveStep, level.ViewMoveTime, null);

        Assert.True(Taken(4, 20) && Taken(5, 21) && !Taken(4, 19));
        for (int y = 22; y < Court.COURT_HEIGHT; y++)
        {
            int free = 0;
            for (int x = 0; x < Court.mMaxX; x++) free += Taken(x, y) ? 0 : 1;
            Assert.Equal(1, free);                          // rubble, with its well
        }
        Assert.Equal(18, piece.getOffsetY());
        Assert.False(piece.moveDownOnCourt(court));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LineAndHeightGoalsPassWhenEveryTargetIsMet()
    {
        GameManager lines = Level("InitLevel14");
        GameManager heights = Level("InitLevel15");
        Host.Step();                                        // Start sums the height goals
        lines.showStep = 4;
        Assert.Equal(0, lines.CheckGamePass(court));
        lines.showStep = 5;
        Assert.Equal(1, lines.CheckGamePass(court));

        Assert.Equal(2, heights.GetHangNum());
        Drop(I, 0, heights, Gems(1));                       // four green for the first goal of 3
        Drop(I, 4, heights);
        Drop(O, 7, heights);
        court.removeLines(heights, null);
        Assert.Equal(0, heights.rowHang[0].goal);
        Assert.Equal(0, heights.CheckGamePass(court));
        Assert.Equal(6f, heights.CheckGameFailProgress());  // 3 of the 5 done
        Drop(I, 0, heights, Gems(2));
        Drop(I, 4, heights);
        court.removeLines(heights, null);
        Assert.Equal(1, heights.CheckGamePass(court));
        Assert.Empty(Host.Errors);
    }

    // ---- through the play screen: a level opened from the hub's load screen, steered by its keys ----

    /// <summary>Opens level n as the ready screen does; returns the play screen once play has started.</summary>
    static GameRunControler Play(int level)
    {
        GameGUIControler hub = Game.Boot();
        GlobalGameDate.eos = 0;
        GlobalGameDate.eor = level;
        GlobalGameDate.ࢪ = 1;   // the keys
        GameLoadGameRun.LoadGuanKaType = 0;
        hub.ShowGameLoad();
        GameRunControler run = null;
        Assert.True(Game.Until(() => (run = Object.FindObjectOfType<GameRunControler>()) != null && (bool)Field(run, "mbStartGame"), 10f));
        Host.Run(1f);
        return run;
    }

    static object Field(GameRunControler run, string name)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        FieldInfo f = typeof(GameRunControler).GetField(name, all);
        return f != null ? f.GetValue(run) : typeof(GameRunControler).GetProperty(name, all).GetValue(run);
    }

    static void Press(GameRunControler run, string key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Host.Click(run.SideButtons.First(b => b.name == key));
            Host.Step();
        }
    }

    static TileShow Piece(GameRunControler run) { return (TileShow)Field(run, "mCurTile"); }

    static Court CourtOf(GameRunControler run) { return (Court)Field(run, "court"); }

    static string Row(Court court, int y)
    {
        string row = "";
        for (int x = 0; x < Court.mMaxX; x++)
        {
            CourtTile cell = court.getMatrix()[x, y];
            row += cell.mTileState == 0 ? "." : cell.mBlock.mTileType.ToString();
        }
        return row;
    }

    [Fact]
    public void TheStackReachingTheRowsAboveTheViewEndsTheLevelWithTheFailScreen()
    {
        GameRunControler run = Play(6);
        for (int y = 3; y < 23; y++)
        {
            foreach (int x in new[] { 0, 4 })
            {
                TileShow filler = new TileShow(run.transform, null, I, null);
                filler.setOffset(x, y);
                CourtOf(run).placeTile(filler);     // rows 4 to 23 full but for columns 8 and 9
            }
        }
        Piece(run).setOffset(Piece(run).getOffsetX(), 0);
        Assert.False(CourtOf(run).isGameOver());

        Press(run, "FastDown");

        Assert.True(Game.Until(() => GameObject.Find("GameFail") != null, 20f));
        Assert.True(CourtOf(run).isGameOver());
        Assert.Equal(0, run.gameManager.CheckGameOver());   // not the step limit
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AChestLevelStartsWithItsCratesAndIsWonWhenTheyAreCleared()
    {
        GameRunControler run = Play(10);
        Assert.Equal("00.0000000", Row(CourtOf(run), 22));
        Assert.Equal("00.0000000", Row(CourtOf(run), 23));
        Assert.Equal(0, run.gameManager.CheckGamePass(CourtOf(run)));

        Piece(run).setShape(IUp);
        Press(run, "Left", 3);                               // upright over column 2
        Press(run, "FastDown");

        Assert.True(Game.Until(() => GameObject.Find("GameWin") != null, 20f));
        Assert.True(CourtOf(run).CheckInitOver());
        Assert.Equal(1, run.gameManager.CheckGamePass(CourtOf(run)));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(8)]   // ice: 6 of its 18 ice crates
    [InlineData(9)]   // locks: 4 of its 18 locked crates
    public void IceAndLockLevelsAreWonByClearingTheirIceOrTheirLocks(int level)
    {
        GameRunControler run = Play(level);
        Assert.Equal(level == 8 ? "11.1111111" : "22.2222222", Row(CourtOf(run), 23));
        Assert.Equal(0, run.gameManager.CheckGamePass(CourtOf(run)));

        Piece(run).setShape(IUp);
        Press(run, "Left", 3);                               // upright over column 2
        Press(run, "FastDown");

        Assert.True(Game.Until(() => GameObject.Find("GameWin") != null, 20f));
        Assert.Equal(level == 8 ? 18 : 0, (int)run.gameManager.iceCount);
        Assert.Equal(level == 8 ? 0 : 18, (int)run.gameManager.lockCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ACrazyLevelRaisesRubbleWithAWellAndPassesWhenItsTimeIsSurvived()
    {
        GameRunControler run = Play(12);
        Assert.Equal(0, CourtOf(run).CheckCrazyModeMaxHeight());
        Press(run, "FastDown");                              // rubble rises after each lock

        Assert.True(Game.Until(() => CourtOf(run).CheckCrazyModeMaxHeight() == 6, 5f));
        Host.Run(1f);                                        // loose blocks have fallen
        string bottom = Row(CourtOf(run), 23);
        Assert.Equal(1, bottom.Count(c => c == '.'));
        Assert.Equal(Court.mMaxX - 1, bottom.Count(c => c == '5'));
        for (int y = Court.COURT_HEIGHT - 4; y < Court.COURT_HEIGHT; y++)
        {
            Assert.Equal(bottom, Row(CourtOf(run), y));         // one well through the rubble
        }

        run.gameManager.showSpeed = 45f;
        Assert.Equal(0, run.gameManager.CheckGamePass(CourtOf(run)));
        Assert.Equal(5f, run.gameManager.CheckGameFailProgress());
        run.gameManager.showSpeed = 90f;
        Assert.Equal(1, run.gameManager.CheckGamePass(CourtOf(run)));
        Assert.Equal(0, run.gameManager.CheckGameOver());    // no limit: only the top ends it
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RubbleHoldsOverTheWellOfALaterRiseUntilASplitLetsItFall()
    {
        GameRunControler run = Play(12);
        Court court = CourtOf(run);
        GameObject rubble = (GameObject)Field(run, "mRubblePrefab");
        court.SetCrazyMode(rubble, run.mMainUILayerObj, 3, 0f, 2, run);
        court.SetCrazyMode(rubble, run.mMainUILayerObj, 3, 0f, 7, run);   // the first three rise over it
        MethodInfo gravity = typeof(GameRunControler).GetMethod("moveDownAllTile", BindingFlags.Instance | BindingFlags.NonPublic);

        Assert.False((bool)gravity.Invoke(run, null));      // the screen's gravity step moves nothing
        Assert.Equal("55.5555555", Row(court, 18));
        Assert.Equal("5555555.55", Row(court, 23));

        court.ClearAllLink();                                // the split skill
        while ((bool)gravity.Invoke(run, null)) { }
        Assert.Equal("55.5555.55", Row(court, 18));
        Assert.Equal(3, court.removeLines(run.gameManager, run)[0]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSteelOfASteelLevelNeverClearsAndHoldsItsRow()
    {
        GameRunControler run = Play(13);
        Assert.Equal("4..4..4..4", Row(CourtOf(run), 23));
        foreach (int x in new[] { 0, 3, 6 })
        {
            TileShow filler = new TileShow(run.transform, null, O, null);
            filler.setOffset(x, 22);
            CourtOf(run).placeTile(filler);                     // rows 22 and 23 between the steel
        }
        Piece(run).setShape(O);
        Press(run, "FastDown");
        Assert.True(Game.Until(() => run.gameManager.usedSteps == 1, 10f));

        Assert.Equal("4004004004", Row(CourtOf(run), 23));       // full, yet it stays
        Assert.Empty(Host.Errors);
    }
}
