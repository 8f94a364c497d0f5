/*
 * Shows the player's wrestler cards sorted by rating and spreads them over up to three pages. It
 * also opens a detail window for one picked card, from which that card can be sold, improved or
 * combined. Enabling the object runs the GetCard coroutine, which rebuilds every card under the
 * three page roots and refills MyCards in the same order as the shown children; DeleteCard relies
 * on that order to find a card's child by position. SelectCard stores the picked wrestler, which
 * SellWrestler, ShowImprovePanel and ShowCombinePanel then act on, the last two handing off to
 * TrainPanel and hiding this menu. MustGiveFromFirst is raised by RefreshCard and DeleteCard and
 * cleared at the end of GetCard.
 */
using System;
using System.Numerics;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds;

public class MyCardsMenu : MonoBehaviour
{
	/// <summary>
	/// Card prefabs indexed by a wrestler's Level, so there must be an entry for every level value
	/// a card can have.
	/// </summary>
	public List<WrestlerCard> CardsPrefab = new List<WrestlerCard>();
	public List<WrestlerCard> SmallCardPrefab = new List<WrestlerCard>();
	/// <summary>
	/// Wrestlers in the order their cards were created across pages 1 to 3; DeleteCard maps a
	/// position here to a child of a page root.
	/// </summary>
	public List<Wrestler> MyCards = new List<Wrestler>();
	/// <summary>
	/// The profile's cards sorted by rating, highest first, rebuilt on each GetCard run.
	/// </summary>
	List<Wrestler> sortedCards = new List<Wrestler>();
	public Transform CreatRootP1,CreatRootP2,CreatRootP3;
	public LocalDataCtrl LDC;
    public Transform SelectCarRoot;
    /// <summary>
    /// Set in Awake, and in OnEnable only while still null; TrainPanel reads MyCards through it.
    /// </summary>
    public static MyCardsMenu ins;
	public bool isTrain;
	public Button[] Btns;
	public Text[] BtnTxt;
	public Sprite NormalBtn;
	public Sprite DeactiveBtn;
    public WrestlerCard SupportCardPref;
    public GameObject CombineMessage;
    public GameObject Indexobj;
    public GameObject CreatedIndex;
    public TrainPanel trainPanel;
	public Text CardCountTxt,OveralRateTxt;
	int AllCardCount;
	public List<Wrestler> samW = new List<Wrestler>();
    AudioSource AS;
	/// <summary>
	/// Upgrade cap for the card shown by SelectCard, set from its level.
	/// </summary>
	int MaxUpgradeC;

	public Image RateCircle, FlagIm;
	public Text[] DataPanel;
	Color Myred, myblue, mygreen, mypurple;
	/// <summary>
	/// Raises the flag before restarting GetCard, which clears it again once the list is built.
	/// </summary>
	public void RefreshCard()
    {
        MustGiveFromFirst = true;
        StartCoroutine(GetCard());
    }

    /// <summary>
    /// Caches the audio source played when the list is built and the caption colours SelectCard
    /// uses per level.
    /// </summary>
    private void Awake()
	{
        ins = this;
        AS = GetComponent<AudioSource>();
        Myred = new Color(1, 0.3f, 0.3f);
        myblue = new Color(0.25f, 0.6f, 1);
        mygreen = new Color(0.3f, 0.8f, 0.2f);
        mypurple = new Color(0.9f, 0.2f, 0.9f);
    }

    int selectedpage;
    private void Start()
    {
        // Only ever sets IsEn to true; any other language leaves the inspector value as it is.
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
        {
            IsEn = true;
        }
    }

    private void OnEnable()
    {
        if (ins == null)
        {
            ins = this;
        }
        // Hides two other GuiManager panels before the card list is rebuilt.
        GuiManager.ins.GrandPar.SetActive(false);
        GuiManager.ins.ExibitionPar.SetActive(false);
        StartCoroutine(GetCard());
    }

    Transform pageRoot;
    int index;
   /// <summary>
   /// Removes the card with w's GenId from MyCards and destroys its shown card on the current page.
   /// The scan starts at the page's first position in MyCards, e.g. with 45 cards on page 1, page 2
   /// starts at index 45, while counter counts children from 0 inside that page's root.
   /// </summary>
   public void DeleteCard(Wrestler w)
    {
        counter = 0;
        if (selectedpage == 1)
        {
            pageRoot = CreatRootP1;
            index = 0;
        }
        else if(selectedpage==2)
        {
            pageRoot = CreatRootP2;
            index = CreatRootP1.childCount;
        }
        else if(selectedpage==3)
        {
             pageRoot = CreatRootP3;
             index = CreatRootP1.childCount + CreatRootP2.childCount;
        }
        for (int i = index; i < MyCards.Count; i++)
        {
            if(selectedpage==1)
            {
                pageRoot = CreatRootP1;

            }
            else if(selectedpage==2)
            {
                 pageRoot = CreatRootP2;
            }
            else if(selectedpage==3)
            {
                 pageRoot = CreatRootP3;
            }
            // Matching uses GenId, the field SelectCard also uses to tell one card apart from
            // others sharing its Id.
            if (MyCards[i].GenId == w.GenId)
            {
                MyCards.RemoveAt(i);
                Destroy(pageRoot.GetChild(counter).gameObject);
            }
            counter++;
        }
        // Flags the changed list both here and on the pre-match window.
        MustGiveFromFirst = true;
        GuiManager.ins.PreMatchWin.MustGiveFromFirst = true;
    }
    /// <summary>
    /// Expects page 1 to 3: marks that page's button active and shows only the grandparent object
    /// of that page's root.
    /// </summary>
    public void ChangePage(int page)
    {
        selectedpage = page;
        allpageBtn[0].sprite = PageBtnDeactive;
        allpageBtn[1].sprite = PageBtnDeactive;
        allpageBtn[2].sprite = PageBtnDeactive;
        allpageBtn[page-1].sprite = PageBtnActive;
        if(page==1)
        {
            CreatRootP1.parent.parent.gameObject.SetActive(true);
            CreatRootP2.parent.parent.gameObject.SetActive(false);
            CreatRootP3.parent.parent.gameObject.SetActive(false);
        }
        else if(page==2)
        {
            CreatRootP1.parent.parent.gameObject.SetActive(false);
            CreatRootP2.parent.parent.gameObject.SetActive(true);
            CreatRootP3.parent.parent.gameObject.SetActive(false);
        }
        else if(page==3)
        {
            CreatRootP1.parent.parent.gameObject.SetActive(false);
            CreatRootP2.parent.parent.gameObject.SetActive(false);
            CreatRootP3.parent.parent.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// With no cards in the profile it only starts the named coroutine on EncryptDecrypt and builds
    /// nothing.
    /// </summary>
    IEnumerator GetCard()
    {
        if (LDC.Profile.MyCards.Count == 0)
        {
            EncryptDecrypt.ins.StartCoroutine("MyCardGetAgain");
        }
        else
        {
            // Resets paging to one page with every page button hidden before deciding how many
            // pages are needed.
            PagePanel.SetActive(false);
            nowpage = 1;
            selectedpage = 1;
            allpageBtn[0].gameObject.SetActive(false);
            allpageBtn[1].gameObject.SetActive(false);
            allpageBtn[2].gameObject.SetActive(false);
            allpageBtn[0].sprite = PageBtnDeactive;
            allpageBtn[1].sprite = PageBtnDeactive;
            allpageBtn[2].sprite = PageBtnDeactive;

            CreatRootP1.parent.parent.gameObject.SetActive(true);
            CreatRootP2.parent.parent.gameObject.SetActive(false);
            CreatRootP3.parent.parent.gameObject.SetActive(false);
            SelectCarWin.SetActive(false);
            delmsg.SetActive(false);
            sortedCards.Clear();
            MyCards.Clear();
            // Destroy takes effect at the end of the frame, so childCount stays the same while
            // these loops run and every child is removed.
            for (int i = 0; i < CreatRootP1.childCount; i++)
            {
                Destroy(CreatRootP1.GetChild(i).gameObject);
            }
            for (int i = 0; i < CreatRootP2.childCount; i++)
            {
                Destroy(CreatRootP2.GetChild(i).gameObject);
            }
            for (int i = 0; i < CreatRootP3.childCount; i++)
            {
                Destroy(CreatRootP3.GetChild(i).gameObject);
            }
            // Highest rate first, so page 1 holds the strongest cards.
            sortedCards = LDC.Profile.MyCards.OrderByDescending(x => x.GetRate()).ToList();

            // Over 100 cards use three pages. The per-page count comes from integer division: 130
            // cards give 43, so page 2 starts at index 43, page 3 at 86, and page 3 takes the
            // remaining 44.
            if (sortedCards.Count > 100)
            {
                allpageBtn[0].gameObject.SetActive(true);
                allpageBtn[1].gameObject.SetActive(true);
                allpageBtn[2].gameObject.SetActive(true);
                allpageBtn[0].sprite = PageBtnActive;
                CardPerpageCount = Mathf.RoundToInt(sortedCards.Count / 3);
                PagePanel.SetActive(true);
                pageCount = 3;
            }
            else if (sortedCards.Count > 40)
            {
                allpageBtn[0].gameObject.SetActive(true);
                allpageBtn[1].gameObject.SetActive(true);
                allpageBtn[0].sprite = PageBtnActive;
                CardPerpageCount = Mathf.RoundToInt(sortedCards.Count / 2);
                PagePanel.SetActive(true);
                pageCount = 2;
            }
            else
            {
                CreatRootP1.parent.parent.gameObject.SetActive(true);
                CardPerpageCount = 40;
                pageCount = 1;
            }
            CardCountTxt.text = sortedCards.Count.ToString() + "/40";
            AS.Play();
            // nowpage moves on when i reaches each page boundary and the card goes under that
            // page's root, so MyCards ends up in the order of the children of roots 1, 2 and 3 in
            // turn.
            for (int i = 0; i < sortedCards.Count; i++)
            {
                if (pageCount == 3)
                {
                    if (i == CardPerpageCount ||
                        i == CardPerpageCount * 2)
                    {
                        nowpage++;
                    }
                }
                else if (pageCount == 2)
                {
                    if (i == CardPerpageCount)
                    {
                        nowpage++;
                    }
                }

                if (nowpage == 1)
                {
                    Creatroot = CreatRootP1;
                }
                else if (nowpage == 2)
                {
                    Creatroot = CreatRootP2;
                }
                else if (nowpage == 3)
                {
                    Creatroot = CreatRootP3;
                }
                card = Instantiate(CardsPrefab[sortedCards[i].Level], Creatroot);
                card.SetData(sortedCards[i]);
                MyCards.Add(card.mydata);
                // Waits 0.01 seconds per card, so the list fills in over several frames.
                yield return new WaitForSeconds(0.01f);
            }
            GuiManager.ins.Loading.SetActive(false);
            AllCardCount = LocalDataCtrl.ins.Profile.MyCards.Count;
            // With five or fewer cards the first action button is greyed and disabled.
            if (AllCardCount <= 5)
            {
                Btns[0].image.sprite = DeactiveBtn;
                Btns[0].enabled = false;
            }
            else
            {
                Btns[0].image.sprite = NormalBtn;
                Btns[0].enabled = true;
            }
            // Waits one more frame before clearing MustGiveFromFirst.
            yield return 0;
            MustGiveFromFirst = false;

        }
    }

    Wrestler SelectedWrestler;
    WrestlerCard card;
    GameObject CreatedBox;
    public GameObject Box, delmsg;
	public bool MustGiveFromFirst;
	public Image LevelCaptionIm;
    public GameObject PagePanel;
    public Image[] allpageBtn;
    public Sprite PageBtnActive, PageBtnDeactive;
    int CardPerpageCount, nowpage;

    Transform Creatroot;
    int pageCount, counter;
    /// <summary>
    /// Opens the detail window for W: replaces the preview card, sets caption, colour and upgrade
    /// cap from the level, enables the actions the card qualifies for, and shows its four stats and
    /// sell price.
    /// </summary>
    public void SelectCard(Wrestler W)
    {
		// Cancels any pending Invoke on this component, such as the delayed inactiveloading call.
		CancelInvoke();
		SelectedWrestler = W;
		samW.Clear();
		if(SelectCarRoot.childCount>0)
		{
			Destroy(SelectCarRoot.GetChild(0).gameObject);
		}
        card = Instantiate(CardsPrefab[W.Level], SelectCarRoot);
		card.SetData(W);
		SelectCarRoot.gameObject.SetActive(true);
		SelectCarWin.SetActive(true);
		// Caps by level are Common 15, Pro 30, UltraPro 40, Legend 60, UltraLegend 80 and Myth
		// 100; each level also gets its own caption colour and a caption in English or the other
		// language.
		if (W.Level == (int)WrestlerLabel.Common)
		{
			LevelCaptionIm.color = Color.grey;
            MaxUpgradeC = 15;
			if(IsEn)
				LevelCapTxt.text = "COMMON"; else LevelCapTxt.text = "معمولی";
        }
		else if (W.Level == (int)WrestlerLabel.Pro)
		{
			LevelCaptionIm.color = myblue;
			if(IsEn)
				LevelCapTxt.text = "PRO";else  LevelCapTxt.text = "حرفه ای";
            MaxUpgradeC = 30;
        }
		else if (W.Level == (int)WrestlerLabel.UltraPro)
		{
			LevelCaptionIm.color = mygreen;
            MaxUpgradeC = 40;
			if(IsEn)
				LevelCapTxt.text = "ULTRA PRO";else 
				LevelCapTxt.text = "فوق حرفه ای";
        }
		else if (W.Level == (int)WrestlerLabel.Legend)
		{
			LevelCaptionIm.color = mypurple;
            MaxUpgradeC = 60;
			if(IsEn)
				LevelCapTxt.text = "LEGEND";else 
				LevelCapTxt.text = "افسانه ای";
        }
		else if (W.Level == (int)WrestlerLabel.UltraLegend)
		{
			LevelCaptionIm.color = Myred;
            MaxUpgradeC = 80;
			if(IsEn)
				LevelCapTxt.text = "ULTRA LEGEND";else 
				LevelCapTxt.text = "فوق افسانه ای";
        }
		else if (W.Level == (int)WrestlerLabel.Myth)
		{
			LevelCaptionIm.color = Color.yellow;
            MaxUpgradeC = 100;
			if(IsEn)
				LevelCapTxt.text = "MYTH";else 
				LevelCapTxt.text = "اسطوره";
        }
		FlagIm.sprite = GameController.ins.AllNationFlag[W.Nation];
        // The first button needs more than five listed cards and an upgrade count below the cap;
        // the second also needs another profile card with the same Id but a different GenId, the
        // same set SetForCombine offers.
        if (MyCards.Count > 5 && W.UpgradeC < MaxUpgradeC)
		{
			samW = LocalDataCtrl.ins.Profile.MyCards.FindAll(a => a.Id == W.Id);
			samW.RemoveAll(a => a.GenId == W.GenId);
			Btns[0].image.sprite = NormalBtn;
			Btns[0].enabled = true;
			if (samW.Count > 0)
			{
				Btns[1].image.sprite = NormalBtn;
				Btns[1].enabled = true;
			}
			else
			{
				Btns[1].image.sprite = DeactiveBtn;
				Btns[1].enabled = false;
			}
		}
		else
		{
			Btns[0].image.sprite = DeactiveBtn;
			Btns[0].enabled = false;
			Btns[1].image.sprite = DeactiveBtn;
			Btns[1].enabled = false;
		}
		// The format #,###0 adds group separators, e.g. 12345 shows as 12,345.
		DataPanel[0].text = string.Format("{0:#,###0}", W.TEC);
		DataPanel[1].text = string.Format("{0:#,###0}", W.SPD);
		DataPanel[2].text = string.Format("{0:#,###0}", W.STA);
		DataPanel[3].text = string.Format("{0:#,###0}", W.GEN);
        // Price is six times the rate, made positive: a rate of 1500 gives 9000.
        price = Math.Abs((int)(W.GetRate() * 6L));
		ExchangeNum(PriceTxt,price);
	}
	/// <summary>
	/// Shortens a number for display: above one million it shows whole millions with m, e.g.
	/// 2,500,000 as 2m; above 99,999 whole thousands with k, e.g. 150,000 as 150k; anything else in
	/// full with separators. Exactly 1,000,000 falls in the k branch and shows as 1,000k.
	/// </summary>
	public void ExchangeNum(Text Txt, long num)
	{
		if (num > 1000000)
		{
			num /= 1000000;
			Txt.text = string.Format("{0:#,###0}", num) + "m";
		}
		else if (num > 99999)
		{
			num /= 1000;
			Txt.text = string.Format("{0:#,###0}", num) + "k";
		}
		else
		{
			Txt.text = string.Format("{0:#,###0}", num);
		}
	}
	/// <summary>
	/// Same rules as the long overload, for int values.
	/// </summary>
	public void ExchangeNum(Text Txt, int num)
	{
		if (num > 1000000)
		{
			num /= 1000000;
			Txt.text = string.Format("{0:#,###0}", num) + "m";
		}
		else if (num > 99999)
		{
			num /= 1000;
			Txt.text = string.Format("{0:#,###0}", num) + "k";
		}
		else
		{
			Txt.text = string.Format("{0:#,###0}", num);
		}
	}
	/// <summary>
	/// Selling needs more than six cards in the profile; the sale itself, with the price from
	/// SelectCard, is handled by EncryptDecrypt.DeleteCard.
	/// </summary>
	public void SellWrestler()
	{
		if (LocalDataCtrl.ins.Profile.MyCards.Count > 6)
		{
			EncryptDecrypt.ins.DeleteCard(SelectedWrestler, 1, price);
		}
		else
		{
			GuiManager.ins.Msgctrl.InfoMsg("حداقل کشتی گیر", "شما باید حداقل 6 کارت داشته باشید!");
		}
	}
	public Text LevelCapTxt, PriceTxt;
	long price;
	public bool IsEn=false;
    /// <summary>
    /// Order matters: the old stats and isCombine are set before SetForImprove, which activates
    /// TrainPanel and so runs its OnEnable, where isCombine picks the stat factor. The loading
    /// overlay is hidden again one second later.
    /// </summary>
    public void ShowImprovePanel()
	{
		GuiManager.ins.Loading.SetActive(true);
		trainPanel.SetSelctedWrestler(SelectedWrestler);
		trainPanel.isCombine = false;
        trainPanel.SetForImprove(SelectedWrestler.GenId);
        gameObject.SetActive(false);
        Invoke("inactiveloading", 1);
	}
    private void inactiveloading()
    {
        GuiManager.ins.Loading.SetActive(false);
    }
    /// <summary>
    /// isCombine is set first so TrainPanel's OnEnable, run when SetForCombine activates it, uses a
    /// factor of 1.
    /// </summary>
    public void ShowCombinePanel()
    {
        trainPanel.isCombine = true;
        trainPanel.SetForCombine(SelectedWrestler.GenId, SelectedWrestler.Id);
        gameObject.SetActive(false);
    }

    public GameObject SelectCarWin;
    private Wrestler wt;
    public Text SelectedTxt;
}
