/*
 * Lets the player pick cards to feed into one selected wrestler, either to improve it or to
 * combine it with a copy, and shows the stat gain and coin price before handing over to
 * UpgradeController. MyCardsMenu sets isCombine, calls SetSelctedWrestler and then SetForImprove
 * or SetForCombine; those fill the candidate cards and activate this object, so OnEnable then
 * resets the totals, sets the upgrade cap and picks the stat factor. AddtoTrainList and
 * RemoveFromTrainList change UC.SelectedWrestlers and recompute the gains through CalcPrice.
 * GotoFinalTrain either opens UC with the gains or offers to cover missing coins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class TrainPanel : MonoBehaviour 
{
	public Text Caption,BtnCap;
	WrestlerCard candidateCard;
	public MyCardsMenu CardMenu;
	public List<Wrestler> PossibleCard = new List<Wrestler>();
	public WrestlerCard SuppordCardObj;
    /// <summary>
    /// Per-stat gains from the picked cards, summed by CalcPrice.
    /// </summary>
    public long IncTec, IncSPD, IncSTA, IncGEN;
    public Wrestler SelectedWrestler;
    public Text[] OldDataTxt, NewDataTxt;
    public Text PriceTxt, MaxCounttxt;
    public Animator DownPanelAnim;
    public List<Wrestler> samW = new List<Wrestler>();
    public bool isCombine;
    public UpgradeController UC;
    public GameObject Index;
    /// <summary>
    /// Profile card count when the panel opened, less cards picked since; a pick needs it above
    /// five.
    /// </summary>
    int AllCardCount;
    int remainToMax;
    public Transform CreatRoot;
    GameObject CreatedBox;
    public Text TrainPercentTxt;
    float TrainPercent;
    public GameObject Box;
    int MaxUpgradeC;
public long price;
	/// <summary>
	/// Fraction of each picked card's stats passed on: 1 for combine, otherwise the coach's
	/// training percent.
	/// </summary>
	float incfact;
    int SelectedCardLevel;
    public Transform SelectRoot;
    WrestlerCard selectedCard;
    long needCoin;
    bool CanSelect;
    public AudioSource AS;
    public GameObject Help;
    public bool IsEn=false;
    void Start()
    {
    }

    void OnEnable()
    {
        // Runs on every activation, which SetForImprove and SetForCombine trigger, so
        // SelectedWrestler and isCombine must already be set.
        AllCardCount = LocalDataCtrl.ins.Profile.MyCards.Count;
        TrainPercentTxt.text = "%" + EncryptDecrypt.ins.PowerManagerr.CoachPanel.Coach_NowTrain;
        price = 0;
        DownPanelAnim.gameObject.SetActive(true);
        DownPanelAnim.Play("Down", 0, 0);
        IncTec = 0;
        IncGEN = 0;
        IncSTA = 0;
        IncSPD = 0;
        NewDataTxt[0].text = "0";
        NewDataTxt[1].text = "0";
        NewDataTxt[2].text = "0";
        NewDataTxt[3].text = "0";
        price = 0;
        PriceTxt.text =  price.ToString();
        // At onboarding step 4 the help overlay is shown in place of the onboarding training hint.
        if(PlayerPrefs.GetInt("OnBoardingLevel",1)==4)
        {
            Help.SetActive(true);
            OnBoarding.Ins.TrainHelp3.SetActive(false);
        }
        UC.SelectedWrestler = SelectedWrestler;

        // Same caps per level number as MyCardsMenu.SelectCard uses.
        if (SelectedWrestler.Level == 0)
        {
            MaxUpgradeC = 15;
        }
        else if (SelectedWrestler.Level == 1)
        {
            MaxUpgradeC = 30;
        }
        else if (SelectedWrestler.Level == 2)
        {
            MaxUpgradeC = 40;
        }
        else if (SelectedWrestler.Level == 3)
        {
            MaxUpgradeC = 60;
        }
        else if (SelectedWrestler.Level == 4)
        {
            MaxUpgradeC = 80;
        }
        else if (SelectedWrestler.Level == 5)
        {
            MaxUpgradeC = 100;
        }
        // remainToMax is how many more cards may be fed before the cap is reached. AddtoTrainList
        // and RemoveFromTrainList count it down and up.
        remainToMax = MaxUpgradeC - SelectedWrestler.UpgradeC;
        MaxCounttxt.text = remainToMax.ToString();
        SelectedCardLevel = SelectedWrestler.Level;
        // Picks from an earlier opening are dropped so the counts above match an empty selection.
        UC.SelectedWrestlers.Clear();
        if (SelectRoot.childCount > 0)
        {
            Destroy(SelectRoot.GetChild(0).gameObject);
        }
        selectedCard = Instantiate(CardMenu.CardsPrefab[SelectedWrestler.Level], SelectRoot);
        selectedCard.SetData(SelectedWrestler);

        if (isCombine)
        {
            incfact = 1;
        }
        else
        {
            // Coach training percent as a fraction, e.g. 25 gives 0.25; a zero percent becomes
            // 0.1.
            float percentage=EncryptDecrypt.ins.PowerManagerr.CoachPanel.Coach_NowTrain/100f;
            if(percentage==0)
            {
                percentage = 0.1f;
            }
            incfact = percentage;
        }
    }
    /// <summary>
    /// Shortens numbers the same way as MyCardsMenu.ExchangeNum: whole millions with m above one
    /// million, whole thousands with k above 99,999.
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
    /// CalcPrice's long values land on this overload, since long converts implicitly to BigInteger
    /// but not to int.
    /// </summary>
    public void ExchangeNum(Text Txt, BigInteger num)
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
    BigInteger MyAbs(BigInteger num)
    {
        if(num<0)
        {
            return num * -1;
        }
        return num;
    }
    /// <summary>
    /// Rebuilds the gains from scratch over all picked cards each time, so adds and removes cannot
    /// drift. Each stat is scaled and rounded per card, and the price is the sum of the four gains:
    /// stats 1000, 800, 600 and 400 at factor 0.25 give 250, 200, 150 and 100, a price of 700.
    /// </summary>
    void CalcPrice()
    {
        IncTec = 0;
        IncGEN = 0;
        IncSTA = 0;
        IncSPD = 0;
        for (int i = 0; i < UC.SelectedWrestlers.Count; i++)
        {
                IncTec += Convert.ToInt64(UC.SelectedWrestlers[i].TEC * incfact);
                IncSPD += Convert.ToInt64(UC.SelectedWrestlers[i].SPD * incfact);
                IncSTA += Convert.ToInt64(UC.SelectedWrestlers[i].STA  * incfact);
                IncGEN += Convert.ToInt64(UC.SelectedWrestlers[i].GEN * incfact);
        }
        price = IncTec + IncSPD + IncSTA + IncGEN; 
        ExchangeNum(PriceTxt, price);
        ExchangeNum(NewDataTxt[0], IncTec);
        ExchangeNum(NewDataTxt[1], IncSPD);
        ExchangeNum(NewDataTxt[2], IncSTA);
        ExchangeNum(NewDataTxt[3], IncGEN);
        // The plus sign goes on after shortening, e.g. +150k.
        NewDataTxt[0].text ="+"+ NewDataTxt[0].text;
        NewDataTxt[1].text = "+" + NewDataTxt[1].text;
        NewDataTxt[2].text = "+" + NewDataTxt[2].text;
        NewDataTxt[3].text = "+" + NewDataTxt[3].text;
    }
	/// <summary>
	/// Shows W's current stats beside the gains; MyCardsMenu calls it before the panel opens.
	/// </summary>
	public void SetSelctedWrestler(Wrestler W)
	{
        SelectedWrestler = W;
        OldDataTxt[0].text = W.TEC.ToString();
        OldDataTxt[1].text = W.SPD.ToString();
        OldDataTxt[2].text = W.STA.ToString();
        OldDataTxt[3].text = W.GEN.ToString();
	}
    public void GotoFinalTrain()
    {
        // A price of zero means no gain has been picked, so only a message is shown.
        if (price == 0)
        {

            GuiManager.ins.Msgctrl.InfoMsg("خطا!", "لطفا حداقل یک کارت برای ارتقاء انتخاب کنید، کارتی که انتخاب میکنید حذف و قدرت آن به کشتی گیر قبلی داده می شود.");
        }
        else
        {
            // Coins are checked here only; UC receives the gains as text, with the current stats
            // beside them.
            if (LocalDataCtrl.ins.Profile.coin.GetLong() >= price)
            {
                UC.gameObject.SetActive(true);
                UC.SetCardData(SelectedWrestler);
                gameObject.SetActive(false);
                UC.ExtraTecTxt.text = "+" + IncTec;
                UC.ExtraSpdTxt.text = "+" + IncSPD;
                UC.ExtraStaTxt.text = "+" + IncSTA;
                UC.ExtragenTxt.text = "+" + IncGEN;
                UC.TecTxt.text = SelectedWrestler.TEC.ToString();
                UC.SpdTxt.text = SelectedWrestler.SPD.ToString();
                UC.StaTxt.text = SelectedWrestler.STA.ToString();
                UC.GenTxt.text = SelectedWrestler.GEN.ToString();
            }
            else
            {
                    GuiManager.ins.Msgctrl.MyType = MsgBoxType.train;
                    // The shortfall is what the dialog offers to cover, e.g. a price of 900 with
                    // 600 coins gives 300.
                    needCoin = price - LocalDataCtrl.ins.Profile.coin.GetLong();
                GuiManager.ins.Msgctrl.ShowCoinConverMSG("خرید کمبود سکه با الماس؟", needCoin);
            }
        }
    }
	public void AddtoTrainList(Wrestler W, WrestlerCard WC)
	{

        // The check uses counts from before this pick. Selection needs more than five cards left
        // and room below the upgrade cap.
        // A combine partner already picked is replaced, so its counts are given back first.
        if (isCombine && UC.SelectedWrestlers.Count > 0)
        {
            remainToMax++;
            AllCardCount++;
        }
        // With 6 cards and a cap leaving 3, a first pick is allowed and drops AllCardCount to 5,
        // so a second pick is refused.
        if (AllCardCount > 5 && remainToMax>0)
        {
            CanSelect = true;
        }
        else
        {
            CanSelect = false;
        }
        if(CanSelect)
        {
            // Combine keeps a single partner, so a new pick replaces the earlier one.
            if (isCombine)
            {
                WC.AddToSelList = true;
                UC.SelectedWrestlers.Clear();
                UC.SelectedWrestlers.Add(W);
            }
            else
            {
                WC.AddToSelList = true;
                UC.SelectedWrestlers.Add(W);
            }
            CalcPrice();
            // Counts drop only after a pick is accepted.
            remainToMax--;
            AllCardCount--;
            AS.Play();
        }
	}
	/// <summary>
	/// Takes W out of the selection, recomputes the gains and gives back one card and one upgrade
	/// slot.
	/// </summary>
	public void RemoveFromTrainList(Wrestler W, WrestlerCard WC)
	{
        if (AllCardCount > 5 && remainToMax>0)
        {
            CanSelect = true;
        }
        else
        {
            CanSelect = false;
        }

        UC.SelectedWrestlers.Remove(W);
        CalcPrice();
		AllCardCount++;
        remainToMax++;
	}
	public void SetForImprove(int id)
	{
        // Replaces SelectedWrestler with the profile card of that GenId before activation runs
        // OnEnable.
        SelectedWrestler = LocalDataCtrl.ins.Profile.MyCards.Find(a => a.GenId == id);
		UC.isCombine = false;

		PossibleCard.Clear();
		gameObject.SetActive(true);
		Caption.text = "انتخاب کارت برای ارتقاء";
        if (IsEn)
            BtnCap.text = "TRAIN";
        else
            BtnCap.text = "ارتقاء";
        gameObject.SetActive(true);
		// Candidates are every card in MyCardsMenu's list, in its rate order, except the one being
		// improved.
		PossibleCard.AddRange(MyCardsMenu.ins.MyCards);
		PossibleCard.RemoveAll(a => a.GenId == id);
		// Cards from an earlier opening are destroyed; Destroy waits until the end of the frame,
		// so the loop sees a fixed childCount.
		for (int i = 0; i < CreatRoot.childCount; i++)
		{
			Destroy(CreatRoot.GetChild(i).gameObject);
		}
		for (int i = 0; i < PossibleCard.Count; i++)
		{
            candidateCard = Instantiate(CardMenu.CardsPrefab[PossibleCard[i].Level], CreatRoot);
            candidateCard.SetData(PossibleCard[i]);
			candidateCard.IsForTrain = true;
        }
        UC.isCombine = false;
    }
	public void SetForCombine(int id, string cardid)
	{

        SelectedWrestler = LocalDataCtrl.ins.Profile.MyCards.Find(a => a.GenId == id);
        UC.isCombine = true;

        gameObject.SetActive(true);
		Caption.text = "انتخاب یک کارت برای ترکیب";
		for (int i = 0; i < CreatRoot.childCount; i++)
		{
			Destroy(CreatRoot.GetChild(i).gameObject);
		}
        if (IsEn)
            BtnCap.text = "COMBINE";
        else
            BtnCap.text = "ترکیب";
        // Only cards whose Id equals cardid, apart from the selected card itself, are offered for
        // combining.
        samW = LocalDataCtrl.ins.Profile.MyCards.FindAll(a => a.Id == cardid);
        samW.RemoveAll(a => a.GenId == id);
		for (int i = 0; i < samW.Count; i++)
		{
			candidateCard= Instantiate(CardMenu.CardsPrefab[samW[i].Level], CreatRoot);
            candidateCard.SetData(samW[i]);
            candidateCard.IsForTrain = true;
        }

        UC.isCombine = true;
    }
}
