/*
 * Runs the play screen of a falling-block puzzle level as a Unity component. It holds the screen's
 * widgets, the run's counters and the static score totals, and carries a level from setup to its
 * end. Start wires the side keys and the pause, menu and mode buttons, then InitStart resets every
 * per-run field. InitStart also picks the control mode and any fixed piece sequence from
 * GlobalGameDate's level numbers, works out the pet values and calls Init, and Update hands each
 * frame to UpdateGameRun. SetNewLevel and GameOverReStart tear the level down with DestroyLevel
 * and run the same setup again, while GameOverCancel destroys the panel. GameOver sends a pass to
 * the win screen and a loss into the death animation, and CheckGameExit counts a quit game as a
 * fail.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Touch actions run left, right, rotate, down, fast down as 1 to 5, and the key actions repeat
    /// that order as 6 to 10. Each key value is therefore its touch value plus 5: Side_Key_Rotate 8
    /// is Side_Touch_Rotate 3 plus 5.
    /// </summary>
    private const int Side_Touch_Left = 1;
    private const int Side_Touch_Right = 2;
    private const int Side_Touch_Rotate = 3;
    private const int Side_Touch_Down = 4;
    private const int Side_Touch_FastDown = 5;
    private const int Side_Key_Left = 6;
    private const int Side_Key_Right = 7;
    private const int Side_Key_Rotate = 8;
    private const int Side_Key_Down = 9;
    private const int Side_Key_FastDown = 10;

    /// <summary>
    /// Canvas size in layout units: 800 wide by 1280 high, a 5:8 portrait ratio.
    /// </summary>
    public const int GameCanvasWidth = 800;
    public const int GameCanvasHeight = 1280;

    public const int CourtContaintWidth = 6;
    public const int CourtContainHeight = 6;

    /// <summary>
    /// These side values have a numbering of their own, apart from the Side_Touch_ actions above.
    /// Side_Touch_None and Side_Touch_Left are both 1, so a value is read only against the set it
    /// came from.
    /// </summary>
    private const int Side_Key_None = 0;
    private const int Side_Touch_None = 1;

    public const int Side_Touch_KeyAuto = 2;
    /// <summary>
    /// The STK_ values keep the action order of the constants above, touch first (8 to 12) and then
    /// key (13 to 17). A key value is again its touch value plus 5: STK_Key_Down 16 is STK_Tm_Down
    /// 11 plus 5.
    /// </summary>
    private const int STK_Tm_Left = 8;
    private const int STK_Tm_Right = 9;
    private const int STK_Tm_Rotate = 10;
    private const int STK_Tm_Down = 11;
    private const int STK_Tm_FastDown = 12;
    private const int STK_Key_Left = 13;
    private const int STK_Key_Right = 14;
    private const int STK_Key_Rotate = 15;
    private const int STK_Key_Down = 16;
    private const int STK_Key_FastDown = 17;
    private const int SideType18 = 18;
    private const int SideType19 = 19;
    private const int SideType20 = 20;
    private const int SideType21 = 21;
    private const int SideType22 = 22;
    private const int SideType23 = 23;
    private const int SideType24 = 24;
    private const int SideType25 = 25;
    private const int SideType26 = 26;
    private const int SideType27 = 27;
    private const int SideType28 = 28;
    private const int SideType29 = 29;
    private const int SideType30 = 30;
    private const int SideType31 = 31;
    private const int SideType32 = 32;
    private const int SideType33 = 33;
    private const int SideType34 = 34;
    private const int SideType35 = 35;
    private const int SideType36 = 36;
    private const int SideType37 = 37;
    private const int SideType38 = 38;
    private const int SideType39 = 39;
    private const int SideType40 = 40;
    private const int SideType41 = 41;
    private const int SideType42 = 42;
    private const int SideType43 = 43;
    private const int SideType44 = 44;
    private const int SideType45 = 45;
    private const int SideType46 = 46;
    private const int SideType47 = 47;
    private const int SideType48 = 48;
    private const int SideType49 = 49;
    private const int SideType50 = 50;
    private const int SideType51 = 51;
    private const int SideType52 = 52;
    private const int SideType53 = 53;
    private const int SideType54 = 54;
    private const int SideType55 = 55;
    private const int SideType56 = 56;
    private const int SideType57 = 57;

    /// <summary>
    /// One past the last side value, SideType57. An array of this length has a slot for every side
    /// value from 0 to 57.
    /// </summary>
    public const int SideForButtonMaxType = 58;

    /// <summary>
    /// Timer kinds: -1 and 0 mark unknown and none. The six others come in C/Q pairs for timer,
    /// step and mix, with every C odd and every Q the even number after it (TimerC 1, TimerQ 2).
    /// </summary>
    public const int UnknownTimer = -1;

    public const int NoneTimer = 0;

    public const int TimerC = 1;

    public const int TimerQ = 2;

    public const int StepC = 3;

    public const int StepQ = 4;

    public const int MixC = 5;

    public const int MixQ = 6;

    public UISprite Sprite_SideButtonTouch;
    public UISprite Sprite_SideButtonKeyAuto;
    public UISprite Sprite_SideButtonKey;
    public UISprite Sprite_SideButtonNone;
    public UISprite Sprite_GameRunMode;
    public GameObject GameMode_selectSprite;
    public GameObject GameMode_NoneselectSprite;
    private bool isFristEntrance;
    public GameObject[] ModeState;

    public Transform KeyContainerT;
    public Transform[] KeyButtonT;

    public UIEventListener[] KeyButtons;

    public UIEventListener[] NormalButtons;

    public UIEventListener[] SideButtons;

    public UISprite[] SideButtonSprites;

    public UIEventListener Button_move;
    public UIEventListener Button_Menu;
    public UIEventListener Button_mini;
    public UIEventListener Button_play;

    public UIEventListener Button_Mode;

    public UISprite Button_Key;
    public UISprite Button_Touch;
    public UISprite Button_CrossScreen;

    public UIAnimationLockButton Button_stop;

    public UIEventListener Button_voice;

    /// <summary>
    /// InitStart clears this together with mAutoDownBlockTime and hides AutoModeButton, so every
    /// run starts with auto mode off and its timer at zero.
    /// </summary>
    private bool isAuto;

    public UIAnimationButton AutoModeButton;
    private float mAutoDownBlockTime = 0f;

    public GameObject Object_KeyPanel;

    public GameObject[] Object_BlockSkillAnims;

    public GameObject[] Object_BlockSkillHints;
    public NumberShow NumberShow_FeverValue;
    public UILabel Label_Hot;
    public UILabel Label_Reduce;
    public Animator animatorTrail;
    public UIAnimationButton[] Button_SkillButtons;

    public UIAnimationButton[] Button_BlockSkillActive;

    public NumberShow[] NumberValues;
    public UIAnimationButton[] ImageOrder;
    public UIAnimationButton[] ImageRedOrder;
    public UIAnimationButton[] ImageMozaicOrder;

    public UIAnimationControler ButtonOverControler;
    public Animator PrisonerOut;
    public UILabel mText;

    public UISlider processboard;
    public UILabel TimeValue;

    public NumberShow NumScore;

    /// <summary>
    /// ObscuredInt from the Anti-Cheat Toolkit keeps its value masked in memory and converts
    /// implicitly to and from int, so code using it reads like plain int arithmetic.
    /// </summary>
    private ObscuredInt PrisonRemainRound;

    public GameObject Hp;
    public GameObject SkillCD;

    public UIAnimationEnergy[] HpNumbers;

    private GameObject ComboTexiao;

    private GameObject ComboTexiaoNum;

    private bool isNLBSkillEnable;

    public GameObject texiaoClear;

    private NumberShow mReduceScore;

    private UIAnimationButton mOilButton;

    public UIAnimationButton[] Button_ItemButtons;

    public UIAnimationButton PowerButton;

    public UIAnimationButton OilButton;

    private float PowerTimer;

    public GameObject[] BlockSkillPostion;

    private int mBlockSkillStatus = 0;

    public NumberShow BlockScore;

    private UIAnimationButton mBlockSkillActiveButton;

    private bool mBlockOpen;

    private float mbloveSkillAvalTime = 0f;

    private int sideType;

    public BlockTile[] BuildBlockList;

    /// <summary>
    /// These totals are static: one copy is shared by every instance, and it outlives a panel
    /// destroyed by GameOverCancel.
    /// </summary>
    public static int RemoveScore;

    public static int FuWenClass1Score;

    public static int FuWenClass2Score;

    public static int FuWenClass3Score;

    public static int ComboScore;

    public static int ComboNum;

    public static int vigorValue;

    public static int AllClearScore;

    public static int blockRemoveScore;

    public static int NclearScore;

    public static int BonusScore1;

    public static int BonusScore2;

    public static int BonusScore3;

    public static int BonusScore4;

    public static int BonusScore5;

    public static int BonusScore6;

    private bool gameOverIsShow;

    /// <summary>
    /// InitStart zeroes these counter arrays in place, but only when they exist; an array left null
    /// stays null, and each keeps its allocated length.
    /// </summary>
    private int[] fuWenCount;

    private float skillEffectTime;
    private int[] FuHaoCount;

    private int dropBlockCount;

    public BlockTile currentBlock;

    public BlockTile forwardBlock;

    public BlockTile nextBlock;

    private int moveStep;

    private bool isChange;

    private bool isDown;

    private bool isFastDown_d;

    private bool isBlockExplode;

    private bool lastNeedRotate;

    private int lastModleState;

    private bool checkNetwork;

    private int downStatus;

    private float downDelay;

    private int fastDownTimer;

    private bool logicOver;

    public static bool courtFeverState;

    private int Timer;

    private float graphicUpdateTimer;

    private int gameCurrentStates;

    private float probTimer;

    private float RandomProbTime;

    private int stopStatus;

    private int gameCloseType;

    private int Frame;

    private int shockFrame;

    private int removeIndex;

    private Court court;
    private TileShow tileShow1;
    private TileShow tileShow2;
    private TileShow tileShow3;
    private TileShow tileShow4;
    private TileShow tileShow5;
    private TileShow tileShow6;
    private TileShow tileShow7;
    private TileShow tileShow8;
    private TileShow tileShow9;
    private TileShow tileShow10;
    private TileShow tileShow11;
    private TileShow tileShow12;
    private TileShow tileShow13;
    private TileShow tileShow14;
    private TileShow tileShow15;
    private TileShow tileShow16;
    private TileShow tileShow17;

    int comboStartTimer;

    int timerFever;

    bool isStartFever;

    float totalFeverScore;

    private float scoreTouch;

    private float feverTime;

    private int showScoreTimer;

    private float animTime;
    private float animDelay;
    private int animStep;
    private int animIndex;
    private int lastScore;
    private int currentScore;
    private int targetScore;
    private int removeLineCount;
    private int removeTileCount;
    private int dropRow;
    private int dropColumn;
    private int dropCount;
    public static int gameScore;
    public static bool isGamePaused;
    private bool isShaking;
    public static int maxCombo;
    private bool keepRevive;
    private bool isSkillActive;
    private int skillIndex;
    private float skillTimer;
    private bool isSkillRunning;
    public static int gameTime;
    public static int gameStep;
    private int countdown;
    private CourtTile[,] courtTiles;
    private CourtTile[,] backupCourtTiles;
    private int courtVersion;

    public static int[,] tileMap;
    private int[,] shapeMap1;
    private int[,] shapeMap2;
    private int[,] shapeMap3;
    private int[,] shapeMap4;
    private float shapeTimer;
    private NumberShow scoreShow;
    private NumberShow comboShow;
    private NumberShow bonusShow;
    private UIAnimationButton skillButton;
    private GameObject effectObject1;
    private GameObject effectObject2;
    private GameObject effectObject3;
    private GameTaskControler taskControler;
    private GameObject taskPanel;
    private int taskState;
    private float taskTimer;
    private float taskDelay;
    private float taskProgress;
    private int taskCount;
    public ObscuredInt taskValue;
    private GameObject warnObject;
    private int warnCount;
    private bool isWarning;
    public static bool isTimeWarning;
    private NumberShow timeShow;
    private GameObject crazyModeObject;
    private GameObject[] crazyModeAnims;

    public GameGUIControler guiControler;
    public GameManager gameManager;

    private GameObject teachObject;

    private bool isTeach;

    private int teachStep;

    /// <summary>
    /// InitStart sets this together with isGuideTile for the guided levels. For any other level it
    /// only sets isGuideTile to false and leaves this array holding whatever it held before.
    /// </summary>
    private int[] probsArray;

    /// <summary>
    /// InitStart puts this back to 0 on every run, so a guided sequence is read again from its
    /// first entry.
    /// </summary>
    private int guideTileIndex;

    private bool isGuideTile;

    private int guideRow;

    private int guideColumn;

    private bool crazyModeOn;

    private bool crazyAnimShown;

    private GameTileTeachControler tileTeach;

    private GameTileTeachControler tileTeachNext;

    /// <summary>
    /// A one-shot flag. InitStart clears it before calling Init(true) and GameRunShowScoreAnimOver,
    /// so the next InitStart takes the normal Init(false) path.
    /// </summary>
    public static bool isGameReset;

    /// <summary>
    /// The play mode (GlobalGameDate.eos) of the level that is running, kept for the pause screen,
    /// which picks the background music from it: 2 is the classic game.
    /// </summary>
    public static int mRoleStatic;

    private int gameType;

    /// <summary>
    /// Holds the control mode the player had before InitStart forces mode 0 on certain levels. It
    /// is saved only in some of those branches (for example eor 7 with eny 7); elsewhere it keeps
    /// its last value.
    /// </summary>
    private int gameShowType;

    private int lastSideType;

    public MyResourcesManager resourcesManager;
    /// <summary>
    /// onRemoveOver and onRemoveAnimOver share the RemoveOverDelegate signature, so one handler
    /// method can be attached to either.
    /// </summary>
    public delegate void RemoveOverDelegate(GameObject obj);
    public delegate void GameLogicOverDelegate(GameObject obj, int i);

    public RemoveOverDelegate onRemoveOver;
    public RemoveOverDelegate onRemoveAnimOver;

    public GameLogicOverDelegate onGameLogicOver;

    bool showOver;

    int buttonIndex;

    float isCourtRemoveing;

    int blockCStep;

    int removeAnimCount;

    float removeAnimTime;

    string OverScoreInfo;

    int overScoreValue;

    bool gameStartOver;

    float testScoreAnimTime;

    int comboAnimShowCount;

    int comboTotalNum;

    private int spinClearLevel;

    private float crazyModeDownTimer;

    private int crazyModeDownCount;

    private int crazyModeRow;

    private int crazyModeColumn;

    private bool isIslandBlock;

    private int toFastSpeedLevel;

    private int mUpRandom;

    private int mCrystalExplodeCount;

    private float toFastSpeedTime;

    private float mUpCrystalTimer;

    private float mCrystalClearTimer;

    private bool isBouncing;

    private Vector3 bounceTargetPosition;

    private int bounceComboCount;

    private TileShow tailBlock;

    /// <summary>
    /// Maps a key's name to its button. setTouchKetLocationHandle indexes it with each key of
    /// GlobalGameDate.touchKeyLayout, so the saved layout and this map must use the same names.
    /// </summary>
    private Dictionary<string, UIEventListener> keyButtonMap = new Dictionary<string, UIEventListener>();

    /// <summary>
    /// Holds the default world positions of the touch keys, keyed by the names in keyNames.
    /// returnActualLocationHandle reads it to turn a slot number into a position.
    /// </summary>
    private Dictionary<string, Vector3> keyDefaultPositions = new Dictionary<string, Vector3>();

    /// <summary>
    /// Gives the slot order of the touch keys: a layout value of 0 means the "Left" slot and 4 the
    /// "FastDown" slot. Any layout value must therefore lie between 0 and 4.
    /// </summary>
    private string[] keyNames = { "Left", "Right", "RightRotate", "Down", "FastDown" };

    private GameObject[] effectSlots = new GameObject[4];

    public ObscuredInt scoreRate = 1;
    public ObscuredInt bonusValue = 0;
    public ObscuredInt levelValue = 1;

    private bool canInput = true;
    private float downInterval = 3f;

    /// <summary>
    /// Each order is a permutation of 1 to 4 that keeps 4 last. rotateOrder2 and rotateOrder4 hold
    /// the same order, and rotateOrderCurrent is a four-slot buffer of the same size.
    /// </summary>
    private int[] rotateOrder1 = { 2, 1, 3, 4 };
    private int[] rotateOrder2 = { 3, 1, 2, 4 };
    private int[] rotateOrder3 = { 2, 3, 1, 4 };
    private int[] rotateOrder4 = { 3, 1, 2, 4 };
    private int[] rotateOrderCurrent = new int[4];

    /// <summary>
    /// Field initializers create these lists and grids once for each component.
    /// </summary>
    private List<IntVector2> removeList = new List<IntVector2>();
    private List<IntVector2> checkList = new List<IntVector2>();
    private List<IntVector2> fillList = new List<IntVector2>();
    private List<IntVector2> tempList = new List<IntVector2>();
    private IntVector2[,] blockCells = new IntVector2[4, 4];
    private CheckItem[,] checkItems = new CheckItem[4, 4];
    private List<IntVector2> islandList = new List<IntVector2>();
    private List<BlockTile> blockPool = new List<BlockTile>();
    private List<GameObject> particleList = new List<GameObject>();

    /// <summary>
    /// -1 means no skill is picked, and InitStart puts it back to -1. The arrays below have three
    /// slots each.
    /// </summary>
    private int selectedSkill = -1;
    private bool[] skillReady = new bool[3];
    private NumberShow[] skillCostShows = new NumberShow[3];
    private NumberShow[] skillCountShows = new NumberShow[3];

    /// <summary>
    /// Labels of the seven standard pieces in the order I, O, L, J, T, S, Z, so index 4 is the T
    /// piece.
    /// </summary>
    private string[] blockNames = { "I方块", "O方块", "L方块", "J方块", "T方块", "S方块", "Z方块" };

    /// <summary>
    /// InitStart picks one of these fixed piece sequences for guided levels. LTD1 to LTD4 serve
    /// levels 1 to 4, LTD5 serves level 13, LTD6 serves levels 11, 14, 18, 24, 28 and 33, and LTD7
    /// serves level 23. LTD6 and LTD7 hold a single entry each.
    /// </summary>
    private int[] guidenTileLTD1 = { 12, 0 };
    private int[] guidenTileLTD2 = { 15, 12, 16, 4, 8, 12, 25 };
    private int[] guidenTileLTD3 = { 3, 8, 24, 12, 4, 24, 16, 4, 8, 12, 8, 4, 0, 16, 24 };
    private int[] guidenTileLTD4 = { 8, 3, 0, 12, 0 };
    private int[] guidenTileLTD6 = { 1 };
    private int[] guidenTileLTD5 = { 16, 0, 4 };
    private int[] guidenTileLTD7 = { 40 };

    private int[] crazyDropA = { 5, 4, 1 };
    private int[] crazyDropB = { 7, 4, 1 };
    private int[] crazyColumnsA = { 1, 3, 5, 7 };
    private int[] crazyColumnsB = { 3, 4, 5, 7 };
    private int[] crazyRows = { 1, 4 };

    /// <summary>
    /// The path prefix "GameRunObj/" is put in front of an object's name to form its resource path.
    /// </summary>
    private string objPathRoot = "GameRunObj/";
    /// <summary>
    /// Sprite names for six button slots. The first two are both "GameRun_rotate", so two slots
    /// share the rotate image.
    /// </summary>
    private string[] buttonSpriteNames = { "GameRun_rotate", "GameRun_rotate", "GameRun_left", "GameRun_right", "GameRun_down", "GameRun_fastdown" };

    private List<MoveObject> moveObjects = new List<MoveObject>();
    private List<BlockTile> overBlockList = new List<BlockTile>();

    private float fastSpeed = 600f;

    private IntVector2 targetPostion = new IntVector2();
    private Vector2 touchStartPos;
    private Vector2 touchEndPos;
    private int touchMoveStep = 3;
    private Vector3 touchWorldPos;

    /// <summary>
    /// A flat table of 56 entries, written four to a row, with each entry between 1 and 4.
    /// </summary>
    private int[] shapeRotateCounts =
    {
        1, 3, 1, 2,
        2, 2, 2, 2,
        3, 3, 2, 3,
        3, 3, 4, 2,

        3, 3, 3, 3,
        2, 4, 2, 3,
        3, 3, 3, 2,
        3, 3, 3, 3,

        3, 3, 3, 3,
        3, 3, 3, 3,
        3, 3, 3, 3,
        3, 3, 3, 3,

        3, 3, 3, 3,
        3, 3, 3, 3,
    };

    /// <summary>
    /// These are static, so one court, map and set of lists serve every instance and keep their
    /// contents after this panel is destroyed.
    /// </summary>
    public static Court mainCourt = new Court();
    /// <summary>
    /// Each dimension is the court's size plus 8: the first is Court.mMaxX + 8 and the second
    /// Court.COURT_HEIGHT + 8. Both are fixed when the class is first loaded.
    /// </summary>
    public static int[,] courtMap = new int[Court.mMaxX + 8, Court.COURT_HEIGHT + 8];
    public static List<TileShow> tileShowList = new List<TileShow>();
    public static List<CheckItem> checkItemList = new List<CheckItem>();
    public static List<CheckItem> checkItemCache = new List<CheckItem>();
    public static int playIndex = 0;
    public static int checkIndex = 0;
    public static List<VideoControler> videoControlers = new List<VideoControler>();
    public static int videoIndex = 0;
    public static List<VideoCrazyControler> crazyVideos1 = new List<VideoCrazyControler>();
    public static int crazyVideoIndex1 = 0;
    public static List<VideoCrazyControler> crazyVideos2 = new List<VideoCrazyControler>();
    public static int crazyVideoIndex2 = 0;
    public static List<VideoCrazyControler> crazyVideos3 = new List<VideoCrazyControler>();
    public static int crazyVideoIndex3 = 0;
    public static List<VideoCrazyControler> crazyVideos4 = new List<VideoCrazyControler>();
    public static int crazyVideoIndex4 = 0;
    public static List<VideoSkillControler> skillVideos = new List<VideoSkillControler>();
    public static IntVector2[] columnTops = new IntVector2[Court.COURT_HEIGHT];
    /// <summary>
    /// Both goal arrays have six slots, with goalCount beside them. All three are static and shared
    /// by every instance.
    /// </summary>
    public static bool[] goalDone = new bool[6];
    public static int[] goalValues = new int[6];
    public static int goalCount = 0;

    /// <summary>
    /// The order fixes each name's index: "beijitexiao" is 0, "Animation_Die" is 20, and
    /// "FangkScoreNum", the last, is 58.
    /// </summary>
    public static string[] effectNames = { "beijitexiao", "NormalScoreNum", "Fuwen1ScoreNum", "Fuwen2ScoreNum", "Fuwen3ScoreNum", "ClearHeightScoreNum1", "ClearHeightScoreNum2", "ClearHeightScoreNum3", "ComboScoreNum", "Beiji", "BaoshiScoreNum", "Beizeng", "fuhuo", "timeout", "stone321", "ShowTime", "StartTime", "StartStep", "OverTime", "OverStep", "Animation_Die", "BlockRemoveScoreNum", "NClearScoreNum", "diannbegin", "nengliang06", "bao01", "PaySkillGoods", "Aquanpinfenli", "liuguang", "ASnow", "timeskill", "stepskill", "ComboJiangliNum", "ComboJiangliShow", "InitLevelFlash", "InitLevelClassic", "InitLevelDeath", "ShowTimeOver", "Xuyuan", "CrazyModeShow", "AllClear_Remove", "Spin_Remove", "Spin_RemoveLine", "Dizhenbo", "Mubiao_Fuwen1", "Mubiao_Fuwen2", "Mubiao_Fuwen3", "Mubiao_ScoreNum", "Mubiao_Time", "Mubiao_AllClear", "Mubiao_NClear", "Mubiao_Block", "Mubiao_ClearHeight", "huoxianhuang02", "huoxianlv03", "huoxianzi03", "Anim_TimeWarn", "Mubiao_Fangk", "FangkScoreNum" };

    /// <summary>
    /// Moves each touch key to the slot saved for it in GlobalGameDate.touchKeyLayout.
    /// keyDefaultPositions must hold the default spot of every keyNames entry the layout uses. With
    /// an empty layout nothing moves, and two keys saved with the same value end up on the same
    /// spot.
    /// </summary>
    public void setTouchKetLocationHandle()
    {

        foreach (var key in GlobalGameDate.touchKeyLayout.Keys)
        {
            var index = GlobalGameDate.touchKeyLayout[key];

            // Each entry of GlobalGameDate.touchKeyLayout moves the button stored under that key to the
            // default position of keyNames[value]. For example, a value of 2 places the button
            // where "RightRotate" sits by default. Every key must already be in keyButtonMap, or
            // the lookup throws KeyNotFoundException. The position set is the world position, not
            // the local one.
            keyButtonMap[key].transform.position = returnActualLocationHandle(index);
        }
    }

    /// <summary>
    /// Turns a layout slot number into a world position: the slot picks a name from keyNames, and
    /// that name looks up the default spot. A slot outside 0 to 4 throws IndexOutOfRangeException,
    /// and a name missing from keyDefaultPositions throws KeyNotFoundException.
    /// </summary>
    private Vector3 returnActualLocationHandle(int index)
    {
        var normalKey = keyNames[index];
        return keyDefaultPositions[normalKey];
    }

    /// <summary>
    /// Shows one of the three mode sprites, chosen by GlobalGameDate.ࢪ. Mode 1 shows Button_Touch,
    /// mode 0 shows Button_CrossScreen and mode 2 shows Button_Key.
    /// </summary>
    private void initModleState(int state)
    {
        // 100 asks for the saved mode. All three sprites are hidden first, and the checks below
        // turn the current mode's sprite back on. With mode 3, which InitStart also handles, none
        // of them comes back.
        if (state == 100)
        {
            state = GlobalGameDate.ࢪ;
            Button_Key.enabled = false;
            Button_Touch.enabled = false;
            Button_CrossScreen.enabled = false;
        }

        // The checks read GlobalGameDate.ࢪ, not state, so a caller that changes the mode must
        // store it in GlobalGameDate.ࢪ first, as InitStart does. Any argument other than 100 only
        // refreshes the sprites.
        if (GlobalGameDate.ࢪ == 1)
        {
            Button_Key.enabled = false;
            Button_Touch.enabled = true;
            Button_CrossScreen.enabled = false;
        }

        if (GlobalGameDate.ࢪ == 0)
        {
            Button_Key.enabled = false;
            Button_Touch.enabled = false;
            Button_CrossScreen.enabled = true;
        }
        if (GlobalGameDate.ࢪ == 2)
        {
            Button_Key.enabled = true;
            Button_Touch.enabled = false;
            Button_CrossScreen.enabled = false;
        }
    }

    /// <summary>
    /// Reads the mode a tapped sprite switches to, which makes a cycle with initModleState. Mode 0
    /// shows Button_CrossScreen, which gives 2; mode 2 shows Button_Key, which gives 1; mode 1
    /// shows Button_Touch, which gives 0. Any other name also gives 0.
    /// </summary>
    private int chuckModleState(string sprite)
    {
        if (sprite == "Button_CrossScreen")
        {
            return 2;
        }

        if (sprite == "Button_Key")
        {
            return 1;
        }

        if (sprite == "Button_Touch")
        {
            return 0;
        }

        return 0;
    }

    /// <summary>
    /// Runs when the show animation has finished, or directly from SetNewLevel with a null object,
    /// which this method never reads. It shrinks the panel to 0.8 scale, marks the show as done and
    /// sets GameTeachData.ࡺ to 1 (InitStart set it to 0). The game starts here only while
    /// GameTeachData.ࡥ is not 1.
    /// </summary>
    public void GameRunShowOK(GameObject obj)
    {
        transform.localScale = CTools.getVector3(0.800f, 0.800f, 1f);
        showOver = true;
        GameTeachData.ࡺ = 1;
        if (GameTeachData.ࡥ != 1)
        {
            InitGameStart();
        }
    }

    /// <summary>
    /// Resets the run before a level starts. It hides the skill, fever and crazy-mode widgets,
    /// zeroes the run's counters and timers, and builds the level's GameManager. It then settles
    /// the control mode and the guided piece sequence from GlobalGameDate.eor and eny, which must
    /// already name the new level.
    /// </summary>
    public void InitStart()
    {
        GameMailControler.bReloadMails = true;
        GameTeachData.ࡺ = 0;
        // A full garbage collection runs here synchronously, so this call can take a noticeable
        // part of a frame.
        System.GC.Collect();
        showOver = false;

        AutoModeButton.gameObject.SetActive(false);
        PowerButton.gameObject.SetActive(false);
        PowerTimer = 0f;
        GlobalGameDate.eof = 1;
        gameType = 0;
        mAutoDownBlockTime = 0f;
        probTimer = 0f;
        // RandomProbTime gets a fresh value from 5 to 10 on each run, and probTimer starts again
        // from 0. Random.Range with float arguments can return either bound.
        RandomProbTime = Random.Range(5f, 10f);
        isNLBSkillEnable = false;
        overBlockList.Clear();
        crazyModeDownTimer = 0f;
        crazyModeDownCount = 0;
        crazyModeRow = 0;
        NumScore.gameObject.SetActive(false);

        for (var i = 0; i < Object_BlockSkillHints.Length; i++)
        {
            Object_BlockSkillHints[i].SetActive(false);
        }

        for (var j = 0; j < Button_BlockSkillActive.Length; j++)
        {
            Button_BlockSkillActive[j].gameObject.SetActive(false);
        }

        SetCrazyAnimVisible(false);
        crazyAnimShown = false;
        crazyModeOn = false;
        NumberShow_FeverValue.gameObject.SetActive(false);
        Label_Hot.gameObject.SetActive(false);
        Label_Reduce.gameObject.SetActive(false);
        blockCStep = 0;
        ResetRotateButton();
        teachStep = 0;
        isAuto = false;
        animatorTrail.enabled = false;
        DestroyRomoveParticle();
        gameOverIsShow = false;
        // The counter arrays are zeroed only when they are already allocated; a null array is left
        // null.
        if (fuWenCount != null)
        {
            for (var k = 0; k < fuWenCount.Length; k++)
            {
                fuWenCount[k] = 0;
            }
        }

        if (FuHaoCount != null)
        {
            for (var l = 0; l < FuHaoCount.Length; l++)
            {
                FuHaoCount[l] = 0;
            }
        }

        isSkillActive = false;
        dropBlockCount = 0;
        scoreRate = 1;
        bonusValue = 0;
        levelValue = 1;
        moveStep = 0;
        isChange = false;
        fastDownTimer = 0;
        logicOver = false;
        isDown = false;
        isFastDown_d = false;
        isBlockExplode = false;
        lastNeedRotate = false;
        lastModleState = 0;
        canInput = true;
        checkNetwork = false;
        downStatus = 0;
        stopStatus = 0;
        gameCloseType = 0;
        Frame = 0;
        shockFrame = 0;
        removeIndex = 0;
        comboStartTimer = 0;
        isStartFever = false;
        totalFeverScore = 0f;
        scoreTouch = 0f;
        feverTime = 0f;
        showScoreTimer = 0;
        animTime = 0f;
        animDelay = 0f;
        animStep = 0;
        animIndex = 0;
        lastScore = 0;
        currentScore = 0;
        targetScore = 0;
        removeLineCount = 0;
        removeTileCount = 0;
        dropCount = 0;
        mBlockOpen = false;
        mbloveSkillAvalTime = 0f;
        sideType = 0;
        isShaking = false;
        skillTimer = 0f;
        // keepRevive carries over into a new run when eos is 1 and is cleared for every other eos.
        if (GlobalGameDate.eos != 1)
        {
            keepRevive = false;
        }
        isSkillRunning = false;
        countdown = 0;
        courtVersion = 0;
        shapeTimer = 0f;
        selectedSkill = -1;
        taskState = 0;
        taskTimer = 0f;
        taskDelay = 0f;
        taskProgress = 0f;
        taskCount = 0;
        taskValue = 0;
        warnCount = 0;
        isWarning = false;
        isTimeWarning = false;

        // The mode selection sprite is shown in control modes 0 and 3 and hidden in any other
        // mode.
        if (GlobalGameDate.ࢪ == 0 || GlobalGameDate.ࢪ == 3)
        {
            GameMode_selectSprite.SetActive(true);
        }
        else
        {
            GameMode_selectSprite.SetActive(false);
        }
        // InitGameManager must run before the forced-mode checks below, which read gameManager.ࡵ.
        InitGameManager();
        guideTileIndex = 0;
        isGuideTile = false;
        GlobalGameDate.enx = 0;
        buttonIndex = 0;
        // Only eos 0 levels can be guided. A level not listed here leaves isGuideTile false but
        // keeps the probsArray of an earlier run.
        if (GlobalGameDate.eos == 0)
        {
            switch (GlobalGameDate.eor)
            {
                case 1:
                    isGuideTile = true;
                    probsArray = guidenTileLTD1;
                    break;
                case 2:
                    isGuideTile = true;
                    probsArray = guidenTileLTD2;
                    break;
                case 3:
                    isGuideTile = true;
                    probsArray = guidenTileLTD3;
                    break;
                case 4:
                    isGuideTile = true;
                    probsArray = guidenTileLTD4;
                    break;
                case 11:
                    isGuideTile = true;
                    probsArray = guidenTileLTD6;
                    break;
                // These five levels share the single-entry sequence used for level 11.
                case 14:
                case 18:
                case 24:
                case 28:
                case 33:
                    isGuideTile = true;
                    probsArray = guidenTileLTD6;
                    break;
                case 13:
                    isGuideTile = true;
                    probsArray = guidenTileLTD5;
                    break;
                case 23:
                    isGuideTile = true;
                    probsArray = guidenTileLTD7;
                    break;
            }
        }

        // Some level and eny pairs force control mode 0 and refresh the mode sprite. The branches
        // form one else-if chain, so only the first match runs. For example, eor 3 with
        // gameManager.ࡵ set but eny 5 enters the eor 3 branch, changes nothing, and skips the eos
        // 1 check further down.
        if (GlobalGameDate.eor == 1 && GlobalGameDate.eny == 0)
        {
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
        }
        else if (GlobalGameDate.eor == 17 && GlobalGameDate.eny == 1)
        {
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
        }
        else if (GlobalGameDate.eor == 2 && GlobalGameDate.eny == 5)
        {
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
        }
        else if (GlobalGameDate.eor == -1 && gameManager.ࡵ && GlobalGameDate.eny == -1)
        {
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
            // This branch and two others set GlobalGameDate.ࢇ to true; the remaining forced
            // branches leave it as it was.
            GlobalGameDate.ࢇ = true;
        }
        else if (GlobalGameDate.eor == 3 && gameManager.ࡵ)
        {
            if (GlobalGameDate.eny == 6)
            {
                GlobalGameDate.ࢪ = 0;
                initModleState(GlobalGameDate.ࢪ);
                GlobalGameDate.ࢇ = true;
            }
        }
        else if (GlobalGameDate.eor == 7 && GlobalGameDate.eny == 7)
        {
            // The player's mode is kept in gameShowType before it is forced to 0, as it also is in
            // the two similar branches below.
            gameShowType = GlobalGameDate.ࢪ;
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
        }
        else if (GlobalGameDate.eos == 1 && GlobalGameDate.ࡔ == 35)
        {
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
            GlobalGameDate.ࢇ = true;
        }
        else if (GlobalGameDate.eor == 4 && GlobalGameDate.eny == 8)
        {
            gameShowType = GlobalGameDate.ࢪ;
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
        }
        else if (GlobalGameDate.eor == 11
                 && GlobalGameDate.eny == 85
                 || GlobalGameDate.eor == 14
                 && GlobalGameDate.eny == 100
                 || GlobalGameDate.eor == 18
                 && GlobalGameDate.eny == 110
                 || GlobalGameDate.eor == 24
                 && GlobalGameDate.eny == 130
                 || GlobalGameDate.eor == 28
                 && GlobalGameDate.eny == 140
                 || GlobalGameDate.eor == 33
                 && GlobalGameDate.eny == 150)
        {
            // && binds tighter than || in this condition, so each pair of lines is one
            // level-and-eny match: eor 14 with eny 100 matches, but eor 14 with eny 85 does not.
            gameShowType = GlobalGameDate.ࢪ;
            GlobalGameDate.ࢪ = 0;
            initModleState(GlobalGameDate.ࢪ);
        }

        processboard.value = 0f;
        // lastNeedRotate was cleared above with the other flags, so it ends the reset as true.
        lastNeedRotate = true;
        // GlobalGameDate.miPlayerGoodNum, ImageOrder and NormalButtons must be at least as long as NumberValues,
        // or this loop throws IndexOutOfRangeException. Each number is set before Init() and then
        // hidden, and its button is made unclickable.
        for (var m = 0; m < NumberValues.Length; m++)
        {
            NumberValues[m].lenghtNum = (int)GlobalGameDate.miPlayerGoodNum[m];
            NumberValues[m].Init();
            NumberValues[m].gameObject.SetActive(false);
            ImageOrder[m].setNormalState();
            CTools.SetButtonCanOnClick(NormalButtons[m], false);
        }

        // The key panel's state is set inside the loop, so with no side buttons it keeps its
        // earlier state. Mode 1 shows the side keys and the panel, modes 0 and 2 hide them, and
        // any other mode leaves them as they were.
        for (var n = 0; n < SideButtons.Length; n++)
        {
            if (GlobalGameDate.ࢪ == 0)
            {
                SideButtons[n].gameObject.SetActive(false);
                Object_KeyPanel.SetActive(false);
            }
            if (GlobalGameDate.ࢪ == 1)
            {
                SideButtons[n].gameObject.SetActive(true);
                Object_KeyPanel.SetActive(true);
            }
            if (GlobalGameDate.ࢪ == 2)
            {
                SideButtons[n].gameObject.SetActive(false);
                Object_KeyPanel.SetActive(false);
            }
        }

        // The menu button is shown only in mode 0 and hidden in modes 1 and 2; any other mode
        // leaves it unchanged.
        if (GlobalGameDate.ࢪ == 0)
        {
            Button_Menu.gameObject.SetActive(true);
        }

        if (GlobalGameDate.ࢪ == 1)
        {
            Button_Menu.gameObject.SetActive(false);
        }

        if (GlobalGameDate.ࢪ == 2)
        {
            Button_Menu.gameObject.SetActive(false);
        }

        // eos 2 and 3 override the control mode: the side keys and the key panel are shown and the
        // menu is hidden. This again happens only when there is at least one side button.
        if (GlobalGameDate.eos == 2 || GlobalGameDate.eos == 3)
        {
            for (var num1 = 0; num1 < SideButtons.Length; num1++)
            {
                SideButtons[num1].gameObject.SetActive(true);
                Object_KeyPanel.SetActive(true);
                Button_Menu.gameObject.SetActive(false);
            }
        }

        for (var num3 = 0; num3 < Button_SkillButtons.Length; num3++)
        {
            Button_SkillButtons[num3].gameObject.SetActive(false);
        }

        // The three GetPetsCurLevelAddPro calls differ only in their third argument, 0, 1 or 2.
        // The first argument is 0 for eos 0 and 1 for every other eos. GlobalGameDate.ࡼ counts
        // from 1, so a value of 1 reads PetsLevel[0], and a value of 0 would index -1 and throw.
        var num4 = GlobalGameDate.eos == 0 ? 0 : 1;
        GlobalGameDate.ࡃ = (ObscuredFloat)
            GamePetsControler.GetPetsCurLevelAddPro(num4, (int)GlobalGameDate.ࡼ - 1, 0,
                (int)GlobalGameDate.PetsLevel[(int)GlobalGameDate.ࡼ - 1]);

        var num5 = GlobalGameDate.eos == 0 ? 0 : 1;
        GlobalGameDate.ࢱ = (ObscuredFloat)
            GamePetsControler.GetPetsCurLevelAddPro(num5, (int)GlobalGameDate.ࡼ - 1, 1,
                (int)GlobalGameDate.PetsLevel[(int)GlobalGameDate.ࡼ - 1]);

        var num6 = GlobalGameDate.eos == 0 ? 0 : 1;
        GlobalGameDate.epm = (ObscuredFloat)
            GamePetsControler.GetPetsCurLevelAddPro(num6, (int)GlobalGameDate.ࡼ - 1, 2,
                (int)GlobalGameDate.PetsLevel[(int)GlobalGameDate.ࡼ - 1]);
        // For level -1 with eny -1, the three values just computed are set back to 0 and epn is
        // set to false.
        if (GlobalGameDate.eor == -1 && GlobalGameDate.eny == -1)
        {
            GlobalGameDate.ࡃ = 0f;
            GlobalGameDate.ࢱ = 0f;
            GlobalGameDate.epm = 0f;
            GlobalGameDate.epn = false;
        }

        // isGameReset is cleared before Init(true), so only this one run takes the reset path.
        if (isGameReset)
        {
            isGameReset = false;
            Init(true);
            GameRunShowScoreAnimOver();
        }
        else
        {
            Init(false);
        }
    }
    /// <summary>
    /// Awake runs before Start, so InitStart and the level code find a resources manager even when
    /// none was assigned. A manager that was already assigned is kept.
    /// </summary>
    void Awake()
    {
        if (resourcesManager == null)
        {
            resourcesManager = new MyResourcesManager(string.Empty);
        }
    }

    /// <summary>
    /// A new play screen wires its buttons and builds its level; a screen that the hub shows again
    /// is built by the hub's InitObj instead. The side keys all go through Button_RotatePress,
    /// which tells them apart by name ("Left", "RightRotate"...); the pause button goes through
    /// Button_Pause, and the menu button, which touch mode shows, opens the goals panel
    /// (Button_TaskShow).
    /// </summary>
    void Start()
    {
        // Assigning onPress replaces any handler set before, so each button ends up with exactly
        // this one. The same holds for the onClick assignments below.
        for (int i = 0; i < SideButtons.Length; i++)
        {
            SideButtons[i].onPress = Button_RotatePress;
        }
        // The keys that the mode layout leaves shown, such as touch mode's rotate key
        // "TouchRightRotate" (the one a teaching step waits for), go through it as well.
        for (int i = 0; i < KeyButtons.Length; i++)
        {
            KeyButtons[i].onPress = Button_RotatePress;
        }
        // In NGUI, onClick fires once per completed tap, while onPress, used above, fires on both
        // press and release with a bool.
        PauseButton.onClick = Button_Pause;
        Button_Menu.onClick = Button_TaskShow;
        // The mode button shows the sprite of the mode a tap changes to (initModleState); the tap
        // reaches Button_NewChangeMode, which takes the mode from the sprite's name.
        foreach (UISprite mode in new[] { Button_Touch, Button_Key, Button_CrossScreen })
        {
            // UIEventListener.Get adds the listener component when the sprite's object has none,
            // so the sprites need no listener set up beforehand.
            UIEventListener.Get(mode.gameObject).onClick = Button_NewChangeMode;
        }
        // The buttons are wired before InitStart, and InitSize runs after it; SetNewLevel calls
        // the same two methods in the same order.
        InitStart();
        InitSize();
    }

    void Update()
    {
        // All per-frame work goes through UpdateGameRun.
        UpdateGameRun();
    }

    /// <summary>
    /// Builds the level number level in place, as a fresh start: the pieces, the court and the
    /// level's GameManager are made again and the start sequence runs. type tells where the call
    /// comes from: 1 the pause screen's restart, 2 a retry or the next level, 3 the weekly contest.
    /// </summary>
    public void SetNewLevel(int level, int type)
    {
        // Callers that did not destroy the old level first (the lottery and the challenge pass)
        // still leave it on screen here.
        if (gameManager != null)
        {
            DestroyLevel(GlobalGameDate.eor);
        }
        // The level number must be stored before InitStart, which picks the guided sequence and
        // the forced mode from GlobalGameDate.eor. Set after it, the new run would be built with
        // the old level's settings.
        GlobalGameDate.eor = level;
        // Input is turned back on here, because GameOver switches it off when a level is passed or
        // a flash or challenge round ends.
        CTools.SetButtonCanOnClick(gameObject, true);
        InitStart();
        InitSize();
        // The show step runs at once instead of after an animation, so the panel gets its 0.8
        // scale and the game starts from here.
        GameRunShowOK(null);
    }

    /// <summary>
    /// As SetNewLevel(level, type); with reload the loaded prefabs of the old level are dropped as
    /// well, so the level is read again from its resources.
    /// </summary>
    public void SetNewLevel(int level, bool reload, int type)
    {
        // DestroyLevel runs before UploadAll and sets gameManager to null, so the SetNewLevel call
        // below does not destroy the level a second time. Without reload, that call does the
        // destroying.
        if (reload)
        {
            if (gameManager != null)
            {
                DestroyLevel(GlobalGameDate.eor);
            }
            resourcesManager.UploadAll();
        }
        SetNewLevel(level, type);
    }

    /// <summary>
    /// Leaves the run for another screen: the level is destroyed and so is this panel.
    /// </summary>
    public void GameOverCancel(GameObject go)
    {
        // mbStartGame is cleared first, so a later CheckGameExit counts no fail. Unity destroys
        // the panel at the end of the frame, after this method returns.
        mbStartGame = false;
        ࢆ = true;
        ClearYushe();
        DestroyLevel(GlobalGameDate.eor);
        Destroy(gameObject);
    }

    /// <summary>
    /// Plays the same level again from its start.
    /// </summary>
    public void GameOverReStart(GameObject go)
    {
        // The level is destroyed here, so SetNewLevel finds gameManager null and goes straight to
        // rebuilding.
        DestroyLevel(GlobalGameDate.eor);
        SetNewLevel(GlobalGameDate.eor, 1);
    }

    /// <summary>
    /// Comes back from the pause screen. Only the pause that froze the board (dsk 1) also lets the
    /// board run again; the others keep the state they had when the pause opened.
    /// </summary>
    public void GameRusume()
    {
        if (dsk == 1)
        {
            ࢆ = false;
        }
        // dsk goes back to 0 whatever its value was, so the next pause starts from 0.
        dsk = 0;
        CTools.SetButtonCanOnClick(gameObject, true);
        guiControler.mGameMusicAudioContronler.BGMusicPlay();
        // drp may be null; it is shown again only when it exists.
        if (drp != null)
        {
            drp.gameObject.SetActive(true);
        }
        // The current piece is shown again, and CheckYuShe runs, only while a game is running,
        // dsm, ࢸ and ࢇࡑ are all 0, and a current piece exists. Otherwise the piece stays as it
        // was.
        if (mbStartGame && dsm == 0 && ࢸ == 0 && ࢇࡑ == 0 && mCurTile != null)
        {
            mCurTile.SetTileVisible(true);
            CheckYuShe();
        }
    }

    /// <summary>
    /// Called when the player quits or restarts from the pause screen. A level that was still
    /// being played counts as failed once.
    /// </summary>
    public void CheckGameExit()
    {
        // dsm 0 and -1 count as still in play. GameOver sets -100 when a pass or a flash or
        // challenge round ends, so quitting from those screens counts no fail.
        if (mbStartGame && (dsm == 0 || dsm == -1))
        {
            if (GlobalGameDate.eos == 0 && GlobalGameDate.eor > 0)
            {
                // eoy is indexed from 0 by level: leaving level 4 adds one to eoy[3], and
                // GameCountFailThenWin then reports the new count.
                GlobalGameDate.eoy[GlobalGameDate.eor - 1]++;
                GameCountFailThenWin();
            }
            // The save runs for every mode once a game has started, even when no fail is counted.
            GlobalGameDate.SaveLevel();
        }
        // Because mbStartGame is cleared, a second call counts nothing.
        mbStartGame = false;
    }

    /// <summary>
    /// Takes the level off the screen: its GameManager object, the steel layer, the blocks in the
    /// court and every piece. Init builds new pieces only where a slot is empty, so they are all
    /// dropped here.
    /// </summary>
    public void DestroyLevel(int level)
    {
        // ClearYushe and clearCourt run first, while the pieces and the GameManager still exist.
        ClearYushe();
        if (court != null)
        {
            court.clearCourt();
        }
        if (gameManager != null)
        {
            // Unity destroys the object at the end of the frame, but gameManager becomes null at
            // once. Later null checks, such as the one in SetNewLevel, therefore treat the level
            // as already gone.
            Destroy(gameManager.gameObject);
            gameManager = null;
        }
        if (mSteelLayerObj != null)
        {
            Destroy(mSteelLayerObj);
            mSteelLayerObj = null;
        }
        // Each piece is hidden through this local array. Setting the array's elements would not
        // clear the fields, so each field is set to null one by one below.
        TileShow[] pieces = { mCurTile, mXiaYiKuai, mXiaXiaYiKuai, mNext1ForNextTile, mTileFlyTo, mCurTileFlash, mCheckItem1, mCheckItem2, mCheckItem3, mDaoItemTile1, dtc, dtd, dte, ࢣ };
        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i] != null)
            {
                pieces[i].SetTileVisible(false);
            }
        }
        mCurTile = null;
        mXiaYiKuai = null;
        mXiaXiaYiKuai = null;
        mNext1ForNextTile = null;
        mTileFlyTo = null;
        mCurTileFlash = null;
        mCheckItem1 = null;
        mCheckItem2 = null;
        mCheckItem3 = null;
        mDaoItemTile1 = null;
        dtc = null;
        dtd = null;
        dte = null;
        ࢣ = null;
        // Every object in ࠨ is destroyed and the list is emptied, together with mFlyObjQueue and
        // dwz, so nothing from the old level stays queued.
        for (int i = 0; i < ࠨ.Count; i++)
        {
            if (ࠨ[i] != null)
            {
                Destroy(ࠨ[i]);
            }
        }
        ࠨ.Clear();
        mFlyObjQueue.Clear();
        dwz.Clear();
        // The run's state values go back to their starting ones, so the next level begins from an
        // idle state.
        mbStartGame = false;
        dsm = 0;
        ࢸ = 0;
        ࢇࡑ = 0;
    }

    /// <summary>
    /// The number of rows the level's row goal counts, read from the level's GameManager.
    /// </summary>
    public int GetHangNum()
    {
        // This throws NullReferenceException once DestroyLevel has set gameManager to null.
        return gameManager.GetHangNum();
    }

    /// <summary>
    /// Hands the result to the win screen: the stars follow the score against the level's three
    /// score lines, and a passed level has at least one.
    /// </summary>
    public void SetWinStars(GameWinControler win)
    {
        win.GameRunCont = this;
        // The diamond line is checked first. With a gold line of 1000 and a diamond line of 2000,
        // a score of 2500 gets 3 stars, 1500 gets 2, and 500 gets 1.
        int score = (int)gameManager.showScore;
        int stars = 1;
        if (score >= gameManager.cutDiamondLineTotalNum)
        {
            stars = 3;
        }
        else if (score >= gameManager.cutGoldLineTotalNum)
        {
            stars = 2;
        }
        win.StarCount = stars;
    }

    /// <summary>
    /// The task window has finished its show: input comes back and the goals are shown on the
    /// board before play starts. A window opened in play (Button_TaskShow, dsk 1) froze the board,
    /// which runs again.
    /// </summary>
    public void TaskAnimOver()
    {
        // Input always comes back. The board is unfrozen only when dsk is 1; otherwise dsk is left
        // as it was.
        CTools.SetButtonCanOnClick(gameObject, true);
        if (dsk == 1)
        {
            ࢆ = false;
            dsk = 0;
        }
        ShowGameTask();
    }

    /// <summary>
    /// Ends the level. type 0 is a pass and opens the win screen; any other type is a loss and
    /// starts the death animation, which opens the fail screen when its last row is drawn. A
    /// flash or challenge round (eos above 0) ends on its pass screen either way.
    /// </summary>
    private void GameOver(int type)
    {
        // The fail path can reach here twice in one frame; the death animation runs once.
        if (dsq > 0)
        {
            return;
        }
        ClearYushe();
        // The falling piece and duw are hidden on every path, whether pass, loss, or a flash or
        // challenge round.
        if (mCurTile != null)
        {
            mCurTile.SetTileVisible(false);
        }
        if (duw != null)
        {
            duw.gameObject.SetActive(false);
        }
        // A flash or challenge round (eos above 0) returns in this block before type is read, so
        // it never plays the death animation.
        if (GlobalGameDate.eos > 0)
        {
            // dsm -100 marks the level as over, which CheckGameExit does not count as a fail.
            // Clicks on this panel are turned off.
            dsm = -100;
            CTools.SetButtonCanOnClick(gameObject, false);
            if (GlobalGameDate.eos == 1)
            {
                // The flash's best score, the rivals it beat, and the end of its teaching round.
                GlobalGameDate.era[0] = Mathf.Max(GlobalGameDate.era[0], (int)gameManager.showScore);
                GameFlashWorldRankSelectControler.CheckFlashRankGet((int)gameManager.showScore);
                if (GameTeachData.eey == 1)
                {
                    GameTeachData.eey = 0;
                    GlobalGameDate.eou = 1;
                }
                GlobalGameDate.SaveFlashRank();
            }
            // The challenge pass screen is given this controller through its GameRun field.
            guiControler.CreateGUIPrefab(GameGUIControler.GAME_CHALLENGE_PASS).GetComponent<GameChallengePass>().GameRun = this;
            return;
        }
        if (type == 0)
        {
            dsm = -100;
            CTools.SetButtonCanOnClick(gameObject, false);
            if (GlobalGameDate.eos == 0)
            {
                // Completion is reported under a name built from the level number: level 5 gives
                // "第5关".
                GameTalkingData.getInstance().OnCompleted("第" + GlobalGameDate.eor + "关");
            }
            GameObject obj = guiControler.ShowGameWin();
            GameWinControler win = obj.GetComponent<GameWinControler>();
            SetWinStars(win);
            // The pass is recorded as the level's stars (3, 5 or 7), which open the next level on
            // the map and which the win screen's next step builds on.
            if (GlobalGameDate.eos == 0 && GlobalGameDate.eor > 0)
            {
                SetGameLevelLock();
            }
            GlobalGameDate.SaveLevel();
        }
        else
        {
            if (GlobalGameDate.eos == 0)
            {
                GameTalkingData.getInstance().OnFailed("第" + GlobalGameDate.eor + "关", "GameOver");
            }
            guiControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickWanPhone);
            // dsq 1 is what the check at the top of this method reads on a second call. dsr is set
            // to 0.05 and mDieAnimRow to Court.COURT_HEIGHT. dsm is left unchanged, so quitting
            // during the animation still counts as a fail in CheckGameExit.
            dsq = 1;
            dsr = 0.05f;
            mDieAnimRow = Court.COURT_HEIGHT;
        }
    }

    /// <summary>
    /// Called on each failed attempt: the player's fails on this level are reported, so the pass
    /// that finally comes can be told apart from a pass at the first try.
    /// </summary>
    private void GameCountFailThenWin()
    {
        // eoy is read at eor - 1, so levels 0 and below are skipped. For example, a third fail on
        // level 4 sends "4" and "3".
        if (GlobalGameDate.eor > 0)
        {
            GameTalkingData.getInstance().OnEvent("FailCount", GlobalGameDate.eor.ToString(), ((int)GlobalGameDate.eoy[GlobalGameDate.eor - 1]).ToString());
        }
    }
}
