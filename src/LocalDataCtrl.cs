using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The local player's data: the profile kept in PlayerPrefs, the game clock, the wrestler catalogue and the
/// art, prefab and reward tables of the scene.
/// </summary>
public class LocalDataCtrl : MonoBehaviour
{
    public static LocalDataCtrl ins;
    public enum Lang { FA, EN }
    public Lang NowLanguage;

    public User Profile;
    public List<Wrestler> AllWrestler = new List<Wrestler>();

    // Face sprites are named by wrestler Id, body skins too; deck card art goes by card level.
    public Sprite[] CommonSprite, ProSprite, UltraProSprite, LegendSprite, UltraLegendSprite, MythSprite, SupportSprite;
    public List<Texture2D> AllBody = new List<Texture2D>();
    public Sprite[] ALLDeckCardBack, ALLDeckCardTop;
    public WrestlerCard[] CardsPrefabFA, CardsPrefabEN;
    public MyCardsMenu cardmenu;

    // League rewards by rank (row 0 = rank 1) and the pack types given after wins, in turn.
    public List<LeagueReward> OldLeagueReward = new List<LeagueReward>();
    public List<LeagueReward> CommonLeagueReward = new List<LeagueReward>();
    public List<LeagueReward> ProLeagueReward = new List<LeagueReward>();
    public List<LeagueReward> StarLeagueReward = new List<LeagueReward>();
    public List<LeagueReward> KingsLeagueReward = new List<LeagueReward>();
    public int[] PackCycle = new int[0];

    public AudioSource AS;
    public AudioClip Offer1NameSfx;

    /// <summary>True once the server's clock has been asked (answered or not).</summary>
    public bool ClockAsked { get; private set; }
    int startUnix;

    /// <summary>Unix seconds: the clock at start plus the seconds since.</summary>
    public int NowUnix
    {
        get { return startUnix + (int)Time.realtimeSinceStartup; }
    }

    /// <summary>The same instant in the game's time zone (Iran, UTC+03:30).</summary>
    public DateTime NowDate
    {
        get { return DateTimeOffset.FromUnixTimeSeconds(NowUnix).ToOffset(new TimeSpan(3, 30, 0)).DateTime; }
    }

    void Awake()
    {
        ins = this;
        startUnix = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        AllWrestler = JsonHelper.FromJson<Wrestler>(Resources.Load<TextAsset>("Wrestlers").text).ToList();
        // The scene's reward tables and pack cycle, unless the scene set them.
        if (PackCycle.Length == 0)
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("LocalData").text, this);
        }
        LoadProfile();
        UnityWebRequest www = UnityWebRequest.Post(EncryptDecrypt.ServerUrl + "time.php", new WWWForm());
        www.useHttpContinue = false;
        StartCoroutine(GetServerTime(www, www.SendWebRequest()));
    }

    /// <summary>The clock follows the server's; an answer already here is taken before any other script starts.</summary>
    IEnumerator GetServerTime(UnityWebRequest www, UnityWebRequestAsyncOperation op)
    {
        if (!op.isDone)
        {
            yield return op;
        }
        int t;
        if (!www.isNetworkError && !www.isHttpError && int.TryParse(www.downloadHandler.text, out t))
        {
            startUnix = t - (int)Time.realtimeSinceStartup;
        }
        ClockAsked = true;
        InvokeRepeating("SetGoldenTime", 0f, 60f);
    }

    /// <summary>Golden time, every night from 21:00 to 22:00 on the game clock: "GoldenTime" 2 doubles the rewards, else 1.</summary>
    void SetGoldenTime()
    {
        PlayerPrefs.SetInt("GoldenTime", NowDate.Hour == 21 ? 2 : 1);
    }

    /// <summary>The profile's lists as kept in PlayerPrefs and sent to the server; the deck by GenId.</summary>
    [Serializable]
    public class ProfileLists
    {
        public List<Wrestler> MyCards = new List<Wrestler>();
        public List<int> MyDeck = new List<int>();
        public List<Tecnique> MyTec = new List<Tecnique>();
        public List<Power> Mypower = new List<Power>();
        public List<pack> Mypack = new List<pack>();
        public List<Singlet> MySinglets = new List<Singlet>();
        public Power Coach;
    }

    /// <summary>The saved profile, or a new player's.</summary>
    public void LoadProfile()
    {
        Profile = new User(true);
        string saved = PlayerPrefs.GetString("ProfileLists", "");
        if (saved == "")
        {
            NewProfile();
            return;
        }
        SetLists(JsonUtility.FromJson<ProfileLists>(saved));
    }

    void SetLists(ProfileLists l)
    {
        Profile.MyCards = l.MyCards;
        Profile.MyDeck = l.MyDeck.Select(id => l.MyCards.Find(c => c.GenId == id)).Where(c => c != null).ToList();
        Profile.MyTec = l.MyTec;
        Profile.Mypower = l.Mypower;
        Profile.Mypack = l.Mypack;
        Profile.MySinglets = l.MySinglets;
        Profile.Coach = l.Coach ?? new Power("", 0, 0);
    }

    public ProfileLists GetLists()
    {
        ProfileLists l = new ProfileLists();
        l.MyCards = Profile.MyCards;
        l.MyDeck = Profile.MyDeck.Select(c => c.GenId).ToList();
        l.MyTec = Profile.MyTec;
        l.Mypower = Profile.Mypower;
        l.Mypack = Profile.Mypack;
        l.MySinglets = Profile.MySinglets;
        l.Coach = Profile.Coach;
        return l;
    }

    /// <summary>Keeps the lists; the profile's other fields save themselves when set.</summary>
    public void SaveProfile()
    {
        PlayerPrefs.SetString("ProfileLists", JsonUtility.ToJson(GetLists()));
    }

    /// <summary>
    /// A new player: some coins, gems and energy, five common wrestlers for the first training match, the
    /// three basic techniques (the other three locked), the first singlet, no coach, powers or packs yet.
    /// </summary>
    void NewProfile()
    {
        Profile.coin.Set(1000);
        Profile.gem.Set(50);
        Profile.Energy.Set(150);
        Profile.MyCards = new List<Wrestler>();
        foreach (Wrestler w in AllWrestler.Where(a => a.Level == (int)WrestlerLabel.Common && a.IsSupport == 0).Take(5))
        {
            Wrestler card = new Wrestler();
            card.Clone(w);
            card.GenId = NewGenId();
            Profile.MyCards.Add(card);
        }
        Profile.MyDeck = new List<Wrestler>();
        Profile.MyTec = new List<Tecnique>
        {
            new Tecnique("Tec0", 1, 3, "سالتو"),
            new Tecnique("Tec1", 1, 3, "کول انداز"),
            new Tecnique("Tec2", 1, 3, "کنده فرنگی"),
            new Tecnique("Tec3", -1, 5, "مشک سقا"),
            new Tecnique("Tec4", -1, 7, "یک دست، یک پا"),
            new Tecnique("Tec5", -1, 6, "دوخم درخت کن")
        };
        Profile.Mypower = new List<Power>();
        Profile.Mypack = new List<pack>();
        Singlet first = new Singlet();
        first.Id = 0;
        Profile.MySinglets = new List<Singlet> { first };
        Profile.Coach = new Power("", 0, 0);
        SaveProfile();
    }

    /// <summary>A card id never given before on this device.</summary>
    public int NewGenId()
    {
        int last = PlayerPrefs.GetInt("LastGenId", 0);
        if (Profile.MyCards != null && Profile.MyCards.Count > 0)
        {
            last = Math.Max(last, Profile.MyCards.Max(c => c.GenId));
        }
        PlayerPrefs.SetInt("LastGenId", last + 1);
        return last + 1;
    }

    /// <summary>The pack type for this win, from PackCycle at the stored "Turn"; the turn moves on.</summary>
    public int GetMyCycle()
    {
        int turn = PlayerPrefs.GetInt("Turn", 0) % PackCycle.Length;
        PlayerPrefs.SetInt("Turn", (turn + 1) % PackCycle.Length);
        return PackCycle[turn];
    }

    public void Startbuy(string sku)
    {
        InAppStore.ins.purchaseProduct(sku);
    }

    /// <summary>The voice that says the offer's name when its buy panel opens.</summary>
    public void SayOffer1Name()
    {
        AS.PlayOneShot(Offer1NameSfx);
    }
}
