/*
 * Prepares the player's side of a match. On enable it shows the player's level and an opponent
 * level band, sets the caption and play button for the current game mode, resets the five deck
 * slots and preselects powers, then starts getCard to rebuild the card collection over up to three
 * pages. SelectCard moves cards in and out of the five MyDeck slots, tracked by SlotFull and
 * SelectCount, and shows DownPanel once five are chosen. SelectPower fills the three PowerDeck
 * buttons up to the PowerChooseCount set in OnEnable, so OnEnable must run before any power is
 * chosen.
 */
using EasyMobile;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class PrematchWindow : MonoBehaviour
{
    /// <summary>
    /// Card prefabs indexed by a wrestler's Level in getCard, so the list needs an entry for every
    /// level that MyCards can hold.
    /// </summary>
    public List<WrestlerCard> CardsPrefab = new List<WrestlerCard>();
    public GameObject OpponentPanel;
    public GameObject LoadingObj;
    public GameObject DownPanel;
    public Transform SelectRoot;
    public WrestlerCard DeckCardsPrefab;
    public MyDeck mydeck;
    private WrestlerCard SelectedCard;
    public Text CaptionTXT;
    public OpponentProfile AllOppProfile;
    public List<PowerBtn> SelectablePower = new List<PowerBtn>();
    public List<PowerBtn> PowerDeck = new List<PowerBtn>();
    public List<Power> SelectedPower = new List<Power>();
    public List<Wrestler> MyCards = new List<Wrestler>();
    public List<Wrestler> PossibleCard = new List<Wrestler>();
    public GameObject SelectOppPanel;
    public GameObject SelectCardPanel;
    public GameObject NormalPlayBtn;
    public GameObject PricePlayBtn;
    private int SelectCount;
    public MatchPackPanel MatchpackPanel;
    public GameObject BackBtn;
    private Transform CreatRoot;
    public Text MyNameTxt;
    public Image mylogo;
    public Sprite endeckback;
    public Image DeckBack;
    public GameObject NextBtnEn;
    private int CardPerpageCount;
    private int pageCount;
    private AudioSource AS;
    public GameObject Box;
    public bool MustGiveFromFirst;
    public GameObject PagePanel;
    public Image[] allpageBtn;
    public Sprite PageBtnActive;
    public Sprite PageBtnDeactive;
    private int selectedpage;
    private int nowpage;
    /// <summary>
    /// The three page containers that getCard fills; ChangePage shows or hides each one through
    /// parent.parent, the object two levels up, not the root itself.
    /// </summary>
    public Transform CreatRootP1;
    public Transform CreatRootP2;
    public Transform CreatRootP3;
    public AudioClip OpFindedSfx;
    public AudioClip cardsfx;
    public GameObject GardanBtn;
    private int mylevel;
    /// <summary>
    /// How many powers may be chosen at once, from 1 to 3. OnEnable sets it from the coach's match
    /// count, and SelectPower uses it as the cap.
    /// </summary>
    private int PowerChooseCount;
    private int powerselectcounter;
    public Text MyFindLevelTxt;
    public Text OppFindLevelTxt;
    private WrestlerCard WTemp;
    private Wrestler wt;
    /// <summary>
    /// One entry per deck slot, five in all: -1 marks a free slot and 1 a taken one. SelectCard
    /// fills the lowest free index, and getCard and OnEnable reset all five.
    /// </summary>
    public int[] SlotFull;
    /// <summary>
    /// Slot picked by the last successful SelectCard; it is only read right after it is set.
    /// </summary>
    private int freeslot;
    public GameObject NextBtn;
    public GameObject PowerPanel;
    /// <summary>
    /// Rebuilds the collection view. The child loops index with GetChild(i) while destroying, which
    /// works because Object.Destroy is deferred to the end of the frame, so childCount does not
    /// shrink during the loop.
    /// </summary>
    public IEnumerator getCard()
    {
        for (int i = 0; i < this.CreatRootP1.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.CreatRootP1.GetChild(i).gameObject);
        }
        for (int i = 0; i < this.CreatRootP2.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.CreatRootP2.GetChild(i).gameObject);
        }
        for (int i = 0; i < this.CreatRootP3.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.CreatRootP3.GetChild(i).gameObject);
        }
        this.DownPanel.SetActive(false);
        this.SelectOppPanel.SetActive(false);
        this.PagePanel.SetActive(false);
        this.nowpage = 1;
        this.allpageBtn[0].gameObject.SetActive(false);
        this.allpageBtn[1].gameObject.SetActive(false);
        this.allpageBtn[2].gameObject.SetActive(false);
        this.allpageBtn[0].sprite = this.PageBtnDeactive;
        this.allpageBtn[1].sprite = this.PageBtnDeactive;
        this.allpageBtn[2].sprite = this.PageBtnDeactive;
        this.CreatRootP1.parent.parent.gameObject.SetActive(true);
        this.CreatRootP2.parent.parent.gameObject.SetActive(false);
        this.CreatRootP3.parent.parent.gameObject.SetActive(false);
        this.SelectCount = 0;
        for (int j = 0; j < 5; j++)
        {
            this.SlotFull[j] = -1;
        }
        this.MyCards.Clear();
        // Cards are laid out strongest first, ordered by GetRate descending.
        this.MyCards = LocalDataCtrl.ins.Profile.MyCards.OrderByDescending((Wrestler x) => x.GetRate()).ToList<Wrestler>();
        this.AS.clip = this.cardsfx;
        this.AS.Play();
        // More than 100 cards are split over three pages and more than 40 over two; up to 40 fit
        // on one page. Example: 130 cards give 130 / 3 = 43 per page, so indices 0-42 go to page
        // 1, 43-85 to page 2 and the remaining 44 to page 3.
        if (this.MyCards.Count > 100)
        {
            this.allpageBtn[0].gameObject.SetActive(true);
            this.allpageBtn[1].gameObject.SetActive(true);
            this.allpageBtn[2].gameObject.SetActive(true);
            this.allpageBtn[0].sprite = this.PageBtnActive;
            this.CardPerpageCount = Mathf.RoundToInt(this.MyCards.Count / 3);
            this.PagePanel.SetActive(true);
            this.pageCount = 3;
        }
        else if (this.MyCards.Count > 40)
        {
            this.allpageBtn[0].gameObject.SetActive(true);
            this.allpageBtn[1].gameObject.SetActive(true);
            this.allpageBtn[0].sprite = this.PageBtnActive;
            // Example: 50 cards give 25 per page, and index 25 is where the second page starts.
            this.CardPerpageCount = Mathf.RoundToInt(this.MyCards.Count / 2);
            this.PagePanel.SetActive(true);
            this.pageCount = 2;
        }
        else
        {
            this.CreatRootP1.parent.parent.gameObject.SetActive(true);
            this.CardPerpageCount = 40;
            this.pageCount = 1;
        }
        for (int i = 0; i < this.MyCards.Count; i++)
        {
            // nowpage starts at 1 and is bumped exactly at each page boundary index, so it picks
            // the container the current card is parented to.
            if (this.pageCount == 3)
            {
                if (i == this.CardPerpageCount || i == this.CardPerpageCount * 2)
                {
                    this.nowpage++;
                }
            }
            else if (this.pageCount == 2 && i == this.CardPerpageCount)
            {
                this.nowpage++;
            }
            if (this.nowpage == 1)
            {
                this.CreatRoot = this.CreatRootP1;
            }
            else if (this.nowpage == 2)
            {
                this.CreatRoot = this.CreatRootP2;
            }
            else if (this.nowpage == 3)
            {
                this.CreatRoot = this.CreatRootP3;
            }
            this.WTemp = UnityEngine.Object.Instantiate<WrestlerCard>(this.CardsPrefab[MyCards[i].Level], this.CreatRoot);
            this.WTemp.PrematchCard = true;
            this.WTemp.InMatchCard = false;
            this.WTemp.SetData(MyCards[i]);
            // Waiting between cards spreads instantiation over many frames instead of building the
            // whole collection in one.
            yield return new WaitForSeconds(0.01f);
        }
        // The loading overlay is hidden only after every card exists. The onboarding step 6 help
        // is shown at that point, when the cards are already in place.
        GuiManager.ins.Loading.SetActive(false);
        if (PlayerPrefs.GetInt("OnBoardingLevel",1) == 6)
        {
            OnBoarding.Ins.Match2Level = 1;
            OnBoarding.Ins.SelectHelp();            
        }
        MustGiveFromFirst = false;
    }
    private void Awake()
    {
        // Cached here because getCard and PlayFindSound both play through it.
        AS = GetComponent<AudioSource>();
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
        {
            DeckBack.sprite = endeckback;
        }
    }
    /// <summary>
    /// page must be 1 to 3: it indexes the three page buttons at page - 1, so any other value
    /// throws before the switch is reached. Only the chosen container stays active.
    /// </summary>
    public void ChangePage(int page)
    {
        selectedpage = page;
        allpageBtn[0].sprite = PageBtnDeactive;
        allpageBtn[1].sprite = PageBtnDeactive;
        allpageBtn[2].sprite = PageBtnDeactive;
        allpageBtn[page - 1].sprite = PageBtnActive;
        switch (page)
        {
            case 1:
                CreatRootP1.parent.parent.gameObject.SetActive(true);
                CreatRootP2.parent.parent.gameObject.SetActive(false);
                CreatRootP3.parent.parent.gameObject.SetActive(false);
                break;
            case 2:
                CreatRootP1.parent.parent.gameObject.SetActive(false);
                CreatRootP2.parent.parent.gameObject.SetActive(true);
                CreatRootP3.parent.parent.gameObject.SetActive(false);
                break;
            case 3:
                CreatRootP1.parent.parent.gameObject.SetActive(false);
                CreatRootP2.parent.parent.gameObject.SetActive(false);
                CreatRootP3.parent.parent.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Every mode returns to the cards menu and closes this window together with the card selection
    /// panel; only Exhibition also reopens the main menu.
    /// </summary>
    public void Back()
    {
        GuiManager.ins.CurMenu = GuiManager.MenuType.Cards;
        if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition)
        {
            GuiManager.ins.ShowMainMenu();
            this.SelectCardPanel.SetActive(false);
            base.gameObject.SetActive(false);
            return;
        }
        if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            this.SelectCardPanel.SetActive(false);
            base.gameObject.SetActive(false);
            return;
        }
        this.SelectCardPanel.SetActive(false);
        base.gameObject.SetActive(false);
    }
    private void Start()
    {
    }
    public void PlayFindSound()
    {
        AS.PlayOneShot(OpFindedSfx);
    }
    /// <summary>
    /// Starts the match in this order: a new game, the exhibition sequence, the single-mat setup,
    /// then the opponent's powers.
    /// </summary>
    public void OpponentFinded()
    {
        GameController.ins.StartNewGame();
        SquenceControler.ins.StartExibitionMatch();
        SquenceControler.ins.MatchPlayers.SetSingeletMat();
        SquenceControler.ins.CreatOppPower();
    }
    private void OnEnable()
    {
        // The opponent level band shown depends on the player's level; levels 50 and above fall
        // through to the final branch.
        this.mylevel = LocalDataCtrl.ins.Profile.level.GetInt();
        this.MyFindLevelTxt.text = "سطح " + this.mylevel.ToString();
        if (this.mylevel == 1)
        {
            this.OppFindLevelTxt.text = "سطح 1";
        }
        else if (this.mylevel < 3)
        {
            this.OppFindLevelTxt.text = "سطح 2-4";
        }
        else if (this.mylevel < 6)
        {
            this.OppFindLevelTxt.text = "سطح 3-6";
        }
        else if (this.mylevel < 10)
        {
            this.OppFindLevelTxt.text = "سطح 6-11";
        }
        else if (this.mylevel < 15)
        {
            this.OppFindLevelTxt.text = "سطح 10-16";
        }
        else if (this.mylevel < 20)
        {
            this.OppFindLevelTxt.text = "سطح 15-21";
        }
        else if (this.mylevel < 30)
        {
            this.OppFindLevelTxt.text = "سطح 20-30";
        }
        else if (this.mylevel < 40)
        {
            this.OppFindLevelTxt.text = "سطح 30-45";
        }
        else if (this.mylevel < 50)
        {
            this.OppFindLevelTxt.text = "سطح 40-60";
        }
        else
        {
            this.OppFindLevelTxt.text = "سطح >50";
        }
        // Card building runs as a coroutine, so the rest of OnEnable finishes before any card
        // exists.
        base.StartCoroutine(this.getCard());
        this.MyNameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
        // One of the three play buttons is shown, chosen by game mode; any other mode leaves them
        // as they were.
        if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            this.GardanBtn.SetActive(true);
            this.NormalPlayBtn.SetActive(false);
            this.PricePlayBtn.SetActive(false);
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition)
        {
            this.GardanBtn.SetActive(false);
            this.NormalPlayBtn.SetActive(true);
            this.PricePlayBtn.SetActive(false);
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)
        {
            this.GardanBtn.SetActive(false);
            this.NormalPlayBtn.SetActive(false);
            this.PricePlayBtn.SetActive(true);
        }
        GuiManager.ins.GrandPar.SetActive(false);
        GuiManager.ins.ExibitionPar.SetActive(false);
        if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition || GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            this.SelectOppPanel.SetActive(false);
            this.SelectCardPanel.SetActive(true);
            // A player with no wins, no losses and the TrainCompelet flag at 0 gets the training
            // caption and no back button, so that first match cannot be left from here.
            if (LocalDataCtrl.ins.Profile.win.GetInt() == 0 && LocalDataCtrl.ins.Profile.loss.GetInt() == 0 && PlayerPrefs.GetInt("TrainCompelet",1) == 0)
            {
                if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
                {
                    this.CaptionTXT.text = "EXHIBITION MATCH";
                }
                else
                {
                    this.CaptionTXT.text = "بازی تمرینی";
                }
                this.BackBtn.SetActive(false);
            }
            else
            {
                this.BackBtn.SetActive(true);
                if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
                {
                    this.CaptionTXT.text = "EXHIBITION MATCH";
                }
                else
                {
                    this.CaptionTXT.text = "بازی دوستانه";
                }
            }
        }
        else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)
        {
            this.SelectOppPanel.SetActive(false);
            this.SelectCardPanel.SetActive(true);
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
            {
                this.CaptionTXT.text = "GRAND PRIZE";
            }
            else
            {
                this.CaptionTXT.text = "جایزه بزرگ";
            }
        }
        // Clears the deck: every slot is marked free and its object hidden, and the count restarts
        // so SelectCard can fill all five again.
        for (int i = 0; i < 5; i++)
        {
            this.SlotFull[i] = -1;
            this.mydeck.AllSlotObj[i].SetActive(false);
        }
        this.SelectCount = 0;
        if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            this.GardanBtn.SetActive(true);
            this.NormalPlayBtn.SetActive(false);
            this.PricePlayBtn.SetActive(false);
        }
        for (int j = 0; j < 5; j++)
        {
            this.SlotFull[j] = -1;
        }
        // Powers are set up only when the profile holds at least three, since the first three are
        // loaded into the three buttons; otherwise PowerChooseCount keeps its previous value.
        if (LocalDataCtrl.ins.Profile.Mypower.Count > 2)
        {
            for (int i = 0; i < 3; i++)
            {
                this.SelectablePower[i].SetData(LocalDataCtrl.ins.Profile.Mypower[i]);
                this.PowerDeck[i].DeckIsEmpaty = true;
            }

            // A coach match count of 1 or 2 allows that many powers; any other value, including 0,
            // allows three.
            if(LocalDataCtrl.ins.Profile.Coach.Coach_NowMatchCount == 1)
            {
                PowerChooseCount = 1;
            }
            else if (LocalDataCtrl.ins.Profile.Coach.Coach_NowMatchCount == 2)
            {
                PowerChooseCount = 2;
            }
            else
            {
                PowerChooseCount = 3;

            }
            

            // Each branch clears the selection, preselects the first PowerChooseCount powers and
            // locks the deck slots above that count. In a training match the single-power case
            // preselects nothing.
            if (PowerChooseCount == 1)
            {
                this.SelectedPower.Clear();
                for (int j = 0; j < 3; j++)
                {
                    this.SelectablePower[j].UnSelect();
                }
                if (!SquenceControler.ins.IsTrainMatch )
                {
                    this.SelectablePower[0].Iselected();
                }
                this.PowerDeck[1].LockPower();
                this.PowerDeck[2].LockPower();
                return;
            }
            if (PowerChooseCount == 2)
            {
                this.SelectedPower.Clear();
                for (int i = 0; i < 3; i++)
                {
                    this.SelectablePower[i].UnSelect();
                }
                this.SelectablePower[0].Iselected();
                this.SelectablePower[1].Iselected();
                this.PowerDeck[2].LockPower();
                return;
            }
            if (PowerChooseCount == 3)
            {
                this.SelectedPower.Clear();
                for (int i = 0; i < 3; i++)
                {
                    this.SelectablePower[i].UnSelect();
                }
                this.SelectablePower[0].Iselected();
                this.SelectablePower[1].Iselected();
                this.SelectablePower[2].Iselected();
            }
        }
    }
    /// <summary>
    /// With one allowed power, a choice replaces the previous one in deck slot 0. Otherwise a click
    /// toggles: a chosen power is removed and its deck button cleared, and a new one goes into the
    /// first empty deck button while the selection is under PowerChooseCount. Clicks at the cap are
    /// ignored.
    /// </summary>
    public void SelectPower(Power p)
    {
        if (PowerChooseCount == 1)
        {
            SelectedPower.Clear();
            for (int i = 0; i < 3; i++)
            {
                if(SelectablePower[i].Mydata.Id != p.Id)
                {
                    this.SelectablePower[i].UnSelect();
                }
            }
            this.PowerDeck[0].SetData(p);
            this.SelectedPower.Add(p);
            this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).Index.SetActive(true);
            this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).IsSel = true;
            return;
        }
        if (this.SelectedPower.Contains(p))
        {
            this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).UnSelect();
            Debug.Log(p.Id + " is contain");
            // Membership is checked with Contains on the Power object, but removal and button
            // lookups match by Id.
            this.SelectedPower.RemoveAll((Power b) => b.Id == p.Id);
            this.PowerDeck.Find((PowerBtn b) => b.Mydata.Id == p.Id).UnSetData();
            this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).Index.SetActive(false);
            this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).IsSel = false;
        }
        else
        {
            if (this.SelectedPower.Count < this.PowerChooseCount)
            {
                this.SelectedPower.Add(p);
                if (this.PowerDeck[0].DeckIsEmpaty)
                {
                    this.PowerDeck[0].SetData(p);
                }
                else if (this.PowerDeck[1].DeckIsEmpaty)
                {
                    this.PowerDeck[1].SetData(p);
                }
                else if (this.PowerDeck[2].DeckIsEmpaty)
                {
                    this.PowerDeck[2].SetData(p);
                }
                this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).Index.SetActive(true);
                this.SelectablePower.Find((PowerBtn b) => b.Mydata.Id == p.Id).IsSel = true;
            }
        }
    }
    public void UnSelectPower()
    {
    }
    /// <summary>
    /// Toggles a card in the deck. Deselecting frees whichever slot holds a card with the same
    /// GenId. Selecting takes the lowest free slot and is refused once five cards are chosen.
    /// Example: with slots 0 and 2 taken and slot 1 freed, the next card goes to slot 1.
    /// </summary>
    public void SelectCard(WrestlerCard W)
    {
        if (W.Selected)
        {
            W.SelectPanel.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                if (mydeck.AllSlot[i].mydata.GenId == W.mydata.GenId)
                {
                    SlotFull[i] = -1;
                    mydeck.AllSlotObj[i].SetActive(false);
                }
            }
            SelectCount--;
            W.Selected = false;
        }
        else if (SelectCount < 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (SlotFull[i] == -1)
                {
                    freeslot = i;
                    SlotFull[i] = 1;
                    break;
                }
            }
            mydeck.AllSlotObj[freeslot].SetActive(true);
            mydeck.AllSlot[freeslot].SetData(W.mydata);
            SelectCount++;
            W.Selected = true;
            W.SelectPanel.SetActive(true);
        }
        // DownPanel appears only with a full deck of five; onboarding levels below 8 then move on
        // to the power help.
        if (SelectCount >= 5)
        {
            DownPanel.SetActive(true);
            if (PlayerPrefs.GetInt("OnBoardingLevel", 0) < 8)
            {
                OnBoarding.Ins.Match2SelectHelp.SetActive(false);
                OnBoarding.Ins.ShowPowerHelp();
            }
        }
        else
        {
            DownPanel.SetActive(false);
        }
    }
    /// <summary>
    /// The power panel opens only when the profile has at least one power; otherwise an info
    /// message is shown instead.
    /// </summary>
    public void ShowPowerPanel()
    {
        if (LocalDataCtrl.ins.Profile.Mypower.Count > 0)
        {
            Debug.Log("OnBoardingLevel is: " + PlayerPrefs.GetInt("OnBoardingLevel",-1));
            if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 6)
            {
                OnBoarding.Ins.SelectPowerHelp1.SetActive(false);
            }
            PowerPanel.SetActive(true);

        }
        else
        {
            GuiManager.ins.Msgctrl.InfoMsg("مربی ای ندارید!", "لطفا از طریق بخش مربی برای خود یک مربی استخدام کنید تا بتوانید از نیرو ها استفاده نمائید!");
        }
    }
}
