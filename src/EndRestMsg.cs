/*
 * Offers to end a card's rest period by paying coins, paying gems or watching a video ad.
 * ShowPanel takes a coin price and works out a gem price from it. It colours each price white or
 * red depending on whether the profile can afford it, and shows the ad button only for rests of
 * 2500 coins or less. The coin, gem and RefreshNow paths each reset the card found by the GenId
 * stored in ShowPanel, count the rest in the "RefreshTime" PlayerPrefs entry, and close the
 * panel's grandparent. ShowPanel must run first so that the prices and GenId are set.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class EndRestMsg : MonoBehaviour
{
    public int CoinPrice = 0;
    public int GemPrice = 0;
    public Text CointTxt;
    public Text GemTxt;
    public GameObject AdBtn;
    public int GenId = 0;
    float gemfactor = 0;
    int finishCount;
    int needCoin;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// The gem price is the coin price divided by a factor that steps up with the price: 80 below
    /// 2000, 110 below 3000, 150 below 5000, and 250 otherwise. The result is rounded and at least
    /// 1. For example, 1200 coins gives 15 gems, and 2500 coins gives 22.7, which rounds to 23.
    /// </summary>
    public void ShowPanel(int finishprice,int genid)
    {
        CoinPrice = finishprice;
        if (CoinPrice < 2000)
        {
            gemfactor = 80;
        }
        else if (CoinPrice < 3000)
        {
            gemfactor = 110;
        }
        else if(CoinPrice<5000)
        {
            gemfactor = 150;
        }
        else
        {
            gemfactor = 250;
        }
        GemPrice = Mathf.RoundToInt(finishprice / gemfactor);
        Color darkBlue = new Color(0.04f, 0.04f, 0.2f);
        GenId = genid;
        // The factor and the gem price were computed from the unclamped value, so only the shown
        // coin price is raised to 1.
        if (CoinPrice <= 1)
        {
            CoinPrice = 1;
        }
        if (GemPrice <= 1)
        {
            GemPrice = 1;
        }
        GemTxt.color = darkBlue;
        if (LocalDataCtrl.ins.Profile.coin.GetLong() >= CoinPrice)
        {
            CointTxt.color = Color.white;
        }
        else
        {
            CointTxt.color = Color.red;
        }
        if(LocalDataCtrl.ins.Profile.gem.GetInt()>=GemPrice)
        {
            GemTxt.color = Color.white;
        }
        else
        {
            GemTxt.color = Color.red;
        }
        gameObject.SetActive(true);
        GuiManager.ins.GamerDatapanel.ExchangeNum(CointTxt, CoinPrice);
        GuiManager.ins.GamerDatapanel.ExchangeNum(GemTxt, GemPrice);
        if (CoinPrice > 2500)
        {
            AdBtn.SetActive(false);
        }
        else
        {
            AdBtn.SetActive(true);
        }

    }
    /// <summary>
    /// If there aren't enough coins, the panel still closes, but no charge, rest or analytics sink
    /// happens.
    /// </summary>
    public void RestWithCoin()
    {
        if (LocalDataCtrl.ins.Profile.coin.GetLong() >= CoinPrice)
        {
            // The card is found by GenId in MyCards, so GenId must match a card there. Its reset
            // time is set to −10 before the coins are taken.
            LocalDataCtrl.ins.Profile.MyCards.Find(a => a.GenId == GenId).SetResetTime(-10);
            GuiManager.ins.GamerDatapanel.AddCoinToServer(CoinPrice * -1);
            finishCount = PlayerPrefs.GetInt("RefreshTime");
            PlayerPrefs.SetInt("RefreshTime", finishCount + 1);
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", CoinPrice, "EndRest", "RestWithCoin");
        }
        // The panel closes and the design event is sent even when the player couldn't afford the
        // rest.
        transform.parent.parent.gameObject.SetActive(false);
        GameAnalytics.NewDesignEvent("EndRest:Coin:"+ LocalDataCtrl.ins.Profile.level.GetString());

    }
    public void RestWithGem()
    {
        if (LocalDataCtrl.ins.Profile.gem.GetInt()>= GemPrice)
        {
            LocalDataCtrl.ins.Profile.MyCards.Find(a => a.GenId == GenId).SetResetTime(-10);
            GuiManager.ins.GamerDatapanel.AddGemToServer(GemPrice * -1);
            finishCount = PlayerPrefs.GetInt("RefreshTime");
            PlayerPrefs.SetInt("RefreshTime", finishCount + 1);
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", GemPrice, "EndRest", "RestWithGem");
        }
        transform.parent.parent.gameObject.SetActive(false);
        GameAnalytics.NewDesignEvent("EndRest:Gem:" + LocalDataCtrl.ins.Profile.level.GetString());
    }
    /// <summary>
    /// Only asks for a rewarded ad of type RefreshWresler. It doesn't reset the card or close the
    /// panel itself.
    /// </summary>
    public void RestWithVideoAd()
    {
        ADSCtrl.ins.ReqVideoAds(ADSCtrl.adstype.RefreshWresler);
        GameAnalytics.NewDesignEvent("EndRest:VideoAD:" + LocalDataCtrl.ins.Profile.level.GetString());
    }
    /// <summary>
    /// Does the same reset, count and close as the paid paths, but takes no charge and sends no
    /// analytics event.
    /// </summary>
    public void RefreshNow()
    {
        LocalDataCtrl.ins.Profile.MyCards.Find(a => a.GenId == GenId).SetResetTime(-10);
        finishCount = PlayerPrefs.GetInt("RefreshTime");
        PlayerPrefs.SetInt("RefreshTime", finishCount + 1);
        transform.parent.parent.gameObject.SetActive(false);
    }
}
