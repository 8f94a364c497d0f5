/*
 * Drives one technique's card on an upgrade screen. SetData reads a Tecnique's Id and Level, picks
 * that level's XP goal (NeedEnergy) and its current and next point values from hard-coded tables
 * for each technique, then fills the texts, fill bar and buttons from them. Upgrade, UpgradeFull,
 * BuyTec and UpgradeNow spend energy through GuiManager, change MyData, save it through
 * EncryptDecrypt.ins.UpdateTec and refresh the view. BuyTec and UpgradeNow then run SetData again,
 * followed by TecManager.SetData. All of these methods use the NeedEnergy and FullNeedCount left
 * by the last SetData, so SetData must run before any of them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields are wired in the inspector. AllBtn needs at least two entries, because SetData
/// activates indices 0 and 1 directly before any branch runs.
/// </summary>
public class TecPanel : MonoBehaviour
{
    public Text NameTxt;
    public Text NowPointTxt, ProgressTxt, LevelTxt, NextPointTxt;
    /// <summary>
    /// The technique being shown, set by SetData. The action methods change its Level, TecXp and
    /// Point, then pass it to EncryptDecrypt.ins.UpdateTec to be saved.
    /// </summary>
    public Tecnique MyData;
    public Image FillBar;
    public GameObject NowUpgradeBtn;
    [SerializeField]
    private int NeedEnergy;
    public string MyName;
    /// <summary>
    /// The point value at the current level. For a locked technique it is the value the technique
    /// will have at level 1.
    /// </summary>
    public int NowPoint;
    [SerializeField]
    private int NextPoint;
    public Text NowLevelCapTxt, NextLevelCapTxt, FullNeedTxt;
    [SerializeField]
    private int FullNeedCount;
    private bool Ismax;
    public GameObject MaxLevelIm;
    /// <summary>
    /// The upgrade controls. They are hidden for locked and max panels, and SetData re-shows only
    /// the first two at its start.
    /// </summary>
    public GameObject[] AllBtn;
    public GameObject BuyBtn;
    public Text priceText;
    public Text PointCapTxt;
    public Text TenUpgradeCap;
    public Image MyIm;
    public Sprite ActivePanel;
    public Sprite DeactivePanel;
    public GameObject NeedEnergyMSG;
    public GameObject lockpanel;
    public Font FaFont;
    public Font EnFont;
    public GameObject UpgradeBar;
    /// <summary>
    /// Selects the English names and level captions. When false, the non-English strings are used
    /// instead.
    /// </summary>
    public bool en;
    public UpgradeTecWin UpgradeTecWindow;

    /// <summary>
    /// Cached when the panel is enabled. UpgradeNow plays "Up" on it, so NowPointTxt must carry an
    /// Animator and the panel must have been enabled before any upgrade.
    /// </summary>
    Animator NowpointAnim;
    private void OnEnable()
    {
        NowpointAnim = NowPointTxt.GetComponent<Animator>();
    }

    /// <summary>
    /// Resets the sprite, the buttons, lockpanel, BuyBtn, UpgradeBar and MaxLevelIm, and shows this
    /// technique's XP against NeedEnergy, with NowUpgradeBtn only while that XP is full. The Id
    /// branches below may then switch the panel to locked or max.
    /// </summary>
    public void SetData(Tecnique T)
    {
        // This reset comes first because the locked and max branches below switch these elements
        // in one direction only. Without it, a panel once shown as locked or max would stay that
        // way after a later SetData at a normal level.
        MyIm.sprite = ActivePanel;
        AllBtn[0].SetActive(true);
        AllBtn[1].SetActive(true);
        lockpanel.SetActive(false);
        BuyBtn.SetActive(false);
        UpgradeBar.SetActive(true);
        MaxLevelIm.SetActive(false);
        MyData = T;
        // Tec0, Tec1 and Tec2 share one table. NeedEnergy rises from 120 at level 1 to 30000 at
        // level 12. NowPoint goes 3, 4, 6, 8 up to 24, and NextPoint is always the following
        // level's NowPoint. Any level outside 1 to 12 takes the final else, which is the max
        // state.
        if (T.Id == "Tec0")
        {
            if (en)
            {
                MyName = "Chicken wing";
            }
            else 
            { MyName = "سالتو"; }
            NameTxt.text = MyName;
            if (T.Level == 1)
            {
                NeedEnergy = 120;
                NowPoint = 3;
                NextPoint = 4;
            }
            else if (T.Level == 2)
            {
                NeedEnergy = 180;
                NowPoint = 4;
                NextPoint = 6;
            }
            else if (T.Level == 3)
            {
                NeedEnergy = 300;
                NowPoint = 6;
                NextPoint = 8;
            }
            else if (T.Level == 4)
            {
                NeedEnergy = 600;
                NowPoint = 8;
                NextPoint = 10;
            }
            else if (T.Level == 5)
            {
                NeedEnergy = 1000;
                NowPoint = 10;
                NextPoint = 12;
            }
            else if (T.Level == 6)
            {
                NeedEnergy = 2500;
                NowPoint = 12;
                NextPoint = 14;
            }
            else if (T.Level == 7)
            {
                NeedEnergy = 5000;
                NowPoint = 14;
                NextPoint = 16;
            }
            else if (T.Level == 8)
            {
                NeedEnergy = 10000;
                NowPoint = 16;
                NextPoint = 18;
            }
            else if (T.Level == 9)
            {
                NeedEnergy = 15000;
                NowPoint = 18;
                NextPoint = 20;
            }
            else if (T.Level == 10)
            {
                NeedEnergy = 20000;
                NowPoint = 20;
                NextPoint = 22;
            }
            else if (T.Level == 11)
            {
                NeedEnergy = 25000;
                NowPoint = 22;
                NextPoint = 24;
            }
            else if (T.Level == 12)
            {
                NeedEnergy = 30000;
                NowPoint = 24;
                NextPoint = 26;
            }
            else
            {
                // Max state: NowPoint is fixed at 26, the max badge shows, and every AllBtn entry
                // is hidden, including the two re-shown at the top.
                NowPoint = 26;
                MaxLevelIm.SetActive(true);
                Ismax = true;
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);

                }
            }

        }
        // Same values as the Tec0 table; only the displayed name differs.
        if (T.Id == "Tec1")
        {
            if (en) { MyName = "Buttocks"; }
            else 
            { MyName = "کول انداز"; }
            NameTxt.text = MyName;
            if (T.Level == 1)
            {
                NeedEnergy = 120;
                NowPoint = 3;
                NextPoint = 4;
            }
            else if (T.Level == 2)
            {
                NeedEnergy = 180;
                NowPoint = 4;
                NextPoint = 6;
            }
            else if (T.Level == 3)
            {
                NeedEnergy = 300;
                NowPoint = 6;
                NextPoint = 8;
            }
            else if (T.Level == 4)
            {
                NeedEnergy = 600;
                NowPoint = 8;
                NextPoint = 10;
            }
            else if (T.Level == 5)
            {
                NeedEnergy = 1000;
                NowPoint = 10;
                NextPoint = 12;
            }
            else if (T.Level == 6)
            {
                NeedEnergy = 2500;
                NowPoint = 12;
                NextPoint = 14;
            }
            else if (T.Level == 7)
            {
                NeedEnergy = 5000;
                NowPoint = 14;
                NextPoint = 16;
            }
            else if (T.Level == 8)
            {
                NeedEnergy = 10000;
                NowPoint = 16;
                NextPoint = 18;
            }
            else if (T.Level == 9)
            {
                NeedEnergy = 15000;
                NowPoint = 18;
                NextPoint = 20;
            }
            else if (T.Level == 10)
            {
                NeedEnergy = 20000;
                NowPoint = 20;
                NextPoint = 22;
            }
            else if (T.Level == 11)
            {
                NeedEnergy = 25000;
                NowPoint = 22;
                NextPoint = 24;
            }
            else if (T.Level == 12)
            {
                NeedEnergy = 30000;
                NowPoint = 24;
                NextPoint = 26;
            }
            else
            {
                NowPoint = 26;
                MaxLevelIm.SetActive(true);
                Ismax = true;
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
            }
        }

        // Same values as the Tec0 table; only the displayed name differs. The max branch hides the
        // buttons before setting Ismax, which makes no difference to the result.
        if (T.Id == "Tec2")
        {
            if (en) { MyName = "Crotch Lift"; }
            else 
            { MyName = "کنده فرنگی"; }
            NameTxt.text = MyName;
            if (T.Level == 1)
            {
                NeedEnergy = 120;
                NowPoint = 3;
                NextPoint = 4;
            }
            else if (T.Level == 2)
            {
                NeedEnergy = 180;
                NowPoint = 4;
                NextPoint = 6;
            }
            else if (T.Level == 3)
            {
                NeedEnergy = 300;
                NowPoint = 6;
                NextPoint = 8;
            }
            else if (T.Level == 4)
            {
                NeedEnergy = 600;
                NowPoint = 8;
                NextPoint = 10;
            }
            else if (T.Level == 5)
            {
                NeedEnergy = 1000;
                NowPoint = 10;
                NextPoint = 12;
            }
            else if (T.Level == 6)
            {
                NeedEnergy = 2500;
                NowPoint = 12;
                NextPoint = 14;
            }
            else if (T.Level == 7)
            {
                NeedEnergy = 5000;
                NowPoint = 14;
                NextPoint = 16;
            }
            else if (T.Level == 8)
            {
                NeedEnergy = 10000;
                NowPoint = 16;
                NextPoint = 18;
            }
            else if (T.Level == 9)
            {
                NeedEnergy = 15000;
                NowPoint = 18;
                NextPoint = 20;
            }
            else if (T.Level == 10)
            {
                NeedEnergy = 20000;
                NowPoint = 20;
                NextPoint = 22;
            }
            else if (T.Level == 11)
            {
                NeedEnergy = 25000;
                NowPoint = 22;
                NextPoint = 24;
            }
            else if (T.Level == 12)
            {
                NeedEnergy = 30000;
                NowPoint = 24;
                NextPoint = 26;
            }
            else
            {
                NowPoint = 26;
                MaxLevelIm.SetActive(true);
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
                Ismax = true;
            }
        }
        // Tec3, Tec4 and Tec5 can be locked. Level -1 means not yet bought, and NeedEnergy then
        // holds the purchase price that BuyTec charges and priceText shows (250 for Tec3). Unlike
        // Tec0 to Tec2, the max state is entered only at exactly level 13. Level 0 or 14 and above
        // match no branch, so the point and energy fields keep their earlier values.
        if (T.Id == "Tec3")
        {
            if (en) { MyName = "Musk Saqqa"; }
            else
            { MyName = "مشک سقا"; }
            NameTxt.text = MyName;
            // Locked view: the upgrade bar and buttons hide, while lockpanel and BuyBtn show.
            // NowPoint and NextPoint preview level 1, matching the level 1 branch just below.
            if (T.Level == -1)
            {
                UpgradeBar.SetActive(false);
                MyIm.sprite = DeactivePanel;
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
                lockpanel.SetActive(true);
                BuyBtn.SetActive(true);
                NeedEnergy = 250;
                NowPoint = 5;
                NextPoint = 7;
                priceText.text = NeedEnergy.ToString();
            }
            else if (T.Level == 1)
            {
                NeedEnergy = 500;
                NowPoint = 5;
                NextPoint = 7;
            }
            else if (T.Level == 2)
            {
                NeedEnergy = 1000;
                NowPoint = 7;
                NextPoint = 9;
            }
            else if (T.Level == 3)
            {
                NeedEnergy = 1800;
                NowPoint = 9;
                NextPoint = 11;
            }
            else if (T.Level == 4)
            {
                NeedEnergy = 3000;
                NowPoint = 11;
                NextPoint = 14;
            }
            else if (T.Level == 5)
            {
                NeedEnergy = 6000;
                NowPoint = 14;
                NextPoint = 17;
            }
            else if (T.Level == 6)
            {
                NeedEnergy = 9000;
                NowPoint = 17;
                NextPoint = 20;
            }
            else if (T.Level == 7)
            {
                NeedEnergy = 11000;
                NowPoint = 20;
                NextPoint = 23;
            }
            else if (T.Level == 8)
            {
                NeedEnergy = 15000;
                NowPoint = 23;
                NextPoint = 25;
            }
            else if (T.Level == 9)
            {
                NeedEnergy = 30000;
                NowPoint = 25;
                NextPoint = 28;
            }
            else if (T.Level == 10)
            {
                NeedEnergy = 70000;
                NowPoint = 28;
                NextPoint = 35;
            }
            else if (T.Level == 11)
            {
                NeedEnergy = 95000;
                NowPoint = 35;
                NextPoint = 38;
            }
            else if (T.Level == 12)
            {
                NeedEnergy = 120000;
                NowPoint = 38;
                NextPoint = 41;
            }
            else if (T.Level == 13)
            {
                NowPoint = 41;
                Ismax = true;
                MaxLevelIm.SetActive(true);
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
            }
        }
        // Locked price is 500. The table runs from a goal of 1000 at level 1 to 100000 at level
        // 12, and NowPoint climbs from 7 to 39 at level 13.
        if (T.Id == "Tec4")
        {
            if (en) { MyName = "Fireman's Carry"; }
            else
            {
                MyName = "یک دست، یک پا";
            }
            NameTxt.text = MyName;
            if (T.Level == -1)
            {
                MyIm.sprite = DeactivePanel;
                UpgradeBar.SetActive(false);
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
                lockpanel.SetActive(true);
                BuyBtn.SetActive(true);
                NeedEnergy = 500;
                NowPoint = 7;
                NextPoint = 9;
                priceText.text = NeedEnergy.ToString();
            }
            else if (T.Level == 1)
            {
                NeedEnergy = 1000;
                NowPoint = 7;
                NextPoint = 9;
            }
            else if (T.Level == 2)
            {
                NeedEnergy = 1800;
                NowPoint = 9;
                NextPoint = 12;
            }
            else if (T.Level == 3)
            {
                NeedEnergy = 3000;
                NowPoint = 12;
                NextPoint = 15;
            }
            else if (T.Level == 4)
            {
                NeedEnergy = 6000;
                NowPoint = 15;
                NextPoint = 18;
            }
            else if (T.Level == 5)
            {
                NeedEnergy = 9000;
                NowPoint = 18;
                NextPoint = 21;
            }

            else if (T.Level == 6)
            {
                NeedEnergy = 11000;
                NowPoint = 21;
                NextPoint = 24;
            }
            else if (T.Level == 7)
            {
                NeedEnergy = 15000;
                NowPoint = 24;
                NextPoint = 26;
            }
            else if (T.Level == 8)
            {
                NeedEnergy = 20000;
                NowPoint = 26;
                NextPoint = 28;
            }
            else if (T.Level == 9)
            {
                NeedEnergy = 30000;
                NowPoint = 28;
                NextPoint = 30;
            }
            else if (T.Level == 10)
            {
                NeedEnergy = 50000;
                NowPoint = 30;
                NextPoint = 33;
            }
            else if (T.Level == 11)
            {
                NeedEnergy = 70000;
                NowPoint = 33;
                NextPoint = 35;
            }
            else if (T.Level == 12)
            {
                NeedEnergy = 100000;
                NowPoint = 35;
                NextPoint = 39;
            }
            else if (T.Level == 13)
            {
                NowPoint = 39;
                Ismax = true;
                MaxLevelIm.SetActive(true);
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
            }
        }
        // Locked price is 350. The table runs from a goal of 750 at level 1 to 110000 at level 12,
        // and NowPoint climbs from 6 to 40 at level 13.
        if (T.Id == "Tec5")
        {
            if (en) { MyName = "Double leg pickup"; }
            else
            {
                MyName = "دوخم درخت کن";
            }
            NameTxt.text = MyName;
            if (T.Level == -1)
            {
                MyIm.sprite = DeactivePanel;
                UpgradeBar.SetActive(false);
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }
                lockpanel.SetActive(true);
                BuyBtn.SetActive(true);
                NeedEnergy = 350;
                NowPoint = 6;
                NextPoint = 8;
                priceText.text = NeedEnergy.ToString();
            }
            else if (T.Level == 1)
            {
                NeedEnergy = 750;
                NowPoint = 6;
                NextPoint = 8;
            }
            else if (T.Level == 2)
            {
                NeedEnergy = 1200;
                NowPoint = 8;
                NextPoint = 10;
            }
            else if (T.Level == 3)
            {
                NeedEnergy = 2200;
                NowPoint = 10;
                NextPoint = 12;
            }
            else if (T.Level == 4)
            {
                NeedEnergy = 4000;
                NowPoint = 12;
                NextPoint = 15;
            }
            else if (T.Level == 5)
            {
                NeedEnergy = 7000;
                NowPoint = 15;
                NextPoint = 19;
            }
            else if (T.Level == 6)
            {
                NeedEnergy = 10000;
                NowPoint = 19;
                NextPoint = 22;
            }
            else if (T.Level == 7)
            {
                NeedEnergy = 13000;
                NowPoint = 22;
                NextPoint = 25;
            }
            else if (T.Level == 8)
            {
                NeedEnergy = 20000;
                NowPoint = 25;
                NextPoint = 28;
            }
            else if (T.Level == 9)
            {
                NeedEnergy = 31000;
                NowPoint = 28;
                NextPoint = 31;
            }
            else if (T.Level == 10)
            {
                NeedEnergy = 51000;
                NowPoint = 31;
                NextPoint = 34;
            }
            else if (T.Level == 11)
            {
                NeedEnergy = 81000;
                NowPoint = 34;
                NextPoint = 37;
            }
            else if (T.Level == 12)
            {
                NeedEnergy = 110000;
                NowPoint = 37;
                NextPoint = 40;
            }
            else if (T.Level == 13)
            {
                NowPoint = 40;
                Ismax = true;
                MaxLevelIm.SetActive(true);
                for (int i = 0; i < AllBtn.Length; i++)
                {
                    AllBtn[i].SetActive(false);
                }

            }
        }

        // Captions show the current level and the next one, for example 4 and 5. A locked
        // technique has Level -1, so the else branch shows levels 1 and 2, the first level it will
        // reach once bought.
        if (T.Level > 0)
        {
            if (en)
            {
                NowLevelCapTxt.text = " Level " + T.Level.ToString();
                NextLevelCapTxt.text = " Level " + (T.Level + 1).ToString();

            }
            else
            {
                NowLevelCapTxt.text = " سطح " + T.Level.ToString();
                NextLevelCapTxt.text = " سطح " + (T.Level + 1).ToString();

            }
        }
        else
        {
            if (en)
            {
                NowLevelCapTxt.text = " Level 1 ";
                NextLevelCapTxt.text = " Level 2 ";
            }
            else
            {
                NowLevelCapTxt.text = " سطح 1 ";
                NextLevelCapTxt.text = " سطح 2 ";
            }
        }

        // For a locked technique, TecXp is measured against the purchase price. For example, with
        // Tec3 locked and TecXp 0, FullNeedCount is 250, the text reads 0/250 and the bar is
        // empty.
        FullNeedCount = NeedEnergy - T.TecXp;
        FullNeedTxt.text = FullNeedCount.ToString();
        ProgressTxt.text = T.TecXp.ToString() + "/" + NeedEnergy.ToString();
        // The cast to float comes before the division. Integer division would give 0 until XP
        // reached the goal. For example, 90 / 120 gives 0.75.
        FillBar.fillAmount = (float)T.TecXp / NeedEnergy;
        // Shown only while this level's XP is full; a max or locked panel has no XP.
        NowUpgradeBtn.SetActive(T.TecXp > 0 && T.TecXp >= NeedEnergy);
        NowPointTxt.text = NowPoint.ToString();

        if (en)
        {
            NextPointTxt.text = NextPoint.ToString();
        }
        else
        {
            NextPointTxt.text = NextPoint.ToString();
        }
        // The table values are written back onto the technique, so other code that reads MyData
        // sees the same points this panel shows.
        MyData.NowPoint = NowPoint;
        MyData.NextPoint = NextPoint;
    }
    /// <summary>
    /// Spends 10 energy for 10 XP, and needs at least 10 energy on hand. Otherwise it shows the
    /// not-enough-energy message and changes nothing.
    /// </summary>
    public void Upgrade(int Count)
    {

        if (LocalDataCtrl.ins.Profile.Energy.GetInt() >= 10)
        {
            // The view updates straight from MyData without calling SetData again, so NeedEnergy
            // and the point texts stay as they were.
            MyData.TecXp = MyData.TecXp + 10;
            ProgressTxt.text = MyData.TecXp.ToString() + "/" + NeedEnergy.ToString();
            FillBar.fillAmount = (float)MyData.TecXp / NeedEnergy;
            GuiManager.ins.GamerDatapanel.AddEnergy(-10);
            // The upgrade button appears once XP reaches the goal. For example, at 110/120 one
            // more call gives 120/120 and shows the button.
            if (MyData.TecXp >= NeedEnergy)
            {
                NowUpgradeBtn.SetActive(true);

            }
            // The save receives the technique and the energy just spent, which is 10 here.
            EncryptDecrypt.ins.UpdateTec(MyData, 10);
            // Recomputed after the save, so a later ShowUpgradeWin offers the reduced remainder.
            // For example, 120 - 50 gives 70.
            FullNeedCount = NeedEnergy - MyData.TecXp;
            FullNeedTxt.text = FullNeedCount.ToString();
        }
        else
        {

            NeedEnergyMSG.SetActive(true);
        }

    }
    /// <summary>
    /// Unlocks a technique shown as locked, where SetData set NeedEnergy to the price. It charges
    /// the price, starts the technique at level 1 with 0 XP and saves it. It then runs SetData
    /// again, so the level 1 table replaces the locked view and NeedEnergy becomes the level 1
    /// goal. Finally it refreshes TecManager. If the price is more than the energy on hand, only
    /// the message shows.
    /// </summary>
    public void BuyTec()
    {
        if (LocalDataCtrl.ins.Profile.Energy.GetInt() >= NeedEnergy)
        {
            GuiManager.ins.GamerDatapanel.AddEnergy(NeedEnergy * -1);
            MyData.TecXp = 0;
            MyData.Level = 1;
            ProgressTxt.text = MyData.TecXp.ToString() + "/" + NeedEnergy.ToString();
            FillBar.fillAmount = 0;
            // The price is recorded before SetData overwrites NeedEnergy with the level 1 goal.
            // After that call, NeedEnergy no longer holds the amount that was charged.
            EncryptDecrypt.ins.UpdateTec(MyData, NeedEnergy);

            // Must come after the Level change, because SetData picks its branch from
            // MyData.Level. For example, Tec3 moves from the locked price of 250 to a level 1 goal
            // of 500.
            SetData(MyData);
            EncryptDecrypt.ins.TecManager.SetData();
            
            
            GuiManager.ins.Msgctrl.InfoMsg("تبریک", "ایول! فن " + MyData.Name + " با موفقیت خریداری شد !");

        }
        else
        {
            NeedEnergyMSG.SetActive(true);
        }
    }
    /// <summary>
    /// Hands the current FullNeedCount and this panel to the upgrade window. The count is only as
    /// fresh as the last SetData, Upgrade or UpgradeFull call.
    /// </summary>
    public void ShowUpgradeWin()
    {
        UpgradeTecWindow.Show(MyData,FullNeedCount, this);
        
    }
    /// <summary>
    /// Buys the rest of this level's XP at one energy per XP. It charges FullNeedCount, sets TecXp
    /// to exactly NeedEnergy and shows the upgrade button. For example, with a goal of 180 and 50
    /// XP the cost is 130 and the bar becomes full.
    /// </summary>
    public void UpgradeFull()
    {
        if (LocalDataCtrl.ins.Profile.Energy.GetInt() >=FullNeedCount)
        {


            GuiManager.ins.GamerDatapanel.AddEnergy(FullNeedCount * -1);
            
            NowUpgradeBtn.SetActive(true);
            MyData.TecXp = NeedEnergy;
            ProgressTxt.text = MyData.TecXp.ToString() + "/" + NeedEnergy.ToString();
            FillBar.fillAmount = 1;
            // Saved with the amount spent, before FullNeedCount is cleared. Swapping these two
            // lines would record 0 as the amount.
            EncryptDecrypt.ins.UpdateTec(MyData, FullNeedCount);
            // Zeroed so that the UpgradeNow that follows passes its energy check and charges
            // nothing more.
            FullNeedCount = 0;
        }
        else
        {

            NeedEnergyMSG.SetActive(true);
        }
    }
    /// <summary>
    /// Raises the level by one, clears XP, sets Point from the table for the technique's Id,
    /// charges FullNeedCount, saves, plays the "Up" animation and shows a message. It then runs
    /// SetData again for the new level's goal and points, and refreshes TecManager. When XP was
    /// filled exactly, FullNeedCount is 0, so the check passes and nothing extra is charged.
    /// </summary>
    public void UpgradeNow()
    {
        if (LocalDataCtrl.ins.Profile.Energy.GetInt() >= FullNeedCount)
        {
            // Level goes up before the tables below, because they look up the value for the new
            // level.
            MyData.Level++;
            MyData.TecXp = 0;
            // For each technique, each value equals the NowPoint that SetData shows for the new level.
            // For example, Tec3 reaching level 5 gets 14.
            if (MyData.Id == "Tec0" || MyData.Id == "Tec1" || MyData.Id == "Tec2")
            {
                if (MyData.Level == 2) MyData.Point = 4;
                else if (MyData.Level == 3) MyData.Point = 6;
                else if (MyData.Level == 4) MyData.Point = 8;
                else if (MyData.Level == 5) MyData.Point = 10;
                else if (MyData.Level == 6) MyData.Point = 12;
                else if (MyData.Level == 7) MyData.Point = 14;
                else if (MyData.Level == 8) MyData.Point = 16;
                else if (MyData.Level == 9) MyData.Point = 18;
                else if (MyData.Level == 10) MyData.Point = 20;
                else if (MyData.Level == 11) MyData.Point = 22;
                else if (MyData.Level == 12) MyData.Point = 24;
                else if (MyData.Level == 13) MyData.Point = 26;
            }
            if (MyData.Id == "Tec3")
            {
                if (MyData.Level == 2) MyData.Point = 7;
                else if (MyData.Level == 3) MyData.Point = 9;
                else if (MyData.Level == 4) MyData.Point = 11;
                else if (MyData.Level == 5) MyData.Point = 14;
                else if (MyData.Level == 6) MyData.Point = 17;
                else if (MyData.Level == 7) MyData.Point = 20;
                else if (MyData.Level == 8) MyData.Point = 23;
                else if (MyData.Level == 9) MyData.Point = 25;
                else if (MyData.Level == 10) MyData.Point = 28;
                else if (MyData.Level == 11) MyData.Point = 35;
                else if (MyData.Level == 12) MyData.Point = 38;
                else if (MyData.Level == 13) MyData.Point = 41;
            }
            if (MyData.Id == "Tec4")
            {
                if (MyData.Level == 2) MyData.Point = 9;
                else if (MyData.Level == 3) MyData.Point = 12;
                else if (MyData.Level == 4) MyData.Point = 15;
                else if (MyData.Level == 5) MyData.Point = 18;
                else if (MyData.Level == 6) MyData.Point = 21;
                else if (MyData.Level == 7) MyData.Point = 24;
                else if (MyData.Level == 8) MyData.Point = 26;
                else if (MyData.Level == 9) MyData.Point = 28;
                else if (MyData.Level == 10) MyData.Point = 30;
                else if (MyData.Level == 11) MyData.Point = 33;
                else if (MyData.Level == 12) MyData.Point = 35;
                else if (MyData.Level == 13) MyData.Point = 39;
            }
            if (MyData.Id == "Tec5")
            {
                if (MyData.Level == 2) MyData.Point = 8;
                else if (MyData.Level == 3) MyData.Point = 10;
                else if (MyData.Level == 4) MyData.Point = 12;
                else if (MyData.Level == 5) MyData.Point = 15;
                else if (MyData.Level == 6) MyData.Point = 19;
                else if (MyData.Level == 7) MyData.Point = 22;
                else if (MyData.Level == 8) MyData.Point = 25;
                else if (MyData.Level == 9) MyData.Point = 28;
                else if (MyData.Level == 10) MyData.Point = 31;
                else if (MyData.Level == 11) MyData.Point = 34;
                else if (MyData.Level == 12) MyData.Point = 37;
                else if (MyData.Level == 13) MyData.Point = 40;
                else if (MyData.Level == 14) MyData.Point = 28;
            }
            // The save and the charge both use the FullNeedCount from before the level-up, because
            // SetData, which recomputes it, runs only afterwards.
            EncryptDecrypt.ins.UpdateTec(MyData, FullNeedCount);
            GuiManager.ins.GamerDatapanel.AddEnergy(FullNeedCount * -1);
            // Restarts the "Up" state from normalized time 0 on layer 0, so repeated upgrades
            // replay it from the start even if it is still playing.
            NowpointAnim.Play("Up",0,0);
            GuiManager.ins.Msgctrl.InfoMsg("تبریک", "ایول! فن " + MyData.Name + " به سطح " + MyData.Level.ToString() + " ارتقاء پیاد کرد !");

            // SetData reads the new Level to choose the next goal and points. Because TecXp is now
            // 0, it resets FullNeedCount to the whole new goal.
            SetData(MyData);
            EncryptDecrypt.ins.TecManager.SetData();
        }

        else
        {
            NeedEnergyMSG.SetActive(true);
        }
    }

}
