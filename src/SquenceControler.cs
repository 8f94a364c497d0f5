/*
 * Runs the presentation and flow of a three-bout wrestling series. For the chosen game mode
 * (exhibition or practice, grand prize, or the mode the code calls GardanShekanan) it picks the
 * opponent deck and caption, then runs the intro of logo, salon camera and reporter. Most steps
 * are chained through string-named Invoke timers: ShowSalon leads to ShowGamer and ShowTarget,
 * then ShowP1 → ShowP2 → ShowWretlerOnMate → ShowTwoDeck → ShowP1Power → P1UpPower → ShowP2Power →
 * P2UpPower → hideTwoDeck, which hands each bout to the WrestlerController. EndMatch counts bouts
 * in matchCount, and on the third it awards points and schedules EndGame, ShowLogo and
 * ReturnToMenu. Fields such as p1, p2, the practice flags, IsgrandPrize, removed and IsDeckSet
 * carry choices from one timed step to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class SquenceControler : MonoBehaviour
{
    public Material MatMaterial;
    public Texture2D[] AllMatTextures;
    public GameObject CompanyLogo;
    public NewsController NewsControler;
    public SoundManager soundManager;
    public Animator SalonCam;
    public GameObject SalonObj;
    public GameObject MenuCam;
    public GameObject MatchCam;
    public GameObject ShowGamerPanel;
    public TargetWin TargetWin;
    public WrestlerController MatchPlayers;
    public GameObject TargetMenu;
    public bool InGame;
    public User TrainProfile = new User();

    public Transform AwayDeckRoot;
    /// <summary>
    /// Index of the current bout in the series. StartNewGame resets it to 0 and EndMatch increments
    /// it. ShowTwoDeck also uses it to pick which opponent power plays in this bout.
    /// </summary>
    public int matchCount; //=0, 1 و2 که نمونه هاش رو تو منیجر میبینی
    public GameController GC;
    public AwayDeck awaydeck;
    public AudioSource SearchSound;
    public MyDeck mydeck;
    public AudioClip WrestlerComeMusic;
    AudioSource AS;
    bool IsGardanshekanan;
    public Text MathcCaption;
    public WrestlerCard[] MatchCardPrefab;

    /// <summary>
    /// Static handle to the instance whose Awake ran last; other code reaches this controller
    /// through it.
    /// </summary>
    public static SquenceControler ins;
    public void Awake()
    {
        ins = this;
    }
    public WrestlerCard p1temp, p2temp;
    /// <summary>
    /// Home wrestler of the current bout. InsMatchCard sets it, and P1UpPower or P2UpPower reload
    /// it from the prematch card once powers have been applied.
    /// </summary>
    public Wrestler p1;
    /// <summary>
    /// Away wrestler. It must already be set when InsMatchCard runs, because that method reads
    /// p2.Id and p2.IsSupport.
    /// </summary>
    public Wrestler p2;
    public Text P1NameTxt, P2NameTxt;
    public GameObject MatchPanel;

    /// <summary>
    /// SetOppProfile replaces this. The opponent's name, logo, deck and powers are read from it,
    /// and CreatTrainProfile also overwrites its techniques.
    /// </summary>
    public OpponentProfile OpponentProfile;//ست میشه به پروفایل ریوال 

    public ReporterContrloer Reporter;

    public Image PrematchP1face;
    public Image PrematchP2face;
    public Image P2EndFace;
    public GrandPrize grandPrize;
    public GameObject TecPanel;

    public Animator MateAnim;
    public GameObject[] MotionSalonLights;
    public Text MtachLoadinTxt;
    public Material ArenaMaterial;
    public GameObject IntroObj;
    public GameObject Mat2Obj;

    public Material P1BodyMat, P2BodyMat;
    public GameObject MatViwer;
    public Transform PrematchCardRoot1;
    public Transform PrematchCardRoot2;

    public Animator P1PowerRoot;
    public Animator P2PowerRoot;

    public PowerBtn P1MatchPower;
    public PowerBtn P2MatchPower;

    public Animator P1TDAnim;
    public Animator P2TDAnim;
    public ComeData Comedata;
    public GameObject SideViwer;

    public GameObject delmessage;

    /// <summary>
    /// Caches components and fills grandPrize's country and city lists in the current language.
    /// StartNowGrand reads a city as CountryLevel * 6 + CityLevel, so cities are added in groups of
    /// six, one group per country and in country order: 7 countries and 42 cities.
    /// </summary>
    void Start()
    {
        AS = GetComponent<AudioSource>();
        GC = FindObjectOfType<GameController>();
        soundManager = FindObjectOfType<SoundManager>();
        // MatchCam must carry an Animator, because ShowWretlerOnMate plays the BackPower clip on
        // this cached reference.
        MatchCameraAnim = MatchCam.GetComponent<Animator>();

        // Both branches add their entries in the same order, so a given index means the same place
        // in either language.
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.FA)
        {
            grandPrize.CountryName.Add("آذربایجان");
            grandPrize.CountryName.Add("گرجستان");
            grandPrize.CountryName.Add("ارمنستان");
            grandPrize.CountryName.Add("ترکیه");
            grandPrize.CountryName.Add("روسیه");
            grandPrize.CountryName.Add("امریکا");
            grandPrize.CountryName.Add("ایران");

            grandPrize.CityName.Add("خان کندی");
            grandPrize.CityName.Add("یولاخ");
            grandPrize.CityName.Add("خاچماز");
            grandPrize.CityName.Add("نخجوان");
            grandPrize.CityName.Add("گنجه");
            grandPrize.CityName.Add("باکو");

            grandPrize.CityName.Add("پوتی");
            grandPrize.CityName.Add("چیاتورا");
            grandPrize.CityName.Add("گوری");
            grandPrize.CityName.Add("تلاوی");
            grandPrize.CityName.Add("باتومی");
            grandPrize.CityName.Add("تفلیس");

            grandPrize.CityName.Add("وایک");
            grandPrize.CityName.Add("هرازدان");
            grandPrize.CityName.Add("کاپان");
            grandPrize.CityName.Add("آلواردی");
            grandPrize.CityName.Add("گیومری");
            grandPrize.CityName.Add("ایروان");


            grandPrize.CityName.Add("آدانا");
            grandPrize.CityName.Add("سیواس");
            grandPrize.CityName.Add("وان");
            grandPrize.CityName.Add("ازمیر");
            grandPrize.CityName.Add("استانبول");
            grandPrize.CityName.Add("آنکارا");

            grandPrize.CityName.Add("تیومن");
            grandPrize.CityName.Add("سامارا");
            grandPrize.CityName.Add("بارنائول");
            grandPrize.CityName.Add("روستوف");
            grandPrize.CityName.Add("سن پترزبورگ");
            grandPrize.CityName.Add("مسکو");


            grandPrize.CityName.Add("سانفرانسیسکو");
            grandPrize.CityName.Add("فیلادلفیا");
            grandPrize.CityName.Add("سیاتل");
            grandPrize.CityName.Add("شیکاگو");
            grandPrize.CityName.Add("لس آنجلس");
            grandPrize.CityName.Add("نیویورک");

            grandPrize.CityName.Add("کرمانشاه");
            grandPrize.CityName.Add("لرستان");
            grandPrize.CityName.Add("خراسان شمالی");
            grandPrize.CityName.Add("گلستان");
            grandPrize.CityName.Add("مازندران");
            grandPrize.CityName.Add("تهران");
        }
        else
        {
            grandPrize.CountryName.Add("AZERBIJAN");
            grandPrize.CountryName.Add("GEORGIA");
            grandPrize.CountryName.Add("ARMENIA");
            grandPrize.CountryName.Add("TURKEY");
            grandPrize.CountryName.Add("RUSSIA");
            grandPrize.CountryName.Add("USA");
            grandPrize.CountryName.Add("IRAN");

            grandPrize.CityName.Add("KHANKENDI");
            grandPrize.CityName.Add("YEVLAKH");
            grandPrize.CityName.Add("KHACHMAZ");
            grandPrize.CityName.Add("NAKHCHIVAN");
            grandPrize.CityName.Add("GANJA");
            grandPrize.CityName.Add("BAKU");

            grandPrize.CityName.Add("POTI");
            grandPrize.CityName.Add("CHIATURA");
            grandPrize.CityName.Add("GORI");
            grandPrize.CityName.Add("TELAVI");
            grandPrize.CityName.Add("BATUMI");
            grandPrize.CityName.Add("TBILISI");

            grandPrize.CityName.Add("VAYK");
            grandPrize.CityName.Add("HRAZDAN");
            grandPrize.CityName.Add("KAPAN");
            grandPrize.CityName.Add("ALAVERDI");
            grandPrize.CityName.Add("GYUMRI");
            grandPrize.CityName.Add("YEREVAN");

            grandPrize.CityName.Add("ADANA");
            grandPrize.CityName.Add("SIVAS");
            grandPrize.CityName.Add("VAN");
            grandPrize.CityName.Add("IZMIR");
            grandPrize.CityName.Add("ISTANBUL");
            grandPrize.CityName.Add("ANKARA");

            grandPrize.CityName.Add("TYUMEN");
            grandPrize.CityName.Add("SAMARA");
            grandPrize.CityName.Add("BARNAUL");
            grandPrize.CityName.Add("ROSTOV");
            grandPrize.CityName.Add("SAINT PETERSBURG");
            grandPrize.CityName.Add("MOSCOW");

            grandPrize.CityName.Add("SAN FRANCISCO");
            grandPrize.CityName.Add("PHILADELPHIA");
            grandPrize.CityName.Add("SEATTLE");
            grandPrize.CityName.Add("CHICAGO");
            grandPrize.CityName.Add("LOS ANGELES");
            grandPrize.CityName.Add("NEW YORK");

            grandPrize.CityName.Add("KERMANSHAH");
            grandPrize.CityName.Add("LORESTAN");
            grandPrize.CityName.Add("NORTH KHORASAN");
            grandPrize.CityName.Add("GOLESTAN");
            grandPrize.CityName.Add("MAZANDARAN");
            grandPrize.CityName.Add("TEHRAN");
        }
    }
    /// <summary>
    /// Builds the practice opponent: a random logo, five random wrestlers whose tier and stats
    /// follow targetPower, and three default techniques. targetPower is 25 in the first practice
    /// match, 80 in the second and 100 otherwise.
    /// </summary>
    public void CreatTrainProfile()
    {
        if (IsEn)
            TrainProfile.name.Set("TRAIN TEAM");
        else
            TrainProfile.name.Set("حریف تمرینی");

        // The integer Random.Range excludes its upper bound, so the logo id is 0 to 4.
        TrainProfile.LogoId.Set(UnityEngine.Random.Range(0, 5));//اگه شماره لوگوهای ریوال ورم بود این عدد رو زیاد کن
        targetPower = 100;
        TrainProfile.MyCards.Clear();
        if (IsTrainMatch)
        {
            targetPower = 25;
        }
        else if (IsTrainMatch2)
        {
            targetPower = 80;
        }

        // The tier comes from targetPower: below 100 is Common, below 300 Pro, below 600 UltraPro,
        // below 1000 Legend, and anything else UltraLegend. So both practice variants give Common
        // cards, and the default of 100 gives Pro.
        for (int i = 0; i < 5; i++)
        {
            Wrestler newtemp = new Wrestler();
            if (targetPower < 100)
            {
                newtemp.Level = (int)WrestlerLabel.Common;
                int myind = UnityEngine.Random.Range(0, LocalDataCtrl.ins.CommonSprite.Length);
                newtemp.Id = LocalDataCtrl.ins.CommonSprite[myind].name;
            }
            else
            if (targetPower < 300)
            {
                newtemp.Level = (int)WrestlerLabel.Pro;
                int myind = UnityEngine.Random.Range(0, LocalDataCtrl.ins.ProSprite.Length);
                newtemp.Id = LocalDataCtrl.ins.ProSprite[myind].name;
            }
            else
              if (targetPower < 600)
            {
                newtemp.Level = (int)WrestlerLabel.UltraPro;
                int myind = UnityEngine.Random.Range(0, LocalDataCtrl.ins.UltraProSprite.Length);
                newtemp.Id = LocalDataCtrl.ins.UltraProSprite[myind].name;
            }
            else
            if (targetPower < 1000)
            {
                newtemp.Level = (int)WrestlerLabel.Legend;
                int myind = UnityEngine.Random.Range(0, LocalDataCtrl.ins.LegendSprite.Length);
                newtemp.Id = LocalDataCtrl.ins.LegendSprite[myind].name;
            }
            else
            {
                newtemp.Level = (int)WrestlerLabel.UltraLegend;
                int myind = UnityEngine.Random.Range(0, LocalDataCtrl.ins.UltraLegendSprite.Length);
                newtemp.Id = LocalDataCtrl.ins.UltraLegendSprite[myind].name;
            }
            // Find returns null when no wrestler has this Id, and reading MyName would then throw.
            // Every sprite name in the tier arrays must therefore match an Id in AllWrestler.
            newtemp.MyName = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == newtemp.Id).MyName;
            // r picks the main stat: 0 is TEC, 1 SPD, 2 STA, 3 GEN. The main stat rolls between
            // 0.9·targetPower and targetPower, a fixed partner stat gets 0.9 of it, and the other
            // two get 40–70% of the partner. Example with targetPower 80 and r = 0: a TEC roll of
            // 76 gives SPD = round(68.4) = 68, and STA and GEN each land between 27 and 48.
            r = UnityEngine.Random.Range(0, 4);
            if (r == 0)
            {
                newtemp.TEC = Mathf.RoundToInt(UnityEngine.Random.Range(targetPower * 0.9f, targetPower));
                newtemp.SPD = Mathf.RoundToInt(newtemp.TEC * 0.9f);
                newtemp.STA = Mathf.RoundToInt(newtemp.SPD * UnityEngine.Random.Range(0.4f, 0.7f));
                newtemp.GEN = Mathf.RoundToInt(newtemp.SPD * UnityEngine.Random.Range(0.4f, 0.7f));
            }
            else
            if (r == 1)
            {
                newtemp.SPD = Mathf.RoundToInt(UnityEngine.Random.Range(targetPower * 0.9f, targetPower));
                newtemp.TEC = Mathf.RoundToInt(newtemp.SPD * 0.9f);
                newtemp.STA = Mathf.RoundToInt(newtemp.TEC * UnityEngine.Random.Range(0.4f, 0.7f));
                newtemp.GEN = Mathf.RoundToInt(newtemp.TEC * UnityEngine.Random.Range(0.4f, 0.7f));
            }
            else
            if (r == 2)
            {

                newtemp.STA = Mathf.RoundToInt(UnityEngine.Random.Range(targetPower * 0.9f, targetPower));
                newtemp.SPD = Mathf.RoundToInt(newtemp.STA * 0.9f);
                newtemp.TEC = Mathf.RoundToInt(newtemp.SPD * UnityEngine.Random.Range(0.4f, 0.7f));
                newtemp.GEN = Mathf.RoundToInt(newtemp.SPD * UnityEngine.Random.Range(0.4f, 0.7f));
            }
            else
            if (r == 3)
            {
                newtemp.GEN = Mathf.RoundToInt(UnityEngine.Random.Range(targetPower * 0.9f, targetPower));
                newtemp.STA = Mathf.RoundToInt(newtemp.GEN * 0.9f);
                newtemp.TEC = Mathf.RoundToInt(newtemp.STA * UnityEngine.Random.Range(0.4f, 0.7f));
                newtemp.SPD = Mathf.RoundToInt(newtemp.STA * UnityEngine.Random.Range(0.4f, 0.7f));
            }
            // As with MyName above, this lookup depends on the Id being present in AllWrestler.
            newtemp.IsSupport = LocalDataCtrl.ins.AllWrestler.Find(sup => sup.Id == newtemp.Id).IsSupport;
            TrainProfile.MyCards.Add(newtemp);
        }

        // These default techniques are written to OpponentProfile, not TrainProfile, and they
        // replace whatever the current opponent profile held.
        OpponentProfile.Profile.MyTec.Clear();
        OpponentProfile.Profile.MyTec.Add(new Tecnique("Tec0", 1, 3, "سالتو"));
        OpponentProfile.Profile.MyTec.Add(new Tecnique("Tec1", 1, 3, "کول انداز"));
        OpponentProfile.Profile.MyTec.Add(new Tecnique("Tec2", 1, 3, "کنده فرنگی"));
    }
    /// <summary>
    /// Picks the practice variant from onboarding progress. A stored OnBoardingLevel below 6,
    /// including the default of -1 when nothing is stored, selects the first practice match, and
    /// any other value selects the second. It then opens the prematch window.
    /// </summary>
    public void GotoTrainMatch()
    {
        if (PlayerPrefs.GetInt("OnBoardingLevel", -1) < 6)
        {
            IsTrainMatch = true;
        }
        else
        {
            IsTrainMatch = false;
            IsTrainMatch2 = true;
        }

        GuiManager.ins.PreMatchWin.gameObject.SetActive(true);
        EncryptDecrypt.ins.MenuLocker.SetActive(false);
    }
    /// <summary>
    /// Sets p1 from the chosen card and gives both wrestlers a body texture. The first choice is
    /// the texture in AllBody named after the wrestler Id; failing that, BodySkin is indexed by the
    /// wrestler's IsSupport value. BodySkin needs an entry for every IsSupport value that can
    /// occur. ShowP1 then starts the entrance.
    /// </summary>
    public void InsMatchCard(WrestlerCard W, Wrestler PowerData)
    {
        IntroObj.SetActive(true);
        Mat2Obj.SetActive(false);
        MyBody = null;

        p1 = W.mydata;
        MyBody = LocalDataCtrl.ins.AllBody.Find(a => a.name == W.mydata.Id);
        if (MyBody != null)
        {
            P1BodyMat.mainTexture = MyBody;
        }
        else//اگه بدنه شخصیس نبود حق عضویت صدا زده بشه
        {
            P1BodyMat.mainTexture = BodySkin[W.mydata.IsSupport];
        }
        awaywrestlerbody = null;
        awaywrestlerbody = LocalDataCtrl.ins.AllBody.Find(a => a.name == p2.Id);
        if (awaywrestlerbody != null)
        {
            P2BodyMat.mainTexture = awaywrestlerbody;
        }
        else//اگه بدنه شخصیس نبود حق عضویت صدا زده بشه
        {
            P2BodyMat.mainTexture = BodySkin[p2.IsSupport];
        }
        ShowP1();
    }
    public Texture2D[] BodySkin;
    Texture2D MyBody;
    Texture2D awaywrestlerbody;
    public Material TempBodyMaterial;
    /// <summary>
    /// Swaps the two wrestlers' body textures, using TempBodyMaterial as the holding slot. Calling
    /// it twice restores the original pair, and TempBodyMaterial is left with the old P1 texture.
    /// </summary>
    public void ChangeBodyMaterial()
    {
        TempBodyMaterial.mainTexture = P1BodyMat.mainTexture;
        P1BodyMat.mainTexture = P2BodyMat.mainTexture;
        P2BodyMat.mainTexture = TempBodyMaterial.mainTexture;

    }
    /// <summary>
    /// Coroutine that shows the main menu after a one-second wait.
    /// </summary>
    IEnumerator ShowMainMenu()
    {
        yield return new WaitForSeconds(1);
        GuiManager.ins.MainMenu.SetActive(true);
    }
    /// <summary>
    /// Starts the GardanShekanan intro timeline: logo and salon shown, menu camera off, SmashLogo
    /// at 4 s, ShowSalon at 4.2 s and the reporter's greeting at 5 s. StartNewGame runs at once,
    /// and IsGardanDeck is forced true afterwards, whatever StartNewGame set from the mode.
    /// </summary>
    void GardanSearch()
    {

        IsGardanshekanan = true;
        CompanyLogo.SetActive(true);
        SalonObj.SetActive(true);
        MenuCam.SetActive(false);
        Invoke("SmashLogo", 4);
        Invoke("ShowSalon", 4.2f);
        Reporter.Invoke("SayHello", 5f);
        StartNewGame();
        awaydeck.IsGardanDeck = true;
    }
    int r;
    public GameObject GardanSearchObj;


    /// <summary>
    /// Resets the series state shared by all modes. It picks the mat texture, counts the start in
    /// PlayerPrefs, hides the prematch UI, resets matchCount and both decks, and makes sure three
    /// techniques are bound to AllTecButtons. It also resets TargetWin and GameController, sets the
    /// banner colour and faces for the mode, and, outside practice, sets a rest time on each of the
    /// player's five deck cards.
    /// </summary>
    public void StartNewGame()
    {
        // The texture index is chosen here but applied to MatMaterial only at the end of the
        // method.
        int matIndex = UnityEngine.Random.Range(0, AllMatTextures.Length);

        // GetInt returns 0 when the key is absent, so the first series ever stores 1. The count
        // persists across sessions.
        PlayerPrefs.SetInt("MatchCount", PlayerPrefs.GetInt("MatchCount") + 1);
        GuiManager.ins.PreMatchWin.SelectOppPanel.SetActive(false);
        GuiManager.ins.GamerDatapanel.gameObject.SetActive(false);
        GuiManager.ins.Downbtn.gameObject.SetActive(false);

        if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            BanerLine_Mat.color = new Color(1, 1, 0.2f);
            awaydeck.IsGardanDeck = true;
        }

        GotoMatchBtn.SetActive(false);


        matchCount = 0;
        awaydeck.StartNewGame();
        mydeck.StartNewGame();
        MatchPlayers.gameObject.SetActive(false);
        GuiManager.ins.GardanShekanan.gameObject.SetActive(false);
        if (IsEn)
            MtachLoadinTxt.text = "GETTING READY...";
        else
            MtachLoadinTxt.text = "در حال گرم کردن . . .";

        // When fewer than three techniques are stored, the three defaults are appended to the
        // list. For example, a list holding one technique grows to four, and the loop below binds
        // only the first three.
        if (LocalDataCtrl.ins.Profile.MyTec.Count < 3)
        {
            LocalDataCtrl.ins.Profile.MyTec.Add(new Tecnique("Tec0", 1, 3, "سالتو"));
            LocalDataCtrl.ins.Profile.MyTec.Add(new Tecnique("Tec1", 1, 3, "کول انداز"));
            LocalDataCtrl.ins.Profile.MyTec.Add(new Tecnique("Tec2", 1, 3, "کنده فرنگی"));
        }
        // AllTecButtons must hold at least three buttons.
        for (int i = 0; i < 3; i++)
        {
            AllTecButtons[i].Setdata(LocalDataCtrl.ins.Profile.MyTec[i]);
        }

        TargetWin.StartNewGame();
        GC.StartNewGame();


        if ((GuiManager.ins.gameMode == GuiManager.GameMode.Exibition) || (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan))
        {
            // The banner is yellow for GardanShekanan and blue for exhibition, the same yellow set
            // earlier in the method.
            BanerLine_Mat.color = GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan ? new Color(1, 1, 0.2f) : new Color(0.2f, 0.22f, 1);
            if (IsTrainMatch || IsTrainMatch2)
                PrematchP2face.sprite = GC.AllLogoSp[TrainProfile.LogoId.GetInt()];
            else
            {
                PrematchP2face.sprite = GC.AllLogoSp[OpponentProfile.Profile.LogoId.GetInt()];
                P2EndFace.sprite = PrematchP2face.sprite;
            }
            PrematchP1face.sprite = GuiManager.ins.GamerDatapanel.ChampFaceIm.sprite;
            awaydeck.IsGardanDeck = GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan;
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)
        {
            // Grand prize gets a red banner and a random logo from GC.AllLogoSp for the opponent.
            BanerLine_Mat.color = new Color(1, 0.2f, 0.2f);
            r = UnityEngine.Random.Range(0, GC.AllLogoSp.Length);
            PrematchP2face.sprite = GC.AllLogoSp[r];
            P2EndFace.sprite = GC.AllLogoSp[r];
            PrematchP1face.sprite = GuiManager.ins.GamerDatapanel.ChampFaceIm.sprite;
            P2EndFace.sprite = GC.AllLogoSp[r];
            awaydeck.IsGardanDeck = false;
        }

        // Each card's rest time is GetRate() × 2, capped at 21600, then cut by the coach's
        // Coach_Rest fraction. Example: a rate of 5000 gives 10000, and with Coach_Rest 0.25 that
        // becomes 7500. A rate of 12000 gives 24000, which is capped to 21600 before the coach
        // cut. MyDeck must hold five cards.
        if (!IsTrainMatch && !IsTrainMatch2)
        {
            for (int i = 0; i < 5; i++)
            {
                resttime = Mathf.RoundToInt(LocalDataCtrl.ins.Profile.MyDeck[i].GetRate() * 2);
                if (resttime > 21600)
                { resttime = 21600; }
                resttime = Mathf.RoundToInt(resttime * (1 - LocalDataCtrl.ins.Profile.Coach.Coach_Rest));//اگه مربی داشته باشه زمان استراحت کمتر میشه
                LocalDataCtrl.ins.Profile.MyDeck[i].SetResetTime(resttime);
            }
        }
        GuiManager.ins.MainMenu.SetActive(false);
        MatMaterial.mainTexture = AllMatTextures[matIndex];
    }
    int resttime;
    int OpponentCoachLevel, OpponentMatchPower;
    /// <summary>
    /// IsTrainMatch marks the first practice match and IsTrainMatch2 the second. Many steps check
    /// them to take the opponent from TrainProfile and to skip rewards and rest times.
    /// </summary>
    public bool IsTrainMatch, IsTrainMatch2;//بازی آموزشی
    long needCoin;
    /// <summary>
    /// If the opponent has fewer than three powers, it receives a default coach and powers p0, p1
    /// and p2. The coach level then sets how many bouts the opponent plays a power in: below 2
    /// gives 1, 2 to 4 gives 2, and 5 or more gives 3.
    /// </summary>
    public void CreatOppPower() // بازی تفریحی
    {
        if (OpponentProfile.Profile.Mypower.Count < 3)
        {
            OpponentProfile.Profile.Mypower.Clear();
            OpponentProfile.Profile.Coach = new Power("c0", 1, 5);
            OpponentProfile.Profile.Mypower.Add(new Power("p0", 1, 5));
            OpponentProfile.Profile.Mypower.Add(new Power("p1", 1, 5));
            OpponentProfile.Profile.Mypower.Add(new Power("p2", 1, 5));
        }

        OpponentCoachLevel = OpponentProfile.Profile.Coach.Level;
        if (OpponentCoachLevel < 2)
        { OpponentMatchPower = 1; }
        else if (OpponentCoachLevel < 5)
        { OpponentMatchPower = 2; }
        else
        { OpponentMatchPower = 3; }
    }

    bool IsgrandPrize;
    public Animator MatchCameraAnim;
    /// <summary>
    /// Replaces the player's profile deck with the five cards in the prematch window's slots. The
    /// real start follows 0.5 s later in StartNowGrand. The deck is replaced even if the coin check
    /// there then fails.
    /// </summary>
    public void StartGrandPrize()
    {
        LocalDataCtrl.ins.Profile.MyDeck.Clear();
        for (int i = 0; i < 5; i++)
        {
            LocalDataCtrl.ins.Profile.MyDeck.Add(GuiManager.ins.PreMatchWin.mydeck.AllSlot[i].mydata);
        }

        Invoke("StartNowGrand", 0.5f);
    }
    void StartNowGrand()
    {
        // The coin balance must be at least the price. A smaller balance goes to the
        // coin-purchase prompt.
        if (LocalDataCtrl.ins.Profile.coin.GetLong() >= grandPrize.MatchPrice)
        {
            // On success the price is taken by sending its negative to AddCoinToServer. The away
            // deck is then loaded with grandPrize's five wrestlers, and the intro runs more slowly
            // than in other modes: salon at 6 s, greeting at 7 s.
            GuiManager.ins.GamerDatapanel.AddCoinToServer(grandPrize.MatchPrice * -1);

            awaydeck.MyWrestler.Clear();
            for (int i = 0; i < 5; i++)
            {
                awaydeck.MyWrestler.Add(grandPrize.AwayDeck[i]);
            }
            GuiManager.ins.GrandPrize.SetActive(false);
            IsgrandPrize = true;
            StartNewGame();
            if (IsEn)
                MathcCaption.text = "GRAND PRIZE";
            else
                MathcCaption.text = "جایزه بزرگ ";

            CompanyLogo.SetActive(true);
            SalonObj.SetActive(true);
            MenuCam.SetActive(false);
            StartCoroutine(AnalayticGrandPrize());
            Invoke("SmashLogo", 4);
            Invoke("ShowSalon", 6);
            Reporter.Invoke("SayHello", 7f);
            GuiManager.ins.PrematchMenu.SetActive(false);

            grandPrize.gameObject.SetActive(false);

            grandPrize.Setp2Name();
            GuiManager.ins.MainMenu.SetActive(false);
            GC.StartNewGame();
            // Looks up the opponent's city for ShowP2 in the 42-entry list built in Start.
            // Example: CountryLevel 2 and CityLevel 5 give index 17, the last city of the third
            // group. Valid levels are 0 to 6 for country and 0 to 5 for city; larger values index
            // past the list.
            TempCityName = grandPrize.CityName[grandPrize.CountryLevel * 6 + grandPrize.CityLevel];
        }
        else
        {
            GuiManager.ins.Msgctrl.MyType = MsgBoxType.GrandPrize;
            // The prompt receives the shortfall: a price of 500 with 320 coins passes 180.
            GuiManager.ins.Msgctrl.ShowCoinConverMSG("خرید کمبود سکه با الماس؟", (grandPrize.MatchPrice - LocalDataCtrl.ins.Profile.coin.GetLong()));
        }
    }
    /// <summary>
    /// Stores the opponent, sets the logo backgrounds from both players' levels and stops the
    /// opponent-search sound.
    /// </summary>
    public void SetOppProfile(OpponentProfile OppProfile)
    {
        OpponentProfile = OppProfile;
        GuiManager.ins.SetLogoBack(LocalDataCtrl.ins.Profile.level.GetInt(), OppProfile.Profile.level.GetInt());
        SearchSound.Stop();
    }
    /// <summary>
    /// Each analytics coroutine sends one GameAnalytics progression event and ends at once; yield
    /// break only makes the method a coroutine.
    /// </summary>
    IEnumerator AnalayticGrandPrize()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "GrandPrize", grandPrize.CountryLevel.ToString(), grandPrize.CityLevel.ToString());
        yield break;
    }
    IEnumerator AnalayticGardansshekanan()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Gardansshekanan", LocalDataCtrl.ins.Profile.level.GetInt());
        yield break;
    }
    IEnumerator AnalayticExibitionMatch()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "ExibitionMatch", LocalDataCtrl.ins.Profile.level.GetInt());
        yield break;
    }
    /// <summary>
    /// The completion event depends on the game mode, and grand prize reports the profile's
    /// CountryLevel instead of the player level.
    /// </summary>
    IEnumerator AnalayticCompeletExibition()
    {

        if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "ExibitionMatch", LocalDataCtrl.ins.Profile.level.GetInt());

        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GrandPrize", LocalDataCtrl.ins.Profile.CountryLevel.GetInt());
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Gardansshekanan", LocalDataCtrl.ins.Profile.level.GetInt());
        }
        yield break;
    }
    /// <summary>
    /// Fills the away deck with the opponent's five cards in one of four fixed orders, chosen at
    /// random. Each order uses every index 0 to 4 exactly once, so
    /// EncryptDecrypt.ins.OppProfile.MyDeck must hold five cards. The source here is that profile,
    /// not OpponentProfile.
    /// </summary>
    public void SetAwayRandWrestler()
    {
        awaydeck.MyWrestler.Clear();

        int order = UnityEngine.Random.Range(0, 4);
        if (order == 0)
        {
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[0]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[2]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[4]);

            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[1]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[3]);
        }
        else if (order == 1)
        {
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[1]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[3]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[4]);

            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[0]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[2]);
        }
        else if (order == 2)
        {
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[4]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[3]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[1]);

            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[0]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[2]);
        }
        else if (order == 3)
        {
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[3]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[1]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[4]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[2]);
            awaydeck.MyWrestler.Add(EncryptDecrypt.ins.OppProfile.MyDeck[0]);
        }

    }

    /// <summary>
    /// Entry point that branches on gameMode. Exhibition takes its opponent from TrainProfile in
    /// practice, otherwise from OpponentProfile, then runs the intro. GrandPrize checks coins and
    /// either calls StartGrandPrize or shows the coin prompt. GardanShekanan takes its opponent
    /// from EncryptDecrypt.ins.OppProfile, shuffles that deck, sets the opponent's power count and
    /// starts the search intro.
    /// </summary>
    public void StartExibitionMatch()
    {
        delmessage.SetActive(false);
        for (int i = 0; i < AllLightObj.Length; i++)
        {
            AllLightObj[i].SetActive(false);
        }
        // Clearing removed lets ShowTarget run the GardanShekanan card-removal step once in the
        // new series.
        removed = false;
        TargetWin.gameObject.SetActive(false);
        if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition)///دوستانه
        {
            IsgrandPrize = false;
            GuiManager.ins.GrandPrize.SetActive(false);

            if (IsTrainMatch || IsTrainMatch2)
            {
                // TrainProfile.MyCards must already be filled by CreatTrainProfile. This method
                // does not build it, and an empty list leaves the away deck empty.
                P2NameTxt.text = TrainProfile.name.GetString();
                awaydeck.MyWrestler.Clear();
                awaydeck.MyWrestler.AddRange(TrainProfile.MyCards);
                if (IsEn)
                    MathcCaption.text = "TRAIN MATCH";
                else
                    MathcCaption.text = "بازی تمرینی";
                // On the first practice ever (MatchTrainLevel absent or 0), the first-time salon
                // and onboarding welcome replace the normal salon and greeting. The block further
                // down skips scheduling for practice because it is done here.
                if (PlayerPrefs.GetInt("MatchTrainLevel", 0) < 1)
                    Invoke("ShowFirstTimeSalon", 4.2f);
                else
                {
                    P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
                    Invoke("ShowSalon", 4.2f);
                    Reporter.Invoke("SayHello", 5f);
                }
            }
            else
            {
                P2NameTxt.text = OpponentProfile.Profile.name.GetString();
                awaydeck.MyWrestler.Clear();
                if (IsEn)
                    MathcCaption.text = "EXHIBITION MATCH";
                else
                    MathcCaption.text = "مسابقه دوستانه";
                // An opponent with an empty deck leaves the away deck empty.
                if (OpponentProfile.Profile.MyDeck.Count > 0) { awaydeck.MyWrestler.AddRange(OpponentProfile.Profile.MyDeck); }
            }

            StartCoroutine(AnalayticExibitionMatch());
            GuiManager.ins.gameMode = GuiManager.GameMode.Exibition;
            StartNewGame();
            CompanyLogo.SetActive(true);
            SalonObj.SetActive(true);
            MenuCam.SetActive(false);
            Invoke("SmashLogo", 4);
            if (!IsTrainMatch && !IsTrainMatch2)
            {
                Invoke("ShowSalon", 4.2f);
                Reporter.Invoke("SayHello", 5f);
            }

            IsGardanshekanan = false;
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)//نبردنهایی
        {
            // The balance is checked here and again in StartNowGrand after its 0.5 s delay.
            if (LocalDataCtrl.ins.Profile.coin.GetLong() >= grandPrize.MatchPrice)
            {
                StartGrandPrize();
            }
            else
            {
                GuiManager.ins.Msgctrl.MyType = MsgBoxType.GrandPrize;
                needCoin = grandPrize.MatchPrice - LocalDataCtrl.ins.Profile.coin.GetLong();
                GuiManager.ins.Msgctrl.ShowCoinConverMSG("خرید کمبود سکه با الماس؟", needCoin);
            }
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)//گردنشکنان 
        {
            GuiManager.ins.GardanShekanan.gameObject.SetActive(false);
            IsgrandPrize = false;
            P2NameTxt.text = EncryptDecrypt.ins.OppProfile.name.GetString();
            EncryptDecrypt.ins.UpdateGardan(0, -1);
            delmessage.SetActive(true);
            SetAwayRandWrestler();
            CreatOppPower();
            GuiManager.ins.PrematchMenu.SetActive(false);
            StartGardanShekanan();
        }
        GuiManager.ins.PrematchMenu.SetActive(false);
        removed = false;
    }
    /// <summary>
    /// Only switches the mode. StartExibitionMatch must be called next to actually begin a
    /// GardanShekanan series.
    /// </summary>
    public void StartgardanNew()
    {
        GuiManager.ins.gameMode = GuiManager.GameMode.GardanShekanan;
    }
    public void StartGardanShekanan()
    {
        if (IsEn)
            MathcCaption.text = "WRESTLING KINGS";
        else
            MathcCaption.text = "گردن شکنان";
        GardanSearch();
        StartCoroutine(AnalayticGardansshekanan());
    }
    /// <summary>
    /// Only hides the main menu. The logo itself is hidden later by ShowSalon or ReturnToMenu.
    /// </summary>
    void SmashLogo()
    {
        GuiManager.ins.MainMenu.SetActive(false);
    }
    void ShowFirstTimeSalon()
    {
        P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
        CompanyLogo.SetActive(false);
        SalonCam.Play("ShowFirstTimeSalon", 0, 0f);
        OnBoarding.Ins.ShowWelcome();
    }
    /// <summary>
    /// Starts salon music and the salon camera clip. Clearing IsDeckSet makes the next target
    /// screen re-initialise the player deck. The gamer panel follows after 1 s and the target
    /// screen after 6 s.
    /// </summary>
    void ShowSalon()
    {
        soundManager.SalonMusic();

        GardanSearchObj.SetActive(false);

        P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
        IsDeckSet = false;
        CompanyLogo.SetActive(false);
        SalonCam.Play("ShowSalon", 0, 0f);
        Invoke("ShowGamer", 1f);
        Invoke("ShowTarget", 6);
        mydeck.ResetTarget();
    }
    /// <summary>
    /// The away deck picks its card for the current target, and both prematch card roots are reset
    /// to unit scale.
    /// </summary>
    public void AwayDownCard()
    {
        awaydeck.SelectCard(TargetWin.target);
        PrematchCardRoot1.transform.localScale = Vector3.one;
        PrematchCardRoot2.transform.localScale = Vector3.one;
    }
    void ShowGamer()
    {
        ShowGamerPanel.SetActive(true);
    }
    public GameObject P1Human;
    public GameObject P2human;
    public AudioClip[] AllComeSound;
    /// <summary>
    /// Plays the home wrestler's entrance: intro text, an entrance sound indexed by level
    /// (AllComeSound needs an entry for every level), the name from the reporter and the Come line
    /// at 3 s. Only while InGame is false does it also switch to the P1 model, play the camera clip
    /// and schedule P1ComeSound at 1 s and ShowP2 at 9 s. With InGame already true, as after the
    /// GardanShekanan removal step in ShowTarget, only the sound and reporter lines run.
    /// </summary>
    public void ShowP1()
    {
        Comedata.SetData(p1, LocalDataCtrl.ins.Profile.name.GetString());
        AS.PlayOneShot(AllComeSound[p1.Level]);
        MatchPlayers.gameObject.SetActive(true);
        r = UnityEngine.Random.Range(0, 10);
        Reporter.StartCoroutine("SayName", p1.Id);
        Reporter.Invoke("Come", 3f);

        if (!InGame)
        {
            InGame = true;
            P1Human.SetActive(true);
            P2human.SetActive(false);
            ShowGamerPanel.SetActive(false);
            TargetWin.Hide();

            SalonCam.Play("ShowP1", 0, 0f);
            Invoke("P1ComeSound", 1f);
            Invoke("ShowP2", 9f);
        }
    }
    /// <summary>
    /// Shows the go-to-match button and lowers the music for 8 s while the entrance plays.
    /// </summary>
    void P1ComeSound()
    {
        GotoMatchBtn.SetActive(true);
        soundManager.Downvol();
        soundManager.Invoke("UpVol", 8);
    }
    void P2ComeSound()
    {

        soundManager.Downvol();
        soundManager.Invoke("UpVol", 8);
    }
    string TempCityName;
    /// <summary>
    /// Entrance of the away wrestler. It reuses the ShowP1 camera clip and schedules P2ComeSound at
    /// 1 s and the move to the mat at 10 s.
    /// </summary>
    public void ShowP2()
    {
        Reporter.StartCoroutine("SayName", p2.Id);
        Reporter.Invoke("Otherwise", 3f);
        P2human.SetActive(true);
        P1Human.SetActive(false);
        AS.PlayOneShot(AllComeSound[p2.Level]);
        // Grand prize opponents are introduced by their city name, practice opponents by the
        // practice team's name.
        if (IsgrandPrize)
            Comedata.SetData(p2, TempCityName);
        else if (IsTrainMatch || IsTrainMatch2)
            Comedata.SetData(p2, TrainProfile.name.GetString());
        else
            Comedata.SetData(p2, OpponentProfile.Profile.name.GetString());

        ShowGamerPanel.SetActive(false);
        SalonCam.Play("ShowP1", 0, 0f);
        Reporter.Invoke("PreStart", 13f);
        Invoke("P2ComeSound", 1f);
        Invoke("ShowWretlerOnMate", 10);
    }
    bool IsDeckSet;
    bool isfordel;

    /// <summary>
    /// Returns from the match view to the target screen and advances TargetWin. IsDeckSet makes the
    /// player deck initialise only once per salon visit. Unlike ShowTarget, it does not check the
    /// mode.
    /// </summary>
    public void ShowGardanTaget()
    {
        if (!IsDeckSet)
        {
            mydeck.StartNewGame();
            IsDeckSet = true;
        }

        MatchPlayers.matrefree.gameObject.SetActive(false);
        MatchPlayers.gameObject.SetActive(false);
        SalonCam.gameObject.SetActive(true);
        MatchCam.SetActive(false);
        SalonCam.Play("Target", 0, 0f);
        ShowGamerPanel.SetActive(false);
        TargetMenu.SetActive(true);
        TargetWin.Next();
    }
    /// <summary>
    /// Switches from the match camera to the salon's target view. Outside GardanShekanan it
    /// advances the target and shows the player's deck. In GardanShekanan the first call after a
    /// start (removed false) instead sets InGame, opens the away deck for card removal and resets
    /// it; removed then stops this from repeating.
    /// </summary>
    void ShowTarget()
    {
        MatchPlayers.matrefree.gameObject.SetActive(false);
        MatchPlayers.gameObject.SetActive(false);
        SalonCam.gameObject.SetActive(true);
        MatchCam.SetActive(false);
        SalonCam.Play("Target", 0, 0f);
        ShowGamerPanel.SetActive(false);
        TargetMenu.SetActive(true);
        if (!IsDeckSet)
        {
            mydeck.StartNewGame();
            IsDeckSet = true;
        }

        if (GuiManager.ins.gameMode != GuiManager.GameMode.GardanShekanan)//  اگه گردنشکنان نیست
        {
            TargetWin.Next();
            mydeck.ShowMydeck();
        }
        else//اگه گردنشکنان هست
        {
            if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan && !removed)
            {
                InGame = true;
                awaydeck.CanDel = true;
                awaydeck.gameObject.GetComponent<Animator>().Play("ShowForDel");
                removed = true;

                awaydeck.StartNewGame();
            }
        }


    }
    /// <summary>
    /// LightMate and DelightMate give the arena the same dark blue. The lit version turns the ad
    /// material white and switches the moving salon lights off, and the dark version does the
    /// reverse.
    /// </summary>
    public void LightMate()
    {
        MateAnim.Play("Light", 0, 0f);
        ArenaMaterial.color = new Color(0.07f, 0.113f, 0.37f);
        AdMaterial.color = new Color(1, 1, 1);
        for (int i = 0; i < MotionSalonLights.Length; i++)
        {
            MotionSalonLights[i].SetActive(false);
        }
    }
    public void DelightMate()
    {
        MateAnim.Play("Dark", 0, 0f);
        AdMaterial.color = new Color(0.07f, 0.113f, 0.37f);
        ArenaMaterial.color = new Color(0.07f, 0.113f, 0.37f);
        for (int i = 0; i < MotionSalonLights.Length; i++)
        {
            MotionSalonLights[i].SetActive(true);
        }
    }

    /// <summary>
    /// Moves from the intro to the mat. CancelInvoke drops every timed step still pending on this
    /// object, on Reporter and on Comedata, such as ShowP2 or P2ComeSound. Reaching this method
    /// before the intro timeline ends therefore skips the rest of it. It then starts the referee,
    /// swaps the cameras and begins the power phase through ShowTwoDeck.
    /// </summary>
    public void ShowWretlerOnMate()
    {
        P1Human.SetActive(false); P2human.SetActive(false);

        IntroObj.SetActive(false);
        Mat2Obj.SetActive(true);
        CancelInvoke();
        Reporter.CancelInvoke();
        Comedata.CancelInvoke();
        Comedata.hide();
        MatchPlayers.matrefree.startgame();
        GotoMatchBtn.SetActive(false);
        soundManager.UpVol();
        awaydeck.GoUpAwayCArd();
        SalonCam.gameObject.SetActive(false);
        MatchCam.SetActive(true);
        MatchCameraAnim.Play("BackPower", 0, 0f);

        ShowTwoDeck();
    }
    public GameObject[] AllLightObj;
    public bool IsSelectPower;
    int targetPower;
    /// <summary>
    /// Chooses English or Persian text for the captions and names set in this class.
    /// </summary>
    public bool IsEn;
    public void P1SelectPower(Power p)
    {
        // When no power is shown yet, only the deck button whose Id matches p keeps it. The
        // other three buttons are unselected.
        if (P1MatchPower.Mydata == null)
        {
            for (int i = 0; i < 3; i++)
            {
                if (mydeck.AllPower[i].Mydata.Id != p.Id)
                {
                    mydeck.AllPower[i].UnSelect();
                }
                else
                {
                    P1MatchPower.SetData(p);
                    CurrentPowerId = p.Id;
                    IsSelectPower = true;
                }
            }
            return;
        }
        else
        {
            // Choosing the power already shown clears it and IsSelectPower, so a second tap
            // toggles it off. A different Id falls through and replaces the shown power.
            // CurrentPowerId keeps the last Id chosen, and P1UpPower uses it to mark that deck
            // button as used.
            if (p.Id == P1MatchPower.Mydata.Id)
            {
                P1MatchPower.Mydata = null;
                IsSelectPower = false;
                return;
            }
        }
        P1MatchPower.SetData(p);
        CurrentPowerId = p.Id;
        IsSelectPower = true;
    }
    /// <summary>
    /// The opponent plays a power only while matchCount is below OpponentMatchPower, using
    /// Mypower[matchCount]. With OpponentMatchPower 2, bouts 0 and 1 use Mypower[0] and Mypower[1],
    /// and bout 2 has none. Mypower must hold that many entries, which CreatOppPower ensures with
    /// three.
    /// </summary>
    void ShowTwoDeck()
    {
        P2HavePower = false;
        if (OpponentMatchPower > matchCount){
            P2HavePower = true;
            P2MatchPower.SetData(OpponentProfile.Profile.Mypower[matchCount]);
        }
        P1TDAnim.Play("To Me");
        P2TDAnim.Play("To Me");
        Invoke("ShowP1Power", 2);
    }
    /// <summary>
    /// Plays the player's power animation by Id: p0 and p1 go to the player's own side, p2 to the
    /// opponent, and p1 also sets mydeck.P1PowerUsed. P1UpPower follows after 2 s. With no power
    /// selected, the flow skips straight to ShowP2Power after 1 s.
    /// </summary>
    void ShowP1Power()
    {
        if (IsSelectPower)
        {
            if (P1MatchPower.Mydata.Id == "p0")
            {
                P1PowerRoot.Play("To Me");
            }
            else if (P1MatchPower.Mydata.Id == "p1")
            {
                P1PowerRoot.Play("To Me");
                mydeck.P1PowerUsed = true;
            }
            else if (P1MatchPower.Mydata.Id == "p2")
            {
                P1PowerRoot.Play("To Other");
            }
            Invoke("P1UpPower", 2);
        }
        else
        {
            Invoke("ShowP2Power", 1);
        }
    }
    void ShowP2Power()
    {
        if (P2HavePower)
        {
            if (P2MatchPower.Mydata.Id == "p0")
            {
                P2PowerRoot.Play("To Me");
            }
            else if (P2MatchPower.Mydata.Id == "p1")
            {
                P2PowerRoot.Play("To Me");
            }
            else if (P2MatchPower.Mydata.Id == "p2")
            {
                P2PowerRoot.Play("To Other");
            }
            Invoke("P2UpPower", 2);
        }
        else
        {
            hideTwoDeck();
        }
    }
    /// <summary>
    /// Applies the player's power. p0 adds Percent_f to the player's own prematch card (true), p2
    /// applies it to the opponent's card (false), and p1 only animates here. p1 and p2 are then
    /// reloaded from the prematch cards so the bout uses the adjusted data.
    /// </summary>
    void P1UpPower()
    {
        if (P1MatchPower.Mydata.Id == "p0")
        {
            P1PowerRoot.Play("To Me Back");
            PrematchCardP1.AddExtraPower(true, P1MatchPower.Percent_f);
        }
        else if (P1MatchPower.Mydata.Id == "p1")
        {
            P1PowerRoot.Play("To Me Back");
        }
        else if (P1MatchPower.Mydata.Id == "p2")
        {
            P1PowerRoot.Play("To Other Back");
            PrematchCardP2.AddExtraPower(false, P1MatchPower.Percent_f);
        }
        p1 = PrematchCardP1.mydata;
        p2 = PrematchCardP2.mydata;
        Invoke("ShowP2Power", 2);
        IsSelectPower = false;
        //این چند خط باعث میشه قدرت تو کارد پایین ظاهر نشه
        for (int i = 0; i < 3; i++)
        {
            if (mydeck.AllPower[i].Mydata.Id == CurrentPowerId)
            {
                mydeck.AllPower[i].Used();
            }
        }
    }
    /// <summary>
    /// Mirror of P1UpPower for the opponent: p0 applies to its own card and p2 to the player's.
    /// hideTwoDeck follows after 2 s.
    /// </summary>
    void P2UpPower()
    {
        if (P2MatchPower.Mydata.Id == "p0")
        {
            P2PowerRoot.Play("To Me Back");
            PrematchCardP2.AddExtraPower(true, P2MatchPower.Percent_f);
        }
        else if (P2MatchPower.Mydata.Id == "p1")
        {
            P2PowerRoot.Play("To Me Back");

        }
        else if (P2MatchPower.Mydata.Id == "p2")
        {
            P2PowerRoot.Play("To Other Back");
            PrematchCardP1.AddExtraPower(false, P2MatchPower.Percent_f);
        }

        p1 = PrematchCardP1.mydata;
        p2 = PrematchCardP2.mydata;
        Invoke("hideTwoDeck", 2);
    }
    public string CurrentPowerId;
    bool P2HavePower;
    void prematchdelay()
    {
        MatchPlayers.Invoke("PrematchDelay", 1);
    }


    /// <summary>
    /// Ends the power phase: WrestlerController's PrematchDelay runs 1 s later. prematchdelay above
    /// does the same.
    /// </summary>
    void hideTwoDeck()
    {
        MatchPlayers.Invoke("PrematchDelay", 1);
    }
    void EnableTecPanel()
    {
        TecPanel.SetActive(true);
    }
    public GameObject TecTutorial;
    int CoachPoint;

    /// <summary>
    /// Records one bout by passing the winning side (1 or 2) and TecPoint to GC.SetPoint, then
    /// increments matchCount. Before the third bout it returns to deck selection. On the third,
    /// outside practice, it awards series points: a win gives 30 plus a coach bonus, a draw gives
    /// 15, a loss nothing, and the base doubles in golden time.
    /// </summary>
    void EndMatch()
    {
        matchCount++;
        if (MatchPlayers.p1win)
        {
            GC.SetPoint(MatchPlayers.TecPoint, 1);
        }
        else
        {
            GC.SetPoint(MatchPlayers.TecPoint, 2);
        }

        if (matchCount >= 3)
        {
            CoachPoint = 0;
            if (!IsTrainMatch && !IsTrainMatch2)
            {
                if (GC.P1point > GC.p2point)
                {
                    // The coach bonus is round(30 × Coach_Reward / 100). Coach_Reward 20 gives 6,
                    // so a win awards 36, or 66 in golden time, because only the base of 30
                    // doubles.
                    CoachPoint = Mathf.RoundToInt(30 * (LocalDataCtrl.ins.Profile.Coach.Coach_Reward / 100f));
                    // GoldenTime defaults to 1 when absent, so only a stored value above 1 doubles
                    // the base.
                    if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
                    {
                        EncryptDecrypt.ins.AddPoint(60 + CoachPoint);
                        GuiManager.ins.EndGamewindow.finalpointCount = 60 + CoachPoint;
                    }
                    else
                    {
                        EncryptDecrypt.ins.AddPoint(30 + CoachPoint);
                        GuiManager.ins.EndGamewindow.finalpointCount = 30 + CoachPoint;
                    }
                }
                else if (GC.P1point == GC.p2point)
                {
                    if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
                    {
                        EncryptDecrypt.ins.AddPoint(30);
                        GuiManager.ins.EndGamewindow.finalpointCount = 30;
                    }
                    else
                    {
                        EncryptDecrypt.ins.AddPoint(15);
                        GuiManager.ins.EndGamewindow.finalpointCount = 15;
                    }
                }
            }


            Invoke("EndGame", 3f);
            if (IsEn)
                MtachLoadinTxt.text = ". . . GIVING THE REWARD";
            else
                MtachLoadinTxt.text = "در حال اهداء جوایز . . .";
        }
        else
        {
            mydeck.ShowMydeck();
            mydeck.AwayDeckPanelAnim.Play("Down");
        }
    }
    /// <summary>
    /// Returns the scene to the salon with all lights on, shows the result through GC.SetEndPoint
    /// and schedules ShowGamer at 1 s and ShowLogo at 4 s. In GardanShekanan it also reports the
    /// result: a win calls UpdateGardan(1, 1), a loss shows the GardanShekanan panel, a draw calls
    /// UpdateGardan(2, 0), and LastGameWin records which one happened.
    /// </summary>
    public void EndGame()
    {
        Segmenation.ins.SetMySegment();
        for (int i = 0; i < AllLightObj.Length; i++)
        {
            AllLightObj[i].SetActive(true);
        }


        IntroObj.SetActive(false);
        Mat2Obj.SetActive(true);
        TargetMenu.SetActive(false);
        MatchCam.SetActive(false);
        SalonCam.gameObject.SetActive(true);
        MatchPlayers.Reset();
        SalonCam.Play("ShowSalon", 0, 0f);
        Invoke("ShowGamer", 1f);
        GC.SetEndPoint();
        Invoke("ShowLogo", 4f);
        MatchPlayers.gameObject.SetActive(false);
        MatchPlayers.matrefree.gameObject.SetActive(false);
        GuiManager.ins.Downbtn.gameObject.SetActive(true);

        if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            if (GC.P1point > GC.p2point)
            {
                EncryptDecrypt.ins.UpdateGardan(1, 1);
                EncryptDecrypt.ins.LastGameWin = "WinMatch";
            }
            else if (GC.P1point < GC.p2point)
            {
                GuiManager.ins.GardanShekanan.Show(1);
                EncryptDecrypt.ins.LastGameWin = "LoseMatch";
            }
            else
            {
                EncryptDecrypt.ins.UpdateGardan(2, 0);
                EncryptDecrypt.ins.LastGameWin = "DrawMatch";
            }
        }
    }

    /// <summary>
    /// Shows the logo over the menu camera, hides the main menu at 3 s and returns to it at 4 s.
    /// </summary>
    void ShowLogo()
    {
        ShowGamerPanel.SetActive(false);
        CompanyLogo.SetActive(true);
        SalonObj.SetActive(false);
        MenuCam.SetActive(true);
        Invoke("SmashLogo", 3);
        Invoke("ReturnToMenu", 4);
        GuiManager.ins.GrandPrize.SetActive(false);
    }
    /// <summary>
    /// Restores the menu with the Shop page and menu music. The end-game window opens for every
    /// mode except GardanShekanan, whose loss case already showed its own panel in EndGame.
    /// </summary>
    void ReturnToMenu()
    {
        GuiManager.ins.CurMenu = GuiManager.MenuType.Shop;
        AS.Stop();
        CompanyLogo.SetActive(false);
        GuiManager.ins.gameObject.SetActive(true);
        soundManager.ChaneToMenu();
        if (GuiManager.ins.gameMode != GuiManager.GameMode.GardanShekanan)
        {
            GuiManager.ins.EndGamewindow.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Cards shown during the power phase. Powers change their data, and p1 and p2 are read back
    /// from them.
    /// </summary>
    public WrestlerCard PrematchCardP1, PrematchCardP2;

    /// <summary>
    /// Set once the GardanShekanan card-removal step has run in ShowTarget. StartExibitionMatch
    /// clears it for each new series.
    /// </summary>
    bool removed;
    public GameObject GotoMatchBtn;
    public Material AdMaterial;

    public TecBtn[] AllTecButtons;

    public Material BanerLine_Mat;

}
