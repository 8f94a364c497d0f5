/*
 * Shows the league screen. On enable it fills the weekly countdown, picks the league name, the up
 * and down markers and the logo from the profile's leagueLevel, and copies the point text from the
 * gamer data panel. Rows of AllRankPanelOld are then filled from EncryptDecrypt.ins.TopTen by a
 * coroutine, one every 0.1 s. Meanwhile EnablePanel reveals each AllRankPanel entry, one every
 * 0.05 s, by invoking itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopTenPanel : MonoBehaviour
{
    public RankPanel[] AllRankPanel;
    public RankPanel[] AllRankPanelOld;
    public Text PointTxt;
    public Text LeagueNameTxt;
    public Image LeagueLogo;
    public Sprite[] AllLeagueLogo;
    /// <summary>
    /// The league index. Levels 0 to 2 each get their own name, and 3 or above share the top name.
    /// It also indexes AllLeagueLogo directly, so that array needs an entry for every level that
    /// occurs.
    /// </summary>
    public int mylevel;
    public GameObject Up25obj;
    public GameObject Down25obj;
    public GameObject Up15obj;
    public GameObject Down15obj;
    public Text TimerTxt;
    /// <summary>
    /// The next AllRankPanel entry to reveal. OnEnable resets it to 0 before starting EnablePanel.
    /// </summary>
    int index = 0;
    int remaintime;
    private void OnEnable()
    {
        StartTimer();
        index = 0;
        // Every panel and marker is hidden first, so enabling the screen again replays the reveal
        // and clears the previous league's markers.
        for (int i = 0; i < AllRankPanel.Length; i++)
        {
            AllRankPanel[i].gameObject.SetActive(false);
        }
        Up25obj.SetActive(false);
        Up15obj.SetActive(false);
        Down15obj.SetActive(false);
        Down25obj.SetActive(false);

        mylevel = LocalDataCtrl.ins.Profile.leagueLevel.GetInt();
        // Level 0 shows only Up25obj. Levels 1 and 2 show Up15obj and Down15obj. Level 3 or above
        // shows only Down25obj.
        if (mylevel == 0)
        {
            LeagueNameTxt.text = "لیگ مبتدی";
            Up25obj.SetActive(true);
        }
        else if (mylevel == 1)
        {
            LeagueNameTxt.text = "لیگ حرفه ای ها";
            Up15obj.SetActive(true);
            Down15obj.SetActive(true);
        }
        else if (mylevel == 2)
        {
            LeagueNameTxt.text = "لیگ ستارگان";
            Up15obj.SetActive(true);
            Down15obj.SetActive(true);
        }
        else if (mylevel >= 3)
        {
            LeagueNameTxt.text = "لیگ سلاطین";
            Down25obj.SetActive(true);
        }
        LeagueLogo.sprite = AllLeagueLogo[mylevel];

        PointTxt.text = LocalDataCtrl.ins.Profile.Point.GetString();
        PointTxt.text = GuiManager.ins.GamerDatapanel.PointTxt.text;
        StartCoroutine(SetData());
        EnablePanel();
    }
    IEnumerator SetData()
    {
        // Rows match TopTen by position, and each row also takes its reward counts from
        // LocalDataCtrl.ins.OldLeagueReward at the same index. Both AllRankPanelOld and
        // OldLeagueReward must therefore be at least as long as TopTen.
        for (int i = 0; i < EncryptDecrypt.ins.TopTen.Count; i++)
        {
            AllRankPanelOld[i].SetData(EncryptDecrypt.ins.TopTen[i].id.GetInt(), EncryptDecrypt.ins.TopTen[i].name.GetString(), EncryptDecrypt.ins.TopTen[i].LogoId.GetInt(), EncryptDecrypt.ins.TopTen[i].Point.GetInt(), i + 1, LocalDataCtrl.ins.OldLeagueReward[i].CoinCount, LocalDataCtrl.ins.OldLeagueReward[i].CardLevel, LocalDataCtrl.ins.OldLeagueReward[i].CardCount);
            AllRankPanelOld[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }
    void EnablePanel()
    {
        // Reveals one panel, then schedules itself again after 0.05 s until index reaches the
        // array length. For example, 10 panels finish after about 0.45 s. AllRankPanel must not be
        // empty.
        AllRankPanel[index].gameObject.SetActive(true);
        index++;
        if (index < AllRankPanel.Length)
        {
            Invoke("EnablePanel", 0.05f);
        }
    }
    /// <summary>
    /// Counts down to the end of Friday: the hours left today plus the whole days before Friday
    /// ends. For example, Tuesday at 14:00 shows 3 days and 10 hours; on Friday only the hours
    /// show.
    /// </summary>
    void StartTimer()
    {
        Debug.Log(LocalDataCtrl.ins.NowDate.DayOfWeek);
        if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Sunday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = "5 روز و " + remaintime.ToString() + " ساعت دیگر ";
        }
        else if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Monday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = "4 روز و " + remaintime.ToString() + " ساعت دیگر ";

        }
        else if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Tuesday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = "3 روز و " + remaintime.ToString() + " ساعت دیگر ";

        }
        else if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Wednesday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = "2 روز و " + remaintime.ToString() + " ساعت دیگر ";
        }
        else if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Thursday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = "1 روز و " + remaintime.ToString() + " ساعت دیگر ";
        }
        else if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Friday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = remaintime.ToString() + " ساعت دیگر ";
        }
        else if (LocalDataCtrl.ins.NowDate.DayOfWeek == System.DayOfWeek.Saturday)
        {
            remaintime = 24 - LocalDataCtrl.ins.NowDate.Hour;
            TimerTxt.text = "6 روز و " + remaintime.ToString() + " ساعت دیگر ";
        }
    }
}
