/*
 * Drives one upgrade card in a Unity UI, either a coach card (IsCoach) or a power card, showing
 * level-dependent stats, cost and time and running a timed upgrade. SetData picks the current
 * level's row from hard-coded tables, fills the texts and stores cost and time on the Power
 * record. Upgrade checks energy and the busy state of the coach panel and the three power panels
 * before handing the record to EncryptDecrypt.ins.StartPower. OnEnable resumes a pending upgrade
 * from Mydata.endtime, and MyUpdate polls once a second through Invoke, showing the time left and
 * an early-finish gem price. Completion by timeout, FinishNow or UpgradeEnded raises Level, saves
 * through UpdatePower and calls SetData again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields are wired in the inspector; IsCoach decides whether the coach tables or the power tables
/// fill the card, and many text fields are used by only one of the two kinds.
/// </summary>
public class PowerPanel : MonoBehaviour
{
    public Image Myim,WinIm;
    public Sprite ActiveIm, DeactiveIm;
    public Text MyName,PercentTxt,PriceTxt,CaptionTxt,Timetxt,NextPercentTxt,UpgradeName,UpgradePercent;
    /// <summary>
    /// Filled only for power cards from the level table in SetData; NextPercent becomes
    /// Mydata.Percent when an upgrade completes in UpgradeEnded, and in NowUpgrade for power cards.
    /// </summary>
    public int NowPercent,NextPercent;
    /// <summary>
    /// Selects the coach branch in SetData and the busy checks in Upgrade. It also decides whether
    /// NowUpgrade copies NextPercent and whether FinishNow refreshes the power panels.
    /// </summary>
    public bool IsCoach;
    public Image MybtnIm;
    public Sprite ActiveBtn,DeactiveBtn;
    public GameObject MaxPanel;
    /// <summary>
    /// Set from the current level's row in SetData and copied onto Mydata at its end; UpgradeCost
    /// is also the energy threshold checked in Upgrade.
    /// </summary>
    public int UpgradeTime, UpgradeCost;
    /// <summary>
    /// The record this card shows and edits; SetData replaces it and OnEnable reads it, so SetData
    /// has to run before the card is enabled.
    /// </summary>
    public Power Mydata;
    /// <summary>
    /// Coach stat pairs for the current level and the next one; the card shows the Now values and
    /// the difference Next minus Now, and power cards read Coach_NowMaxLevel from the coach panel
    /// as the cap on their own level.
    /// </summary>
    public int Coach_NextTrain,Coach_NowTrain,Coach_NowRest,Coach_NextRest,
        Coach_NowMaxLevel,Coach_NextMaxLevel,Coach_NowMatchCount,Coach_NextMatchCount,Coach_NowReward,Coach_NextReward;
    //coach_panel
    public Text Coach_NowRestTxt, Coach_NowTrainTxt, Coach_NowMaxLevelTxt, Coach_NextMaxLevelTxt, Coach_NowMatchCountTxt, Coach_NextMatchCountTxt,
        Coach_reawrdTxt,Coach_Win_NowTrainTxt,Coach_Win_NextTrainTxt,Coach_Win_NowRestTxt,Coach_Win_NextRestTxt,Coach_Win_NowMaxLevelTxt,Coach_Win_NowMatchCountTxt,
        Coach_Win_TimeTxt,Coach_win_PriceTxt,CoachWinNextRewardTxt;

public Sprite[] AllCoach;
public Text Coach_Win_Caption;
    public Text levelTxt, WinLevelTxt, Coach_Win_reawrdTxt, UpgradeCaption, timeTxt, FinishPriceTxt;
    public GameObject UpgradePanel,NeedEnergyMSG;
    public string TimeTxt;
    public int endtime;
    public GameObject CoachUpgradeWin;
    bool OnPowerITime = false;
    /// <summary>
    /// True while a countdown is running; other cards read it through
    /// EncryptDecrypt.ins.PowerPanels and CoachPanel, so only one coach or power upgrade can be
    /// started at a time.
    /// </summary>
    public bool intime=false;
    /// <summary>
    /// ToEnd is endtime minus LocalDataCtrl.ins.NowUnix, treated as seconds by MyUpdate. h and m
    /// hold different units depending on which format branch runs, and FinishPrice is the gem cost
    /// of finishing early, recomputed each tick.
    /// </summary>
    int ToEnd, EndUnix, h, m, s, FinishPrice;
    string h_str, m_str, s_str;
    // Start is called before the first frame update
    void Start()
    {
    }
    /// <summary>
    /// Finishes an upgrade whose end time passed while the card was disabled: clears the pending
    /// state, raises Level by one, copies NextPercent from the last SetData into Percent, saves and
    /// redraws. Unlike NowUpgrade it deducts no gems and sets Percent for coach cards too.
    /// </summary>
    void UpgradeEnded()
    {
                    intime = false;
                    Mydata.InUpgrade = false;     
                    Mydata.endtime = 0;
                    Mydata.Level += 1;
                    Mydata.Percent = NextPercent;
                    EncryptDecrypt.ins.UpdatePower(Mydata);
                    SetData(Mydata);
                    GuiManager.ins.Msgctrl.InfoMsg("تبریک", "ایول!\n " + Mydata.Name + " به سطح "+Mydata.Level.ToString()+ " ارتقاء پیاد کرد !");
    }
    private void OnEnable()
    {
        if (Mydata.InUpgrade)
        {
            // Time left at the moment of enabling; for example, endtime 1000 with NowUnix 940
            // gives 60, and the countdown resumes.
            ToEnd = Mydata.endtime - LocalDataCtrl.ins.NowUnix;
           
            if (ToEnd <= 0)
            {
                
                UpgradeEnded();
            }
            else
            {
                // Starts the once-a-second polling loop; MyUpdate reschedules itself with Invoke.
                intime = true;
                UpgradePanel.SetActive(true);
                MyUpdate();
            }
        }
        else
        {
            // Even without the InUpgrade flag, a stored endtime that has not passed resumes the
            // countdown. A ToEnd of exactly 0 also enters it, and MyUpdate then completes the
            // upgrade on its first run.
            if (Mydata.endtime>0)
            {
                ToEnd = Mydata.endtime - LocalDataCtrl.ins.NowUnix;
                Debug.Log(ToEnd);
                if (ToEnd >= 0)
                {
                    intime = true;
                    UpgradePanel.SetActive(true);
                    MyUpdate();
                }
            }
        }
        // Power cards switch their upgrade button to DeactiveBtn once their level reaches the
        // coach's current max level; for example, level 3 with Coach_NowMaxLevel 3 gets
        // DeactiveBtn.
        if (!IsCoach)
        {
            if (Mydata.Level < EncryptDecrypt.ins.CoachPanel.Coach_NowMaxLevel)
            {
                MybtnIm.sprite = ActiveBtn;
            }
            else
            {
                MybtnIm.sprite = DeactiveBtn;
            }
        }
    }
    /// <summary>
    /// Redraws the card for p at its current level. Each level maps to a fixed row of values, and a
    /// level with no row leaves the fields from the previous call unchanged.
    /// </summary>
    public void SetData(Power p) {
        Mydata = p;
        if (IsCoach)
        {
            MyName.text = Mydata.Name;
            // The coach id picks the portrait index in AllCoach and the caption of the upgrade
            // window; other ids leave both as they were.
            if (Mydata.Id == "c0")
            {
                Coach_Win_Caption.text = "ارتقاء محمد بنا؟";
                       WinIm.sprite = AllCoach[0];
                Myim.sprite = AllCoach[0];
            }
            else if (Mydata.Id == "c1")
            {
                Coach_Win_Caption.text = "ارتقاء غلامرضا محمدی؟";
                Myim.sprite = AllCoach[1];
              WinIm.sprite = AllCoach[1];
            }
            else if (Mydata.Id == "c2")
            {
                   Coach_Win_Caption.text = "ارتقاء جامبولانت تدیف؟";
                Myim.sprite = AllCoach[2];
               WinIm.sprite = AllCoach[2];
            }
            else if (Mydata.Id == "c3")
            {
                Coach_Win_Caption.text = "ارتقاء کوین جکسون؟";
                Myim.sprite = AllCoach[3];
                WinIm.sprite = AllCoach[3];
            }


            // Coach rows cover levels 1 to 10; the level 10 row also activates MaxPanel while
            // still filling next-level values.
            if (Mydata.Level==1)
            {
                Coach_NowMaxLevel = 3;
                Coach_NextMaxLevel = 5;
                Coach_NowMatchCount =1;
                Coach_NextMatchCount = 2;
                Coach_NowRest = 10;
                Coach_NextRest = 20;
                UpgradeCost = 1000;
                UpgradeTime = 14397;
                Timetxt.text = "4 ساعت";
                Coach_Win_TimeTxt.text= "4 ساعت";
                Coach_NowReward = 5;
                Coach_NextReward = 8;
                Coach_NowTrain = 20;
                Coach_NextTrain = 25;
            }
            else if (Mydata.Level==2)
            {                
                Coach_NowRest = 20;
                Coach_NextRest = 25;
                Coach_NowMaxLevel = 5;
                Coach_NextMaxLevel = 8;
                Coach_NowMatchCount = 2;
                Coach_NextMatchCount = 2;
                UpgradeCost = 3000;
                UpgradeTime = 57597;
                Timetxt.text = "16 ساعت";
                Coach_Win_TimeTxt.text = "16 ساعت";
                Coach_NowReward = 8;
                Coach_NextReward = 10;
                Coach_NowTrain = 25;
                Coach_NextTrain = 30;
            }
            else if (Mydata.Level == 3)
            {
                Coach_NowRest = 25;
                Coach_NextRest = 30;
                Coach_NowMaxLevel = 8;
                Coach_NextMaxLevel = 10;
                Coach_NowMatchCount = 2;
                Coach_NextMatchCount = 3;
                UpgradeCost = 7500;
                Coach_NowReward = 10;
                Coach_NextReward = 12;
                UpgradeTime = 86397;
                Timetxt.text = "1 روز";
                Coach_Win_TimeTxt.text = "1 روز";
                Coach_NowTrain = 30;
                Coach_NextTrain = 35;
            }
            else if (Mydata.Level == 4)
            {
                Coach_NowRest = 30;
                Coach_NextRest = 35;
                Coach_NowMaxLevel = 10;
                Coach_NextMaxLevel = 12;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount = 3;
                UpgradeCost = 10500;
                Coach_NowReward = 12;
                Coach_NextReward = 14;
                UpgradeTime = 172797;
                Timetxt.text = "2 روز";
                Coach_Win_TimeTxt.text = "2 روز";
                Coach_NowTrain = 35;
                Coach_NextTrain = 40;
            }
            else if (Mydata.Level == 5)
            {
                Coach_NowRest = 35;
                Coach_NextRest = 40;
                Coach_NowMaxLevel = 12;
                Coach_NextMaxLevel = 14;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount = 3;
                UpgradeCost = 20500;
                Coach_NowReward = 14;
                Coach_NextReward = 16;
                UpgradeTime = 345597;
                Timetxt.text = "4 روز";
                Coach_Win_TimeTxt.text = "4 روز";
                Coach_NowTrain = 40;
                Coach_NextTrain = 50;
            }
            else if (Mydata.Level == 6)
            {
                Coach_NowRest = 40;
                Coach_NextRest = 45;
                Coach_NowMaxLevel = 14;
                Coach_NextMaxLevel = 16;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount = 3;
                UpgradeCost = 31000;
                Coach_NowReward = 16;
                Coach_NextReward = 18;
                UpgradeTime = 691200;
                Timetxt.text = "8 روز";
                Coach_Win_TimeTxt.text = "8 روز";
                Coach_NowTrain = 50;
                Coach_NextTrain = 55;
            }
            else if (Mydata.Level == 7)
            {
                Coach_NowRest = 45;
                Coach_NextRest = 50;
                Coach_NowMaxLevel = 16;
                Coach_NextMaxLevel = 18;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount = 3;
                UpgradeCost = 50000;
                Coach_NowReward = 18;
                Coach_NextReward = 20;
                UpgradeTime = 864000;
                Timetxt.text = "10 روز";
                Coach_Win_TimeTxt.text = "10 روز";
                Coach_NowTrain = 55;
                Coach_NextTrain = 60;
            }
            else if (Mydata.Level == 8)
            {
                Coach_NowRest = 50;
                Coach_NextRest = 60;
                Coach_NowMaxLevel = 18;
                Coach_NextMaxLevel = 20;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount = 3;
                UpgradeCost = 100000;
                Coach_NowReward = 20;
                Coach_NextReward = 22;
                UpgradeTime = 1036800;
                Timetxt.text = "12 روز";
                Coach_Win_TimeTxt.text = "12 روز";
                Coach_NowTrain = 60;
                Coach_NextTrain = 65;
            }
            else if (Mydata.Level == 9)
            {
                Coach_NowRest = 60;
                Coach_NextRest = 70;
                Coach_NowMaxLevel = 20;
                Coach_NextMaxLevel = 22;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount = 3;
                UpgradeCost = 150000;
                Coach_NowReward =22;
                Coach_NextReward = 24;
                UpgradeTime = 1209600;
                Timetxt.text = "14 روز";
                Coach_Win_TimeTxt.text = "14 روز";
                Coach_NowTrain = 65;
                Coach_NextTrain = 70;
            }
            else if (Mydata.Level == 10)
            {
                Coach_NowRest = 70;
                Coach_NextRest = 80;
                MaxPanel.SetActive(true);
                Coach_NowMaxLevel = 22;
                Coach_NextMaxLevel = 24;
                Coach_NowMatchCount = 3;
                Coach_NextMatchCount =3;
                UpgradeCost = 8000;
                Coach_NowReward = 24;
                Coach_NextReward = 26;
                UpgradeTime = 691197;
                Timetxt.text = "8 روز";
                Coach_Win_TimeTxt.text = "8 روز";
                Coach_NowTrain = 70;
                Coach_NextTrain = 75;
            }
            Coach_NowMatchCountTxt.text = Coach_NowMatchCount.ToString();
            Coach_NowMaxLevelTxt.text = Coach_NowMaxLevel.ToString();
            Coach_Win_NowMaxLevelTxt.text = Coach_NowMaxLevel.ToString();
            Coach_Win_NowMatchCountTxt.text = Coach_NowMatchCount.ToString();
            Coach_NowRestTxt.text = "%"+Coach_NowRest.ToString();
            Coach_Win_NowRestTxt.text = "%" + Coach_NowRest.ToString();
            // The upgrade window shows the gain, not the next total: at level 1 rest goes from 10
            // to 20, so it reads +%10.
            Coach_Win_NextRestTxt.text = "+%" +( Coach_NextRest-Coach_NowRest).ToString();
            Coach_NowTrainTxt.text = "%" + Coach_NowTrain.ToString();
            Coach_Win_NowTrainTxt.text = "%"+ Coach_NowTrain.ToString();
            Coach_Win_NextTrainTxt.text = "+%" + (Coach_NextTrain - Coach_NowTrain).ToString();
            Coach_NextMaxLevelTxt.text = "+" +( Coach_NextMaxLevel-Coach_NowMaxLevel).ToString();
            // A zero gain in match count, as at level 2 where both values are 2, shows an empty
            // text instead of +0.
            if ((Coach_NextMatchCount - Coach_NowMatchCount) > 0)
            {
                Coach_NextMatchCountTxt.text = "+"+( Coach_NextMatchCount-Coach_NowMatchCount).ToString();
            }
            else
            {
                Coach_NextMatchCountTxt.text = "";
            }
            // ExchangeNum writes the cost into both the card's price text and the upgrade window's
            // price text.
            GuiManager.ins.GamerDatapanel.ExchangeNum(PriceTxt, UpgradeCost);
            GuiManager.ins.GamerDatapanel.ExchangeNum(Coach_win_PriceTxt, UpgradeCost);
            // The in-progress caption names the level being reached, which is Level plus one.
            UpgradeCaption.text = " در حال ارتقاء به سطح " + (Mydata.Level+1).ToString();
            levelTxt.text = Mydata.Level.ToString();
            WinLevelTxt.text = Mydata.Level.ToString();
            Coach_reawrdTxt.text = "%" + Coach_NowReward.ToString();
            Coach_Win_reawrdTxt.text = "%" + Coach_NowReward.ToString();
            CoachWinNextRewardTxt.text = "+%" + (Coach_NextReward - Coach_NowReward).ToString();
            // Every coach redraw also writes the current reward value to the local profile's
            // Coach.Coach_Reward.
            LocalDataCtrl.ins.Profile.Coach.Coach_Reward = Coach_NowReward;
        }
        else
        {
            // Power rows cover levels 1 to 24; the ifs are separate, but at most one matches a
            // given level. Level 24 activates MaxPanel and sets both NowPercent and NextPercent to
            // 100.
            if (Mydata.Level == 1)
            {
                NowPercent = 5;
                NextPercent = 8;
                UpgradeCost = 150;
                UpgradeTime = 12;
                Timetxt.text = "15 ثانیه";
            }
            if (Mydata.Level == 2)
            {
                NowPercent = 8;
                NextPercent = 10;
                UpgradeCost = 300;
                UpgradeTime = 57;
                Timetxt.text = "1 دقیقه";
            }
            if (Mydata.Level == 3)
            {
                NowPercent = 10;
                NextPercent = 12;
                UpgradeCost = 700;
                UpgradeTime = 897;
                Timetxt.text = "15 دقیقه";
            }
            if (Mydata.Level == 4)
            {
                NowPercent = 12;
                NextPercent = 15;
                UpgradeCost = 1400;
                UpgradeTime = 3597;
                Timetxt.text = "1 ساعت";
            }
            if (Mydata.Level == 5)
            {
                NowPercent = 15;
                NextPercent = 17;
                UpgradeCost = 2500;
                UpgradeTime = 14397;
                Timetxt.text = "4 ساعت";
            }
            if (Mydata.Level == 6)
            {
                NowPercent = 17;
                NextPercent = 20;
                UpgradeCost = 4000;
                UpgradeTime = 21597;
                Timetxt.text = "6 ساعت";
            }
            if (Mydata.Level == 7)
            {
                NowPercent = 20;
                NextPercent = 25;
                UpgradeCost = 8000;
                UpgradeTime = 28797;
                Timetxt.text = "8 ساعت";
            }
            if (Mydata.Level == 8)
            {
                NowPercent = 25;
                NextPercent = 30;
                UpgradeCost = 16000;
                UpgradeTime = 43197;
                Timetxt.text = "12 ساعت";
            }
            if (Mydata.Level == 9)
            {
                NowPercent = 30;
                NextPercent = 35;
                UpgradeCost = 30000;
                UpgradeTime = 86397;
                Timetxt.text = "1 روز";
            }
            if (Mydata.Level == 10)
            {
                NowPercent = 35;
                NextPercent = 40;
                UpgradeCost = 60000;
                UpgradeTime = 172794;
                Timetxt.text = "2 روز";
            }
            if (Mydata.Level == 11)
            {
                NowPercent = 40;
                NextPercent = 45;
                UpgradeCost = 120000;
                UpgradeTime = 345588;
                Timetxt.text = "4 روز";
            }
            if (Mydata.Level == 12)
            {
                NowPercent = 45;
                NextPercent = 50;
                UpgradeCost = 180000;
                UpgradeTime = 518382;
                Timetxt.text = "6 روز";
            }
            if (Mydata.Level == 13)
            {
                NowPercent = 50;
                NextPercent = 55;
                UpgradeCost = 200000;
                UpgradeTime = 604779;
                Timetxt.text = "7 روز";
            }
            if (Mydata.Level == 14)
            {
                NowPercent = 55;
                NextPercent = 60;
                UpgradeCost = 250000;
                UpgradeTime = 691176;
                Timetxt.text = "8 روز";
            }
            if (Mydata.Level == 15)
            {
                NowPercent = 60;
                NextPercent = 65;
                UpgradeCost = 300000;
                UpgradeTime = 777573;
                Timetxt.text = "9 روز";
            }
            if (Mydata.Level == 16)
            {
                NowPercent = 65;
                NextPercent = 70;
                UpgradeCost = 350000;
                UpgradeTime = 863970;
                Timetxt.text = "10 روز";
            }
            if (Mydata.Level == 17)
            {
                NowPercent = 70;
                NextPercent = 75;
                UpgradeCost = 400000;
                UpgradeTime = 950367;
                Timetxt.text = "11 روز";
            }
            if (Mydata.Level == 18)
            {
                NowPercent = 75;
                NextPercent = 80;
                UpgradeCost = 450000;
                UpgradeTime = 1036764;
                Timetxt.text = "12 روز";
            }
            if (Mydata.Level == 19)
            {
                NowPercent = 80;
                NextPercent = 85;
                UpgradeCost = 500000;
                UpgradeTime = 1123161;
                Timetxt.text = "13 روز";
            }
            if (Mydata.Level == 20)
            {
                NowPercent = 85;
                NextPercent = 90;
                UpgradeCost = 550000;
                UpgradeTime = 1209558;
                Timetxt.text = "14 روز";
            }
            if (Mydata.Level == 21)
            {
                NowPercent = 90;
                NextPercent = 94;
                UpgradeCost = 650000;
                UpgradeTime = 1295955;
                Timetxt.text = "15 روز";
            }
            if (Mydata.Level == 22)
            {
                NowPercent = 94;
                NextPercent = 97;
                UpgradeCost = 750000;
                UpgradeTime = 1382352;
                Timetxt.text = "16 روز";
            }
            if (Mydata.Level == 23)
            {
                NowPercent = 97;
                NextPercent = 100;
                UpgradeCost = 850000;
                UpgradeTime = 1468749;
                Timetxt.text = "17 روز";
            }
            if (Mydata.Level == 24)
            {
                MaxPanel.SetActive(true);
                NowPercent = 100;
                NextPercent = 100;
                UpgradeCost = 350000;
                UpgradeTime = 863970;
                Timetxt.text = "18 روز";
            }
            // Shows the table's percent for this level and for the next.
            PercentTxt.text = "%"+NowPercent.ToString();
            GuiManager.ins.GamerDatapanel.ExchangeNum(PriceTxt,UpgradeCost);
            NextPercentTxt.text = "%" + NextPercent.ToString();
            // The caption embeds the stored Mydata.Percent, not the table's NowPercent; ids other
            // than p0, p1 and p2 leave CaptionTxt unchanged.
            if (Mydata.Id=="p0")
            {
                 MyName.text = "فریاد مربی";
                CaptionTxt.text = "قدرت کشتی گیر انتخاب شده را  "+Mydata.Percent.ToString()+" درصد زیاد می کند";
            }
            else if (Mydata.Id == "p1")
            {
                 MyName.text = "بمب روحیه";
                CaptionTxt.text = "در صورت پیروزی قدرت کشتی گیران هم تیمی را  " + Mydata.Percent.ToString() + " درصد زیاد می کند";
            }
            else if (Mydata.Id == "p2")
            {
                 MyName.text = "شاه کش";
                CaptionTxt.text = "قدرت کشتی گیر حریف را  " + Mydata.Percent.ToString() + " درصد کم می کند";
            }
            // This assignment runs after the id branches, so MyName ends up showing the record's
            // own name.
            MyName.text = Mydata.Name;
            UpgradeName.text = Mydata.Name;
            UpgradePercent.text = "%" + NextPercent.ToString();
            UpgradeCaption.text = " در حال ارتقاء به سطح " + (Mydata.Level+1).ToString();
            levelTxt.text = Mydata.Level.ToString();
            // Same level cap as in OnEnable, applied again because the level may have just
            // changed.
            if (Mydata.Level < EncryptDecrypt.ins.CoachPanel.Coach_NowMaxLevel)
            {
                MybtnIm.sprite = ActiveBtn;
            }
            else
            {
                MybtnIm.sprite = DeactiveBtn;
            }
        }
        // Stores this level's cost and time on the record itself, which is the object later passed
        // to StartPower and UpdatePower.
        Mydata.UpgradeCost = UpgradeCost;
        Mydata.UpgradeTime = UpgradeTime;
    }
    /// <summary>
    /// Starts an upgrade when the profile's energy covers UpgradeCost; otherwise only NeedEnergyMSG
    /// is shown. The checks run in order, so a busy coach is reported before a busy power, and the
    /// level cap is checked only after both.
    /// </summary>
    public void Upgrade()
    {
        if (LocalDataCtrl.ins.Profile.Energy.GetInt()>= UpgradeCost)
        {
            // The loading overlay is turned off again at the end of this same call, whichever
            // branch runs.
            GuiManager.ins.Loading.SetActive(true);
            Debug.Log("clicked");

            if (!IsCoach)
            {
                // A power card cannot start while the coach card's countdown runs.
                if (EncryptDecrypt.ins.CoachPanel.intime)
                {
                    GuiManager.ins.Msgctrl.InfoMsg(" مربی مشغول است!", "مربی شما در حال ارتقاء است و امکان ارتقاء نیرو وجود ندارد!");
                }
                else if (EncryptDecrypt.ins.PowerPanels[0].intime || EncryptDecrypt.ins.PowerPanels[1].intime || EncryptDecrypt.ins.PowerPanels[2].intime)
                {
                    // Reached when any of the three power panels, this one included, is counting
                    // down, so only one power upgrade runs at once.
                    GuiManager.ins.Msgctrl.InfoMsg("مربی مشغول است!", "مربی نمیتواند همزمان دو نیروی خود را ارتقاء دهد!");
                }
                else if (Mydata.Level < EncryptDecrypt.ins.CoachPanel.Coach_NowMaxLevel)
                {
                    // Passes the record, already carrying UpgradeCost and UpgradeTime from
                    // SetData, to EncryptDecrypt to start the upgrade.
                    EncryptDecrypt.ins.StartPower(Mydata);
                }
                else
                {                    
                    // The message names the coach level after the current one as the requirement.
                    GuiManager.ins.Msgctrl.InfoMsg("نیاز به ارتقاء مربی!", " برای ارتقاء این فن نیاز به مربی سطح "+(EncryptDecrypt.ins.CoachPanel.Mydata.Level+1).ToString()+" دارید، لطفا مربی خود را ارتقاء دهید ");
                }

            }
            else 
            {
                // The coach cannot start while any power card is counting down; the coach's own
                // intime is not checked here.
                if (EncryptDecrypt.ins.PowerPanels[0].intime || EncryptDecrypt.ins.PowerPanels[1].intime || EncryptDecrypt.ins.PowerPanels[2].intime)
                {
                    GuiManager.ins.Msgctrl.InfoMsg("مربی مشغول است!", "مربی شما در حال ارتقاء نیروهای خود است و امکان ارتقاء خود را ندارد!");
                }
                else
                {
                    Debug.Log("coach StartPower");
                    EncryptDecrypt.ins.StartPower(Mydata);
                    // Closes the coach upgrade window after handing over the record.
                    CoachUpgradeWin.SetActive(false);
                }
            }
        }
        else
        {
            NeedEnergyMSG.SetActive(true);
        }
        GuiManager.ins.Loading.SetActive(false);
    }
    

    /// <summary>
    /// Completes the upgrade by deducting FinishPrice gems as a negative amount, clearing the
    /// pending state, raising Level by one, saving with UpdatePower and redrawing with SetData so
    /// the next level's row appears. Coach cards keep their Percent.
    /// </summary>
    public void NowUpgrade()
    {
        // This same method runs when the countdown ends on its own; MyUpdate sets FinishPrice to 0
        // first, so only finishing early costs gems.
        GuiManager.ins.GamerDatapanel.AddGemToServer(FinishPrice*-1);
        Mydata.InUpgrade = false;
        Mydata.endtime = 0;
        Mydata.Level += 1;
        if (!IsCoach)
        {
            Mydata.Percent = NextPercent;
        }
        EncryptDecrypt.ins.UpdatePower(Mydata);
        SetData(Mydata);
    }

    /// <summary>
    /// Polling tick that reschedules itself every second whatever intime is; FinishNow is the one
    /// call here that cancels it.
    /// </summary>
    void MyUpdate()
    {
        if (intime) {
            ToEnd = Mydata.endtime - LocalDataCtrl.ins.NowUnix;
            // Completion by timeout hides the countdown panel and shows the same congratulation
            // message as FinishNow.
            if (ToEnd <= 0)
            {
                intime = false;
                UpgradePanel.SetActive(false);
                FinishPrice = 0;
                NowUpgrade();
                GuiManager.ins.Msgctrl.InfoMsg("تبریک","ایول!\n "+Mydata.Name+" به سطح "+Mydata.Level.ToString()+ " ارتقاء پیاد کرد !");
            }
            else
            {


                // Above one day the text shows days and hours: 90000 gives h = 1 and m = 3600 /
                // 3600 = 1, so 1d 1h. Exactly 86400 falls to the next branch and reads 24h 0m.
                if (ToEnd > (60 * 60 * 24))
                {
                    h = ToEnd / (60 * 60 * 24);
                    m = (ToEnd % (60 * 60 * 24)) / (60 * 60);
                    h_str = h.ToString() + "d ";
                    m_str = m.ToString() + "h ";
                    timeTxt.text = h_str + m_str;
                }
                else if (ToEnd > (60 * 60))
                {
                    // Hours and minutes: 3700 gives 1h 1m.
                    h = ToEnd / (60 * 60);
                    m = (ToEnd % (60 * 60)) / (60);

                    h_str = h.ToString() + "h ";
                    m_str = m.ToString() + "m ";
                    timeTxt.text = h_str + m_str;
                }
                else if (ToEnd > (60))
                {
                    // Minutes and seconds: 125 gives 2m 5s, while exactly 60 falls through to 60s.
                    h = ToEnd / (60);
                    m = (ToEnd % (60));
                    h_str = h.ToString() + "m ";
                    m_str = m.ToString() + "s ";
                    timeTxt.text = h_str + m_str;
                }
                else
                {
                    timeTxt.text = ToEnd.ToString() + "s ";
                }
                // One gem per full 300 seconds, minus one, with a floor of 1: 3700 gives 12 - 1 =
                // 11, and anything under 900 gives 1.
                FinishPrice = (ToEnd / 300) - 1;
                if (FinishPrice<=0)
                {
                    FinishPrice = 1;
                }
                GuiManager.ins.GamerDatapanel.ExchangeNum(FinishPriceTxt, FinishPrice);
            }
        }
        Invoke("MyUpdate", 1);
    }

    /// <summary>
    /// Redraws from the current record; FinishNow on a coach card calls it on the three power cards
    /// because their button state depends on the coach's max level.
    /// </summary>
    public void Refresh()
    {
        SetData(Mydata);
    }
    /// <summary>
    /// Finishes the upgrade at once for gems. The gem check uses the FinishPrice from the last
    /// MyUpdate tick, which is also the amount NowUpgrade deducts; the loop is cancelled first,
    /// which stops further ticks.
    /// </summary>
    public void FinishNow()
    {
        if (LocalDataCtrl.ins.Profile.gem.GetInt()>= FinishPrice)
        {
            CancelInvoke("MyUpdate");
            Mydata.endtime = 0;
            intime = false;
            UpgradePanel.SetActive(false);
            NowUpgrade();
            GuiManager.ins.Msgctrl.InfoMsg("تبریک", "ایول!\n " + Mydata.Name + " به سطح " + Mydata.Level.ToString() + " ارتقاء پیاد کرد !");
            if (IsCoach)
            {
                EncryptDecrypt.ins.PowerPanels[0].Refresh();
                EncryptDecrypt.ins.PowerPanels[1].Refresh();
                EncryptDecrypt.ins.PowerPanels[2].Refresh();
            }
        }
        else
        {
            // With too few gems the shop prompt opens and the countdown keeps running.
            GuiManager.ins.Msgctrl.GotoShopMsg();
        }
    }
}
