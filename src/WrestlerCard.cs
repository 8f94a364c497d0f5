/*
 * Drives one wrestler card's UI: it fills images and text from a Wrestler record and reacts to
 * clicks, power changes and rest timers. SetFirstData picks a random face from a tier's sprite
 * pool and looks up the matching Wrestler, while SetData shows an existing record. Both derive
 * MaxUpgradeC from the level, and flags such as TrainCard, SmallCard and IsDeck choose which
 * layout is filled. AddExtraPower writes target stats, then UpPower or DownPower steps mydata and
 * the texts toward them until EndUpData sets the exact targets. SetData starts a rest countdown
 * that reruns MyUpdate every second, and FinishNowRest prices ending it from the seconds left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class WrestlerCard : MonoBehaviour
{
    public Image CardbackIm, FaceIm, CardFrontim, ExtraPower;
    public GameObject InRestPanel, SelectPanel;
    public Text TecTxt, SpdTxt, StaTxt, GenTxt, NameTxt, RateTxt, UpgradeCountTxt;
    public GameObject index, RemovePanel;
    public GameObject[] TargetIndex;
    public GameObject[] AbilityIndex;
    Transform CardRoot;
    GameController gameController;
    public bool InMatchCard, PrematchCard, IsP1, IsDeck, IsAwayDeck, IsForTrain, IsCombine, Selected;
    SquenceControler squenceControler;
    WrestlerCard P1;
    WrestlerCard P2;
    public Wrestler mydata;
    AudioSource As;
    public AudioClip CardSfx, MyComeSfx, UpPowerSFX, DownPowerSFX, DeckSFX;
    public Image FaceMask;
    public Sprite Mask1;
    public Sprite Mask2;
    public Animator MyLight;
    public GameObject DeletedPanel;
    public void PlayDeckSfx()
    {
        As.PlayOneShot(DeckSFX);
    }
    public Button mybtn;
    public Image ParentIm;
    public GameObject UlLight, MLight;

    /// <summary>
    /// Caches the AudioSource that every sound method here plays through, so those methods need
    /// Start to have run.
    /// </summary>
    void Start()
    {
        As = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Hides the first four TargetIndex objects, then shows the one at AbilityId, so AbilityId 2
    /// leaves only TargetIndex[2] visible among them.
    /// </summary>
    public void ShowAbility(int AbilityId)
    {
        TargetIndex[0].SetActive(false);
        TargetIndex[1].SetActive(false);
        TargetIndex[2].SetActive(false);
        TargetIndex[3].SetActive(false);
        TargetIndex[AbilityId].SetActive(true);
    }
    /// <summary>
    /// Absolute stat values computed up front by AddExtraPower; EndUpData copies them into mydata
    /// whatever value the stepping has reached.
    /// </summary>
    long TargetTEC, TargetSPD, TargetSTA, TargetGEN;
    /// <summary>
    /// Amount still to step: each coroutine step subtracts incfactor, and stepping stops once it
    /// reaches zero or below.
    /// </summary>
    int TargetUp;
    // The data whose change is still stepping, until EndUpData puts its targets in place.
    Wrestler ChangingData;
    /// <summary>
    /// Changes all four stats by the same amount: the rate times value, rounded. For example, rate
    /// 1460 and value 0.5 gives 730. The final stats are written to the Target fields at once. The
    /// coroutine then steps mydata and the display toward them, and EndUpData puts the exact
    /// targets in place at the end. A change still stepping on the same data is ended on its
    /// targets first, so this one starts from them.
    /// </summary>
    public void AddExtraPower(bool Up, float value)
    {
        if (ChangingData == mydata)
        {
            // StopCoroutine with a name stops only coroutines started with that same string, which
            // is how UpPower and DownPower start, their self-restarts included.
            StopCoroutine("UpPower");
            StopCoroutine("DownPower");
            EndUpData();
        }
        ChangingData = mydata;

        TargetUp = Mathf.RoundToInt(mydata.GetRate() * value);

        if (Up == true)
        {
            StartCoroutine("UpPower");
            As.PlayOneShot(UpPowerSFX);
            TargetTEC = mydata.TEC + TargetUp;
            TargetSPD = mydata.SPD + TargetUp;
            TargetSTA = mydata.STA + TargetUp;
            TargetGEN = mydata.GEN + TargetUp;
        }
        else
        {
            StartCoroutine("DownPower");
            As.PlayOneShot(DownPowerSFX);

            TargetTEC = mydata.TEC - TargetUp;
            TargetSPD = mydata.SPD - TargetUp;
            TargetSTA = mydata.STA - TargetUp;
            TargetGEN = mydata.GEN - TargetUp;
        }

        // Spreads the change over about fifty steps, so TargetUp 730 gives 14 per step. Below 50,
        // integer division gives 0, and a negative TargetUp gives less, so the floor of 1 keeps
        // stepping from stalling.
        incfactor = TargetUp / 50;
        if (incfactor <= 0)
        {
            incfactor = 1;
        }

        if (Up == true)
            powerPopup = Instantiate(ExtraPowerUI, transform);
        else
            powerPopup = Instantiate(DownPowerUI, transform);

        // Shows the fraction as a percent after the sign, so value 0.5 reads %50. The popup is a
        // child of this card and is destroyed after 1.5 seconds.
        powerPopup.GetComponentInChildren<Text>().text = "%" + (value * 100).ToString();
        Destroy(powerPopup, 1.5f);
    }

    /// <summary>
    /// Puts back the normal card-back sprite and re-enables the card's Button.
    /// </summary>
    public void Reset()
    {
        CardbackIm.sprite = NormalSp;
        GetComponent<Button>().enabled = true;

    }

    public void PlayComeSound()
    {
        As.PlayOneShot(MyComeSfx);

    }

    /// <summary>
    /// Clearing ChangingData lets the next AddExtraPower on this data start fresh instead of ending
    /// a change. Writing the targets also corrects any overshoot: steps of 14 toward 730 pass it at
    /// 742.
    /// </summary>
    void EndUpData()
    {

        ChangingData = null;
        mydata.TEC = TargetTEC;
        mydata.SPD = TargetSPD;
        mydata.STA = TargetSTA;
        mydata.GEN = TargetGEN;
        TecTxt.text = mydata.TEC.ToString();
        SpdTxt.text = mydata.SPD.ToString();
        StaTxt.text = mydata.STA.ToString();
        GenTxt.text = mydata.GEN.ToString();

    }

    /// <summary>
    /// One step of an increase: it adds incfactor to all four stats and shows them, waits 0.01
    /// seconds, then starts a fresh copy of itself by name while TargetUp stays above zero, which
    /// lets StopCoroutine("UpPower") end the chain.
    /// </summary>
    IEnumerator UpPower()
    {

        mydata.TEC += incfactor;
        mydata.SPD += incfactor;
        mydata.STA += incfactor;
        mydata.GEN += incfactor;

        TecTxt.text = mydata.TEC.ToString();
        SpdTxt.text = mydata.SPD.ToString();
        StaTxt.text = mydata.STA.ToString();
        GenTxt.text = mydata.GEN.ToString();

        TargetUp -= incfactor;

        yield return new WaitForSeconds(0.01f);

        if (TargetUp > 0)
            StartCoroutine("UpPower");
        else
        {
            EndUpData();
        }

    }

    /// <summary>
    /// Mirror of UpPower that subtracts each step. TargetUp still counts down toward zero because
    /// it holds the size of the change.
    /// </summary>
    IEnumerator DownPower()
    {

        mydata.TEC -= incfactor;
        mydata.SPD -= incfactor;
        mydata.STA -= incfactor;
        mydata.GEN -= incfactor;

        TecTxt.text = mydata.TEC.ToString();
        SpdTxt.text = mydata.SPD.ToString();
        StaTxt.text = mydata.STA.ToString();
        GenTxt.text = mydata.GEN.ToString();

        TargetUp -= incfactor;

        yield return new WaitForSeconds(0.01f);

        if (TargetUp > 0)
            StartCoroutine("DownPower");
        else
        {
            EndUpData();
        }

    }



    /// <summary>
    /// Finds the GameController and SquenceControler once and keeps them across re-enables.
    /// SetFirstData needs gameController for support cards.
    /// </summary>
    void OnEnable()
    {
        if (gameController == null)
        {
            gameController = FindObjectOfType<GameController>();
        }
        if (squenceControler == null)
        {
            squenceControler = FindObjectOfType<SquenceControler>();
        }
    }
    /// <summary>
    /// L chooses the sprite pool: 0 to 5 pick a tier's array. 100 and above pick one of the first
    /// four support sprites and the card back AllsoupportCard[L - 100], so L 103 uses index 3.
    /// Values 6 to 99 match no branch, and faceName keeps its previous value.
    /// </summary>
    public void SetFirstData(int L)
    {
        if (L == 0)
        {
            r = Random.Range(0, LocalDataCtrl.ins.CommonSprite.Length);
            FaceIm.sprite = LocalDataCtrl.ins.CommonSprite[r];
            faceName = LocalDataCtrl.ins.CommonSprite[r].name;
        }
        else if (L == 1)
        {
            r = Random.Range(0, LocalDataCtrl.ins.ProSprite.Length);
            FaceIm.sprite = LocalDataCtrl.ins.ProSprite[r];
            faceName = LocalDataCtrl.ins.ProSprite[r].name;
        }
        else if (L == 2)
        {
            r = Random.Range(0, LocalDataCtrl.ins.UltraProSprite.Length);
            FaceIm.sprite = LocalDataCtrl.ins.UltraProSprite[r];
            faceName = LocalDataCtrl.ins.UltraProSprite[r].name;
        }
        else if (L == 3)
        {
            r = Random.Range(0, LocalDataCtrl.ins.LegendSprite.Length);
            FaceIm.sprite = LocalDataCtrl.ins.LegendSprite[r];
            faceName = LocalDataCtrl.ins.LegendSprite[r].name;
        }
        else if (L == 4)
        {
            r = Random.Range(0, LocalDataCtrl.ins.UltraLegendSprite.Length);
            FaceIm.sprite = LocalDataCtrl.ins.UltraLegendSprite[r];
            faceName = LocalDataCtrl.ins.UltraLegendSprite[r].name;
        }
        else if (L == 5)
        {
            r = Random.Range(0, LocalDataCtrl.ins.MythSprite.Length);
            FaceIm.sprite = LocalDataCtrl.ins.MythSprite[r];
            faceName = LocalDataCtrl.ins.MythSprite[r].name;

        }
        else if (L >= 100)
        {

            r = Random.Range(0, 4);
            FaceIm.sprite = LocalDataCtrl.ins.SupportSprite[r];
            faceName = LocalDataCtrl.ins.SupportSprite[r].name;
            CardbackIm.sprite = gameController.AllsoupportCard[L - 100];
        }
        // The chosen sprite's name is the key: the Wrestler whose Id equals it becomes this card's
        // data, so each sprite in these pools needs a matching AllWrestler entry.
        Givewrestler = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == faceName);
        mydata = Givewrestler;
        mydata.Id = Givewrestler.Id;
        mydata.Level = Givewrestler.Level;

        // Random.Range with int bounds excludes the upper bound, so ExtraPower is 0 or 1.
        r = Random.Range(0, 2);
        mydata.ExtraPower = r;
        mydata.UpgradeC = 0;



        // Upgrade cap by level: 15, 30, 40, 60, 80 and 100 for levels 0 to 5. Any other level
        // leaves MaxUpgradeC as it was.
        if (mydata.Level == 0)
        {
            MaxUpgradeC = 15;
        }
        else if (mydata.Level == 1)
        {
            MaxUpgradeC = 30;
        }
        else if (mydata.Level == 2)
        {
            MaxUpgradeC = 40;
        }
        else if (mydata.Level == 3)
        {
            MaxUpgradeC = 60;
        }
        else if (mydata.Level == 4)
        {
            MaxUpgradeC = 80;
        }
        else if (mydata.Level == 5)
        {
            MaxUpgradeC = 100;
        }
        if (SmallCard)
        {
            mydata.MyName = Givewrestler.MyName;
            NameTxt.text = mydata.MyName;
            UpgradeCountTxt.text = "0/" + MaxUpgradeC.ToString();

            UpgradeFill.fillAmount = 0;

        }
        else
        {
            mydata.MyName = Givewrestler.MyName;
            NameTxt.text = mydata.MyName;
            TecTxt.text = mydata.TEC.ToString();

            SpdTxt.text = mydata.SPD.ToString();
            StaTxt.text = mydata.STA.ToString();
            GenTxt.text = mydata.GEN.ToString();

        }
        // With UpgradeC just set to 0, this reads 0/15 for a level 0 card.
        UpgradeCountTxt.text = mydata.UpgradeC.ToString() + "/" + MaxUpgradeC.ToString();
        mydata.IsSupport = Givewrestler.IsSupport;
        RateTxt.text = mydata.GetRate().ToString();
    }


    /// <summary>
    /// Prices finishing the rest from the seconds in ToEnd, as MyUpdate or SetData last computed
    /// them: integer division by 7, times the stored RefreshTime plus one. ToEnd 70 with
    /// RefreshTime 2 gives 10 × 3 = 30, and ToEnd 5 gives 0, raised to the minimum of 1.
    /// </summary>
    public void FinishNowRest()
    {
        finishprice = ToEnd / 7 * (PlayerPrefs.GetInt("RefreshTime") + 1);
        if (finishprice < 1)
        {
            finishprice = 1;
        }
        GuiManager.ins.Msgctrl.EndRest(finishprice, mydata.GenId);
    }


    /// <summary>
    /// Countdown tick: while seconds remain, it shows whole hours, or whole minutes when more than
    /// one minute is left, or else seconds, then schedules itself again in one second. 7300 shows
    /// 2h, 150 shows 2m, and 100 shows 100s because 100 / 60 is 1. At zero or below it clears
    /// intime, hides the rest panel and stops rescheduling.
    /// </summary>
    void MyUpdate()
    {

        ToEnd = mydata.GetResetTime() - LocalDataCtrl.ins.NowUnix;
        if (ToEnd <= 0)
        {
            intime = false;
            InRestPanel.SetActive(false);
            return;
        }

        h = ToEnd / 3600;
        if (h > 0)
        {
            RestTimeTxt.text = h.ToString() + "h";
        }
        else
        {

            m = ToEnd / 60;
            if (m > 1)
            {
                RestTimeTxt.text = m.ToString() + "m";
            }

            else
            {
                RestTimeTxt.text = ToEnd.ToString() + "s";
            }
        }
        Invoke("MyUpdate", 1);

    }

    /// <summary>
    /// Integer division drops the remainder, so 2,500,000 shows 2m, 150,000 shows 150k and exactly
    /// 1,000,000 shows 1,000k. Values up to 99,999 are shown whole with group separators.
    /// </summary>
    public void ExchangeNum(Text Txt, long num)
    {

        if (num > 1000000)
        {
            num = num / 1000000;
            Txt.text = string.Format("{0:#,###0}", num) + "m";
            return;

        }

        if (num > 99999)
        {
            num = num / 1000;
            Txt.text = string.Format("{0:#,###0}", num) + "k";
            return;
        }
        Txt.text = string.Format("{0:#,###0}", num);
    }

    /// <summary>
    /// TrainCard cards fill face, name, rate and upgrade progress, then return early and skip the
    /// rest check. Other cards fill the SmallCard, deck or full layout, and an IsAwayDeck card that
    /// is not small gets only its face sprite. Every path after that sets the face by level, and
    /// for a pre-match card outside a match, the rest panel.
    /// </summary>
    public void SetData(Wrestler w)
    {
        mydata = w;

        // Same level-to-cap table as SetFirstData.
        if (mydata.Level == 0)
        {
            MaxUpgradeC = 15;
        }
        else if (mydata.Level == 1)
        {
            MaxUpgradeC = 30;
        }
        else if (mydata.Level == 2)
        {
            MaxUpgradeC = 40;
        }
        else if (mydata.Level == 3)
        {
            MaxUpgradeC = 60;
        }
        else if (mydata.Level == 4)
        {
            MaxUpgradeC = 80;
        }
        else if (mydata.Level == 5)
        {
            MaxUpgradeC = 100;
        }
        if (TrainCard)
        {

            // FindIndex gives -1 when no sprite is named mydata.Id, and indexing with -1 throws,
            // so the level's array must hold that sprite.
            if (mydata.Level == 0)
            {
                FaceIm.sprite = LocalDataCtrl.ins.CommonSprite[System.Array.FindIndex(LocalDataCtrl.ins.CommonSprite, a => a.name == mydata.Id)];

            }
            else if (mydata.Level == 1)
            {
                FaceIm.sprite = LocalDataCtrl.ins.ProSprite[System.Array.FindIndex(LocalDataCtrl.ins.ProSprite, a => a.name == mydata.Id)];

            }
            else if (mydata.Level == 2)
            {
                FaceIm.sprite = LocalDataCtrl.ins.UltraProSprite[System.Array.FindIndex(LocalDataCtrl.ins.UltraProSprite, a => a.name == mydata.Id)];

            }
            else if (mydata.Level == 3)
            {
                FaceIm.sprite = LocalDataCtrl.ins.LegendSprite[System.Array.FindIndex(LocalDataCtrl.ins.LegendSprite, a => a.name == mydata.Id)];

            }
            else if (mydata.Level == 4)
            {
                FaceIm.sprite = LocalDataCtrl.ins.UltraLegendSprite[System.Array.FindIndex(LocalDataCtrl.ins.UltraLegendSprite, a => a.name == mydata.Id)];

            }
            else if (mydata.Level == 5)
            {
                FaceIm.sprite = LocalDataCtrl.ins.MythSprite[System.Array.FindIndex(LocalDataCtrl.ins.MythSprite, a => a.name == mydata.Id)];

            }
            NameTxt.text = mydata.MyName;
            RateTxt.text = mydata.GetRate().ToString();
            UpgradeCountTxt.text = mydata.UpgradeC.ToString() + "/" + MaxUpgradeC.ToString();

            // Fill is the fraction of the cap, so 12 of 30 upgrades gives 0.4. The float casts
            // avoid integer division, which would give 0.
            UpgradeFill.fillAmount = (float)mydata.UpgradeC / (float)MaxUpgradeC;

            return;
        }

        if (SmallCard)
        {

            NameTxt.text = mydata.MyName;

            ExchangeNum(RateTxt, mydata.GetRate());
            UpgradeCountTxt.text = mydata.UpgradeC.ToString() + "/" + MaxUpgradeC.ToString();

            UpgradeFill.fillAmount = (float)mydata.UpgradeC / (float)MaxUpgradeC;
        }
        else if (!IsAwayDeck)
        {
            if (IsDeck)
            {

                CardbackIm.sprite = LocalDataCtrl.ins.ALLDeckCardBack[mydata.Level];
                CardFrontim.sprite = LocalDataCtrl.ins.ALLDeckCardTop[mydata.Level];

                // All four stats and the rate are scaled by the range TEC falls in, so with TEC at
                // 2,500,000 an SPD of 800,000 shows 0m.
                if (mydata.TEC > 1000000)
                {
                    long tec = mydata.TEC / 1000000;
                    long spd = mydata.SPD / 1000000;
                    long sta = mydata.STA / 1000000;
                    long gen = mydata.GEN / 1000000;
                    TecTxt.text = string.Format("{0:#,###0}", tec) + "m";
                    SpdTxt.text = string.Format("{0:#,###0}", spd) + "m";
                    StaTxt.text = string.Format("{0:#,###0}", sta) + "m";
                    GenTxt.text = string.Format("{0:#,###0}", gen) + "m";
                    RateTxt.text = string.Format("{0:#,###0}", mydata.GetRate() / 1000000) + "m";
                }
                else if (mydata.TEC > 100000)
                {
                    long tec = mydata.TEC / 1000;
                    long spd = mydata.SPD / 1000;
                    long sta = mydata.STA / 1000;
                    long gen = mydata.GEN / 1000;
                    TecTxt.text = string.Format("{0:#,###0}", tec) + "k";
                    SpdTxt.text = string.Format("{0:#,###0}", spd) + "k";
                    StaTxt.text = string.Format("{0:#,###0}", sta) + "k";
                    GenTxt.text = string.Format("{0:#,###0}", gen) + "k";
                    RateTxt.text = string.Format("{0:#,###0}", mydata.GetRate() / 1000) + "k";
                }
                else
                {
                    TecTxt.text = string.Format("{0:#,###0}", mydata.TEC);
                    SpdTxt.text = string.Format("{0:#,###0}", mydata.SPD);
                    StaTxt.text = string.Format("{0:#,###0}", mydata.STA);
                    GenTxt.text = string.Format("{0:#,###0}", mydata.GEN);
                    RateTxt.text = mydata.GetRate().ToString();
                }
                // Both lights are cleared first so a card shown again does not keep the old one.
                // Level 4 shows UlLight and level 5 shows MLight.
                UlLight.SetActive(false);
                MLight.SetActive(false);
                if (mydata.Level == 4)
                {
                    UlLight.SetActive(true);
                }
                else if (mydata.Level == 5)
                {
                    MLight.SetActive(true);
                }

            }
            else
            {
                // Unlike the deck layout, each stat picks its own unit through ExchangeNum.
                NameTxt.text = mydata.MyName;
                ExchangeNum(TecTxt, mydata.TEC);
                ExchangeNum(SpdTxt, mydata.SPD);
                ExchangeNum(StaTxt, mydata.STA);
                ExchangeNum(GenTxt, mydata.GEN);
                ExchangeNum(RateTxt, mydata.GetRate());
                // The count turns yellow once upgrades reach the cap and white otherwise.
                if (mydata.UpgradeC >= MaxUpgradeC)
                {
                    UpgradeCountTxt.color = Color.yellow;
                }
                else
                {
                    UpgradeCountTxt.color = Color.white;
                }
                UpgradeCountTxt.text = mydata.UpgradeC.ToString() + "/" + MaxUpgradeC.ToString();

                UpgradeFill.fillAmount = (float)mydata.UpgradeC / (float)MaxUpgradeC;
            }
        }

        if (mydata.Level == 0)
        {
            FaceIm.sprite = LocalDataCtrl.ins.CommonSprite[System.Array.FindIndex(LocalDataCtrl.ins.CommonSprite, a => a.name == mydata.Id)];

        }
        else if (mydata.Level == 1)
        {
            FaceIm.sprite = LocalDataCtrl.ins.ProSprite[System.Array.FindIndex(LocalDataCtrl.ins.ProSprite, a => a.name == mydata.Id)];

        }
        else if (mydata.Level == 2)
        {
            FaceIm.sprite = LocalDataCtrl.ins.UltraProSprite[System.Array.FindIndex(LocalDataCtrl.ins.UltraProSprite, a => a.name == mydata.Id)];

        }
        else if (mydata.Level == 3)
        {
            FaceIm.sprite = LocalDataCtrl.ins.LegendSprite[System.Array.FindIndex(LocalDataCtrl.ins.LegendSprite, a => a.name == mydata.Id)];

        }
        else if (mydata.Level == 4)
        {
            FaceIm.sprite = LocalDataCtrl.ins.UltraLegendSprite[System.Array.FindIndex(LocalDataCtrl.ins.UltraLegendSprite, a => a.name == mydata.Id)];
        }
        else if (mydata.Level == 5)
        {
            FaceIm.sprite = LocalDataCtrl.ins.MythSprite[System.Array.FindIndex(LocalDataCtrl.ins.MythSprite, a => a.name == mydata.Id)];

        }
        // ToEnd is the seconds until GetResetTime. A positive value starts the MyUpdate countdown,
        // which hides the panel itself when time runs out.
        if (PrematchCard && !InMatchCard)
        {
            ToEnd = mydata.GetResetTime() - LocalDataCtrl.ins.NowUnix;
            if (ToEnd <= 0)
            {
                InRestPanel.SetActive(false);
                return;
            }
            else
            {
                MyUpdate();
                InRestPanel.SetActive(true);
            }
        }
    }

    public void Getata(int cardid, int faceid)
    {

    }

    /// <summary>
    /// A pre-match card plays its sound and is picked in the pre-match window, and a deck card is
    /// picked there silently. A card outside a match toggles on the train list or is chosen in
    /// MyCardsMenu. An in-match card with neither flag does nothing.
    /// </summary>
    public void ISelectInCards()
    {

        if (PrematchCard)
        {
            As.PlayOneShot(CardSfx);
            GuiManager.ins.PreMatchWin.SelectCard(this);
        }
        else if (IsDeck)
        {
            GuiManager.ins.PreMatchWin.SelectCard(this);

        }
        else if (!InMatchCard)
        {
            if (IsForTrain)
            {
                // When set, the card is taken off the train list and the flag cleared. The add
                // branch leaves the flag unchanged.
                if (AddToSelList)
                {
                    AddToSelList = false;
                    MyCardsMenu.ins.trainPanel.RemoveFromTrainList(mydata, this);
                    RemovePanel.SetActive(false);
                }
                else
                {
                    MyCardsMenu.ins.trainPanel.AddtoTrainList(mydata, this);
                    RemovePanel.SetActive(true);

                }
            }
            else
            {

                // At onboarding level 4 (1 when unset), the third training help is shown before
                // the card is selected.
                if (PlayerPrefs.GetInt("OnBoardingLevel", 1) == 4)
                {
                    OnBoarding.Ins.ShowTrainHelp3();

                }
                MyCardsMenu.ins.SelectCard(mydata);
            }
        }
    }
    int r;
    Wrestler Givewrestler;
    string faceName;
    public bool intime;
    /// <summary>
    /// Seconds left in the rest period, shared by SetData, MyUpdate and FinishNowRest.
    /// </summary>
    int ToEnd;
    public int EndUnix;
    int h;
    int m;
    int sec;
    /// <summary>
    /// Upgrade cap from the card's level, used for the count text and the fill fraction.
    /// </summary>
    public int MaxUpgradeC;
    string h_str;
    string M_str;
    string S_str;
    public Text RestTimeTxt;
    int finishCount;
    int needCoin;
    int finishprice;
    /// <summary>
    /// Layout flags read by SetData and SetFirstData. In SetData, TrainCard takes precedence over
    /// SmallCard.
    /// </summary>
    public bool SmallCard, BigCard, DeckCard, TrainCard;

    public Image UpgradeFill;

    float tec_, spd_, sta_, gen_;
    int Rate_;
    public GameObject ExtraPowerUI, DownPowerUI;
    GameObject powerPopup;
    /// <summary>
    /// Stat change per coroutine step, at least 1 once AddExtraPower sets it.
    /// </summary>
    int incfactor;

    public Sprite ParentNormal;
    public Sprite NormalSp;
    public Sprite RemovedXp, ParentSelected;
    /// <summary>
    /// Read by ISelectInCards to choose between adding the card to the train list and removing it.
    /// </summary>
    public bool AddToSelList;

    public GameObject WinReasenPanel;
    public Text WinReasenTxt;

    /// <summary>
    /// Stores the reason text and deactivates the panel that holds it.
    /// </summary>
    public void SetWinReasen(string Reasen)
    {
        WinReasenPanel.SetActive(false);
        WinReasenTxt.text = Reasen;
    }
}
