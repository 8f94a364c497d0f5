using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The save and server layer: every change to the profile goes through here, is kept in PlayerPrefs and
/// sent to the game server. At start it drives the loading screen and fills the header and panels.
/// </summary>
public class EncryptDecrypt : MonoBehaviour
{
    public static EncryptDecrypt ins;
    public const string ServerUrl = "http://game-backend.example/";

    public enum market { bazzar, myket }
    public market NowMarket;
    public string imei;
    public string InstagramId;
    public int CardCountLimit = 150;

    public bool IsMatchUpdate;
    public string LastGameWin;
    public string GardanReward;
    public User OppProfile = new User();
    public List<User> TopTen = new List<User>();

    // Cards the server grants for the pack being opened and for the offers on show.
    public List<Wrestler> AllPackWrestler = new List<Wrestler>();
    public List<Wrestler> AllSpecialOfferWrestler = new List<Wrestler>();
    public List<Wrestler> AllCardOfferWrestler = new List<Wrestler>();
    public List<Wrestler> AllDailyDiscountWrestler = new List<Wrestler>();

    public PowerPanel CoachPanel;
    public PowerPanel[] PowerPanels;
    public PowerManager PowerManagerr;
    public TecManger TecManager;
    public ShopController Shopcontroler;
    public SingletShowOf SingletShowof;
    // The singlet picker's pictures by singlet id, in its two colours.
    public Sprite[] SingletSprites1, SingletSprites2;
    public GameObject MenuLocker;
    public GameObject EventNotif;

    User Profile
    {
        get { return LocalDataCtrl.ins.Profile; }
    }

    void Awake()
    {
        ins = this;
        imei = PlayerPrefs.GetString("imei", "");
        if (imei == "")
        {
            imei = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("imei", imei);
        }
    }

    /// <summary>
    /// The boot: the server's clock, the saved profile into the panels, the profile sent to the server,
    /// then the header and the main menu.
    /// </summary>
    IEnumerator Start()
    {
        loading load = GuiManager.ins.FirstLoading;
        GuiManager.ins.SetFirstMessage(Profile.level.GetInt());
        load.Progrees();
        while (!LocalDataCtrl.ins.ClockAsked)
        {
            yield return null;
        }
        // League points count for one week (weeks start on Saturday).
        if (PlayerPrefs.GetInt("LeagueWeek", -1) != Week())
        {
            if (PlayerPrefs.GetInt("LeagueWeek", -1) != -1)
            {
                Profile.Point.Set(0);
            }
            PlayerPrefs.SetInt("LeagueWeek", Week());
        }
        yield return new WaitForSeconds(1f);
        SetPanels();
        load.Progrees();
        yield return StartCoroutine(SendProfile());
        StartCoroutine(GetTopTen());
        yield return new WaitForSeconds(1f);
        load.Progrees();
        yield return new WaitForSeconds(1f);
        SetHeader();
        // A player with no name registers first.
        GuiManager.ins.regWin.gameObject.SetActive(Profile.name.GetString() == "");
        load.Endloading();
    }

    /// <summary>The league week of the game clock, counted from the Saturday 1970-01-03.</summary>
    int Week()
    {
        return ((LocalDataCtrl.ins.NowUnix + 12600) / 86400 - 2) / 7;
    }

    /// <summary>Coach, powers, techniques, packs and the weekly event from the saved profile.</summary>
    void SetPanels()
    {
        if (Profile.Coach.Id != "")
        {
            CoachPanel.SetData(Profile.Coach);
        }
        for (int i = 0; i < Profile.Mypower.Count && i < PowerPanels.Length; i++)
        {
            PowerPanels[i].SetData(Profile.Mypower[i]);
            // The panel opens on its saved power, so an upgrade still running counts down again.
            PowerPanels[i].enabled = false;
            PowerPanels[i].enabled = true;
        }
        TecManager.AllTecData = new List<Tecnique>(Profile.MyTec);
        foreach (Singlet s in Profile.MySinglets)
        {
            AddSingletSprites(s.Id);
        }
        foreach (pack p in Profile.Mypack)
        {
            PackManager.ins.InsPack(p.place, p.type, true);
        }
        GardanShekanan g = GuiManager.ins.GardanShekanan;
        if (PlayerPrefs.GetInt("GardanWeek", -1) != Week())
        {
            PlayerPrefs.SetInt("GardanWeek", Week());
            PlayerPrefs.SetInt("GardanLevel", -1);
            PlayerPrefs.SetInt("GardanLose", 0);
            PlayerPrefs.SetInt("GardanMustGive", 0);
        }
        g.level = PlayerPrefs.GetInt("GardanLevel", -1);
        g.lose = PlayerPrefs.GetInt("GardanLose", 0);
        g.mustgivecard = PlayerPrefs.GetInt("GardanMustGive", 0) == 1;
        DayOfWeek day = LocalDataCtrl.ins.NowDate.DayOfWeek;
        EventNotif.SetActive(day == DayOfWeek.Wednesday || day == DayOfWeek.Thursday || day == DayOfWeek.Friday);
    }

    void SetHeader()
    {
        GuiManager.ins.GamerDatapanel.SetData(Profile.name.GetString(), Profile.level.GetInt(), Profile.win.GetInt(), Profile.LogoId.GetInt(), Profile.loss.GetInt(),
            Profile.coin.GetLong(), Profile.gem.GetInt(), Profile.Cup.GetInt(), Profile.xp.GetInt(), Profile.Point.GetInt(), Profile.Energy.GetInt());
    }

    /// <summary>The registration: the name and logo chosen.</summary>
    public void Register(string name, int logoId)
    {
        Profile.name.Set(name);
        Profile.LogoId.Set(logoId);
        UpdateToServer();
        SetHeader();
    }

    // ---- currency: the header changes the profile, then the profile is sent ---------------------

    public void AddCoinToServer(int count)
    {
        GuiManager.ins.GamerDatapanel.AddCoin(count);
        UpdateToServer();
    }

    public void AddCoinToServer(long count)
    {
        GuiManager.ins.GamerDatapanel.AddCoin(count);
        UpdateToServer();
    }

    public void AddGemToServer(int count)
    {
        GuiManager.ins.GamerDatapanel.AddGem(count);
        UpdateToServer();
    }

    public void AddEnergyToServer(int count)
    {
        GuiManager.ins.GamerDatapanel.AddEnergy(count);
        UpdateToServer();
    }

    /// <summary>League points, into the profile and the header.</summary>
    public void AddPoint(int count)
    {
        Profile.Point.Set(Profile.Point.GetInt() + count);
        GuiManager.ins.GamerDatapanel.Mypoint = Profile.Point.GetInt();
        GuiManager.ins.GamerDatapanel.PointTxt.text = Profile.Point.GetString();
        UpdateToServer();
    }

    /// <summary>An ad watched (type 0) or other revenue, recorded on the server; ads are counted for the segment.</summary>
    public void AddRevenueData(int type, int amount)
    {
        if (type == 0)
        {
            PlayerPrefs.SetInt("AdCount", PlayerPrefs.GetInt("AdCount", 0) + 1);
        }
        WWWForm f = Form();
        f.AddField("type", type);
        f.AddField("amount", amount);
        StartCoroutine(Send("AddRevenue.php", f, null, null));
    }

    // ---- cards ----------------------------------------------------------------------------------

    /// <summary>A copy of the card joins the collection with a new GenId; currency 0 pays gems, 1 coins, -1 nothing.</summary>
    public void AddCard(Wrestler w, int price, int currency)
    {
        if (w == null)
        {
            return;
        }
        Wrestler card = new Wrestler();
        card.Clone(w);
        card.GenId = LocalDataCtrl.ins.NewGenId();
        Profile.MyCards.Add(card);
        if (currency == 0 && price > 0)
        {
            AddGemToServer(-price);
        }
        else if (currency == 1 && price > 0)
        {
            AddCoinToServer(-price);
        }
        else
        {
            UpdateToServer();
        }
    }

    /// <summary>Removes a card; mode 1 sells it from the cards menu for price coins, mode 0 uses it up.</summary>
    public void DeleteCard(Wrestler w, int mode, long price)
    {
        Profile.MyCards.RemoveAll(a => a.GenId == w.GenId);
        Profile.MyDeck.RemoveAll(a => a.GenId == w.GenId);
        if (mode == 1)
        {
            LocalDataCtrl.ins.cardmenu.DeleteCard(w);
            LocalDataCtrl.ins.cardmenu.SelectCarWin.SetActive(false);
            AddCoinToServer(price);
        }
        else
        {
            UpdateToServer();
        }
    }

    /// <summary>The cards fed to a trained card are gone.</summary>
    public void DeleteTrainCards()
    {
        foreach (Wrestler w in LocalDataCtrl.ins.cardmenu.trainPanel.UC.SelectedWrestlers)
        {
            Profile.MyCards.RemoveAll(a => a.GenId == w.GenId);
            Profile.MyDeck.RemoveAll(a => a.GenId == w.GenId);
        }
        UpdateToServer();
    }

    /// <summary>Saves a card's new stats.</summary>
    public void UpdateCard(Wrestler w)
    {
        Wrestler mine = Profile.MyCards.Find(a => a.GenId == w.GenId);
        if (mine != null && mine != w)
        {
            mine.Clone(w);
        }
        UpdateToServer();
    }

    /// <summary>The opened pack's cards join the collection; its coins and gems are already in the header.</summary>
    public void AddPackCards(int gem, int coin)
    {
        foreach (Wrestler w in AllPackWrestler.Where(a => a != null))
        {
            Wrestler card = new Wrestler();
            card.Clone(w);
            card.GenId = LocalDataCtrl.ins.NewGenId();
            Profile.MyCards.Add(card);
        }
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gem, "Pack", "PackCards");
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coin, "Pack", "PackCards");
        UpdateToServer();
    }

    /// <summary>Gets the cards back from the server's copy of the profile when none are here.</summary>
    IEnumerator MyCardGetAgain()
    {
        string answer = null;
        yield return StartCoroutine(Send("LoadProfile.php", Form(), a => answer = a, "MyCardGetAgain"));
        if (string.IsNullOrEmpty(answer))
        {
            yield break;
        }
        LocalDataCtrl.ProfileLists l = JsonUtility.FromJson<LocalDataCtrl.ProfileLists>(answer);
        if (l.MyCards.Count > 0 && Profile.MyCards.Count == 0)
        {
            Profile.MyCards = l.MyCards;
            Profile.MyDeck = l.MyDeck.Select(id => l.MyCards.Find(c => c.GenId == id)).Where(c => c != null).ToList();
            LocalDataCtrl.ins.SaveProfile();
            LocalDataCtrl.ins.cardmenu.RefreshCard();
        }
    }

    // ---- packs ----------------------------------------------------------------------------------

    /// <summary>A pack earned: kept in its slot and shown there.</summary>
    public void Addpack(pack p)
    {
        Profile.Mypack.RemoveAll(a => a.place == p.place);
        Profile.Mypack.Add(p);
        UpdateToServer();
        PackManager.ins.InsPack(p.place, p.type, true);
    }

    /// <summary>The pack's unlock timer starts; its slot counts down from the saved end.</summary>
    public void startpack(int place, int seconds)
    {
        pack p = Profile.FindPack(place);
        if (p == null)
        {
            return;
        }
        p.endtime = LocalDataCtrl.ins.NowUnix + seconds;
        UpdateToServer();
        foreach (Pack slot in FindObjectsOfType<Pack>())
        {
            if (slot.myPlace == place)
            {
                slot.Init();
            }
        }
    }

    public void openpack(int place)
    {
        Profile.Mypack.RemoveAll(a => a.place == place);
        UpdateToServer();
    }

    // ---- coach, powers, techniques --------------------------------------------------------------

    /// <summary>A timed upgrade starts: its energy is paid and its panel counts down to the end.</summary>
    public void StartPower(Power p)
    {
        if (Profile.Energy.GetInt() < p.UpgradeCost)
        {
            return;
        }
        p.endtime = LocalDataCtrl.ins.NowUnix + p.UpgradeTime;
        p.InUpgrade = true;
        AddEnergyToServer(-p.UpgradeCost);
        foreach (PowerPanel panel in PowerPanels.Concat(new[] { CoachPanel }))
        {
            if (panel.Mydata == p)
            {
                // Enabling the panel again resumes the countdown from the saved end time.
                panel.enabled = false;
                panel.enabled = true;
            }
        }
    }

    /// <summary>Saves a power, or the coach (c0 to c3).</summary>
    public void UpdatePower(Power p)
    {
        if (p == Profile.Coach || p.Id.StartsWith("c"))
        {
            Profile.Coach = p;
        }
        else
        {
            int i = Profile.Mypower.FindIndex(a => a.Id == p.Id);
            if (i >= 0)
            {
                Profile.Mypower[i] = p;
            }
            else
            {
                Profile.Mypower.Add(p);
            }
        }
        UpdateToServer();
    }

    /// <summary>Saves a technique; energySpent is what the step cost.</summary>
    public void UpdateTec(Tecnique t, int energySpent)
    {
        int i = Profile.MyTec.FindIndex(a => a.Id == t.Id);
        if (i >= 0)
        {
            Profile.MyTec[i] = t;
        }
        else
        {
            Profile.MyTec.Add(t);
        }
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Energy", energySpent, "Technique", t.Id);
        UpdateToServer();
    }

    // ---- weekly event, rivals, league -----------------------------------------------------------

    /// <summary>
    /// The event's progress: state 0 a match starts (counted lost until its result comes), 1 a win and
    /// 2 a draw (result is the stages gained), -1 the stage reward was taken.
    /// </summary>
    public void UpdateGardan(int state, int result)
    {
        GardanShekanan g = GuiManager.ins.GardanShekanan;
        if (state == 0)
        {
            g.level = Math.Max(g.level, 0);
            g.lose++;
        }
        else if (state == 1 || state == 2)
        {
            g.lose--;
            g.level += result;
            g.mustgivecard = g.mustgivecard || result > 0;
        }
        else if (state == -1)
        {
            g.mustgivecard = false;
        }
        PlayerPrefs.SetInt("GardanWeek", Week());
        PlayerPrefs.SetInt("GardanLevel", g.level);
        PlayerPrefs.SetInt("GardanLose", g.lose);
        PlayerPrefs.SetInt("GardanMustGive", g.mustgivecard ? 1 : 0);
        UpdateToServer();
        // After a win or a draw the event's window comes back, a win with its stage reward to take.
        if (state == 1 || state == 2)
        {
            g.Show(0);
            if (result > 0)
            {
                g.GiveReward();
            }
        }
    }

    public void FindOneTeam()
    {
        StartCoroutine(FindTeam());
    }

    /// <summary>Asks the server for a rival near the player's level and shows it.</summary>
    IEnumerator FindTeam()
    {
        WWWForm f = Form();
        f.AddField("level", Profile.level.GetInt());
        string answer = null;
        yield return StartCoroutine(Send("FindTeam.php", f, a => answer = a, "FindTeam"));
        if (answer == null)
        {
            yield break;
        }
        TeamData t = JsonUtility.FromJson<TeamData>(answer);
        User u = new User();
        u.id.Set(t.id);
        u.name.Set(t.name);
        u.LogoId.Set(t.LogoId);
        u.level.Set(t.level);
        u.win.Set(t.win);
        u.loss.Set(t.loss);
        u.Point.Set(t.Point);
        u.leagueLevel.Set(t.leagueLevel);
        foreach (Wrestler card in t.MyDeck)
        {
            // Names, flags and skins come from the catalogue, the stats from the rival's card.
            Wrestler w = new Wrestler();
            w.Clone(LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == card.Id) ?? card);
            w.Level = card.Level;
            w.TEC = card.TEC;
            w.SPD = card.SPD;
            w.STA = card.STA;
            w.GEN = card.GEN;
            w.GenId = card.GenId;
            u.MyDeck.Add(w);
            u.MyCards.Add(w);
        }
        // The rival plays the three starting techniques when it wins a bout.
        u.MyTec.Add(new Tecnique("Tec0", 1, 3, "سالتو"));
        u.MyTec.Add(new Tecnique("Tec1", 1, 3, "کول انداز"));
        u.MyTec.Add(new Tecnique("Tec2", 1, 3, "کنده فرنگی"));
        OppProfile = u;
        SquenceControler.ins.OpponentProfile.SetData();
    }

    [Serializable]
    class TeamData
    {
        public int id, LogoId, level, win, loss, Point, leagueLevel;
        public string name;
        public List<Wrestler> MyDeck = new List<Wrestler>();
    }

    [Serializable]
    class TopTenData
    {
        public List<TeamData> Items = new List<TeamData>();
    }

    /// <summary>Last week's top ten of the player's league.</summary>
    IEnumerator GetTopTen()
    {
        WWWForm f = Form();
        f.AddField("league", Profile.leagueLevel.GetInt());
        string answer = null;
        yield return StartCoroutine(Send("TopTen.php", f, a => answer = a, null));
        if (answer == null)
        {
            yield break;
        }
        TopTen.Clear();
        foreach (TeamData t in JsonUtility.FromJson<TopTenData>(answer).Items)
        {
            User u = new User();
            u.id.Set(t.id);
            u.name.Set(t.name);
            u.LogoId.Set(t.LogoId);
            u.Point.Set(t.Point);
            TopTen.Add(u);
        }
    }

    /// <summary>A place in last week's top ten of the league opens its reward pack, once.</summary>
    IEnumerator IsHaveLeagueReward()
    {
        string answer = null;
        yield return StartCoroutine(Send("LeagueReward.php", Form(), a => answer = a, null));
        if (answer == null || !answer.Contains(","))
        {
            yield break;
        }
        string[] s = answer.Split(',');
        PackOpenController opener = GuiManager.ins.MenuPackOpener;
        opener.PackType = PackOpenController.PType.LeaguePack;
        opener.LeagueRewardLevel = int.Parse(s[0]);
        opener.LeagueRewardRank = int.Parse(s[1]);
        GuiManager.ins.OpenPack();
    }

    // ---- shop and offers ------------------------------------------------------------------------

    /// <summary>Grants a paid offer: its currency and cards, marks it bought and records the purchase.</summary>
    public void BuySpecailOffer(int gem, int coin, int energy, string sku)
    {
        string token = InAppStore.ins.TakeReceipt(sku);
        if (token == null)
        {
            return;
        }
        if (gem > 0)
        {
            AddGemToServer(gem);
        }
        if (coin > 0)
        {
            AddCoinToServer(coin);
        }
        if (energy > 0)
        {
            AddEnergyToServer(energy);
        }
        List<Wrestler> cards = sku == "CardOffer" ? AllCardOfferWrestler : sku == "20Barabar" ? AllDailyDiscountWrestler : AllSpecialOfferWrestler;
        foreach (Wrestler w in cards.ToList())
        {
            AddCard(w, 0, -1);
        }
        PlayerPrefs.SetString(sku + "Buyed", "Yes");
        WWWForm f = Form();
        f.AddField("sku", sku);
        f.AddField("token", token);
        StartCoroutine(Send("purchase.php", f, null, null));
    }

    /// <summary>The daily shop gift was taken today.</summary>
    public void GetGift()
    {
        Profile.LastGetReward.Set(LocalDataCtrl.ins.NowUnix);
        UpdateToServer();
    }

    /// <summary>Buys a singlet with gems, then tells the singlet window.</summary>
    IEnumerator BuySinglet(int id)
    {
        int price = SingletShowof.price;
        if (Profile.gem.GetInt() < price || Profile.MySinglets.Exists(a => a.Id == id))
        {
            yield break;
        }
        Singlet s = new Singlet();
        s.Id = id;
        Profile.MySinglets.Add(s);
        AddSingletSprites(id);
        AddGemToServer(-price);
        SingletShowof.BuySucces();
        SingletShowof.SucsesWindow.SetActive(true);
    }

    /// <summary>An owned singlet joins the picker, in the order of Profile.MySinglets.</summary>
    void AddSingletSprites(int id)
    {
        SingletShowof.SelectSinglets.MySingletsSp1.Add(SingletSprites1[id]);
        SingletShowof.SelectSinglets.MySingletsSp2.Add(SingletSprites2[id]);
    }

    // ---- the server -----------------------------------------------------------------------------

    /// <summary>Saves the profile here and sends it to the server.</summary>
    public void UpdateToServer()
    {
        LocalDataCtrl.ins.SaveProfile();
        StartCoroutine(SendProfile());
    }

    IEnumerator SendProfile()
    {
        WWWForm f = Form();
        f.AddField("name", Profile.name.GetString());
        f.AddField("LogoId", Profile.LogoId.GetInt());
        f.AddField("level", Profile.level.GetInt());
        f.AddField("xp", Profile.xp.GetInt());
        f.AddField("win", Profile.win.GetInt());
        f.AddField("loss", Profile.loss.GetInt());
        f.AddField("Cup", Profile.Cup.GetInt());
        f.AddField("Point", Profile.Point.GetInt());
        f.AddField("leagueLevel", Profile.leagueLevel.GetInt());
        f.AddField("lists", JsonUtility.ToJson(LocalDataCtrl.ins.GetLists()));
        // A match's result is counted once, with the save that follows it.
        if (IsMatchUpdate)
        {
            f.AddField("match", LastGameWin);
            IsMatchUpdate = false;
        }
        string answer = null;
        yield return StartCoroutine(Send("SaveProfile.php", f, a => answer = a, null));
        int id;
        if (answer != null && int.TryParse(answer, out id) && id != Profile.id.GetInt())
        {
            Profile.id.Set(id);
        }
    }

    WWWForm Form()
    {
        WWWForm f = new WWWForm();
        f.AddField("imei", imei);
        return f;
    }

    /// <summary>Posts to a server page; a failed request answers null and, with a retry name, offers to try again.</summary>
    IEnumerator Send(string page, WWWForm form, Action<string> answer, string retry)
    {
        UnityWebRequest www = UnityWebRequest.Post(ServerUrl + page, form);
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(page + " error: " + www.error);
            if (retry != null)
            {
                GuiManager.ins.Msgctrl.TrayFuction = retry;
                GuiManager.ins.Msgctrl.gameObject.SetActive(true);
                GuiManager.ins.Msgctrl.TrayAgainError.SetActive(true);
            }
            answer?.Invoke(null);
        }
        else
        {
            answer?.Invoke(www.downloadHandler.text);
        }
    }
}
