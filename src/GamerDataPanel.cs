/*
 * Holds the player's coin, gem, cup, energy, XP and level for the profile panel, shows them in UI
 * texts and keeps them in step with LocalDataCtrl.ins.Profile. SetData fills fields and labels
 * from values given by the caller. The Add methods and Buycoin reread the stored value, apply a
 * change, write it back and refresh the label with sound and animation. AddEndMatchCur applies a
 * whole match result, including a level-up, then saves and sends it to the server through
 * EncryptDecrypt. The ...ToServer methods only forward to EncryptDecrypt, and Start must run
 * before any method that plays a change-label animator.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class GamerDataPanel : MonoBehaviour
{
    public Text NameTxt;
    public Text LevelTxt;
    public Text WinCountTxt;
    public Image ChampFaceIm;
    public Image FillIm;
    public Text CoinTXT;
    public Text GemTXT;
    public Text CupTxt;
    public Text EnergyTxt;

    public int mygem;
    public int mycup;
    public int mywin;
    public int mylose;
    public int myxp;
    public int mylevel;
    public int Mypoint;
    public int myenergy;

    public long mycoin;
    /// <summary>
    /// Total used only by the long overload of AddCoin; the int overload works on mycoin.
    /// </summary>
    private long mycoinL;

    public Animator CoinAnim;
    public Animator GemAnim;
    public Animator CupAnim;
    public Animator EnergyAnim;

    public Text CoinChangeText;
    public Text GemChangeTxt;
    public Text CupChangeText;
    public Text EnergyChangeText;
    public Text AkaTxt;
    private Animator CoinChangeAnim;
    private Animator GemChangeAnim;
    private Animator CupChangeAnim;
    private Animator EnergyChangeAnim;

    public AudioSource AS;
    public AudioClip CoinSfx;
    public AudioClip GemSfx;
    public Font ENfont;
    public Text PointTxt;
    /// <summary>
    /// XP needed to leave mylevel, (mylevel - 1) * 5 + mylevel * 30: 30 at level 1, 65 at level 2,
    /// 100 at level 3.
    /// </summary>
    int levelUpXp;
    public GameObject TeamData;
    public Text WindowName;

    private void Start()
    {
        // Caches the change-label animators; AddEndMatchCur, AddEnergy and Buycoin play them, so
        // calling those before Start would hit a null animator.
        CoinChangeAnim = CoinChangeText.GetComponent<Animator>();
        GemChangeAnim = GemChangeTxt.GetComponent<Animator>();
        CupChangeAnim = CupChangeText.GetComponent<Animator>();
        EnergyChangeAnim = EnergyChangeText.GetComponent<Animator>();
    }

    /// <summary>
    /// Nothing is saved to the profile here. Coin, energy and gem are shortened by ExchangeNum,
    /// while cup, level, win count and point are shown in full.
    /// </summary>
    public void SetData(string Name, int Level, int WinCount, int LogoId, int lossCount, long Coin, int gem, int cup, int xp, int point, int energy)
    {
        mylevel = Level;
        WinCountTxt.text = WinCount.ToString();
        mycoin = Coin;
        mygem = gem;
        mycup = cup;
        mywin = WinCount;
        mylose = lossCount;
        myxp = xp;
        myenergy = energy;
        PointTxt.text = point.ToString();
        levelUpXp = (mylevel - 1) * 5 + (mylevel) * 30;
        NameTxt.text = Name;
        Mypoint = point;
        // With FA there are seven title bands (below 4, 7, 11, 20, 30, 50, then the rest);
        // otherwise there are four, with level 11 and up all HERO. Level 15 gives the fourth FA
        // band but HERO in English.
        if(LocalDataCtrl.ins.NowLanguage==LocalDataCtrl.Lang.FA)
        {
            if (mylevel < 4)
                AkaTxt.text = "معمولی";
            else if (mylevel < 7)
                AkaTxt.text = "حرفه ای";
            else if (mylevel < 11)
                AkaTxt.text = "فوق حرفه ای";
            else if (mylevel < 20)
                AkaTxt.text = "پهلوان";
            else if (mylevel < 30)
                AkaTxt.text = "گردن شکن";
            else if (mylevel < 50)
                AkaTxt.text = "فوق ستاره";
            else
                AkaTxt.text = "بی رقیب";
        }
        else
        {
            if (mylevel < 4)
                AkaTxt.text = "BEGGINER";
            else if (mylevel < 7)
                AkaTxt.text = "PRO";
            else if (mylevel < 11)
                AkaTxt.text = "ULTRA PRO";
            else
                AkaTxt.text = "HERO";
        }




        LevelTxt.text = mylevel.ToString();
        ExchangeNum(CoinTXT, mycoin);
        ExchangeNum(EnergyTxt, myenergy);
        ExchangeNum(GemTXT, mygem);
        CupTxt.text = mycup.ToString();

        // XP at or below zero shows an empty bar; level 2 with 13 XP fills 13 / 65 = 0.2.
        if (myxp > 0)
            FillIm.fillAmount = (float)myxp / levelUpXp;
        else
            FillIm.fillAmount = 0;

        ///Set profile Image
        ChampFaceIm.sprite = SquenceControler.ins.GC.AllLogoSp[LogoId];
        // The same logo goes to the pre-match window, so both show LogoId.
        GuiManager.ins.PreMatchWin.mylogo.sprite = SquenceControler.ins.GC.AllLogoSp[LogoId];


    }
    /// <summary>
    /// Each currency is reread, saved and animated separately by AddCoin(int) and AddGem.
    /// </summary>
    public void AddPackCur(int coin, int gem)
    {
        AddCoin(coin);
        AddGem(gem);

    }
    public void AddEndMatchCur(int coin, int cup, int win, int lose, int givenxp, int Energy, int point)
    {
        Debug.Log(coin + "_" + cup + "_" + win + "_" + lose + "_" + givenxp + "_" + Energy + "_" + point);
        // Coin, energy and XP are reread from the stored profile, so rewards add to the saved value,
        // not to the field.
        mycoin = LocalDataCtrl.ins.Profile.coin.GetLong();
        myenergy = LocalDataCtrl.ins.Profile.Energy.GetInt();
        myxp = LocalDataCtrl.ins.Profile.xp.GetInt();
        // Coin and energy are only applied, and saved by AddCoin and AddEnergy, when positive;
        // zero or negative amounts leave the stored values unchanged.
        if (coin > 0)
            AddCoin(coin);

        if (Energy > 0)
            AddEnergy(Energy);
        mywin += win;
        mylose += lose;
        // Any cup value, zero included, shows a change label: green with a plus when positive,
        // otherwise red as given, so 0 shows a red 0.
        if (cup > 0)
        {
            CupChangeText.text = "+" + cup.ToString();
            CupChangeAnim.Play("a", 0, 0);
            CupChangeText.color = Color.green;
        }
        else
        {
            CupChangeText.text = cup.ToString();
            CupChangeAnim.Play("a", 0, 0);
            CupChangeText.color = Color.red;
        }
        // The coin label follows the same rule even when the amount was not applied above.
        if (coin > 0)
        {
            CoinChangeText.text = "+" + coin.ToString();
            CoinChangeAnim.Play("a", 0, 0);
            CoinChangeText.color = Color.green;
        }
        else
        {
            CoinChangeText.text = coin.ToString();
            CoinChangeAnim.Play("a", 0, 0);
            CoinChangeText.color = Color.red;
        }
        // The threshold is recomputed from the current level before XP is added, so it belongs to
        // the level being left; after a level-up the bar fills against the new level's.
        levelUpXp = (mylevel - 1) * 5 + (mylevel) * 30;
        mycup += cup;
        // A negative cup change can push the total down, but it is clamped at zero before display
        // and save.
        if (mycup < 0)
            mycup = 0;
        CupTxt.text = mycup.ToString();

        // XP gain is tripled and multiplied by the GoldenTime preference, which is 1 when unset;
        // 10 given with GoldenTime 2 adds 60.
        myxp += givenxp * 3*PlayerPrefs.GetInt("GoldenTime",1);
        // At most one level is gained per call. At level 1 with 20 XP, adding 60 reaches 80; that
        // becomes level 2 with 50 XP left against a threshold of 65.
        if (myxp >= levelUpXp)
        {
            mylevel++;
            myxp = myxp - levelUpXp;
            levelUpXp = (mylevel - 1) * 5 + (mylevel) * 30;

        }

        if (myxp > 0)
            FillIm.fillAmount = (float)myxp / levelUpXp;
        else
            FillIm.fillAmount = 0;



        if (mycoin <= 0)
            mycoin = 0;

        // Energy, level, XP, win, loss and cup are written here; coin was already written by
        // AddCoin.
        LocalDataCtrl.ins.Profile.Energy.Set(myenergy);
        LevelTxt.text = mylevel.ToString();
        LocalDataCtrl.ins.Profile.level.Set(mylevel);
        LocalDataCtrl.ins.Profile.xp.Set(myxp);
        LocalDataCtrl.ins.Profile.win.Set(mywin);
        LocalDataCtrl.ins.Profile.loss.Set(mylose);
        LocalDataCtrl.ins.Profile.Cup.Set(mycup);

        WinCountTxt.text = mywin.ToString();
        // Marks the pending server update as a match result before sending it.
        EncryptDecrypt.ins.IsMatchUpdate = true;
        EncryptDecrypt.ins.UpdateToServer();



    }

    /// <summary>
    /// Rereads the stored coin, adds count (negative values subtract), saves it, plays the sound
    /// and Add animation, refreshes the label and hides the loading overlay.
    /// </summary>
    public void AddCoin(int count)
    {
        mycoin = LocalDataCtrl.ins.Profile.coin.GetLong();
        mycoin += count;
        AS.PlayOneShot(CoinSfx);
        CoinAnim.Play("Add", 0, 0);
        LocalDataCtrl.ins.Profile.coin.Set(mycoin);
        ExchangeNum(CoinTXT, mycoin);
        GuiManager.ins.Loading.SetActive(false);


    }
    /// <summary>
    /// Same flow as the int overload, but on mycoinL, so mycoin is left unchanged.
    /// </summary>
    public void AddCoin(long count)
    {
        mycoinL = LocalDataCtrl.ins.Profile.coin.GetLong();
        mycoinL += count;
        CoinAnim.Play("Add", 0, 0);
        AS.PlayOneShot(CoinSfx);
        LocalDataCtrl.ins.Profile.coin.Set(mycoinL);
        ExchangeNum(CoinTXT, mycoinL);
        GuiManager.ins.Loading.SetActive(false);


    }
    /// <summary>
    /// Unlike the other Add methods, this sends to the server at once and plays no sound or change
    /// label.
    /// </summary>
    public void AddCup(int count)
    {
        mycup = LocalDataCtrl.ins.Profile.Cup.GetInt();
        mycup += count;
        LocalDataCtrl.ins.Profile.Cup.Set(mycup);
        EncryptDecrypt.ins.UpdateToServer();



        CupAnim.Play("Add", 0, 0);
        CupTxt.text = mycup.ToString();
    }
    public void AddGem(int count)
    {
        GemAnim.Play("Add", 0, 0);
        mygem = LocalDataCtrl.ins.Profile.gem.GetInt();
        mygem += count;
        LocalDataCtrl.ins.Profile.gem.Set(mygem);
        AS.PlayOneShot(GemSfx);
        ExchangeNum(GemTXT, mygem);
        GuiManager.ins.Loading.SetActive(false);


    }
    public void AddCoinToServer(int Count)
    {
        EncryptDecrypt.ins.AddCoinToServer(Count);
    }
    public void AddCoinToServer(long Count)
    {
        EncryptDecrypt.ins.AddCoinToServer(Count);
    }

    public void AddGemToServer(int Count)
    {
        EncryptDecrypt.ins.AddGemToServer(Count);
    }
    public void AddEnergyToServer(int Count)
    {
        EncryptDecrypt.ins.AddEnergyToServer(Count);
    }
    /// <summary>
    /// Also plays GemSfx. The change label is green with a plus for positive counts and red as
    /// given otherwise.
    /// </summary>
    public void AddEnergy(int count)
    {
        EnergyAnim.Play("Add", 0, 0);
        myenergy = LocalDataCtrl.ins.Profile.Energy.GetInt();
        myenergy += count;
        AS.PlayOneShot(GemSfx);
        if (count > 0)
        {
            EnergyChangeText.text = "+" + count.ToString();
            EnergyChangeAnim.Play("a", 0, 0);
            EnergyChangeText.color = Color.green;
        }
        else
        {
            EnergyChangeText.text = count.ToString();
            EnergyChangeAnim.Play("a", 0, 0);
            EnergyChangeText.color = Color.red;
        }
        LocalDataCtrl.ins.Profile.Energy.Set(myenergy);
        ExchangeNum(EnergyTxt, myenergy);
        GuiManager.ins.Loading.SetActive(false);



    }
    /// <summary>
    /// Shortens by integer division. Above 1,000,000 it shows millions (2,500,000 shows 2m), above
    /// 9,999 it shows thousands (15,750 shows 15k), and otherwise the number in full with the
    /// current culture's group separator. Exactly 1,000,000 takes the thousands branch and shows
    /// 1,000k.
    /// </summary>
    public void ExchangeNum(Text Txt, int num)
    {
        if (num > 1000000)
        {

            num = num / 1000000;

            Txt.text = string.Format("{0:#,###0}", num) + "m";
        }
        else
        {
            if (num > 9999)
            {

                num = num / 1000;

                Txt.text = string.Format("{0:#,###0}", num) + "k";
            }
            else
            {
                Txt.text = string.Format("{0:#,###0}", num);

            }
        }
    }

    /// <summary>
    /// Same rules, but the thousands form starts above 99,999, so 50,000 shows in full and 150,000
    /// shows 150k.
    /// </summary>
    public void ExchangeNum(Text Txt, long num)
    {
        if (num > 1000000)
        {
            num = num / 1000000;
            Txt.text = string.Format("{0:#,###0}", num) + "m";
        }
        else
        {
            if (num > 99999)
            {
                num = num / 1000;
                Txt.text = string.Format("{0:#,###0}", num) + "k";
            }
            else
            {
                Txt.text = string.Format("{0:#,###0}", num);

            }
        }
    }
    /// <summary>
    /// Both deltas are added as passed, so gemCount must arrive negative to lower gems. The gem
    /// label shows gemCount unchanged in red, and the coin label shows a plus in green.
    /// </summary>
    public void Buycoin(int gemCount, int coinCount)
    {
        mycoin = LocalDataCtrl.ins.Profile.coin.GetLong();
        mygem = LocalDataCtrl.ins.Profile.gem.GetInt();
        mycoin += coinCount;
        mygem += gemCount;

        CoinAnim.Play("Add", 0, 0);
        GemAnim.Play("Add", 0, 0);
        LocalDataCtrl.ins.Profile.coin.Set(mycoin);
        LocalDataCtrl.ins.Profile.gem.Set(mygem);
        ExchangeNum(CoinTXT, mycoin);
        ExchangeNum(GemTXT, mygem);
       
        GemChangeTxt.text = (gemCount ).ToString();
        GemChangeAnim.Play("a", 0, 0);
        GemChangeTxt.color = Color.red;
      
        CoinChangeText.text = "+" + (coinCount).ToString();
        CoinChangeAnim.Play("a", 0, 0);
        CoinChangeText.color = Color.green;
        GuiManager.ins.MenuPackOpener.JustAddCur = true;
        GuiManager.ins.MenuPackOpener.JustAddCoin(coinCount);
        GuiManager.ins.Loading.SetActive(false);
    }
}
