/*
 * Runs a weekly fifteen-stage event screen. SetData picks this week's three reward cards, captions
 * and gift image from EncryptDecrypt.ins.GardanReward, rebuilds the fifteen rewards and hands them
 * to the reward panels, and builds the card previews once. Show turns level and lose into buttons,
 * a progress text and fill, and reward panel states. GiveReward marks the current stage's reward
 * as pending, CheckTime writes a start or end countdown and locks the screen on closed days, and
 * GardanEnded hides every play button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class GardanShekanan : MonoBehaviour
{

    /// <summary>
    /// One reward: TypeId picks its kind, Count its amount, and CardId the wrestler id for card
    /// rewards, empty otherwise. clone copies all three fields from another element.
    /// </summary>
    [Serializable]
    public class RewardElement
    {
        public int TypeId;
        public int Count;
        public string CardId;
        public void clone(RewardElement r)
        {
            TypeId = r.TypeId;
            Count = r.Count;
            CardId = r.CardId;
        }
    }

    public Transform[] CardsPos;
    public GameObject FreeStartBtn;
    public GameObject PriceRetryBtn;
    public GameObject ContinueBtn;
    public GameObject PriceContinueBtn;
    public GameObject matchBtn;
    public Text PriceTxt;
    public Text ProgressTxt;
    public Image Fill;
    /// <summary>
    /// Progress out of 15, shown as level/15. Panel level-1 is the current stage, so any code that
    /// indexes it needs level of at least 1.
    /// </summary>
    public int level;
    /// <summary>
    /// At 3 or more, Show swaps the match button for the paid continue button.
    /// </summary>
    public int lose;
    public int ResetPrice;
    public int CountinuePrice;
    public GameObject InTimePanel;
    public bool IsEn;
    WrestlerCard card;
    Wrestler w;
    public Text TimeCaption;
    public Text RewardCaption;
    public Text StartCaption;
    public List<int> RewardCycle = new List<int>();
    public List<RewardElement> AllReward = new List<RewardElement>();
    public List<GRewardElement> AllRewardpanel = new List<GRewardElement>();
    bool CardCreated;
    public Transform[] RewardPanelCards;
    public bool mustgivecard;
    public Animator LoseAnim;
    public LoseIm LoseScript;
    public Image GiftHeroIm;
    public Sprite[] AllGiftHerSp;
    public GameObject WinPar;
    /// <summary>
    /// The week's three card ids, for stages 5, 10 and 15 in order. They keep their earlier values,
    /// null at first, if the reward key matches no branch.
    /// </summary>
    string[] id = new string[3];
    /// <summary>
    /// Scratch element reused while AllReward is built.
    /// </summary>
    RewardElement re = new RewardElement();
    string d;
    /// <summary>
    /// 1 while the event is closed, Saturday to Tuesday, and -1 while it runs.
    /// </summary>
    int remaintime;
    void OnEnable()
    {

        // Hides the two GuiManager panels and marks the shop as the current menu. It then
        // refreshes the data without changing the buttons.
        GuiManager.ins.GrandPar.SetActive(false);
        GuiManager.ins.ExibitionPar.SetActive(false);
        GuiManager.ins.CurMenu = GuiManager.MenuType.Shop;
        SetData(false);
        EncryptDecrypt.ins.EventNotif.SetActive(false);
    }
    void Start()
    {
        // A stage won before a restart still waits for its reward; the elements are awake only now.
        if (mustgivecard)
            AllRewardpanel[level - 1].ActiveReward();
    }
    public void startGardanshekanan()
    {

    }
    public void SetData(bool IsStart)
    {
        GuiManager.ins.GrandPar.SetActive(false);
        GuiManager.ins.ExibitionPar.SetActive(false);

        // Each key sets the captions, three card ids and a gift sprite index from 0 to 6. A key
        // matching none of them leaves all of these as they were.
        if (EncryptDecrypt.ins.GardanReward == "takhti")
        {
            if (IsEn)
                RewardCaption.text = "GHOLAMREZA TAKHTI";
            else
                RewardCaption.text = "جایزه این هفته \n جهان پهلوان غلامرضا تختی";
            id[0] = "up36";
            id[1] = "l20";
            id[2] = "ul12";
            GiftHeroIm.sprite = AllGiftHerSp[0];
        }
        else
        if (EncryptDecrypt.ins.GardanReward == "saitiev")
        {
            if (IsEn)
                RewardCaption.text = "BUVAISAR SAITIEV";
            else
                RewardCaption.text = "جایزه این هفته \n روس شکست ناپذیر بووایسار سایتیف";
            id[0] = "up37";
            id[1] = "l21";
            id[2] = "ul13";
            GiftHeroIm.sprite = AllGiftHerSp[1];
        }
        else
       if (EncryptDecrypt.ins.GardanReward == "medved")

        {
            if (IsEn)
                RewardCaption.text = "ALEXANDER MEDVED";
            else
                RewardCaption.text = "جایزه این هفته \n خرس بلاروس الکساندر مدود";
            id[0] = "up38";
            id[1] = "l22";
            id[2] = "ul14";
            GiftHeroIm.sprite = AllGiftHerSp[2];
        }
        else
       if (EncryptDecrypt.ins.GardanReward == "soriyan")

        {
            if (IsEn)
                RewardCaption.text = "HAMID SOURIYAN";
            else
                RewardCaption.text = "جایزه این هفته \n ژنرال هفت ستاره حمید سوریان";
            id[0] = "up17";
            id[1] = "l23";
            id[2] = "ul2";
            GiftHeroIm.sprite = AllGiftHerSp[3];
        }
        else
       if (EncryptDecrypt.ins.GardanReward == "yazdani")

        {
            if (IsEn)
                RewardCaption.text = "HASSAN YAZDANI";
            else
                RewardCaption.text = "جایزه این هفته \n برترین دوران ها حسن یزدانی";
            id[0] = "up40";
            id[1] = "l8";
            id[2] = "ul8";
            GiftHeroIm.sprite = AllGiftHerSp[4];
        }
        else
       if (EncryptDecrypt.ins.GardanReward == "habibi")

        {
            if (IsEn)
                RewardCaption.text = "EMAM ALI HABIBI";
            else
                RewardCaption.text = "جایزه این هفته \n ببر مازندران امامعلی حبیبی";
            id[0] = "up42";
            id[1] = "l28";
            id[2] = "ul18";
            GiftHeroIm.sprite = AllGiftHerSp[5];
        }
        else
        if (EncryptDecrypt.ins.GardanReward == "bruce")
        {
            if (IsEn)
                RewardCaption.text = "BRUCE BAUMGARTNER";
            else
                RewardCaption.text = "جایزه این هفته \n بروس بومگارتنر افسانه ای";
            id[0] = "up43";
            id[1] = "l29";
            id[2] = "ul19";
            GiftHeroIm.sprite = AllGiftHerSp[6];
        }

        // Fifteen type ids, one per stage. The fifth entry of each group of five is card type 3, 4
        // or 5, matching the TypeId order in AllReward below.
        RewardCycle = new List<int>
        { 0, 0, 1, 2,3,
          0, 0, 1, 2, 4,
          0, 0, 1, 2,5
        };
         
        // Cleared first, so every SetData call leaves exactly fifteen entries.
        AllReward.Clear();
      
        // The first entry reuses re, which the end of the previous call replaced with a fresh
        // object.
        re.TypeId = 0;
        re.Count = 1000;
        re.CardId = "";  
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 0;
        re.Count = 1200;
        re.CardId = ""; 
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 1;
        re.Count = 20;
        re.CardId = "";
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 2;
        re.Count = 40;
        re.CardId = "";
        AllReward.Add(re);

        // Stage 5 gives card id[0] with count 2. Stages 10 and 15 below give id[1] and id[2] with
        // counts 3 and 4.
        re = new RewardElement();
        re.TypeId = 3;
        re.Count = 2;
        re.CardId = id[0];
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 0;     
        re.Count = 1600;
        re.CardId = ""; 
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 0;
        re.Count = 1800;
        re.CardId = ""; 
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 1;
        re.Count = 35;
        re.CardId = "";
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 2;
        re.Count = 45;
        re.CardId = "";
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 4;
        re.Count = 3;
        re.CardId = id[1];
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 0;
        re.Count = 2100;
        re.CardId = ""; 
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 0;
        re.Count = 2300;
        re.CardId = ""; 
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 1;
        re.Count = 45;
        re.CardId = "";
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 2;
        re.Count = 55;
        re.CardId = "";
        AllReward.Add(re);

        re = new RewardElement();
        re.TypeId = 5;
        re.Count = 4;
        re.CardId = id[2];
        AllReward.Add(re);


        // A fresh object for the next call, so that call's first entry is not the object that
        // ended this list.
        re = new RewardElement();
        // Only when starting does the screen open with the match button and no paid buttons.
        if (IsStart)
        {
            Show(0);
            matchBtn.SetActive(true);
            PriceRetryBtn.SetActive(false);
            PriceContinueBtn.SetActive(false);
        }

        // Panels map one to one onto rewards, so there can be at most fifteen panels.
        for (int i = 0; i < AllRewardpanel.Count; i++)
        {
            AllRewardpanel[i].SetData(AllReward[i]);
        }

        // Previews are built only once per object, so a later change of reward key or language
        // keeps the first cards.
        if (!CardCreated)
        {
            // List.Find gives null when no wrestler has this id. Prefab slots 2, 3 and 4 pair with
            // id[0], id[1] and id[2].
            w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == id[0]);
            if (IsEn)
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabEN[2], RewardPanelCards[0]);
            else
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[2], RewardPanelCards[0]);
            card.SetData(w);

           
            w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == id[1]);
            if (IsEn)
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabEN[3], RewardPanelCards[1]);             
            else            
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], RewardPanelCards[1]);             
            card.SetData(w);

      
            w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == id[2]);
            if (IsEn)
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabEN[4], RewardPanelCards[2]);
            else
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], RewardPanelCards[2]);
            card.SetData(w);      
            CardCreated = true;
        }

    }

    public void hideallpanel()
    {
        for (int i = 0; i < AllRewardpanel.Count; i++)
        {
            AllRewardpanel[i].hide();
        }

    }
    public void Show(int IsLose)// 1 mean lose
    {
        // At 15, only the match button is hidden and Continue and FreeStart keep their state. Any
        // level from 0 to 14 shows Continue; a negative level shows FreeStart.
        if (level == 15)
        {
            matchBtn.SetActive(false);
        }
        else
            if (level >= 0)
        {
            ContinueBtn.SetActive(true);
            FreeStartBtn.SetActive(false);

        }
        else
        {
            FreeStartBtn.SetActive(true);
            ContinueBtn.SetActive(false);
        }

        ProgressTxt.text = level.ToString() + "/15";
        // 0.067 per stage, so level 5 gives 0.335. At 15 the value is 1.005, which the Image
        // clamps to 1.
        Fill.fillAmount = level * 0.067f;
        gameObject.SetActive(true);
        if (level > 0)
        {
            // Stages before the current one always show as given. The current one shows a pending
            // reward only while mustgivecard is set.
            for (int i = 0; i < level - 1; i++)
            {
                AllRewardpanel[i].Rewardgived();
            }

            if (mustgivecard)
                AllRewardpanel[level - 1].ActiveReward();
            else
                AllRewardpanel[level - 1].Rewardgived();
        }
        // 1 plays the lose animation; any other value calls LoseScript.ShowLoseIm instead.
        if (IsLose == 1)
            LoseAnim.Play("Lose");
        else
            LoseScript.ShowLoseIm();
        if (lose >= 3)
            Gamerlosed();
    }
    public void Gamerlosed()
    {
        PriceContinueBtn.SetActive(true);
        matchBtn.SetActive(false);

    }
    public void DontStartMsg()
    {
        // Shows a fixed info message through GuiManager's message controller.
        GuiManager.ins.Msgctrl.InfoMsg("عجله نکن!", "رویداد گردن شکنان در روزی های چهارشنبه، پنجشنبه و جمعه هر هفته برگزار می شود");
    }
    /// <summary>
    /// Indexes panel level-1, so level must be at least 1.
    /// </summary>
    public void GiveReward()
    {
        mustgivecard = true;
        AllRewardpanel[level - 1].ActiveReward();
        WinPar.SetActive(true);
    }
    public void CheckTime(DateTime T)
    {
        // Saturday to Tuesday count the days to the Wednesday start and lock the screen: Saturday
        // gives 4 and Tuesday gives 1.
        if (T.DayOfWeek == DayOfWeek.Saturday)
        {
            GardanEnded();
            if (IsEn)
                d = "4 Days Later";
            else
                d = "4 روز دیگر";
            remaintime = 1;
            
        }
        else
         if (T.DayOfWeek == DayOfWeek.Sunday)
        {
            if (IsEn)
                d = "3 Days Later";
            else
                d = "3 روز دیگر";
            remaintime = 1;
            GardanEnded();
        }
        else
            if (T.DayOfWeek == DayOfWeek.Monday)
        {
            if (IsEn)
                d = "2 Days Later";
            else
                d = "2 روز دیگر";
            remaintime = 1;
            GardanEnded();
        }
        else
           if (T.DayOfWeek == DayOfWeek.Tuesday)
        {
            if (IsEn)
                d = "1 Days Later";
            else
                d = "1 روز دیگر";
            remaintime = 1;
            GardanEnded();
        }
        else
            remaintime = -1;
        // From Wednesday to Friday the event runs and the caption counts down to its end.
        if (remaintime == -1)
        {
            if (T.DayOfWeek == DayOfWeek.Wednesday)
            {

                if (IsEn)
                    d = "3 Days";
                else
                    d = "سه روز دیگر";
            }
            else
           if (T.DayOfWeek == DayOfWeek.Thursday)
            {

                if (IsEn)
                    d = "2 Days";
                else
                    d = "دو روز دیگر";
            }
            else
           if (24 - T.Hour > 1)
            {
                if (IsEn)
                    d = (24 - T.Hour).ToString() + "h Later";
                else
                    d = (24 - T.Hour).ToString() + " ساعت دیگر ";
            }
            else
               if (60 - T.Minute >= 1)
            {
                if (IsEn)
                    d = (60 - T.Minute).ToString() + "min Later ";
                else
                    d = (60 - T.Minute).ToString() + " دقیقه دیگر ";

            }
            if (IsEn)
                TimeCaption.text = "End in " + d;
            else
                TimeCaption.text = "پایان در " + d;
        }
        else
        {
            if (IsEn)
                TimeCaption.text = "Start in " + d;
            else
                TimeCaption.text = "شروع در " + d;
        }
    }
    /// <summary>
    /// Shows LockPanel and hides the in-time panel and all five play and pay buttons. CheckTime
    /// calls it on each closed day.
    /// </summary>
    public void GardanEnded()
    {
        LockPanel.SetActive(true);
        InTimePanel.SetActive(false);
        PriceRetryBtn.SetActive(false);
        PriceContinueBtn.SetActive(false);
        matchBtn.SetActive(false);
        FreeStartBtn.SetActive(false);
        ContinueBtn.SetActive(false);
    }
    public GameObject LockPanel;
    /// <summary>
    /// Each minute shows 60 minus minutesPassed and then starts itself again with minutesPassed one
    /// higher. Nothing stops it, so past 60 the number goes negative.
    /// </summary>
    IEnumerator DecTime(int minutesPassed)
    {
        yield return new WaitForSeconds(60);
        if (IsEn)
            TimeCaption.text = (60 - minutesPassed).ToString() + "min remain";
        else
            TimeCaption.text = (60 - minutesPassed).ToString() + " دقیقه دیگر ";
        minutesPassed++;
        StartCoroutine(DecTime(minutesPassed));

    }

    string timreme;

    public int h, m, s;
}
