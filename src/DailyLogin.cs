/*
 * Shows a calendar of daily gifts with one panel per entry: the panel at the stored day index is
 * marked ready and earlier ones are locked. The day index lives in PlayerPrefs under DailyDay.
 * Collecting grants that day's gift through the server helpers or the pack opener, records the
 * next allowed time and advances the index. Entry i of GiftType pairs with entry i of GiftValue.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DailyLogin : MonoBehaviour
{
    public List<string> GiftType = new List<string>();
    public List<string> GiftValue = new List<string>();
    public int NowIndex;

    public List<DailyRewardPanel> Allgift = new List<DailyRewardPanel>();
    public DailyRewardPanel RewardPanel;
    public DailyRewardPanel ReadyReward;

    public Transform Root;
    DailyRewardPanel panel;
    /// <summary>
    /// Copied from the ready day in OnEnable and read by CollectDailyReward, so OnEnable must run
    /// before a collect.
    /// </summary>
    public string CurRewardCount;
    public string CurType;
    int nowday;
    int nextreward;
    int count;
    public GameObject ExitBtn;
    public GameObject CollectBtn;
    void OnEnable()
    {
        ExitBtn.SetActive(false);
        CollectBtn.SetActive(true);

        // After the 30th day (index 29) the calendar starts again from the first.
        if (PlayerPrefs.GetInt("DailyDay", 0) >= 30)
            ResetDaily();
        nowday = PlayerPrefs.GetInt("DailyDay", 0);





        GiftType = new List<string>()
        {
"ENERGY",
"GEM",
"PACK",
"COIN",
"ENERGY",
"COIN",
"CARD",

"ENERGY",
"COIN",
"PACK",
"COIN",
"ENERGY",
"GEM",

"CARD",
"ENERGY",
"GEM",
"PACK",
"COIN",

"ENERGY",
"COIN",
"PACK",
"ENERGY",
"GEM",

"PACK",
"COIN",
"ENERGY",
"COIN",
"COIN",

"GEM",
"CARD"
        };

        GiftValue = new List<string>()
        {
"100",
"30",
"c",
"500",
"125",
"550",
"p1",
"150",
"600",
    "c",
"800",
"180",
"35",
"up39",

"200",
"40",
"c",
"900",
"220",
"850",
"p",

"230",
"45",
"c",
"1200",
"250",
"1300",
"1500",

"50",
"up37"

        };

        // The panels of an earlier enable go, so the indexes below point at this enable's panels.
        foreach (DailyRewardPanel p in Allgift)
        {
            Destroy(p.gameObject);
        }
        Allgift.Clear();
        for (int i = 0; i < GiftType.Count; i++)
        {
            // Only the entry at nowday uses the ReadyReward prefab, and its values are kept for
            // CollectDailyReward.
            if (i == nowday)
            {
                panel = Instantiate(ReadyReward,Root);
                panel.ReadytoGive(GiftValue[i], GiftType[i],i);
                CurRewardCount = GiftValue[i];
                CurType = GiftType[i];
            }
            else
            {
                panel = Instantiate(RewardPanel, Root);
                panel.SetData(GiftValue[i], GiftType[i], i);
            }

            Allgift.Add(panel);
        }

        // Days before nowday are locked as already taken; with nowday 3, panels 0 to 2 lock.
        for (int i = 0; i < nowday; i++)
        {
            Allgift[i].Lock();
        }

    }

    void Check()
    {

    }
    public void CollectDailyReward()
    {
        if (nowday != 30)
        {
            Allgift[nowday].Lock();
        }
       

        PlayerPrefs.SetInt("LastDailyGive", LocalDataCtrl.ins.NowUnix);
        // The next gift time is one day (86400 seconds) after this collect. DailyDay grows by one,
        // and OnEnable restarts from 0 once it reaches 30.
        PlayerPrefs.SetInt("NextDailyGive", LocalDataCtrl.ins.NowUnix +86400);
        PlayerPrefs.SetInt("DailyDay", PlayerPrefs.GetInt("DailyDay", 0) + 1);

        if(CurType == "ENERGY")
        {
            // These three types go through int.Parse, so their values must be plain whole numbers.
            count = int.Parse(CurRewardCount);
            EncryptDecrypt.ins.AddEnergyToServer(count);
        }
        else if (CurType == "GEM")
        {
            count = int.Parse(CurRewardCount);
            EncryptDecrypt.ins.AddGemToServer(count);
        }
        else if (CurType =="COIN")
        {
            count = int.Parse(CurRewardCount);
            EncryptDecrypt.ins.AddCoinToServer(count);  
        }
        else if (CurType =="CARD")
        {
            Wrestler crd = new Wrestler();
            // The card is found by an Id equal to the whole stored value.
            crd = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == CurRewardCount);

            EncryptDecrypt.ins.AddCard(crd, 0, 0);
            GuiManager.ins.Msgctrl.InfoMsg("تبریک!", " شما " + CurRewardCount + crd.MyName + " به تیم اضافه شد!");

        }
        else if(CurType =="PACK")
        {
            // A pack value of "c" calls BuyPack(-1); any other value calls BuyPack(-2).
            if (CurRewardCount == "c")
                GuiManager.ins.MenuPackOpener.BuyPack(-1);
            else
                GuiManager.ins.MenuPackOpener.BuyPack(-2);
        }

        // Swapping the buttons leaves only the exit button, so the gift cannot be collected twice
        // in one showing.
        ExitBtn.SetActive(true);
        CollectBtn.SetActive(false);

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("GetDailyReward:" + LocalDataCtrl.ins.Profile.id.GetString());
    }

    public void CloseDaily()
    {
        OfferManager.ins.ShowMainMenuOffer();
        gameObject.SetActive(false);
    }

    void NextDay()
    {
        PlayerPrefs.SetInt("Now Day", PlayerPrefs.GetInt("Now Day", 0)+1);
       
        if (PlayerPrefs.GetInt("Now Day", 0) > 30)
            ResetDaily();
    }

    /// <summary>
    /// Activating the object runs OnEnable only when the object was inactive; when called from
    /// OnEnable, this only clears the day.
    /// </summary>
    public void ResetDaily()
    {
        PlayerPrefs.SetInt("DailyDay", 0);
        gameObject.SetActive(true);
    }
}
