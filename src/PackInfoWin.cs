/*
 * Fills one pack details window in two modes and then acts on it. ShowBuyPack prepares a gem
 * purchase by pack id: it shows the price button and stores price, chooseCount and Selectedpack.
 * ShowPackWin describes an owned Pack by type: it shows the normal button and timer text and keeps
 * the Pack in TempPack. BuyPack checks the card limit and gem balance before passing Selectedpack
 * to the menu pack opener, while OpenPack opens TempPack. Both Show methods hide all three
 * AllPackDataPanel rows first, then enable the rows each pack lists through SetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackInfoWin : MonoBehaviour
{
    public Text NameTxt;
    public Text CoinTxt;
    public Text GemTxt;
    public Text TimeTxt;
    public Image PackImage;
    /// <summary>
    /// Indexed by pack id, and index 0 is never read here. IsEn picks PackSpriteEn only in the id 1
    /// purchase and in the common and TrainPack branches.
    /// </summary>
    public Sprite[] PackSprite;
    public Sprite[] PackSpriteEn;
    public Text Timetxt;
    public Text PricTxt;
    public GameObject NprmalBtn;
    public GameObject PriceBtn;
    /// <summary>
    /// Number of cards a pack adds. BuyPack uses it for the card limit check.
    /// </summary>
    int chooseCount;
    public bool IsEn;
    public GameObject GemPanel;
    public GameObject CoinPanel;
    /// <summary>
    /// Needs at least three entries, since both Show methods address indices 0 to 2.
    /// </summary>
    public PackData[] AllPackDataPanel;
    /// <summary>
    /// Set by ShowPackWin and opened by OpenPack.
    /// </summary>
    public Pack TempPack;
    /// <summary>
    /// Set only by ShowBuyPack and passed to the menu pack opener on purchase.
    /// </summary>
    int Selectedpack;
    void Start()
    {

    }
    /// <summary>
    /// Gem cost that BuyPack compares with the balance and reports to analytics.
    /// </summary>
    int price;
    public void ShowBuyPack(int id)
    {
        Selectedpack = id;

        // Every row is hidden first, so a pack with fewer rows does not show rows left over from
        // the previous call.
        GemPanel.SetActive(false);
        Timetxt.enabled = false;
        AllPackDataPanel[0].gameObject.SetActive(false);
        AllPackDataPanel[1].gameObject.SetActive(false);
        AllPackDataPanel[2].gameObject.SetActive(false);
        // Only ids 1 to 4 fill the window. Any other id still opens it with the price button, but
        // keeps the texts, price and chooseCount from the previous call.
        if (id == 1)
        {
            NameTxt.text = "بسته حرفه ای";
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("p", 2);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("c", 2);
            CoinTxt.text = "150 - 80";
            if (IsEn)
            {
                PackImage.sprite = PackSpriteEn[1];
            }
            else
            {
                PackImage.sprite = PackSprite[1];
            }
            PricTxt.text = "78";
            // price and PricTxt are set together in each branch, so the shown price is the one
            // BuyPack checks.
            price = 78;
            chooseCount = 4;
        }
        else if (id == 2)
        {
            NameTxt.text = "بسته فوق حرفه ای";
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("up", 2);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("p", 2);
            AllPackDataPanel[2].gameObject.SetActive(true);
            AllPackDataPanel[2].SetData("c", 1);
            CoinTxt.text = "350 - 250";
            PackImage.sprite = PackSprite[2];
            PricTxt.text = "225";
            price = 225;
            chooseCount = 5;
        }
        else if (id == 3)
        {
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("l", 1);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("up", 3);
            AllPackDataPanel[2].gameObject.SetActive(true);
            AllPackDataPanel[2].SetData("p", 3);
            NameTxt.text = "بسته افسانه ای";
            CoinTxt.text = "1200 - 1000";
            PackImage.sprite = PackSprite[3];
            PricTxt.text = "569";
            price = 569;
            chooseCount = 7;
        }
        else if (id == 4)
        {
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("ul", 2);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("l", 2);
            AllPackDataPanel[2].gameObject.SetActive(true);
            AllPackDataPanel[2].SetData("up", 1);
            AllPackDataPanel[2].SetData("up", 1);
            NameTxt.text = "بسته فوق افسانه ای";
            CoinTxt.text = "3000 - 2000";
            PackImage.sprite = PackSprite[4];
            PricTxt.text = "1500";
            price = 1500;
            chooseCount = 5;
        }
        // Purchase mode shows the price button and hides the normal one; ShowPackWin does the
        // reverse.
        NprmalBtn.SetActive(false);
        PriceBtn.SetActive(true);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Owned-pack flow. Only the Legend branch sets price and chooseCount, and the Pro, UltraPro and
    /// UltraLegend branches leave PricTxt as it was.
    /// </summary>
    public void ShowPackWin(Pack P, Pack.PType Packtype)
    {

        NprmalBtn.SetActive(true);
        PriceBtn.SetActive(false);
        Timetxt.enabled = true;
        // OpenPack acts on this Pack, so it is stored before the window is shown.
        TempPack = P;
        AllPackDataPanel[0].gameObject.SetActive(false);
        AllPackDataPanel[1].gameObject.SetActive(false);
        AllPackDataPanel[2].gameObject.SetActive(false);
        // Gem and coin panels start hidden, and each branch turns on only what its pack shows.
        // UltraPro, Legend and UltraLegend therefore show coins without gems.
        GemPanel.SetActive(false);
        CoinPanel.SetActive(false);
        if (Packtype == Pack.PType.common)
        {
            NameTxt.text = "بسته معمولی";
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("c", 3);
            GemPanel.SetActive(true);
            CoinPanel.SetActive(true);
            CoinTxt.text = "60 - 40";
            if (IsEn)
            {
                PackImage.sprite = PackSpriteEn[1];
            }
            else
            {
                PackImage.sprite = PackSprite[1];
            }
            PricTxt.text = "78";
            Timetxt.text = "2 ساعت";
            GemTxt.text = "3 - 1";
        }
        else if (Packtype == Pack.PType.Pro)
        {
            GemPanel.SetActive(true);
            CoinPanel.SetActive(true);
            NameTxt.text = "بسته حرفه ای";
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("p", 2);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("c", 2);
            CoinTxt.text = "150 - 80";
            GemTxt.text = "6 - 3";
            PackImage.sprite = PackSprite[1];
            chooseCount = 4;
            Timetxt.text = "4 ساعت";
        }
        else if (Packtype == Pack.PType.UltraPro)
        {
            CoinPanel.SetActive(true);
            NameTxt.text = "بسته فوق حرفه ای";
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("up", 2);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("p", 2);
            AllPackDataPanel[2].gameObject.SetActive(true);
            AllPackDataPanel[2].SetData("c", 1);
            CoinTxt.text = "350 - 250";
            PackImage.sprite = PackSprite[2];
            chooseCount = 5;
            Timetxt.text = "12 ساعت";
        }
        else if (Packtype == Pack.PType.Legend)
        {
            CoinPanel.SetActive(true);
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("l", 1);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("up", 3);
            AllPackDataPanel[2].gameObject.SetActive(true);
            AllPackDataPanel[2].SetData("p", 3);
            NameTxt.text = "بسته افسانه ای";
            CoinTxt.text = "1200 - 1000";
            PackImage.sprite = PackSprite[3];
            PricTxt.text = "569";
            price = 569;
            chooseCount = 7;
            Timetxt.text = "1 روز";
        }
        else if (Packtype == Pack.PType.UltraLegend)
        {
            CoinPanel.SetActive(true);
            NameTxt.text = "بسته فوق افسانه ای";
            PackImage.sprite = PackSprite[4];
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("ul", 2);
            AllPackDataPanel[1].gameObject.SetActive(true);
            AllPackDataPanel[1].SetData("l", 2);
            AllPackDataPanel[2].gameObject.SetActive(true);
            AllPackDataPanel[2].SetData("up", 1);
            CoinTxt.text = "3000 - 2000";
            Timetxt.text = "1 روز";

        }
        else if (Packtype == Pack.PType.TrainPack)
        {
            // The training pack also advances the onboarding help, then shows the same contents as
            // the common pack.
            OnBoarding.Ins.ShowPackHelpNext();
            NameTxt.text = "بسته معمولی";
            AllPackDataPanel[0].gameObject.SetActive(true);
            AllPackDataPanel[0].SetData("c", 3);
            GemPanel.SetActive(true);
            CoinPanel.SetActive(true);
            CoinTxt.text = "60 - 40";
            if (IsEn)
            {
                PackImage.sprite = PackSpriteEn[1];
            }
            else
            {
                PackImage.sprite = PackSprite[1];
            }
            PricTxt.text = "78";
            Timetxt.text = "5 ثانیه";
            GemTxt.text = "3 - 1";
        }
        gameObject.SetActive(true);
    }
    /// <summary>
    /// The card limit check is strict. For example, with a limit of 100 and chooseCount 4, a
    /// collection of 95 passes (99 &lt; 100), but 96 is refused.
    /// </summary>
    public void BuyPack()
    {
        // chooseCount and price are whatever the last Show call stored. If ShowBuyPack never set
        // them, they are still 0.
        if (LocalDataCtrl.ins.Profile.MyCards.Count + chooseCount < EncryptDecrypt.ins.CardCountLimit)
        {
            // Reached only when the card count after opening stays under the limit.
            if (LocalDataCtrl.ins.Profile.gem.GetInt() >= price)
            {
                // Selectedpack comes from the last ShowBuyPack call, since ShowPackWin never
                // changes it.
                GuiManager.ins.MenuPackOpener.BuyPack(Selectedpack);
                // Records a gem sink of price with the analytics SDK, under the Shop item type and
                // Buypack item id.
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Gem", price, "Shop", "Buypack");

            }
            else
            {
                GuiManager.ins.Msgctrl.InfoMsg("کمبود الماس", "الماس شما برای خرید کافی نیست!");
            }
            // The window closes after either gem outcome. It stays open only when the card limit
            // refuses the purchase.
            gameObject.SetActive(false);
        }
        else
        {
            // The message title includes the current limit value.
            GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از " + EncryptDecrypt.ins.CardCountLimit.ToString(), "تعداد کارت های شما پس از باز کردن بسته بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");
        }
    }
    public void OpenPack()
    {
        // GetInt returns -1 when the key is absent, so only a stored step of 3 takes this branch.
        // Setting 4 first means the branch runs once, and that run opens the pack through
        // OpenRewardPack instead of OpenPack.
        if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 3)
        {
            PlayerPrefs.SetInt("OnBoardingLevel", 4);
            OnBoarding.Ins.PackHelpEnd();
            TempPack.OpenRewardPack();
        }
        else
        {
            TempPack.OpenPack();
        }
        gameObject.SetActive(false);
    }
}
