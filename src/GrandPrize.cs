/*
 * Runs the grand-prize ladder: it picks the current stage's opponents, prices the match and moves
 * the player to the next stage. OnEnable puts GuiManager into grand-prize mode and calls SetData,
 * which reads the country and city level from the saved profile, fills the labels, price and
 * reward, shows the loading overlay and schedules SetAwayDeck one second later. SetAwayDeck
 * chooses a target power and three techniques for the stage, builds five random opponents around
 * that power, sorts them and shows their power range, then hides the overlay. NextLevel reports
 * the finished stage, moves to the next city or country, saves the levels and reloads the data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using GameAnalyticsSDK;
public class GrandPrize : MonoBehaviour
{
    /// <summary>
    /// A flat list read at CountryLevel * 6 + CityLevel, so it needs six cities per country in
    /// ladder order; for example, country 2, city 3 reads index 15.
    /// </summary>
    public List<string> CityName = new List<string>();
    /// <summary>
    /// Indexed by CountryLevel alone, in the same order as AllFlags.
    /// </summary>
    public List<string> CountryName = new List<string>();
    public GameObject MatchWin;
    public GameObject CupWin;
    public int CountryLevel;
    public int CityLevel;
    /// <summary>
    /// Set by SetData: MatchPrice comes from the level pair, and NowReward is twice MatchPrice.
    /// </summary>
    public int NowReward = 0,MatchPrice=0;
    public Sprite DeactiveIndex,ActiveIndex,CompleteIndex;
    public Text ProgresTxt,nowCountryName,OveralPowerTxt,NowRewardtxt,Pricetxt,MainMenuCountryTxt;

    /// <summary>
    /// Indexed by CountryLevel in SetData, so it needs one sprite for each country level that can
    /// be reached.
    /// </summary>
    public Sprite[] AllFlags;
    public Image FlagIm; 
    public GameObject Help;
    /// <summary>
    /// opponent conf
    /// </summary>
    /// 
    public List<Wrestler> AwayDeck = new List<Wrestler>();
    Wrestler temp = new Wrestler();
    /// <summary>
    /// targetPower is set from SetAwayDeck's level table and decides each opponent's rarity tier
    /// and stats; Minpower and MaxPower hold the range shown in OveralPowerTxt.
    /// </summary>
    int targetPower,mainStat, Minpower, MaxPower;
    public WrestlerController WrestlerControler;
    void Awake()
    {
        
    }
    /// <summary>
    /// Hides the opponent-select panel and opens the pre-match window on menu 2.
    /// </summary>
    public void GetCard()
    {
        GuiManager.ins.PreMatchWin.SelectOppPanel.SetActive(false);
        GuiManager.ins.ShowPrematchMenu(2);
        GuiManager.ins.PreMatchWin.gameObject.SetActive(true);
    }
    /// <summary>
    ///    sets deck for away
    /// </summary>
    public void SetAwayDeck()
    {
        // Both lists are cleared first, so a repeated call replaces the opponents and techniques
        // instead of adding to them.
        AwayDeck.Clear();
        WrestlerControler.GrandTec.Clear();

        #region Give Challenger and Tec for Cup path 
        //Level One 
        if (CountryLevel == 0)
        {
            // Each country level sets a target power for each city level from 0 to 5 and adds a
            // fixed set of three techniques to GrandTec. The targets rise with both levels, from
            // 80 at country 0, city 0 up to 180000 at country 6, city 5.
            if (CityLevel == 0)
            {
                targetPower = 80;
            }
            else if (CityLevel == 1)
            {
                targetPower = 100;
            }
            else if (CityLevel == 2)
            {
                targetPower = 120;

            }
            else if (CityLevel == 3)
            {
                targetPower = 150;
            }
            else if (CityLevel == 4)
            {
                targetPower = 180;
            }
            else if (CityLevel == 5)
            {
                targetPower = 200;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec0", 1, 3, "سالتو"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec1", 1, 3, "کول انداز"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec2", 1, 3, "کنده فرنگی"));

        }
        //Level Two
        else if (CountryLevel == 1)
        {
            if (CityLevel == 0)
            {
                targetPower = 250;
            }
            else if (CityLevel == 1)
            {
                targetPower = 300;
            }
            else if (CityLevel == 2)
            {
                targetPower = 350;

            }
            else if (CityLevel == 3)
            {
                targetPower = 400;
            }
            else if (CityLevel == 4)
            {
                targetPower = 450;
            }
            else if (CityLevel == 5)
            {
                targetPower = 500;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec0", 2, 4, "سالتو"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec1", 2, 4, "کول انداز"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec2", 2, 4, "کنده فرنگی"));
        }
        //Level three
        else if (CountryLevel == 2)
        {

            if (CityLevel == 0)
            {
                targetPower = 550;
            }
            else if (CityLevel == 1)
            {
                targetPower = 650;
            }
            else if (CityLevel == 2)
            {
                targetPower = 750;

            }
            else if (CityLevel == 3)
            {
                targetPower = 850;
            }
            else if (CityLevel == 4)
            {
                targetPower = 1100;
            }
            else if (CityLevel == 5)
            {
                targetPower = 2000;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec1", 3, 6, "سالتو"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec2", 3, 6, "کول انداز"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec3", 2, 7, "مشک سقا"));

        }
        //Level Four
        else if (CountryLevel == 3)
        {

            if (CityLevel == 0)
            {
                targetPower = 2500;
            }
            else if (CityLevel == 1)
            {
                targetPower = 3500;
            }
            else if (CityLevel == 2)
            {
                targetPower = 3800;

            }
            else if (CityLevel == 3)
            {
                targetPower = 4000;
            }
            else if (CityLevel == 4)
            {
                targetPower = 4500;
            }
            else if (CityLevel == 5)
            {
                targetPower = 5000;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec0", 4, 8, "سالتو"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec3", 3, 9, "مشک سقا"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec4", 4, 12, "یک دست، یک پا"));
        }
        //Level Five
        else if (CountryLevel == 4)
        {
            if (CityLevel == 0)
            {
                targetPower = 6500;
            }
            else if (CityLevel == 1)
            {
                targetPower = 7000;
            }
            else if (CityLevel == 2)
            {
                targetPower = 7500;
            }
            else if (CityLevel == 3)
            {
                targetPower = 8000;
            }
            else if (CityLevel == 4)
            {
                targetPower = 8500;
            }
            else if (CityLevel == 5)
            {
                targetPower = 9000;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec2", 4, 8, "کنده فرنگی"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec3", 5, 14, "مشک سقا"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec4", 5, 18, "یک دست، یک پا"));
        }
        //Level Six
        else if (CountryLevel == 5)
        {
            if (CityLevel == 0)
            {
                targetPower = 10000;
            }
            else if (CityLevel == 1)
            {
                targetPower = 11000;
            }
            else if (CityLevel == 2)
            {
                targetPower = 12000;
            }
            else if (CityLevel == 3)
            {
                targetPower = 13000;
            }
            else if (CityLevel == 4)
            {
                targetPower = 14000;
            }
            else if (CityLevel == 5)
            {
                targetPower = 15000;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec3", 6, 17, "مشک سقا"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec4", 6, 21, "یک دست، یک پا"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec5", 6, 19, "دوخم درخت کن"));            
        }
        //Level Seven
        else if (CountryLevel == 6)
        {
            if (CityLevel == 0)
            {
                targetPower = 25000;
            }
            else if (CityLevel == 1)
            {
                targetPower = 35000;
            }
            else if (CityLevel == 2)
            {
                targetPower = 45000;
            }
            else if (CityLevel == 3)
            {
                targetPower = 75000;
            }
            else if (CityLevel == 4)
            {
                targetPower = 95000;
            }
            else if (CityLevel == 5)
            {
                targetPower = 180000;
            }
            WrestlerControler.GrandTec.Add(new Tecnique("Tec3", 8, 23, "مشک سقا"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec4", 7, 26, "یک دست، یک پا"));
            WrestlerControler.GrandTec.Add(new Tecnique("Tec5", 8, 25, "دوخم درخت کن"));
        }
        #endregion

        // Exactly five opponents are built; the sort and the AwayDeck[4] read below rely on that
        // count.
        for (int i = 0; i < 5; i++)
        {
            Wrestler temp = new Wrestler();
            // The target power alone picks the tier and the sprite pool: below 100 is Common,
            // below 300 Pro, below 600 UltraPro, below 1000 Legend, below 5000 UltraLegend, and
            // anything higher Myth. For example, country 1, city 1 (300) lands in UltraPro.
            if (targetPower < 100)
            {
                temp.Level = (int)WrestlerLabel.Common;
                // Random.Range with int arguments excludes the maximum, so spriteIndex falls in [0,
                // Length-1].
                int spriteIndex = Random.Range(0, LocalDataCtrl.ins.CommonSprite.Length);
                // The chosen sprite's name becomes the wrestler's Id, which is then matched
                // against AllWrestler to copy the display name and support flag.
                temp.Id = LocalDataCtrl.ins.CommonSprite[spriteIndex].name;
            }
            else if(targetPower < 300)
            {
                temp.Level = (int)WrestlerLabel.Pro;
                int spriteIndex = Random.Range(0, LocalDataCtrl.ins.ProSprite.Length);
                temp.Id = LocalDataCtrl.ins.ProSprite[spriteIndex].name;
            }
            else if (targetPower < 600)
            {
                temp.Level = (int)WrestlerLabel.UltraPro;
                int spriteIndex = Random.Range(0, LocalDataCtrl.ins.UltraProSprite.Length);
                temp.Id = LocalDataCtrl.ins.UltraProSprite[spriteIndex].name;
            }
            else if (targetPower < 1000)
            {
                temp.Level = (int)WrestlerLabel.Legend;
                int spriteIndex = Random.Range(0, LocalDataCtrl.ins.LegendSprite.Length);
                temp.Id = LocalDataCtrl.ins.LegendSprite[spriteIndex].name;
            }
            else if (targetPower < 5000)
            {
                temp.Level = (int)WrestlerLabel.UltraLegend;
                int spriteIndex = Random.Range(0, LocalDataCtrl.ins.UltraLegendSprite.Length);
                temp.Id = LocalDataCtrl.ins.UltraLegendSprite[spriteIndex].name;
            }
            else
            {
                temp.Level = (int)WrestlerLabel.Myth;
                int spriteIndex = Random.Range(0, LocalDataCtrl.ins.MythSprite.Length);
                temp.Id = LocalDataCtrl.ins.MythSprite[spriteIndex].name;
            }
            // Find returns the first AllWrestler entry whose Id equals the sprite name, so every
            // sprite in these pools needs a matching entry there.
            temp.MyName = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == temp.Id).MyName;
            temp.IsSupport = LocalDataCtrl.ins.AllWrestler.Find(b => b.Id == temp.Id).IsSupport;

            // mainStat picks which stat is the main one; the main stat falls in [0.95 * targetPower,
            // targetPower], the second is 95% of it, and the other two are 40-70% of the second.
            // With targetPower 1000 and mainStat 0: TEC up to 1000, SPD about 950, STA and GEN about
            // 380-665.
            mainStat =Random.Range(0, 4);
            // The order of derivation differs by main stat: if STA is main, SPD is second and TEC
            // and GEN come from SPD; if GEN is main, STA is second. For example, with targetPower
            // 200 and mainStat 3, a GEN of 196 gives STA 186, and TEC and SPD each between 74 and
            // 130.
            if (mainStat == 0)
            {
                temp.TEC = Mathf.RoundToInt(Random.Range(targetPower * 0.95f, targetPower));
                temp.SPD =Mathf.RoundToInt( temp.TEC * 0.95f);
                temp.STA = Mathf.RoundToInt(temp.SPD * Random.Range(0.4f, 0.7f));
                temp.GEN =Mathf.RoundToInt( temp.SPD * Random.Range(0.4f, 0.7f));
            }
            else if (mainStat == 1)
            {
                temp.SPD = Mathf.RoundToInt(Random.Range(targetPower * 0.95f, targetPower));
                temp.TEC = Mathf.RoundToInt(temp.SPD * 0.95f);
                temp.STA = Mathf.RoundToInt(temp.TEC * Random.Range(0.4f, 0.7f));
                temp.GEN = Mathf.RoundToInt(temp.TEC * Random.Range(0.4f, 0.7f));
            }
            else if (mainStat == 2)
            {
                temp.STA = Mathf.RoundToInt(Random.Range(targetPower * 0.95f, targetPower));
                temp.SPD = Mathf.RoundToInt(temp.STA * 0.95f);
                temp.TEC =Mathf.RoundToInt( temp.SPD *Random.Range(0.4f, 0.7f));
                temp.GEN = Mathf.RoundToInt(temp.SPD * Random.Range(0.4f, 0.7f));
            }
            else if (mainStat == 3)
            {
                temp.GEN = Mathf.RoundToInt(Random.Range(targetPower * 0.95f, targetPower));
                temp.STA = Mathf.RoundToInt(temp.GEN * 0.95f);
                temp.TEC = Mathf.RoundToInt(temp.STA * Random.Range(0.4f, 0.7f));
                temp.SPD =Mathf.RoundToInt( temp.STA * Random.Range(0.4f, 0.7f));
            }

            AwayDeck.Add(temp);
        }
        // The descending sort by GetRate puts the strongest opponent at index 0 and the weakest at
        // index 4, which the range below reads.
        AwayDeck = AwayDeck.OrderByDescending(x => x.GetRate()).ToList();

        // The displayed range is the weakest and strongest ratings times 1.5, rounded; for
        // example, ratings 580 and 620 show "870-930".
        MaxPower = 0;
        MaxPower = Mathf.RoundToInt(AwayDeck[0].GetRate()*1.5f);
        Minpower = 0;
        Minpower = Mathf.RoundToInt(AwayDeck[4].GetRate() * 1.5f);
        OveralPowerTxt.text = Minpower + "-" + MaxPower;
        // Ends the loading state that SetData turned on before it scheduled this call.
        GuiManager.ins.Loading.SetActive(false);

    }
    void OnEnable()
    {
        GuiManager.ins.gameMode = GuiManager.GameMode.GrandPrize;
        GuiManager.ins.CurMenu = GuiManager.MenuType.Cards;
        GuiManager.ins.GrandPar.SetActive(false);
        GuiManager.ins.ExibitionPar.SetActive(false);
        SetData();
        // The help object is shown only on the very first stage, country 0, city 0.
        if (CityLevel == 0 && CountryLevel == 0)
            Help.SetActive(true);

    }
    /// <summary>
    /// Writes the current city's name into the end-game window, using the same flat index as
    /// SetData.
    /// </summary>
    public void Setp2Name()
    {
        GuiManager.ins.EndGamewindow.P2NameTxt.text = CityName[CountryLevel * 6 + CityLevel];
    }
    void SetData()
    {
        // The levels are read from the saved profile on every call, so the screen shows stored
        // progress rather than the fields' earlier values.
        CountryLevel = LocalDataCtrl.ins.Profile.CountryLevel.GetInt();
        CityLevel = LocalDataCtrl.ins.Profile.CityLevel.GetInt();
        nowCountryName.text = CountryName[CountryLevel] + "\n" + CityName[CountryLevel * 6 + CityLevel];
        SquenceControler.ins.P2NameTxt.text = CityName[CountryLevel * 6 + CityLevel];
        GuiManager.ins.Loading.SetActive(true);
        // For example, country 2, city 3 gives 200 + 400 + 2000 = 2600, and NowReward is 5200.
        MatchPrice = ((100 * CountryLevel) + (100 * (CityLevel + 1)) + 1000 * CountryLevel);
        Pricetxt.text =MatchPrice.ToString();
        NowReward = (MatchPrice*2);
        NowRewardtxt.text = NowReward.ToString();
        // Invoke calls the method by its name string after one second, and the loading overlay
        // stays up until it runs; renaming SetAwayDeck without changing this string stops the
        // call.
        Invoke("SetAwayDeck",1f);
        // The same price is also written into the Text on the first child of the pre-match play
        // button.
        GuiManager.ins.PreMatchWin.PricePlayBtn.transform.GetChild(0).GetComponent<Text>().text =MatchPrice.ToString();
        FlagIm.sprite = AllFlags[CountryLevel];

    }

    public void CreatNormalCup()
    {
        

    }
    void GardanMatchWin()
    {
        
       
    }
    

    /// <summary>
    /// Sends a GameAnalytics Complete progression event under "GrandPrize", with the country and
    /// city levels as strings and the profile level as the score, then ends.
    /// </summary>
    IEnumerator endlevel()
    {

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GrandPrize", CountryLevel.ToString(), CityLevel.ToString(), LocalDataCtrl.ins.Profile.level.GetInt());
        yield break;
    }
    public void NextLevel()
    {
        // StartCoroutine runs the coroutine up to its first yield straight away, so the event
        // carries the levels of the stage just finished, before they change below.
        StartCoroutine(endlevel());
        // This is also written before the levels move on, so it names the city that was just
        // played.
        GuiManager.ins.EndGamewindow.P2NameTxt.text = CityName[CountryLevel * 6 + CityLevel];
        // The levels advance only when the player is not on the last stage, country 6, city 5; on
        // that stage the stored levels stay as they are.
        if (CountryLevel != 6 || CityLevel != 5)
        {
            CountryLevel = LocalDataCtrl.ins.Profile.CountryLevel.GetInt();
            CityLevel = LocalDataCtrl.ins.Profile.CityLevel.GetInt();
            // There are six cities per country: after city 5 the city resets to 0 and the country
            // goes up one. For example, country 1, city 5 becomes country 2, city 0.
            if (CityLevel >= 5)
            {
                CityLevel = 0;
                CountryLevel++;
            }
            else
            {
                CityLevel++;
            }
            // The new levels are stored before SetData runs, because SetData reads them back from
            // the profile rather than from these fields.
            LocalDataCtrl.ins.Profile.CountryLevel.Set(CountryLevel);
            LocalDataCtrl.ins.Profile.CityLevel.Set(CityLevel);
            EncryptDecrypt.ins.UpdateToServer();
            SetData();
        }
        // Activating the object calls OnEnable only if it was inactive, and that runs SetData
        // again.
        gameObject.SetActive(true);
    }
 }
