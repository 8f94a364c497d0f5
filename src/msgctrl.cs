/*
 * Drives one shared message box that is reconfigured for each dialog. Most show methods hide the
 * optional buttons and panels, fill Caption and txt in English or Persian according to isEn, and
 * activate the box. Purchase dialogs record a gem Price and tint PriceTxt red when the profile
 * holds fewer gems than that. They leave the choice to OK, which branches on MyType to spend gems
 * and grant coins, open a pack or start the grand prize. When gems fall short, OK switches the box
 * to a go-to-shop prompt, and a mustupdate type keeps the box from closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class msgctrl : MonoBehaviour {

	public Text txt;
	public Text Caption;
	public Text PriceTxt;
	public MsgBoxType MyType;
	public GameObject PriceBtn;
	public GameObject YesNoPanel;
	public GameObject InfoBtn;
	public GameObject RateBtn;
	public EndRestMsg endRestMsg;
	public Image PriceIm;
	public Sprite CoinIm;
	public Sprite GemIm;
	private int Price;
	private int packplace;
	private Pack pendingPack;
	/// <summary>
	/// Number of cards the pending pack adds; OK checks it against the card limit before opening.
	/// </summary>
	private int chooseCount;
	public bool isEn;
	public GameObject TrayAgainError;
	public string TrayFuction;
	public WrestlerCard TempW;
	public GameObject  UpdateBtn;
	public void ShowMessage(string t, MsgBoxType ty, System.Action<bool> R)
	{

	}

	public void TecInfo()
	{
		GuiManager.ins.Msgctrl.InfoMsg( "تکنیک","در بخش تکنیک می توانید تکنیک های خود راارتقاء دهید یا تکنیک های جدید به دست آورید، همچنین می توانید با انجام بازی انرژی لازم برای ارتقاء را کسب کنید");
	}

	public void TrayAgainFun()
	{
		// StartCoroutine by name runs a coroutine method of that EncryptDecrypt component, so
		// TrayFuction must name one of its methods.
		EncryptDecrypt.ins.StartCoroutine(TrayFuction);
	}

	public void FinishNowMsg(int Lefttime,int place, Pack p)
	{
		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		UpdateBtn.SetActive(false);

		if (p.PackType==Pack.PType.common)
			chooseCount=3;
		else if (p.PackType==Pack.PType.Pro)
			chooseCount=4;
		else if (p.PackType==Pack.PType.UltraPro)
			chooseCount=5;
		else if (p.PackType==Pack.PType.Legend)
			chooseCount=7;
		else if (p.PackType==Pack.PType.UltraLegend)
			chooseCount=5;

		MyType=MsgBoxType.finishpack;
		packplace=place;
		if (isEn)
		{
			Caption.text = "OPEN PACK?";
			txt.text = "Open Pack Now?";
		}
		else
		{
			Caption.text = "باز کردن بسته؟";
			txt.text = "مایلید بسته رو همین الان باز کنین؟";
		}
		PriceBtn.SetActive(true);

		// The gem price is one gem per 300 units of remaining time, minus one, with a floor of 1:
		// Lefttime 3000 gives 9, and Lefttime 400 gives 0, which becomes 1.
		Price = Lefttime / 300 - 1;
		if (Price <= 0)
			Price = 1;
		PriceTxt.text = Price.ToString();
		PriceIm.sprite = GemIm;

		pendingPack = p;
		// The red colour is only a warning; OK checks the balance again and falls back to the shop
		// prompt.
		if (LocalDataCtrl.ins.Profile.gem.GetInt() < Price)
			PriceTxt.color = Color.red;
		else
			PriceTxt.color = Color.white;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// MyType is set before InfoMsg is called, so InfoMsg shows UpdateBtn instead of InfoBtn.
	/// </summary>
	public void MustUpdate()
	{
		MyType=MsgBoxType.mustupdate;
		InfoMsg("آپدیت بازی","یه خبر فوق العاده! بازی با کشتی گیرای جدید و تغییرات جدیدی که مدنظر شما بود آپدیت شد! لطفا بازی رو آپدیت کنین ");

	}
	public void Close()
	{
		// A must-update box stays open; Close has no effect while MyType is mustupdate.
		if ( MyType != MsgBoxType.mustupdate)
			gameObject.SetActive(false);
	}

	/// <summary>
	/// MyType is not set here, so OK acts on whatever type the caller assigned, such as train,
	/// RestCoinNeed or GrandPrize.
	/// </summary>
	public void ShowCoinConverMSG(string t,int NeedCoin)
	{
		UpdateBtn.SetActive(false);

		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);

		if (isEn)
			Caption.text = "Not Enough coin";
		else
			Caption.text = "سکه کافی نیست";
		txt.text =t;
		PriceBtn.SetActive(true);

		// Price is the fewest gems that buy at least NeedCoin coins at 16 per gem, because OK
		// grants (Price+1)*16: NeedCoin 100 gives ceil(6.25)-1 = 6 gems and 112 coins.
		Price =Mathf.CeilToInt( NeedCoin/16f) - 1;
		if (Price <= 0)
			Price = 1;
		PriceTxt.text = Price.ToString();
		if (LocalDataCtrl.ins.Profile.gem.GetInt() < Price)
			PriceTxt.color = Color.red;
		else
			PriceTxt.color = Color.white;


		PriceIm.sprite = GemIm;
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Same as the int overload, except that NeedCoin is divided as a float, so very large values
	/// lose precision.
	/// </summary>
	public void ShowCoinConverMSG(string t, long NeedCoin)
	{
		UpdateBtn.SetActive(false);
		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);

		if (isEn)
			Caption.text = "Not Enough coin";
		else
			Caption.text = "سکه کافی نیست";
		txt.text =t;
		PriceBtn.SetActive(true);

		Price =Mathf.CeilToInt( NeedCoin/16f) - 1;
		if (Price <= 0)
			Price = 1;
		PriceTxt.text = Price.ToString();
		if (LocalDataCtrl.ins.Profile.gem.GetInt() < Price)
			PriceTxt.color = Color.red;
		else
			PriceTxt.color = Color.white;


		PriceIm.sprite = GemIm;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Pricing and buttons for the rest dialog are handed to endRestMsg.
	/// </summary>
	public void EndRest(int price ,int Genid)
	{
		UpdateBtn.SetActive(false);
		txt.text = "";
		if (isEn)
			Caption.text = "End Rest?";
		else
			Caption.text = "اتمام استراحت؟";
		gameObject.SetActive(true);


		PriceBtn.SetActive(false);
		YesNoPanel.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.ShowPanel(price,Genid);
	}

	public void UpdateGame()
	{
		// Chooses the store page from the market set on EncryptDecrypt.
		if ( EncryptDecrypt.ins.NowMarket == EncryptDecrypt.market.bazzar )
			Application.OpenURL("https://cafebazaar.ir/app/com.draroren.Wrestling2019");
		else
			Application.OpenURL("https://myket.ir/app/com.draroren.Wrestling2019");
	}

	public void OK()
	{
		if (MyType == MsgBoxType.train)
		{
			if (LocalDataCtrl.ins.Profile.gem.GetInt() >= Price)
			{
				GuiManager.ins.GamerDatapanel.AddGemToServer(Price*-1);
				// The coins granted are (Price+1)*16, the inverse of the price formula in
				// ShowCoinConverMSG, so the player gets at least the coins that were missing.
				GuiManager.ins.GamerDatapanel.AddCoinToServer ((Price+1)*16);

				GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", (Price+1)*16, "Train", "ConvertedCoin");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "Gem", Price, "Train", "CoinConvert");

				MyCardsMenu.ins.trainPanel.GotoFinalTrain();
				gameObject.SetActive(false);
			}


			else
				GotoShopMsg();
		}

		else if (MyType == MsgBoxType.RestCoinNeed)
		{
			if (LocalDataCtrl.ins.Profile.gem.GetInt() >= Price)
			{
				GuiManager.ins.GamerDatapanel.AddGemToServer(Price*-1);
				GuiManager.ins.GamerDatapanel.AddCoinToServer ((Price+1)*16);
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", (Price+1)*16, "Train", "RestCoinNeed");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "Gem", Price, "Train", "RestCoinNeed");

				TempW.FinishNowRest();
				gameObject.SetActive(false);
			}


			else
				GotoShopMsg();
		}
		else if (MyType == MsgBoxType.finishpack)
		{
			// The test is strict less-than: with 40 cards, a limit of 45 and a 5-card pack, 45 is
			// not below 45, so the pack stays closed.
			if (LocalDataCtrl.ins.Profile.MyCards.Count + chooseCount < EncryptDecrypt.ins.CardCountLimit)
			{

				if (LocalDataCtrl.ins.Profile.gem.GetInt() >= Price)
				{
					LocalDataCtrl.ins.Profile.FindPack(packplace).endtime = -10;
					GuiManager.ins.GamerDatapanel.AddGemToServer(Price*-1);
					GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "Gem", Price, "finishpack", "finishpack");

					// pendingPack comes from FinishNowMsg, and packplace locates the same pack in
					// the profile.
					pendingPack.OpenPack();
					pendingPack = null;
					gameObject.SetActive(false);
				}else
				GotoShopMsg();
			}
			else
			{
				GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از "+ EncryptDecrypt.ins.CardCountLimit,"تعداد کارت های شما پس از باز کردن بسته بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");
			}
		}
		else if (MyType == MsgBoxType.GrandPrize)
		{
			if (LocalDataCtrl.ins.Profile.gem.GetInt() >= Price)
			{
				GuiManager.ins.GamerDatapanel.AddGemToServer(Price*-1);
				GuiManager.ins.GamerDatapanel.AddCoinToServer ((Price+1)*16);
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "Gem", Price, "Convert", "GrandPrize");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", (Price+1)*16, "Convert", "GrandPrize");

				SquenceControler.ins.StartGrandPrize();
				gameObject.SetActive(false);
			}
			else
				GotoShopMsg();
		}
	}
	/// <summary>
	/// Reuses the box as a yes/no prompt and leaves MyType unchanged.
	/// </summary>
	public void GotoShopMsg()
	{
		UpdateBtn.SetActive(false);
		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		YesNoPanel.SetActive(true);
		PriceBtn.SetActive(false);
		if (isEn)
		{
			Caption.text = "Not Enough Gem";
			txt.text = "Not Enough Gem, Go to Shop? ";
		}
		else
		{
			Caption.text = "الماس کافی نیست";
			txt.text = "الماس شما کافی نیست، تشریف میبرین فروشگاه؟";
		}
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Same as InfoMsg but shows no InfoBtn, so the box has no info button to close it.
	/// </summary>
	public void InfoMsgLocked(string MsgCaption , string  MsgText)
	{
		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		PriceBtn.SetActive(false);
		YesNoPanel.SetActive(false);
		txt.text = MsgText;
		Caption.text = MsgCaption;
		gameObject.SetActive(true);
	}

	public void InfoMsg(string MsgCaption , string  MsgText)
	{
		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		PriceBtn.SetActive(false);
		YesNoPanel.SetActive(false);
		txt.text = MsgText;
		Caption.text = MsgCaption;
		InfoBtn.SetActive(true);
		gameObject.SetActive(true);

		if ( MyType==MsgBoxType.mustupdate)
		{
			UpdateBtn.SetActive(true);
			InfoBtn.SetActive(false);
		}
	}

	public void InfoMsgWithotCap(string MsgText)
	{
		txt.text = "";
		YesNoPanel.SetActive(false);
		PriceBtn.SetActive(false);
		InfoBtn.SetActive(false);
		RateBtn.SetActive(false);
		endRestMsg.gameObject.SetActive(false);
		PriceBtn.SetActive(false);
		YesNoPanel.SetActive(false);
		txt.text = MsgText;
		if (isEn)
			Caption.text = "Message";
		else
			Caption.text = "پیام";
		InfoBtn.SetActive(true);
		gameObject.SetActive(true);

		if ( MyType==MsgBoxType.mustupdate)
		{
			UpdateBtn.SetActive(true);
			InfoBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the box whatever MyType is, unlike Close.
	/// </summary>
	public void No()
	{
		gameObject.SetActive(false);
	}
}
