/*
 * Drives the game's main-menu UI. Awake stores this object in a static instance so other scripts
 * can reach it. Button handlers switch which panel is active, and CurMenu records the current tab
 * so repeated taps skip redundant work. Onboarding progress, read from the OnBoardingLevel
 * PlayerPrefs key, decides in ActiveMenuBtn and ShowMainMenu which match buttons are enabled and
 * which OnBoarding step runs. Several transitions are delayed with Invoke by method name, so
 * renaming those methods breaks the call without a compile error.
 */
using ArabicSupport;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using SimpleJSON;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GuiManager : MonoBehaviour {
	public GameObject DailyDiscountBtn;
	bool InEditDeck;
	bool InGardan;
	public RegWin regWin;
	public GameObject Loading;
	public GameObject RegisterAccountWin;
	public loading FirstLoading;
	public GameMode gameMode;
	public enum GameMode { Exibition, GrandPrize, GardanShekanan }
	public EndGameWindow EndGamewindow;
	public LocalDataCtrl LocaldataCtrl;
	public PackOpenController MenuPackOpener;
	/// <summary>
	/// Set in Awake and used by other scripts such as LanguegaManager to reach this menu, so it is
	/// null until Awake has run.
	/// </summary>
	public static GuiManager ins;
	public GamerDataPanel GamerDatapanel;
	public PrematchWindow PreMatchWin;
	public msgctrl Msgctrl;
	public AudioSource AS;
	public GameObject WelcomeWin;

	/// <summary>
	/// Tip pools that SetFirstMessage writes into LoadingMsgText. Awake replaces any Inspector
	/// values with fixed texts, and a text that repeats is more likely to be picked.
	/// </summary>
	public string[] NewUserMassage;
	public string[] ProUserMassage;
	public GameObject ExitWin;
	public Text LodingMessageCaption, LoadingMsgText, CardCountTxt;
	public Text imeiTxt;

	public GameObject MainMenu, PrematchMenu, GrandPrize;
	public GardanShekanan GardanShekanan;
	public PackInfoWin PackInfowin;
	public GameObject ShopPanel, CardsMenu, TecMenu, EventMenu, ShopPanelEn;
	public GameObject Toturial;
	private void Awake()
	{
		ins = this;
		NewUserMassage = new string[15];
		NewUserMassage[0] = "سعی کنید مدام کشتی گیراتون رو ارتقاء بدید تا تیمتون قوی تر بشه!\u200F";
		NewUserMassage[1] = "در بخش جایزه بزرگ میتونین با سفر\n" +
			" به شهر های مختلف سکه خوبی به دست بیارید!\u200F";
		NewUserMassage[2] = "هر مسابقه ای که میدی یک گام از بقیه جلو می افتی!\u200F";
		NewUserMassage[3] = "گاهی وقتا با یک واحد بیشتر تکنیک، سرعت، سماجت و نبوغ میتونی برنده بشی!\u200F";
		NewUserMassage[4] = "در هر دست مسابقه یک موضوع مشخص میشه و کسی که  \u200E\n" +
			" کشتی گیر برتر رو داشته باشه میتونه فن رو اجرا کنه! ";
		NewUserMassage[5] = "در هر دست مسابقه یک موضوع مشخص میشه و کسی که  \u200E\n" +
			" کشتی گیر برتر رو داشته باشه میتونه فن رو اجرا کنه! ";
		NewUserMassage[6] = "سعی کن فنون خودت رو ارتقاء بدی تا بتونی پیروزی بهتری کسب کنی!\u200F";
		NewUserMassage[7] = "هر شب از ساعت 21 تا 22 به مدت یک ساعت زمان طلاییه که هر چیزی به دست میاری دو برابره!\u200F\u200F";
		NewUserMassage[8] = "به شبکه های اجتماعی ما برای اطلاع از آخرین اخبار و کد های جایزه بپیوندید!\u200F\u200F\u200F";
		NewUserMassage[9] = "نگران شکست ها نباشی چون چیزی از دست نمیدی\u200F\u200F\u200F" +
			"\nسعی کن اوایل بازی بخش جایزه بزرگ رو بازی کنی!";
		NewUserMassage[10] = "بعد از چند پیروزی با سکه یا الماسی که به دست آوردی از فروشگاه" +
			"\nکشتی گیرای پیشنهادی رو بخر و با ارتقاء اونا تیمت رو قوی کن";
		NewUserMassage[11] = "در هر دست مسابقه یک موضوع مشخص میشه و کسی که  \u200E\n" +
			" کشتی گیر برتر رو داشته باشه میتونه فن رو اجرا کنه! ";
		NewUserMassage[12] = "قدرت کشتی گیرایی که در مسابقه کم و زیاد میشه فقط تو همون مسابقه اعتبار دارن و بعد مسابقه به حالت اول بر میگردن!";
		NewUserMassage[13] = "قدرت کشتی گیرایی که در مسابقه کم و زیاد میشه فقط تو همون مسابقه اعتبار دارن و بعد مسابقه به حالت اول بر میگردن!";
		NewUserMassage[14] = "قدرت کشتی گیرایی که در مسابقه کم و زیاد میشه فقط تو همون مسابقه اعتبار دارن و بعد مسابقه به حالت اول بر میگردن!";

		// Nine entries, used for players above level 3.
		ProUserMassage = new string[9];
		ProUserMassage[0] = "آخر هر هفته حتما تو مسابقات گردن شکنان شرکت کن و جایزه ها رو درو کن!\u200F";

		ProUserMassage[1] = "هر چی سطح کشتی گیر بالاتر باشه موقع ارتقاء درصد بیشتری توانایی می گیره!\u200F";

		ProUserMassage[2] = "دو کشتی گیر هم نام و هم سطح میتونن ترکیب بشن و \u200E\n" +
			"موقع ترکیب تمام قدرت کشتی گیر دوم به اول داده میشه!\u200F ";

		ProUserMassage[3] = "به شبکه های اجتماعی ما برای اطلاع از آخرین اخبار و کد های جایزه بپیوندید!\u200F\u200F\u200F";
		ProUserMassage[4] = "زمانی که دو کشتی گیر هم نام و هم سطح دارید اول اونا رو جداگانه \u200E\n" +
			"ارتقاء بدید و بعد با هم ترکیب کنید! این بالاترین افزایش قدرت ممکنه!\u200F ";
		ProUserMassage[5] = "زمانی که دو کشتی گیر هم نام و هم سطح دارید اول اونا رو جداگانه \u200E\n" +
			"ارتقاء بدید و بعد با هم ترکیب کنید! این بالاترین افزایش قدرت ممکنه!\u200F ";
		ProUserMassage[6] = "قدرت کشتی گیرایی که در مسابقه کم و زیاد میشه فقط تو همون مسابقه اعتبار دارن و بعد مسابقه به حالت اول بر میگردن!";
		ProUserMassage[7] = "قدرت کشتی گیرایی که در مسابقه کم و زیاد میشه فقط تو همون مسابقه اعتبار دارن و بعد مسابقه به حالت اول بر میگردن!";
		ProUserMassage[8] = "قدرت کشتی گیرایی که در مسابقه کم و زیاد میشه فقط تو همون مسابقه اعتبار دارن و بعد مسابقه به حالت اول بر میگردن!";
	}

	public Button Tecbtn;
	public Button TeamBtn;
	public GameObject TecLockIm;
	public GameObject TeamLockIm;
	public Image MyPrematchLogoBack;
	public Image AwayPrematchLogoBack;
	public Image MyMenuLogoBack;
	public Image MyMatchLogoBack;
	public Image AwayMatchLogoback;
	public Image ResultLogoBack_p1;
	public Image AwayLogoBack;
	/// <summary>
	/// Needs at least four sprites, one for each level band chosen in SetLogoBack.
	/// </summary>
	[SerializeField] public Sprite[] AllLogoBack;
	public GameObject VolleyBallOffer;
	/// <summary>
	/// Reset to zero when the cards tab opens, at the same time NewCardNotif is hidden.
	/// </summary>
	public int newCardCount;
	public Text NewCardCountTxt;
	public GameObject NewCardNotif,  SingletShowofObj;
	[SerializeField] public DownBtn Downbtn;

	/// <summary>
	/// Picks a logo background for each side by level band: below 4 uses sprite 0, 4 to 9 sprite 1,
	/// 10 to 19 sprite 2, and 20 or more sprite 3. A level-12 player against a level-3 opponent
	/// gets sprite 2 on the four own-side images and sprite 0 on the three away images.
	/// </summary>
	public void SetLogoBack(int mylevel, int awaylevel)
	{
		if (mylevel < 4)
		{
			MyPrematchLogoBack.sprite = AllLogoBack[0];
			MyMatchLogoBack.sprite = AllLogoBack[0];
			MyMenuLogoBack.sprite = AllLogoBack[0];
			ResultLogoBack_p1.sprite = AllLogoBack[0];
		}
		else if (mylevel < 10)
		{
			MyPrematchLogoBack.sprite = AllLogoBack[1];
			MyMatchLogoBack.sprite = AllLogoBack[1];
			MyMenuLogoBack.sprite = AllLogoBack[1];
			ResultLogoBack_p1.sprite = AllLogoBack[1];
		}
		else if (mylevel < 20)
		{
			MyPrematchLogoBack.sprite = AllLogoBack[2];
			MyMatchLogoBack.sprite = AllLogoBack[2];
			MyMenuLogoBack.sprite = AllLogoBack[2];
			ResultLogoBack_p1.sprite = AllLogoBack[2];
		}
		else if (mylevel >= 20)
		{
			MyPrematchLogoBack.sprite = AllLogoBack[3];
			MyMatchLogoBack.sprite = AllLogoBack[3];
			MyMenuLogoBack.sprite = AllLogoBack[3];
			ResultLogoBack_p1.sprite = AllLogoBack[3];
		}
		if (awaylevel < 4)
		{
			AwayMatchLogoback.sprite = AllLogoBack[0];
			AwayPrematchLogoBack.sprite = AllLogoBack[0];
			AwayLogoBack.sprite = AllLogoBack[0];
		}
		else if (awaylevel < 10)
		{
			AwayMatchLogoback.sprite = AllLogoBack[1];
			AwayPrematchLogoBack.sprite = AllLogoBack[1];
			AwayLogoBack.sprite = AllLogoBack[1];

		}
		else if (awaylevel < 20)
		{
			AwayMatchLogoback.sprite = AllLogoBack[2];
			AwayPrematchLogoBack.sprite = AllLogoBack[2];
			AwayLogoBack.sprite = AllLogoBack[2];

		}
		else if (awaylevel >= 20)
		{
			AwayMatchLogoback.sprite = AllLogoBack[3];
			AwayPrematchLogoBack.sprite = AllLogoBack[3];
			AwayLogoBack.sprite = AllLogoBack[3];
		}
	}

	public Animator LeagueAnim;
	public ParticleSystem pointPar;
	public GameObject LockLoading;
	public DailyLogin DailyRewardWin;
	public GameObject PackPanel;
	public bool IsReward;
	public bool en;

	public void ActiveMenuBtn()
	{
		// LastGetReward is read as Unix seconds and shifted by 12600 seconds before its calendar
		// date is compared with today's. The gift badge therefore shows once per day in that
		// shifted time, and only when giftgived is 0 and onboarding has reached 8.
		LastGetRewardDate = new DateTime(1970, 1, 1, 0, 0, 0)
							 .AddSeconds((LocalDataCtrl.ins.Profile.LastGetReward.GetInt() + 12600));
		if (LastGetRewardDate.Date != LocaldataCtrl.NowDate.Date && PlayerPrefs.GetInt("giftgived", 1) == 0 && PlayerPrefs.GetInt("OnBoardingLevel", -1) >= 8)
		{
			EncryptDecrypt.ins.Shopcontroler.DailyGiftNotif.SetActive(true);
		}


		// A player under level 3 whose onboarding is below 8 resumes training. Below 6 restarts
		// the first training match, 7 ends training, and the remaining case, 6, starts the second
		// training match. A missing key reads as -1, so a new player lands in the first branch.
		if (LocaldataCtrl.Profile.level.GetInt() < 3 && PlayerPrefs.GetInt("OnBoardingLevel", -1) < 8)
		{
			if (PlayerPrefs.GetInt("OnBoardingLevel", -1) < 6)
			{
				SquenceControler.ins.IsTrainMatch = true;
				OnBoarding.Ins.CheckTrainData();
			}
			else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 7)
			{
				OnBoarding.Ins.TrainEnd();
			}
			else
			{

				SquenceControler.ins.IsTrainMatch = false;
				SquenceControler.ins.IsTrainMatch2 = true;
				OnBoarding.Ins.CheckTrainData();
			}
		}
		if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 8)
		{
			OnBoarding.Ins.TrainCampObj.SetActive(false);
		}

		// Stage 6 disables the grand prize button and hides exhibition while the help runs.
		// Outside stages 6 and 7, players under level 2 see exhibition disabled, and everyone else
		// gets it enabled.
		if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 6)
		{
			GrandBtn.enabled = false;
			GrandBtnIm.sprite = DeaciveBtnSP;
			ExhibionBtn.gameObject.SetActive(false);
			OnBoarding.Ins.ShowHelpTrainMatch();
		}
		else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 7)
		{
			OnBoarding.Ins.TrainEnd();
		}
		else if (LocaldataCtrl.Profile.level.GetInt() < 2)
		{
			GrandBtn.enabled = true;
			GrandBtnIm.sprite = GrandBtnActiveSp;
			ExhibionBtn.gameObject.SetActive(true);
			ExhibionBtn.enabled = false;
			ExhibionIm.sprite = DeaciveBtnSP;
		}
		else
		{
			ExhibionBtn.enabled = true;
			ExhibionIm.sprite = ExhibitionActiveSp;

		}

		if (PlayerPrefs.GetInt("OnBoardingLevel", -1) >= 7)
		{
			// NextDailyGive is a Unix time in seconds. More than a day (86400 s) past it resets
			// the daily rewards, any later time opens the daily window, and before it the
			// main-menu offer shows after one second. A missing key reads 0, so the reset branch
			// runs.
			if (LocaldataCtrl.NowUnix > PlayerPrefs.GetInt("NextDailyGive", 0) + 86400)
			{
				DailyRewardWin.ResetDaily();
			}
			else if (PlayerPrefs.GetInt("NextDailyGive", 0) < LocaldataCtrl.NowUnix)
			{
				DailyRewardWin.gameObject.SetActive(true);
			}
			else
			{
				OfferManager.ins.Invoke("ShowMainMenuOffer", 1f);
			}

		}
		// The daily discount button is only switched on here, for the vale and BigFish segments;
		// nothing in this method hides it.
		if (Segmenation.ins.MySegment == Segmenation.MyType.vale || Segmenation.ins.MySegment == Segmenation.MyType.BigFish)
		{
			DailyDiscountBtn.SetActive(true);
		}
	}
	/// <summary>
	/// Hides the show-off object and makes sure this menu object is active again.
	/// </summary>
	public void DisableSingletShowoff()
	{
		SingletShowofObj.SetActive(false);
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Fetches the AudioSource that every menu sound here plays through. It also resets the
	/// GardanShekanan level to -1, starts on the match tab, and sets en when LocalDataCtrl reports
	/// English.
	/// </summary>
	private void NowStart()
	{
		AS = GetComponent<AudioSource>();
		GardanShekanan.level = -1;
		CurMenu = MenuType.Match;
		if (LocaldataCtrl.NowLanguage == LocalDataCtrl.Lang.EN)
		{
			ins.en = true;

		}
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Level 3 or below draws a random new-player tip, and higher levels draw a pro tip.
	/// Random.Range with int arguments excludes its upper bound, so the index stays inside the
	/// array.
	/// </summary>
	public void SetFirstMessage(int level)
	{
		if (level <= 3)
		{
			LoadingMsgText.text = NewUserMassage[Random.Range(0, NewUserMassage.Length)];
		}
		else
		{
			LoadingMsgText.text = ProUserMassage[Random.Range(0, ProUserMassage.Length)];

		}
	}

	public void OpenPack()
	{
		AS.Play();
		// JustAddCur is set to false before the pack opener object is activated.
		MenuPackOpener.JustAddCur = false;
		MenuPackOpener.gameObject.SetActive(true);
	}
	public void StartMenu()
	{
		ShowMainMenu();
	}
	private void CheckGiftNotif()
	{
	}
	public GameObject ExibitionPar, GrandPar;
	public bool CanAddPoint;
	public int AddpointCount;
	public void ShowPoimPar()
	{

	}
	int pointAddFactor;
	int p;
	public int pointdef;
	int counter;
	public AudioClip AddPointSFX;
	public AudioClip MenuluanchSfx;
	public Sprite GrandBtnActiveSp, ExhibitionActiveSp, DeaciveBtnSP;
	public Button GrandBtn, ExhibionBtn;
	public Image GrandBtnIm, ExhibionIm;

	public GameObject GrandNotif;
	DateTime LastGetRewardDate;

	public Text ShopCoinTxt;

	int shopadcoin;

	/// <summary>
	/// Each tick adds pointAddFactor to the shown point total and reschedules itself 0.2 s later
	/// until counter reaches zero. With finalpointCount 30, ShowMainMenu sets counter to 3, factor
	/// to 10 and pointdef to 30 below the profile point, so the text climbs back in three steps.
	/// </summary>
	void addpoint()
	{
		counter--;
		pointdef += pointAddFactor;
		GamerDatapanel.PointTxt.text = pointdef.ToString();
		if (counter > 0)
		{
			this.Invoke("addpoint", 0.2f);
		}
	}

	/// <summary>
	/// The tab currently showing; the Show...Menu methods compare against it so they skip reopening
	/// the same tab.
	/// </summary>
	public MenuType CurMenu;
	public void ShowMainMenu()
	{
		AS.PlayOneShot(MenuluanchSfx);
		PackManager.ins.AddPackInMenu();
		GardanShekanan.CheckTime(LocaldataCtrl.NowDate);
		Downbtn.gameObject.SetActive(true);
		GamerDatapanel.gameObject.SetActive(true);
		GrandBtn.enabled = true;
		GrandBtnIm.sprite = GrandBtnActiveSp;
		ExhibionBtn.gameObject.SetActive(true);
		ExhibionBtn.enabled = true;
		ExhibionBtn.image.sprite = ExhibitionActiveSp;
		Downbtn.ChangeBtn(2);
		// Set when a match result granted points and cleared here, so the animation plays once.
		// The first tick waits one second while the league animation starts.
		if (CanAddPoint)
		{
			counter = 3;

			pointAddFactor = EndGamewindow.finalpointCount / 3;
			LeagueAnim.PlayInFixedTime("add point", 0, 0);
			pointdef = LocaldataCtrl.Profile.Point.GetInt() - EndGamewindow.finalpointCount;
			pointPar.Play();
			CanAddPoint = false;
			this.Invoke("addpoint", 1f);
			AS.PlayOneShot(AddPointSFX);
		}
		MainMenu.SetActive(true);

		// Other panels are hidden only when coming back from another tab; from the match tab they
		// stay as they are.
		if (CurMenu != MenuType.Match)
		{
			CurMenu = MenuType.Match;
			CardsMenu.SetActive(false);
			ShopPanel.SetActive(false);
			TecMenu.SetActive(false);
			EventMenu.SetActive(false);
			if (InGardan)
			{
				InGardan = false;
				MainMenu.SetActive(true);
			}
			ShopPanel.SetActive(false);
			PrematchMenu.SetActive(false);
			TecMenu.SetActive(false);
		}


		// Onboarding stages 3 to 6 each trigger their OnBoarding step. Stage 3 also calls
		// AddPack(10) every time the menu opens while the stage is still 3.
		if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 3)
		{
			PackManager.ins.AddPack(10);
			OnBoarding.Ins.ShowPackHelp();
		}
		else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 4)
		{
			OnBoarding.Ins.ShowTrainHelp();
		}
		else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 5)
		{

			// At stage 5, training ends only once the profile has at least one Mypower entry;
			// otherwise the coach shows again.
			if (LocalDataCtrl.ins.Profile.Mypower.Count > 0)
			{
				OnBoarding.Ins.TrainEnd();
			}
			else
			{
				OnBoarding.Ins.ShowCoach();

			}
		}
		else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 6)
		{
			OnBoarding.Ins.TrainEnd();
		}
		if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 7)
		{
			OnBoarding.Ins.TrainEnd();
		}
		else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) >= 8)
		{
			OnBoarding.Ins.TrainCampObj.SetActive(false);
			if (LocalDataCtrl.ins.Profile.level.GetInt() < 3)
			{
				GrandNotif.SetActive(true);
			}
		}

		// Stage 2 reopens the coach while fewer than three Mypower entries exist.
		if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 2)
		{
			if (LocalDataCtrl.ins.Profile.Mypower.Count < 3)
			{
				OnBoarding.Ins.ShowCoach();
			}
		}
	}

	public MessageContrlloer MessageMenu;
	public void ShowMessageMenu()
	{
		// The sound plays at once, while the panel opens 0.3 s later through Invoke by name.
		this.Invoke("ShowMessageNow", 0.3f);
		AS.Play();
	}
	void ShowMessageNow()
	{
		MessageMenu.gameObject.SetActive(true);
	}

	public void ShowPrematchNow()
	{
		GrandNotif.SetActive(false);
		PrematchMenu.SetActive(true);
	}

	/// <summary>
	/// Maps button ids to a mode. 0 and 3 mean exhibition, and 3 also sends a Challenge:MatchBtn
	/// analytics event. 1 is GardanShekanan and 2 is GrandPrize. Any other id keeps the previous
	/// mode but still opens the prematch menu after 0.3 s.
	/// </summary>
	public void ShowPrematchMenu(int id)
	{
		AS.Play();
		if (id == 0)
		{
			gameMode = GameMode.Exibition;

		}
		else if (id == 1)
		{
			gameMode = GameMode.GardanShekanan;
		}
		else if (id == 2)
		{
			gameMode = GameMode.GrandPrize;

		}
		else if (id == 3)
		{
			gameMode = GameMode.Exibition;
			GameAnalytics.NewDesignEvent("Challenge:MatchBtn");
		}
		this.Invoke("ShowPrematchNow", 0.3f);
	}

	public void ShowGrandMenu()
	{
		AS.Play();
		// ShowGrandPrize activates the GrandPrize panel 0.3 s later.
		this.Invoke("ShowGrandPrize", 0.3f);
		gameMode = GameMode.GardanShekanan;
		GrandNotif.SetActive(false);
	}
	public void ShowGardanShekanan()
	{
		gameMode = GameMode.GardanShekanan;
		AS.Play();
		this.Invoke("ShowGardan", 0.3f);
		// FindOneTeam is called immediately, before the panel opens 0.3 s later.
		EncryptDecrypt.ins.FindOneTeam();

	}
	int r;



	public void ShowCardsMenu()
	{
		if (CurMenu != MenuType.Cards)
		{
			AS.PlayOneShot(MenuluanchSfx);
			// Opening the cards tab also clears the new-card badge and its counter.
			NewCardNotif.SetActive(false);
			newCardCount = 0;
			CurMenu = MenuType.Cards;
			Downbtn.ChangeBtn(3);
			CardsMenu.SetActive(true);
			TecMenu.SetActive(false);
			EventMenu.SetActive(false);
			ShopPanel.SetActive(false);
			MainMenu.SetActive(false);
		}
		if (PlayerPrefs.GetInt("OnBoardingLevel", 0) == 4)
		{
			OnBoarding.Ins.ShowTrainHelp2();
		}
	}
	public void ShowEventMenu()
	{
		if (CurMenu != MenuType.Event)
		{
			AS.PlayOneShot(MenuluanchSfx);
			Downbtn.ChangeBtn(0);
			CurMenu = MenuType.Event;
			EventMenu.SetActive(true);
			ShopPanel.SetActive(false);
			CardsMenu.SetActive(false);
			TecMenu.SetActive(false);
		}
	}

	public void ShowShopMenu()
	{
		// Ignored while the pack opener is open.
		if (!MenuPackOpener.gameObject.activeSelf)
		{
			Downbtn.ChangeBtn(4);
			// The ad coin amount is 100 plus 20 per level, capped at 300: level 5 gives 200, and
			// level 12 would give 340, which is cut to 300.
			shopadcoin = 100 + LocalDataCtrl.ins.Profile.level.GetInt() * 20; if (shopadcoin > 300)
			{
				shopadcoin = 300;
			}
			if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
			{
				// When GoldenTime is above 1 the amount is shown twice, for example 200+200.
				ShopCoinTxt.text = shopadcoin.ToString() + "+" + shopadcoin.ToString();
			}
			else
			{
				ShopCoinTxt.text = shopadcoin.ToString();

			}
			if (CurMenu != MenuType.Shop)
			{
				AS.PlayOneShot(MenuluanchSfx);
				CurMenu = MenuType.Shop;
				CardsMenu.SetActive(false);
				ShopPanel.SetActive(true);
				TecMenu.SetActive(false);
				EventMenu.SetActive(false);
				MainMenu.SetActive(false);
			}
		}

	}

	public void ShowTecMenu()
	{
		if (CurMenu != MenuType.Tec)
		{
			AS.PlayOneShot(MenuluanchSfx);
			CurMenu = MenuType.Tec;
			Downbtn.ChangeBtn(1);
			CardsMenu.SetActive(false);
			ShopPanel.SetActive(false);
			TecMenu.SetActive(true);
			EventMenu.SetActive(false);
			MainMenu.SetActive(false);

		}

	}

	void ShowGrandPrize()
	{
		// Both ShowGrandPrize and ShowGardan set InGardan; ShowMainMenu clears it when returning
		// from another tab.
		InGardan = true;

		GrandPrize.SetActive(true);
	}
	void ShowGardan()
	{
		InGardan = true;
		GardanShekanan.gameObject.SetActive(true);
	}

	public void ShowEditdeck()
	{
		GrandNotif.SetActive(false);
		AS.Play();
		// Marks that deck editing started and closes the prematch menu.
		InEditDeck = true;
		PrematchMenu.SetActive(false);
	}
	public enum MenuType { Match, Cards, Shop, Tec, Event }
}
