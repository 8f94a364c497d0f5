/*
 * Drives the shop screen: a daily rotation of six wrestler cards, a free daily currency or pack
 * gift, the card purchase window and the ad buttons. OnEnable locks the shop until the onboarding
 * level reaches 8 and otherwise calls SetShopWrestler. That method works from the server time
 * shifted by four and a half hours, rolls new cards and a new gift at most once per shifted day,
 * and stores them in PlayerPrefs so reopening shows the same set. BuyGift credits the gift using
 * the GiftType and giftCount left by SetShopWrestler, and YesBuy buys the slot that
 * ShowWrestlerWin recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one shop entry parsed from a string in the order type, id, price id, count; Serializable
/// lets Unity save and show a list of these in the inspector.
/// </summary>
[System.Serializable]
public class ShopCardData
{
    public string CardType;
    public string CardID;
    public string PriceId;
    public int Count;
    /// <summary>
    /// Splits on commas, so "a,b,c,3" gives CardType a, CardID b, PriceId c and Count 3. An empty
    /// string or the text "null" leaves every field unchanged. Fewer than four parts throws an
    /// index error, and a non-numeric fourth part makes int.Parse throw.
    /// </summary>
    public void SetListFromstring(string s)
    {
        if(s!="" && s!="null")
        {
            string[] itms = s.Split(','); 
            this.CardType= itms[0];
            this.CardID= itms[1];
            this.PriceId= itms[2];
            this.Count= int.Parse(itms[3]);
        }
    }
}
public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Panels switched on one after another by ActivePanels when the shop opens.
    /// </summary>
    public GameObject[] AllPanel;
    public List<ShopCardData> AllShopCard=new List<ShopCardData>();
    
    public Sprite NormalBtn;
    public Sprite SelectedBtn;
    /// <summary>
    /// Six daily card slots whose indexes run opposite to the tiers: element 0 holds tier 5 (the
    /// M_cardId card) and element 5 holds tier 0 (the C_cardId card).
    /// </summary>
    public WrestlerShopElement[] WrestlerShopelement;
    public Text DailyDealTimeTxt;
    int DailyDealTime;
    int h;
    int m;
    int s;
    string h_str;
    string M_str;
    string S_str;
    int r;
    /// <summary>
    /// Server time shifted by four and a half hours; SetShopWrestler sets it, and the countdown and
    /// the once-a-day checks read it.
    /// </summary>
    public System.DateTime NowDate;
    int remaintime;
    public Text GiftCountTxt;
    public GameObject GiftCurrencyPanel;
    /// <summary>
    /// Amount that BuyGift credits; it is set only inside SetShopWrestler, either from a fresh roll
    /// or from PlayerPrefs giftCounts.
    /// </summary>
    int giftCount;
    /// <summary>
    /// Compared with Cureency_Type values and stored in PlayerPrefs GiftTypes, so BuyGift and later
    /// opens use the same roll.
    /// </summary>
    public int GiftType;
    public Sprite[] AllCureSp;
    public Image CureIm;
    
    public GameObject DailyGiftNotif;
    public GameObject WrestlertBuyWin;
    System.DateTime LastGetRewardDate;
    public GameObject PackPanel;
    public GameObject CurPanel;
    public bool IsEn;
    public GameObject ShopLock;
    public GameObject ShopObj;
    public GameObject StarterPackOffer;
    /// <summary>
    /// When this is true and AllServerWrestler has more than five entries, the six slots show the
    /// server ids instead of locally rolled ones.
    /// </summary>
    public bool IsGetWrestlerFromServer;
    public string[] AllServerWrestler;
    public Image GiftBackIm;
    public Sprite NormalBack;
    public Sprite GivedBack;
    public Button GiftBtn;
    public Text GiftPriceCapTxt;
    public ScrollRect MyScroll;
    float start;
    public Transform WrestlerWinRoot;
    WrestlerCard temp;
    /// <summary>
    /// Index into WrestlerShopelement, set by ShowWrestlerWin and bought by YesBuy.
    /// </summary>
    int selected;
    public Text WinGemPriceTxt;
    public Text WinCoinPriceTxt;
    public GameObject WinGemBtn;
    public GameObject WinCoinBtn;
    public GameObject WrestlerBuyWindow;
    /// <summary>
    /// Starts a new daily rotation: it resets the six CardFactor values to 1, marks the gift as not
    /// taken and rolls one card id per tier. Unity's integer Random.Range excludes its upper bound,
    /// so C ids run c1 to c48, P p1 to p38, UP up1 to up41, L l1 to l27, UL ul1 to ul17 and M m1 to
    /// m13. The ids are saved to PlayerPrefs so SetShopWrestler can redraw the same cards later.
    /// </summary>
    void SetNewWrestler()
    {
        PlayerPrefs.SetInt("CardFactor0",1);
        PlayerPrefs.SetInt("CardFactor1",1);
        PlayerPrefs.SetInt("CardFactor2",1);
        PlayerPrefs.SetInt("CardFactor3",1);
        PlayerPrefs.SetInt("CardFactor4",1);
        PlayerPrefs.SetInt("CardFactor5",1);
        PlayerPrefs.SetString("gift","DontGived");


        r=Random.Range(1,49);

        if (IsGetWrestlerFromServer)
        {
            if(AllServerWrestler.Length>5)
            {
                // The server list index mirrors the slot: AllServerWrestler[5] goes to element 0
                // and AllServerWrestler[0] goes to element 5.
                WrestlerShopelement[0].SetData(5,AllServerWrestler[5],PlayerPrefs.GetInt("CardFactor5",1));
                WrestlerShopelement[1].SetData(4,AllServerWrestler[4],PlayerPrefs.GetInt("CardFactor4",1));
                WrestlerShopelement[2].SetData(3,AllServerWrestler[3],PlayerPrefs.GetInt("CardFactor3",1));
                
                WrestlerShopelement[3].SetData(2,AllServerWrestler[2],PlayerPrefs.GetInt("CardFactor2",1));
                WrestlerShopelement[4].SetData(1,AllServerWrestler[1],PlayerPrefs.GetInt("CardFactor1",1));
                WrestlerShopelement[5].SetData(0,AllServerWrestler[0],PlayerPrefs.GetInt("CardFactor0",1));
            }
            else
            {
                // With too few server entries, this falls back to the same local roll as the
                // branch below.
                PlayerPrefs.SetString("C_cardId","c"+r.ToString());

                r=Random.Range(1,39);
                PlayerPrefs.SetString("P_cardId","p"+r.ToString());

                r=Random.Range(1,42);
                PlayerPrefs.SetString("UP_cardId","up"+r.ToString());

                r=Random.Range(1,28);
                PlayerPrefs.SetString("L_cardId","l"+r.ToString());

                r=Random.Range(1,18);
                PlayerPrefs.SetString("UL_cardId","ul"+r.ToString());
                
                r=Random.Range(1,14);
                PlayerPrefs.SetString("M_cardId","m"+r.ToString());

                // Reading back the ids that were just stored keeps the displayed cards identical
                // to what later opens will load.
                WrestlerShopelement[0].SetData(5,PlayerPrefs.GetString("M_cardId","m1"),PlayerPrefs.GetInt("CardFactor5",1));
                WrestlerShopelement[1].SetData(4,PlayerPrefs.GetString("UL_cardId","ul1"),PlayerPrefs.GetInt("CardFactor4",1));
                WrestlerShopelement[2].SetData(3,PlayerPrefs.GetString("L_cardId","l1"),PlayerPrefs.GetInt("CardFactor3",1));
                
                WrestlerShopelement[3].SetData(2,PlayerPrefs.GetString("UP_cardId","up1"),PlayerPrefs.GetInt("CardFactor2",1));
                WrestlerShopelement[4].SetData(1,PlayerPrefs.GetString("P_cardId","p1"),PlayerPrefs.GetInt("CardFactor1",1));
                WrestlerShopelement[5].SetData(0,PlayerPrefs.GetString("C_cardId","c1"),PlayerPrefs.GetInt("CardFactor0",1));
            }
        }
        else
        {
            PlayerPrefs.SetString("C_cardId","c"+r.ToString());

            r=Random.Range(1,39);
            PlayerPrefs.SetString("P_cardId","p"+r.ToString());

            r=Random.Range(1,42);
            PlayerPrefs.SetString("UP_cardId","up"+r.ToString());

            r=Random.Range(1,28);
            PlayerPrefs.SetString("L_cardId","l"+r.ToString());

            r=Random.Range(1,18);
            PlayerPrefs.SetString("UL_cardId","ul"+r.ToString());
            
            r=Random.Range(1,14);
            PlayerPrefs.SetString("M_cardId","m"+r.ToString());

            WrestlerShopelement[0].SetData(5,PlayerPrefs.GetString("M_cardId","m1"),PlayerPrefs.GetInt("CardFactor5",1));
            WrestlerShopelement[1].SetData(4,PlayerPrefs.GetString("UL_cardId","ul1"),PlayerPrefs.GetInt("CardFactor4",1));
            WrestlerShopelement[2].SetData(3,PlayerPrefs.GetString("L_cardId","l1"),PlayerPrefs.GetInt("CardFactor3",1));
            
            WrestlerShopelement[3].SetData(2,PlayerPrefs.GetString("UP_cardId","up1"),PlayerPrefs.GetInt("CardFactor2",1));
            WrestlerShopelement[4].SetData(1,PlayerPrefs.GetString("P_cardId","p1"),PlayerPrefs.GetInt("CardFactor1",1));
            WrestlerShopelement[5].SetData(0,PlayerPrefs.GetString("C_cardId","c1"),PlayerPrefs.GetInt("CardFactor0",1));
        }

        
    }

    /// <summary>
    /// The whole body runs only while PlayerPrefs giftgived is 0; BuyGift sets it to 1.
    /// </summary>
    public void SetShopWrestler()
    {
        if(PlayerPrefs.GetInt("giftgived",0)==0)
        {
            // Adds 4*3600+30*60 = 16200 seconds to the server Unix time, so day boundaries and the
            // countdown follow that shifted clock.
            NowDate=new System.DateTime(1970,1,1,0,0,0).AddSeconds(LocalDataCtrl.ins.NowUnix+(60*60*4)+30*60);
            // Only a positive LastGetReward replaces LastGetRewardDate; otherwise the field keeps
            // its current value, which is DateTime's default unless BuyGift has set it.
            if(LocalDataCtrl.ins.Profile.LastGetReward.GetInt()>0)
                LastGetRewardDate=new System.DateTime(1970,1,1,0,0,0).AddSeconds(LocalDataCtrl.ins.Profile.LastGetReward.GetInt()+(60*60*4)+30*60);
            PlayerPrefs.SetInt("MyLastDay",NowDate.Day);
            // The hours and minutes to midnight come out indirectly. At 10:20, remaintime is
            // 1440-600+20 = 860, so h = 14 and m = 60-20 = 40, and the text shows h-1, giving 13h
            // 40min. At 10:00, m would be 60, and it is clamped to 59.
            remaintime=24*60-NowDate.Hour*60+NowDate.Minute;
            if(remaintime<=1)
            {
                SetNewWrestler();
                DailyDealTimeTxt.text=" چند لحظه دیگر ";
                
            }
            else if(remaintime<60)
            {
                DailyDealTimeTxt.text=remaintime.ToString()+" دقیقه دیگر ";
            }
            else
            {
                h=remaintime/60;
                m=60-(remaintime%60);
                if(m>=60)
                    m=59;
                if(IsEn)
                    DailyDealTimeTxt.text=(h-1).ToString()+"h  "+m.ToString()+"min";
                else
                    DailyDealTimeTxt.text=(h-1).ToString()+"  ساعت و  "+m.ToString()+" دقیقه دیگر ";
            }


            // The reward was last taken on a different shifted day, so the gift is offered as
            // free.
            if(LastGetRewardDate.Date!=NowDate.Date)
            {
                // The stored type and count load first, so opening the shop twice on one day shows
                // the same gift without rolling again.
                GiftType=PlayerPrefs.GetInt("GiftTypes",1);

                // The notification appears only once the onboarding level is 8 or more.
                if(PlayerPrefs.GetInt("OnBoardingLevel",-1)>=8)
                    DailyGiftNotif.SetActive(true);
                GiftBackIm.sprite=NormalBack;
                if(IsEn)
                    GiftPriceCapTxt.text="FREE";
                else
                    GiftPriceCapTxt.text="رایگان";
                GiftBtn.enabled=true;
                GiftCountTxt.text=PlayerPrefs.GetInt("giftCounts",10).ToString();
                giftCount=PlayerPrefs.GetInt("giftCounts",10);
                // The gift and the daily cards are rolled once a day, not on every open.
                if(PlayerPrefs.GetInt("LastDayRewardSet",-1)!=(NowDate-new System.DateTime(1970,1,1)).Days)
                {
                SetNewWrestler();
                // Stores the number of shifted days since 1970; any time on the same shifted day
                // gives the same number, so the check above stays false until the next day.
                PlayerPrefs.SetInt("LastDayRewardSet",(NowDate-new System.DateTime(1970,1,1)).Days);


                // Picks an integer from 0 to 3 (the upper bound is excluded) and stores it, so
                // later opens and BuyGift agree on the type.
                GiftType=Random.Range(0,4);
                PlayerPrefs.SetInt("GiftTypes",GiftType);

                if(GiftType==(int)Cureency_Type.Coin)
                {
                    // The coin gift is 150 to 249 plus the player's level, capped at 700; for
                    // example, a roll of 200 at level 30 gives 230.
                    giftCount=Random.Range(150,250)+LocalDataCtrl.ins.Profile.level.GetInt();
                    CureIm.sprite=AllCureSp[0];
                    if(giftCount>700)
                        giftCount=700;
                    PlayerPrefs.SetInt("giftCounts",giftCount);
                    GiftCurrencyPanel.SetActive(true);
                    GiftCountTxt.text=giftCount.ToString();
                    PackPanel.SetActive(false);
                    CurPanel.SetActive(true);
                }
                else if(GiftType==(int)Cureency_Type.Gem)
                {
                    CureIm.sprite=AllCureSp[1];
                    // The gem gift is 7 to 9 plus the level, capped at 15; at level 10, a roll of
                    // 8 gives 18, which is clamped to 15.
                    giftCount=Random.Range(7,10)+LocalDataCtrl.ins.Profile.level.GetInt();
                    if(giftCount>15)
                        giftCount=15;
                    PlayerPrefs.SetInt("giftCounts",giftCount);
                    GiftCurrencyPanel.SetActive(true);
                    GiftCountTxt.text=giftCount.ToString();
                    PackPanel.SetActive(false);
                    CurPanel.SetActive(true);
                }
                else if(GiftType==(int)Cureency_Type.Energy)
                {
                    CureIm.sprite=AllCureSp[2];
                    // The energy gift is 15 to 29 plus the level, capped at 30.
                    giftCount=Random.Range(15,30)+LocalDataCtrl.ins.Profile.level.GetInt();
                    
                    if(giftCount>30)
                        giftCount=30;
                    PlayerPrefs.SetInt("giftCounts",giftCount);
                    GiftCurrencyPanel.SetActive(true);
                    GiftCountTxt.text=giftCount.ToString();
                    PackPanel.SetActive(false);
                    CurPanel.SetActive(true);
                }
                else if(GiftType==(int)Cureency_Type.Fanz)
                {
                    // This type shows the pack panel instead of a currency amount; BuyGift opens a
                    // pack for it.
                    PackPanel.SetActive(true);
                    CurPanel.SetActive(false);
                }
                }
                string g=PlayerPrefs.GetString("gift","DontGived");
                // Runs whether or not a new roll happened, leaving the gift button enabled and
                // labelled as free.
                GiftBackIm.sprite=NormalBack;
                if(IsEn)
                    GiftPriceCapTxt.text="FREE";
                else
                    GiftPriceCapTxt.text="رایگان";
                GiftBtn.enabled=true;
            }
            else
            {
                // The gift was already taken on this shifted day: this shows the collected state,
                // disables the button and redraws only the icon for the stored type.
                GiftBackIm.sprite=GivedBack;
                if(IsEn)
                    GiftPriceCapTxt.text="COLLECTED";
                else
                    GiftPriceCapTxt.text="خریداری شده";
                GiftBtn.enabled=false;
                PackPanel.SetActive(false);
                CurPanel.SetActive(false);
                GiftType=PlayerPrefs.GetInt("GiftTypes",1);
                if(GiftType==(int)Cureency_Type.Coin)
                {
                    CureIm.sprite=AllCureSp[0];
                    CurPanel.SetActive(true);
                }
                else if(GiftType==(int)Cureency_Type.Gem)
                {
                    CureIm.sprite=AllCureSp[1];
                    CurPanel.SetActive(true);
                }
                else if(GiftType==(int)Cureency_Type.Energy)
                {
                    CureIm.sprite=AllCureSp[2];
                    CurPanel.SetActive(true);
                }
                else if(GiftType==(int)Cureency_Type.Fanz)
                {
                    PackPanel.SetActive(true);
                }
                // The notification stays hidden until the shifted date moves past the last reward
                // date.
                DailyGiftNotif.SetActive(false);
                GiftCountTxt.text=PlayerPrefs.GetInt("giftCounts",10).ToString();
            }
  
            //--------------------------------add wrestler
            if (IsGetWrestlerFromServer)
            {
                // Redraws the six slots on every open, from the server list or from the stored
                // ids, so the daily cards stay the same until SetNewWrestler runs again.
                if(AllServerWrestler.Length>5)
                {
                    WrestlerShopelement[0].SetData(5,AllServerWrestler[5],PlayerPrefs.GetInt("CardFactor5",1));
                    WrestlerShopelement[1].SetData(4,AllServerWrestler[4],PlayerPrefs.GetInt("CardFactor4",1));
                    WrestlerShopelement[2].SetData(3,AllServerWrestler[3],PlayerPrefs.GetInt("CardFactor3",1));
                    
                    WrestlerShopelement[3].SetData(2,AllServerWrestler[2],PlayerPrefs.GetInt("CardFactor2",1));
                    WrestlerShopelement[4].SetData(1,AllServerWrestler[1],PlayerPrefs.GetInt("CardFactor1",1));
                    WrestlerShopelement[5].SetData(0,AllServerWrestler[0],PlayerPrefs.GetInt("CardFactor0",1));
                }
                else
                {
                    WrestlerShopelement[0].SetData(5,PlayerPrefs.GetString("M_cardId","m1"),PlayerPrefs.GetInt("CardFactor5",1));
                    WrestlerShopelement[1].SetData(4,PlayerPrefs.GetString("UL_cardId","ul1"),PlayerPrefs.GetInt("CardFactor4",1));
                    WrestlerShopelement[2].SetData(3,PlayerPrefs.GetString("L_cardId","l1"),PlayerPrefs.GetInt("CardFactor3",1));
                    
                    WrestlerShopelement[3].SetData(2,PlayerPrefs.GetString("UP_cardId","up1"),PlayerPrefs.GetInt("CardFactor2",1));
                    WrestlerShopelement[4].SetData(1,PlayerPrefs.GetString("P_cardId","p1"),PlayerPrefs.GetInt("CardFactor1",1));
                    WrestlerShopelement[5].SetData(0,PlayerPrefs.GetString("C_cardId","c1"),PlayerPrefs.GetInt("CardFactor0",1));
                }
            }
            else
            {
                WrestlerShopelement[0].SetData(5,PlayerPrefs.GetString("M_cardId","m1"),PlayerPrefs.GetInt("CardFactor5",1));
                WrestlerShopelement[1].SetData(4,PlayerPrefs.GetString("UL_cardId","ul1"),PlayerPrefs.GetInt("CardFactor4",1));
                WrestlerShopelement[2].SetData(3,PlayerPrefs.GetString("L_cardId","l1"),PlayerPrefs.GetInt("CardFactor3",1));
                
                WrestlerShopelement[3].SetData(2,PlayerPrefs.GetString("UP_cardId","up1"),PlayerPrefs.GetInt("CardFactor2",1));
                WrestlerShopelement[4].SetData(1,PlayerPrefs.GetString("P_cardId","p1"),PlayerPrefs.GetInt("CardFactor1",1));
                WrestlerShopelement[5].SetData(0,PlayerPrefs.GetString("C_cardId","c1"),PlayerPrefs.GetInt("CardFactor0",1));
            }

            
        }

    }

    public void GotoShopAd()
    {
    }

    /// <summary>
    /// Turns each panel on with a 0.4 second gap; with five panels, the last one appears 1.6
    /// seconds after the first.
    /// </summary>
    IEnumerator ActivePanels()
    {
        for(int i=0;i<AllPanel.Length;i++)
        {
            AllPanel[i].SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Marks the gift as taken (giftgived set to 1, gift set to Gived, LastGetRewardDate set to now
    /// on the shifted clock) and switches the button to collected. It then credits giftCount of the
    /// stored GiftType. It relies on the GiftType and giftCount set by an earlier SetShopWrestler
    /// call on this object.
    /// </summary>
    public void BuyGift()
    {
        PlayerPrefs.SetInt("giftgived",1);
        LastGetRewardDate=new System.DateTime(1970,1,1,0,0,0).AddSeconds(LocalDataCtrl.ins.NowUnix+(60*60*4)+30*60);
        PlayerPrefs.SetString("gift","Gived");
        GiftBackIm.sprite=GivedBack;
        if(IsEn)
            GiftPriceCapTxt.text="COLLECTED";
        else
            GiftPriceCapTxt.text="خریداری شده";
        GiftBtn.enabled=false;
        // EncryptDecrypt is told about the gift before the currency is credited below.
        EncryptDecrypt.ins.GetGift();
        if(GiftType==(int)Cureency_Type.Coin)
        {
            GuiManager.ins.GamerDatapanel.AddCoinToServer(giftCount);
            // JustAddCur is set before JustAddCoin runs, and the same order is used for gems and
            // energy below.
            GuiManager.ins.MenuPackOpener.JustAddCur=true;
            GuiManager.ins.MenuPackOpener.JustAddCoin(giftCount);
        }
        else if(GiftType==(int)Cureency_Type.Gem)
        {
            GuiManager.ins.GamerDatapanel.AddGemToServer(giftCount);
            GuiManager.ins.MenuPackOpener.JustAddCur=true;
            GuiManager.ins.MenuPackOpener.JustAddGem(giftCount);
        }
        else if(GiftType==(int)Cureency_Type.Energy)
        {
            GuiManager.ins.GamerDatapanel.AddEnergyToServer(giftCount);
            GuiManager.ins.MenuPackOpener.JustAddCur=true;
            GuiManager.ins.MenuPackOpener.JustAddEnergy(giftCount);
        }
        else if(GiftType==(int)Cureency_Type.Fanz)
        {
            // The pack gift opens a pack with the coin licence type instead of adding currency.
            GuiManager.ins.MenuPackOpener.BuyPack((int)Licence_Type.coin);
        }
    }
    /// <summary>
    /// Shows the loading overlay, starts the staggered panel reveal, and then either locks the shop
    /// (onboarding level below 8) or builds it. The overlay is hidden again at the end of this same
    /// call.
    /// </summary>
    private void OnEnable()
    {
        GuiManager.ins.Loading.SetActive(true);
        StartCoroutine("ActivePanels");
        if(PlayerPrefs.GetInt("OnBoardingLevel",0)<8)
        {
            ShopLock.SetActive(true);
            ShopObj.SetActive(false);
        }
        else
        {
            ShopLock.SetActive(false);
            ShopObj.SetActive(true);
            SetShopWrestler();
            // Runs after SetShopWrestler, so any notification that method turned on is hidden
            // while the shop is open.
            DailyGiftNotif.SetActive(false);
            StartCoroutine("GoTopIndexShop");
            // The special offer name falls back to Starter when none was saved.
            OfferManager.ins.ShopSpecialOffer.ShowOfferWin(PlayerPrefs.GetString("LastSpecialOffer","Starter"));
            OfferManager.ins.ShopCardOffer.ShowOfferWin("CardOffer");
        }
        StarterPackOffer.SetActive(true);
        GuiManager.ins.Loading.SetActive(false);
    }

    


	/// <summary>
	/// Waits half a second for layout, then forces a canvas update so the scroll values match the
	/// current layout. If the list sits below 0.9 (1 is the top), it steps the vertical position up
	/// by 0.03 every 0.01 seconds; from 0.5, that takes 17 steps and ends at 0.98.
	/// </summary>
	IEnumerator GoTopIndexShop()
    {
        yield return new WaitForSeconds(0.5f);
        Canvas.ForceUpdateCanvases();
        float start=MyScroll.verticalNormalizedPosition;
        if(start<0.9f)
        {
            for(float i=start;i<1;i+=0.03f)
            {
                MyScroll.verticalNormalizedPosition=i;
                yield return new WaitForSeconds(0.01f);
            }
            Canvas.ForceUpdateCanvases();
        }

    }

    /// <summary>
    /// Opens the buy window for display button id and replaces any previous card preview with a new
    /// instance of CardsPrefab[id+1]. Ids 0 to 4 map to slots 4 to 0, and any other id keeps the
    /// previous tempid. For example, id 1 maps to slot 3, which holds the UP tier card, and because
    /// the id is below 3, it is priced in coins.
    /// </summary>
    public void ShowWrestlerWin(int id)
    {
        WrestlerBuyWindow.SetActive(true);
        
        if(WrestlerWinRoot.transform.childCount>0)
            Destroy(WrestlerWinRoot.transform.GetChild(0).gameObject);
        temp=Instantiate(LocalDataCtrl.ins.cardmenu.CardsPrefab[id+1],WrestlerWinRoot);


          if(id==0)
            tempid=4;
        else if(id==1)
            tempid=3;
        else if(id==2)
            tempid=2;
        else if(id==3)
            tempid=1;
        else if(id==4)
            tempid=0;
        selected=tempid;
        Wrestler w=new Wrestler();
        temp.SetData(WrestlerShopelement[tempid].w);


        if(id<3)
        {
            WinCoinBtn.SetActive(true);
            WinGemBtn.SetActive(false);
            ExchangeNum(WinCoinPriceTxt,WrestlerShopelement[tempid].price);
        }
        else
        {
            WinCoinBtn.SetActive(false);
            WinGemBtn.SetActive(true);
            ExchangeNum(WinGemPriceTxt,WrestlerShopelement[tempid].price);
        }

    }
    

    /// <summary>
    /// Shortens large prices with integer division: 2,500,000 becomes 2m, 25,600 becomes 25k and
    /// 9,999 stays 9,999. Exactly 1,000,000 is not over the first limit, so it shows as 1,000k.
    /// </summary>
    void ExchangeNum(Text Txt,int num)
    {
        if(num>1000000)
        {
            num=num/1000000;
            Txt.text=string.Format("{0:#,###0}",num)+"m";
        }
        else if(num>9999)
        {
            num=num/1000;
            Txt.text=string.Format("{0:#,###0}",num)+"k";
        }
        else
            Txt.text=string.Format("{0:#,###0}",num);
    }

    int tempid;
    public Scrollbar ScrollBar;

    /// <summary>
    /// Buys the slot remembered by ShowWrestlerWin, unless one more card would exceed
    /// EncryptDecrypt's card limit, in which case an info message showing that limit appears.
    /// </summary>
    public void YesBuy()
    {
        if(LocalDataCtrl.ins.Profile.MyCards.Count+1>EncryptDecrypt.ins.CardCountLimit)
            GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از "+EncryptDecrypt.ins.CardCountLimit.ToString(),"تعداد کارت های شما پس از باز کردن بسته بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");
        else
            WrestlerShopelement[selected].IBuyed();
    }






    /// <summary>
    /// Sends a video ad request of the AddCoin type to ADSCtrl; the energy button below does the
    /// same with EnergyAd.
    /// </summary>
    public void ShowCoinAd()
    {
        ADSCtrl.ins.ReqVideoAds(ADSCtrl.adstype.AddCoin);
    }
    public void ShowEnergyAd()
    {
        ADSCtrl.ins.ReqVideoAds(ADSCtrl.adstype.EnergyAd);
    }
}
