/*
 * Shop tile selling one wrestler tier (level 0 to 5) at a stat factor that steps through 1, 10, 50
 * and 100 with each purchase. SetData copies the catalogue card, multiplies its four stats by the
 * factor, builds the card view once and prices it in coins (levels 1 to 3) or gems (4 and 5), less
 * a discount for the factor. IBuyed checks the card limit and the balance, adds a copy of the
 * card, saves the next factor in PlayerPrefs and calls SetData again. The tile locks after the
 * 100x purchase. Level 0 is offered through a video ad instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class WrestlerShopElement : MonoBehaviour
{
    public Transform Root;
    public Text Caption;
    public Text pricetxt;
    /// <summary>
    /// Final price after discount; level 0 sets none.
    /// </summary>
    public int price;
    WrestlerCard SO_temp;
    int r;
    /// <summary>
    /// 0 means coins, 1 gems.
    /// </summary>
    int PriceType;
    Image Myim;
    public Sprite LockIm;
    Button mybtn;
    public GameObject DiscountPanel;
    public Text DiscountTxt;
    public Text PowerTxt;
    string myid;
    int myfactor;
    public Wrestler w;
    int mylevel;
    public GameObject BuyedPanel;
    public GameObject Im;
    public GameObject PriceObj;
    // Start is called before the first frame update
    void Start()
    {
        Myim = GetComponent<Image>();
        mybtn = GetComponent<Button>();
    }
    /// <summary>
    /// Integer division drops digits instead of rounding: 15999 shows "15k" and 2500000 shows "2m".
    /// Values up to 9999 keep group separators, e.g. "1,500".
    /// </summary>
    void ExchangeNum(Text Txt,int num)
    {
        if(num>1000000)
        {
            num = num / 1000000;
            Txt.text = string.Format("{0:#,###0}", num) + "m";
        }
        else if (num > 9999)
        {
            num = num / 1000;
            Txt.text = string.Format("{0:#,###0}", num) + "k";
        }
        else
        {
            Txt.text = string.Format("{0:#,###0}", num);
        }
    }
    /// <summary>
    /// Kept between calls, so a factor not listed below keeps the previous discount.
    /// </summary>
    float discount;
    public void SetData(int level, string id,int powerfactor)
    {
        if (level > 0)
        {
           
            // Discount by factor: 1 or less gets none, 10 gets 20%, 50 gets 30% and 100 gets 40%.
            // Level 0 skips the discount and factor captions.
            if (powerfactor <=1)
            {
                discount = 0;
                DiscountPanel.SetActive(false);
            }
            else if(powerfactor == 10)
            {
                discount = 0.2f;
                DiscountPanel.SetActive(true);
            }
            else if (powerfactor == 50)
            {
                discount = 0.3f;
                DiscountPanel.SetActive(true);
            }
            else if (powerfactor == 100)
            {
                discount = 0.4f;
                DiscountPanel.SetActive(true);
            }
            // E.g. 0.3 shows "%30".
            DiscountTxt.text = "%" + (discount*100).ToString();
            PowerTxt.text = powerfactor.ToString() +" برابر";
        }
        mylevel = level;
        myid = id;
        myfactor = powerfactor;
        // w is rebuilt from the catalogue on each call and then scaled, so factor 10 turns TEC 50
        // into 500.
        w.Clone(LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == id)));
        w.TEC *= powerfactor;
        w.SPD *= powerfactor;
        w.STA *= powerfactor;
        w.GEN *= powerfactor;
        // The card view is built only on the first call; later calls take the else branch and
        // reuse SO_temp.
        if (Root.childCount < 1)
        {
            if (mylevel == 0)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "c1"));
                }
                // CardsPrefab is indexed by level.
                SO_temp = Instantiate(GuiManager.ins.CardsMenu.GetComponent<MyCardsMenu>().CardsPrefab[0], Root);
                SO_temp.SetData(w);
                SO_temp.CardbackIm.GetComponent<Button>().enabled = false;
            }
            else if (mylevel == 1)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "p1"));
                }
                SO_temp = Instantiate(GuiManager.ins.CardsMenu.GetComponent<MyCardsMenu>().CardsPrefab[1], Root);
                SO_temp.SetData(w);
                SO_temp.CardbackIm.GetComponent<Button>().enabled = false;
                // Base prices are 1500, 4000 and 9000 coins for levels 1 to 3, and 500 and 1000
                // gems for levels 4 and 5, each times the factor.
                price = 1500 * powerfactor;
                PriceType = 0;
            }
            else if (mylevel == 2)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "up1"));
                }
                SO_temp = Instantiate(GuiManager.ins.CardsMenu.GetComponent<MyCardsMenu>().CardsPrefab[2], Root);
                SO_temp.SetData(w);
                SO_temp.CardbackIm.GetComponent<Button>().enabled = false;
                price = 4000 * powerfactor;
                PriceType = 0;
            }
            else if (mylevel == 3)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "l1"));
                }
                SO_temp = Instantiate(GuiManager.ins.CardsMenu.GetComponent<MyCardsMenu>().CardsPrefab[3], Root);
                SO_temp.SetData(w);
                SO_temp.CardbackIm.GetComponent<Button>().enabled = false;
                price = 9000 * powerfactor;
                PriceType = 0;
            }
            else if (mylevel == 4)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "ul1"));
                }
                SO_temp = Instantiate(GuiManager.ins.CardsMenu.GetComponent<MyCardsMenu>().CardsPrefab[4], Root);
                SO_temp.SetData(w);
                SO_temp.CardbackIm.GetComponent<Button>().enabled = false;
                PriceType = 1;
                price = 500 * powerfactor;
            }
            else if (mylevel == 5)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "m1"));
                }
                price = 1000 * powerfactor;
                PriceType = 1;
                SO_temp = Instantiate(GuiManager.ins.CardsMenu.GetComponent<MyCardsMenu>().CardsPrefab[5], Root);
                SO_temp.SetData(w);
                SO_temp.CardbackIm.GetComponent<Button>().enabled = false;
            }
            // Level 0 sets no price here, so only priced tiers get the discount and text. E.g.
            // level 3 at factor 10: 9000 x 10 = 90000, less 20% = 72000, shown as "72k".
            if (price > 1)
            {
                price = Mathf.RoundToInt(price * (1 - discount));
               
                ExchangeNum(pricetxt, price);
            }
        
        }
        else
        {
            // Reprices an existing card view in one step, e.g. level 5 at factor 100 is 1000 x 100
            // x 0.6 = 60000 gems. Level 0 is not repriced.
            if (mylevel == 5)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "m1"));
                }
                price = Mathf.RoundToInt(1000 * powerfactor * (1 - discount));
                PriceType = 1;
                SO_temp.SetData(w);
                ExchangeNum(pricetxt, price);
            }
            else if (mylevel == 4)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "ul1"));
                }
                price = Mathf.RoundToInt(500 * powerfactor * (1 - discount));
                PriceType = 1;
                SO_temp.SetData(w);
                ExchangeNum(pricetxt, price);
            }
            else if (mylevel == 3)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "l1"));
                }
                price = Mathf.RoundToInt(9000 * powerfactor * (1 - discount));
                PriceType = 0;
                SO_temp.SetData(w);
                ExchangeNum(pricetxt, price);

            }
            else if (mylevel == 2)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "up1"));
                }
                price = Mathf.RoundToInt(4000 * powerfactor * (1 - discount));
                PriceType = 0;
                SO_temp.SetData(w);
                ExchangeNum(pricetxt, price);

            }
            else if (mylevel == 1)
            {
                if (w == null)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => (a.Id == "p1"));
                }
                price = Mathf.RoundToInt(1500 * powerfactor * (1 - discount));
                PriceType = 0;
                SO_temp.SetData(w);
                ExchangeNum(pricetxt, price);

            }
            
        }
    }
    public void IBuyed()
    {
        // Level 0 hands the shown card to the ad controller and asks for a card video instead of
        // charging.
        if (mylevel == 0)
        {
            ADSCtrl.ins.Adwrestler = SO_temp.mydata;
            ADSCtrl.ins.ReqVideoAds(ADSCtrl.adstype.GetCard);
        }
        else
        {
            // The limit counts the card about to be added, so at a limit of 100, owning 99 still
            // allows a buy.
            if (LocalDataCtrl.ins.Profile.MyCards.Count + 1 <= EncryptDecrypt.ins.CardCountLimit)
            {
                if (PriceType == 1)
                {
                    if (LocalDataCtrl.ins.Profile.gem.GetInt() >= price)
                    {
                        // The bought card is a separate Wrestler, so SetData below rewriting w for
                        // the next factor leaves it as shown.
                        Wrestler newCard = new Wrestler();
                        newCard.Clone(SO_temp.mydata);
                        // The third argument is 0 on this gem path and 1 on the coin path.
                        EncryptDecrypt.ins.AddCard(newCard, price, 0);
                        // Each buy moves the tile to the next factor and saves it under
                        // "CardFactor" plus the level, e.g. "CardFactor3" = 50 after buying at 10.
                        if (myfactor == 1)
                        {
                            SetData(mylevel, myid, 10);
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 10);
                        }
                        else if (myfactor == 10)
                        {
                            SetData(mylevel, myid, 50);
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 50);
                        }
                        else if (myfactor == 50)
                        {
                            SetData(mylevel, myid, 100);
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 100);
                        }
                        else if (myfactor == 100)
                        {
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 100);
                            BuyedPanel.SetActive(true);
                            Im.SetActive(false);
                            PriceObj.SetActive(false);
                            Myim.sprite = LockIm;
                            mybtn.enabled = false;
                        }
                        LocalDataCtrl.ins.cardmenu.MustGiveFromFirst = true;
                        GuiManager.ins.PreMatchWin.MustGiveFromFirst = true;
                        EncryptDecrypt.ins.Shopcontroler.WrestlerBuyWindow.SetActive(false);
                        // The success message appears only in Persian; in other languages the
                        // window just closes.
                        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.FA)
                        {
                            GuiManager.ins.Msgctrl.InfoMsg("خرید موفق", "تبریک خرید با موفقیت انجام شد ");
                        }
                        // Only gem purchases are logged as a resource sink.
                        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Gem", price, "Shop", "WrestlerGem");

                    }
                    else
                    {
                        GuiManager.ins.Msgctrl.InfoMsg("کمبود الماس", "الماس شما برای خرید کافی نیست!");
                    }
                }
                // A separate if, not an else; gem tiers keep PriceType 1 and skip it.
                if (PriceType == 0)
                {
                    // Coins are read as long, gems as int.
                    if (LocalDataCtrl.ins.Profile.coin.GetLong() >= price)
                    {
                        Wrestler newCard = new Wrestler();
                        newCard.Clone(SO_temp.mydata);
                        EncryptDecrypt.ins.AddCard(newCard, price, 1);
                        if (myfactor == 1)
                        {
                            SetData(mylevel, myid, 10);
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 10);
                        }
                        else if (myfactor == 10)
                        {
                            SetData(mylevel, myid, 50);
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 50);
                        }
                        else if (myfactor == 50)
                        {
                            SetData(mylevel, myid, 100);
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 100);
                        }
                        else if (myfactor == 100)
                        {
                            PlayerPrefs.SetInt("CardFactor" + mylevel, 100);
                            BuyedPanel.SetActive(true);
                            Im.SetActive(false);
                            PriceObj.SetActive(false);
                            Myim.sprite = LockIm;
                            mybtn.enabled = false;
                        }
                        LocalDataCtrl.ins.cardmenu.MustGiveFromFirst = true;
                        GuiManager.ins.PreMatchWin.MustGiveFromFirst = true;
                        EncryptDecrypt.ins.Shopcontroler.WrestlerBuyWindow.SetActive(false);
                        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.FA)
                        {
                            GuiManager.ins.Msgctrl.InfoMsg("خرید موفق", "تبریک خرید با موفقیت انجام شد ");
                        }
                    }
                    else
                    {
                        GuiManager.ins.Msgctrl.InfoMsg("کمبود سکه", "سکه شما برای خرید کافی نیست!");
                    }
                }
            }
            else
            {
                GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از " + EncryptDecrypt.ins.CardCountLimit.ToString(), "تعداد کارت های شما پس از خرید بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");
            }
        }
    }
}
