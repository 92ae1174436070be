using UnityEngine;
using System.Collections;

/// <summary>
/// The flash rank's tier panel. mLevelKind 0 lists every tier with its score threshold (opened
/// from a tier button); 1 announces the tier the player's best score has just reached. Closing it
/// goes back to the flash rank screen.
/// </summary>
public class GameFlashLevelGetControler : MonoBehaviour
{
    /// <summary>0 lists the tiers, 1 shows the tier just reached; set before the panel opens.</summary>
    public static int mLevelKind = 0;

    public UIEventListener exitButton;
    public UISprite levelSprite;
    public UISprite levelNameSprite;
    public UILabel scoreLabel;
    /// <summary>The tier list: one label per tier, from tier 1 up.</summary>
    public UILabel[] levelLabels;
    public GameObject listView;
    public GameObject getView;

    private GameGUIControler gameGUI;

    void Start()
    {
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        exitButton.onClick = new UIEventListener.VoidDelegate(ExitOnClick);
        InitStart();
    }

    public void InitStart()
    {
        int bestScore = GlobalGameDate.era[0];
        int level = GameFlashRankControler.CheckLevelNum(bestScore);

        listView.SetActive(mLevelKind == 0);
        getView.SetActive(mLevelKind == 1);

        levelSprite.spriteName = GameFlashRankControler.bzz[level];
        // Tier names count down from dw-47a, as on the flash rank screen.
        levelNameSprite.spriteName = level > 0 ? "dw-" + (47 - level + 1) + "a" : string.Empty;
        scoreLabel.text = bestScore.ToString();

        for (int i = 0; i < levelLabels.Length && i + 1 < GameFlashRankControler.bzy.Length; i++)
        {
            // Thresholds are shown in units of 10000, e.g. tier 2 needs 5万.
            levelLabels[i].text = (GameFlashRankControler.bzy[i + 1] / 10000) + "万" + (i + 1 <= level ? "(已达成)" : string.Empty);
        }
    }

    private void ExitOnClick(GameObject go)
    {
        gameGUI.ShowGameFlashRank(GameFlashRankControler.ࡁ);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(exitButton))
            {
                ExitOnClick(null);
            }
        }
    }
}
