using UnityEngine;

/// <summary>
/// The hub's top bar: the player's energy, gold and silver, level and experience, with the
/// buttons that open the energy, gold and silver shops. SetTopDataVisible shows one of its
/// layouts (0 on the main menu, the map and the flash rank; 2 on the other screens) or hides it.
/// While a popup is open, its owner turns the bar's buttons off with SetButtonCanOnClick.
/// </summary>
public class GameShowTopData : MonoBehaviour
{
    public GameObject[] topDatas;

    public UIEventListener energyButton;
    public UIEventListener goldButton;
    public UIEventListener sliverButton;

    public UILabel energyLabel;
    public UILabel energyTimeLabel;
    public UILabel goldLabel;
    public UILabel sliverLabel;
    public UILabel levelLabel;
    public UILabel expLabel;
    public UISlider expSlider;

    private GameGUIControler gameGUIControler;
    private int curTopData = -1;
    private int showGold = -1;
    private int showSliver = -1;
    private int showEnergy = -1;

    void Awake()
    {
        gameGUIControler = GetComponentInParent<GameGUIControler>();
    }

    void Start()
    {
        if (gameGUIControler == null)
        {
            GameObject go = GameObject.Find("GameGUI");
            if (go != null)
            {
                gameGUIControler = go.GetComponent<GameGUIControler>();
            }
        }
        if (energyButton != null)
            energyButton.onClick = EnergyOnClick;
        if (goldButton != null)
            goldButton.onClick = GoldOnClick;
        if (sliverButton != null)
            sliverButton.onClick = SliverOnClick;
        RefrashData();
        RefrashExp();
    }

    /// <summary>
    /// Shows layout index (and hides the others) or hides it. An index outside topDatas only
    /// shows or hides the bar as a whole.
    /// </summary>
    public void SetTopDataVisible(int index, bool visible)
    {
        if (topDatas == null || index < 0 || index >= topDatas.Length)
        {
            gameObject.SetActive(visible);
            curTopData = visible ? index : -1;
            return;
        }
        if (visible)
        {
            gameObject.SetActive(true);
            for (int i = 0; i < topDatas.Length; i++)
            {
                if (topDatas[i] != null)
                    topDatas[i].SetActive(i == index);
            }
            curTopData = index;
            SetButtonCanOnClick(true);
            RefrashData();
            RefrashExp();
        }
        else
        {
            if (topDatas[index] != null)
                topDatas[index].SetActive(false);
            if (curTopData == index)
                curTopData = -1;
        }
    }

    public int GetTopDataVisible()
    {
        return curTopData;
    }

    public void SetButtonCanOnClick(bool canOnClick)
    {
        CTools.SetButtonCanOnClick(this.gameObject, canOnClick);
    }

    /// <summary> Level and experience bar </summary>
    public void RefrashExp()
    {
        int level = (int)GlobalGameDate._MyRank;
        if (level < 1)
            level = 1;
        int exp = (int)GlobalGameDate.curExPlayer;
        int maxExp = GlobalGameDate.GetMaxExp(level);
        if (levelLabel != null)
            levelLabel.text = level.ToString();
        if (expLabel != null)
            expLabel.text = exp + "/" + maxExp;
        if (expSlider != null)
            expSlider.value = maxExp > 0 ? (float)exp / maxExp : 0f;
    }

    /// <summary> Energy, gold and silver; the labels are only rewritten when a value changes </summary>
    public void RefrashData()
    {
        int gold = (int)GlobalGameDate.Gold;
        int sliver = (int)GlobalGameDate.Silver;
        int energy = (int)GlobalGameDate.ࡢ;
        if (goldLabel != null && gold != showGold)
            goldLabel.text = gold.ToString();
        if (sliverLabel != null && sliver != showSliver)
            sliverLabel.text = sliver.ToString();
        if (energyLabel != null && energy != showEnergy)
            energyLabel.text = energy + "/" + GlobalGameDate.MaxEnegy;
        showGold = gold;
        showSliver = sliver;
        showEnergy = energy;

        if (energyTimeLabel != null)
        {
            // The counter GameGUIControler runs down while energy is below its cap (40).
            if (energy < 40 && (int)GlobalGameDate.isSuperLight != 1)
            {
                int seconds = Mathf.CeilToInt((float)GlobalGameDate.TimeEnegyHuifu);
                if (seconds < 0)
                    seconds = 0;
                energyTimeLabel.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
            }
            else
            {
                energyTimeLabel.text = string.Empty;
            }
        }
    }

    void Update()
    {
        RefrashData();
    }

    void EnergyOnClick(GameObject obj)
    {
        if (gameGUIControler == null)
            return;
        PlayClick();
        gameGUIControler.ShowGameGlodSliverShop(GameGoldSliverShopControler.ShowViewEnergy);
    }

    void GoldOnClick(GameObject obj)
    {
        if (gameGUIControler == null)
            return;
        PlayClick();
        // 3 as the main menu's gold button passes
        gameGUIControler.ShowGameGlodSliverShop(3);
    }

    void SliverOnClick(GameObject obj)
    {
        if (gameGUIControler == null)
            return;
        PlayClick();
        // The silver page, as the paths that find silver short open it
        gameGUIControler.ShowGameGlodSliverShop(GameGoldSliverShopControler.ShowViewGold);
    }

    void PlayClick()
    {
        if (gameGUIControler.mGameMusicAudioContronler != null)
            gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickGoods);
    }
}
