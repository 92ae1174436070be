/*
 * Runs one shop cell that sells gold for payment, silver for gold, or energy for gold, chosen by
 * ItemIndex. Init stores the amounts and fills the labels; for gold cells GoldViewItemRefresh
 * switches between the first-purchase look and the later look using GetGoldFirstFalg. A click
 * routes to BuyGold, BuySliver or BuyEnergy; when gold runs short, input is blocked and a confirm
 * dialog opens whose handlers unblock it.
 */
using UnityEngine;

public class GameGlodSliverShopItem : MonoBehaviour {

    /// <summary>
    /// Set on the object itself, not by Init: 0 gold, 1 silver, 2 energy.
    /// </summary>
    public int ItemIndex;
    /// <summary>
    /// Index into GetGoldFirstFalg and LifeBuyPriceCount2, and the case picked in BuyGold.
    /// </summary>
    public int BuyIndex;    //具体要买什么东西

    public UIEventListener buy_btn;

    public UISprite FirstBuyFlag;

    public UISprite Icon;
    public UILabel IconNumber;

    public UISprite Tip;

    public UILabel TipNumber;

    public UILabel Need;

    GameGoldSliverShopControler ggsc;
    GameGUIControler m_GGC;
    int buygoldnum;
    /// <summary>
    /// Bonus amount; for energy cells it is used as the index into CrudeOilPacks instead.
    /// </summary>
    int buygoldextranum;
    int buyneetnum;
    // Use this for initialization
    void Start () {
        buy_btn.onClick = new UIEventListener.VoidDelegate(OnBuyOnClick);
        m_GGC = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }


    /// <param name="bindex">购买哪种东西</param>
    /// <param name="icon">icon的名字</param>
    /// <param name="num">数量</param>
    /// <param name="extranum">额外购买的数量</param>
    /// <param name="needgold">需要金币数量</param>
    /// <param name="ggsc">控制器 </param>
    public void Init(int bindex,string icon ,int num,int extranum,int needgold,GameGoldSliverShopControler ggsc)
    {
        this.BuyIndex = bindex;

        this.ggsc = ggsc;

        buygoldnum = num;

        buygoldextranum = extranum;

        buyneetnum = needgold;

        Icon.spriteName = icon;

        IconNumber.text = "x " + num;

       

        Need.text = needgold.ToString();


        // Energy cells never show the bonus tip, since their extra value is not a bonus.
        if (extranum <= 0 || this.ItemIndex==2)
        {
           
            Tip.gameObject.SetActive(false);
           
        }
        else
        {
            Tip.gameObject.SetActive(true);
            switch (ItemIndex)
            {
                case 0:
                    TipNumber.text = "额外赠送" + extranum + "金币";
                    break;
                case 1:
                    TipNumber.text = "额外赠送" + extranum + "银币";
                    break;
            }
           
        }

        switch (ItemIndex)
        {
            case 0:
                // Gold cells may change their bonus and badge depending on whether this pack was
                // bought before, so they get a full refresh.
                GoldViewItemRefresh();
                break;
            case 1:
                FirstBuyFlag.gameObject.SetActive(false);
                break;
            case 2:
                FirstBuyFlag.gameObject.SetActive(false);
                break;

            default:
                break;

        }

    }


    void GoldViewItemRefresh()
    {
        // A value above 0 means this pack was bought before: the badge is hidden and the bonus
        // becomes LifeBuyPriceCount2[BuyIndex].
        if(GlobalGameDate.GetGoldFirstFalg[BuyIndex]>0)
        {
            FirstBuyFlag.gameObject.SetActive(false);

            if(ItemIndex==0)
            {
                buygoldextranum = GameGoldSliverShopControler.LifeBuyPriceCount2[BuyIndex];
                switch (ItemIndex)
                {
                    case 0:
                        TipNumber.text = "额外赠送" + buygoldextranum + "金币";
                        break;
                    case 1:
                        TipNumber.text = "额外赠送" + buygoldextranum + "银币";
                        break;
                }
            }

            // The tip shows only when there is a positive bonus, e.g. a bonus of 0 hides it.
            if(buygoldextranum>0)
            {
                Tip.gameObject.SetActive(true);
            }
            else
            {
                Tip.gameObject.SetActive(false);
            }
        }
        else
        {
            // Not yet bought: the first-purchase badge shows and gold cells hide the tip.
            FirstBuyFlag.gameObject.SetActive(true);
            Tip.gameObject.SetActive(true);
            if(ItemIndex==0)
            {
                Tip.gameObject.SetActive(false);
            }
        }
    }

   

    /// <summary>
    /// 购买成功，更新货币信息
    /// </summary>
    void MiPayOK()
    {
        Debug.Log("购买金币成功");
        
        // Adds the bonus held at payment time, e.g. 100 plus a bonus of 20 gives 120 gold.
        int BuyTotle=buygoldnum;
        if(GlobalGameDate.GetGoldFirstFalg[BuyIndex]==0)
        {
            // Set before the refresh below, so the cell switches to its bought-before look.
            GlobalGameDate.GetGoldFirstFalg[BuyIndex] = 1;
        }
        BuyTotle = BuyTotle + buygoldextranum;
        GlobalGameDate.Gold = GlobalGameDate.Gold + BuyTotle;
        GlobalGameDate.SaveGold();

        //修改金币界面一下显示
        GoldViewItemRefresh();
    }

    void MiPayFail()
    {
        Debug.Log("购买金币失败");
    }



    /// <summary>
    /// 请求购买金币
    /// </summary>
    void BuyGold()
    {
        // Each BuyIndex uses its own product code and actionPoint slot; the amount sent is pack
        // plus bonus. BuyIndex values outside 0 to 4 make no request.
        switch (BuyIndex)
        {
            case 0:
                // MiPayOK and MiPayFail are passed by name, so they must keep these names.
                m_GGC.mMiPayControler.MiPay(new string[] { "BP00000011", MiPayControler.actionPoint[10].ToString(), MiPayControler.eventStringname[10], (buygoldnum + buygoldextranum).ToString() }, gameObject, "MiPayOK", "MiPayFail");
                break;
            case 1:              
                m_GGC.mMiPayControler.MiPay(new string[] { "BP00000014", MiPayControler.actionPoint[13].ToString(), MiPayControler.eventStringname[13], (buygoldnum + buygoldextranum).ToString() }, gameObject, "MiPayOK", "MiPayFail");
                break;
            case 2:
                m_GGC.mMiPayControler.MiPay(new string[] { "BP00000012", MiPayControler.actionPoint[11].ToString(), MiPayControler.eventStringname[11], (buygoldnum + buygoldextranum).ToString() }, gameObject, "MiPayOK", "MiPayFail");
                break;
            case 3:
                m_GGC.mMiPayControler.MiPay(new string[] { "BP00000015", MiPayControler.actionPoint[14].ToString(), MiPayControler.eventStringname[14], (buygoldnum + buygoldextranum).ToString() }, gameObject, "MiPayOK", "MiPayFail");
                break;
            case 4:
                m_GGC.mMiPayControler.MiPay(new string[] { "BP00000017", MiPayControler.actionPoint[16].ToString(), MiPayControler.eventStringname[16], (buygoldnum + buygoldextranum).ToString() }, gameObject, "MiPayOK", "MiPayFail");
                break;

        }
    }

    /// <summary>
    /// 提示工具确定
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        // Restores input blocked by BuySliver or BuyEnergy, then opens the gold shortage screen.
        CTools.SetBoxCollider(ggsc.gameObject, true);
        CTools.SetButtonCanOnClick(ggsc.gameObject, true);
        CTools.SetBoxCollider(gameObject, true);

        m_GGC.ShowGameGoldNotEnough(ggsc.gameObject);

    }

    /// <summary>
    /// 提示工具取消
    /// </summary>
    private void UI_SureDialog_ResultCancel()
    {

        CTools.SetBoxCollider(ggsc.gameObject, true);
        CTools.SetButtonCanOnClick(ggsc.gameObject, true);
        CTools.SetBoxCollider(gameObject, true);
        // Cancel also re-enables the top bar buttons blocked before the dialog opened.
        m_GGC.gameShowTopData.SetButtonCanOnClick(true);
 
    }

    

    /// <summary>
    /// 购买银币
    /// </summary>
    void BuySliver()
    {
        //直接购买
        if (GlobalGameDate.Gold >= buyneetnum) //采用现金购买银币
        {
            GlobalGameDate.Gold -= buyneetnum;       //扣除金币
            GlobalGameDate.Silver += (buygoldnum + buygoldextranum); //增加银币
            GlobalGameDate.SaveGold();
        }
        else//提示现金购买
        {
            // Blocks shop input and the top bar until the dialog calls back.
            CTools.SetBoxCollider(ggsc.gameObject, false);
            CTools.SetButtonCanOnClick(ggsc.gameObject, false);
            m_GGC.gameShowTopData.SetButtonCanOnClick(false);
            m_GGC.UI_SureBuy(gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    void BuyEnergy()
    {
        if (GlobalGameDate.Gold >= buyneetnum) //采用现金购买体力
        {
            GlobalGameDate.Gold -= buyneetnum;       //扣除金币
            // Adds the pack amount to slot buygoldextranum, then refreshes the controller's energy
            // view.
            GlobalGameDate.CrudeOilPacks[buygoldextranum] += buygoldnum; //增加体力
            GlobalGameDate.SaveGold();
            GlobalGameDate.SaveGoods();
            ggsc.EnergyViewRefrash();                       //刷新体力界面
        }
        else//提示现金购买
        {
            CTools.SetBoxCollider(ggsc.gameObject, false);
            CTools.SetButtonCanOnClick(ggsc.gameObject, false);
            m_GGC.gameShowTopData.SetButtonCanOnClick(false);
            m_GGC.UI_SureBuy(gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }



    void OnBuyOnClick(GameObject go)
    {
        // ItemIndex values other than 0 to 2 do nothing on click.
        switch (ItemIndex)
        {
            
            case 0:
                BuyGold();
                break;
            case 1://直接购买银币
                BuySliver();
                break;
            case 2:
                BuyEnergy();
                break;


        }

    }



    // Update is called once per frame
    void Update () {
	}
}
