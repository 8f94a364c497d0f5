/*
 * When the end-of-match window is enabled, it hides every bonus panel left over from the last
 * showing, fills in names and logos for the current mode, and then calls Result with the
 * controller's two scores. Result advances the daily challenge and the match pack, then works out
 * coin, energy, point and cup totals for the outcome: training match, draw, win or loss in
 * Exhibition, or a Grand Prize stage. It also sets captions, sounds and panels, and passes the
 * totals to GamerDatapanel.AddEndMatchCur. The three Give*Reward button handlers pay out the
 * GetCoin, GetEnergy or GetPoint amount that Result stored for the same match a second time.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
public class EndGameWindow : MonoBehaviour {
	public Text CoinTxt;
	public Text CupTxt;
	public Text CaptionTxt;
	public Text P1NameTxt;
	public Text P2NameTxt;
	public Text ExtraCoinTxt;
	public Text ExtraCupTxt;
	public Text PointTxt;
	public Text ExtraPointTxt;
	public Text EnergyTxt;
	public Text ExtraEnergyTxt;
	public Text CoachCoinTxt;
	public Text CoachEnergyTxt;
	public Text CoachPointTxt;
	public GameObject PackPanel;
	public Image p1Logo;
	public Image p2Logo;
	public Image PackImage;
	public Text P1ResultTxt;
	public Text P2ResultTxt;
	public Sprite[] allpackSp;
	public GameController gamecontroller;
	public GameObject CoachReward;
	public GameObject DoublePointObj;
	public GameObject DoubleEnergyObj;
	public GameObject DoubleCoinObj;
	public GameObject Exibition_WinPar;
	public GameObject Grand_WinPar;
	/// <summary>
	/// Per-match base totals. Result zeroes them, then sets them, and the Give*Reward handlers read
	/// them, so a handler pays out whatever Result last computed.
	/// </summary>
	private int GetCoin = 0;
	private int GetEnergy = 0;
	private int GetPoint = 0;
	private int GetCup = 0;
	/// <summary>
	/// Coach bonus shares, each a percentage of the matching base total. Result sets them only on
	/// an Exhibition win, and clamps each to at least 1 there.
	/// </summary>
	private int CoachCoin = 0;
	private int CoachEnergy = 0;
	private int CoachPoint = 0;
	/// <summary>
	/// Passed to AddEndMatchCur as 0 or 1. An Exhibition win gives win = 1, a loss gives lose = 1,
	/// and a draw or training match leaves both at 0.
	/// </summary>
	private int win = 0;
	private int lose = 0;
	private int mypoint = 0;
	/// <summary>
	/// OnEnable sets this to false for an ordinary Exhibition match, and Result's empty-slot check
	/// may then set it to true. Once the check sets it, nothing in Result clears it again.
	/// </summary>
	public bool CanGetPack = false;
	public AudioClip winSfx;
	public AudioClip LoseSfx;
	public AudioClip DrawSfx;
	AudioSource AS;
	/// <summary>
	/// GivePointReward adds its bonus to this running count.
	/// </summary>
	public int finalpointCount;
	/// <summary>
	/// Hides the offer first, so it can be used only once per showing, then adds GetCoin to the
	/// server a second time. For example, a 10-point win has GetCoin = 100 + 150 = 250, so pressing
	/// the button adds another 250.
	/// </summary>
	public void GiveCoinReward()
	{
		DoubleCoinObj.SetActive(false);
		EncryptDecrypt.ins.AddCoinToServer(GetCoin);
		ExtraCoinTxt.text = "+" + GetCoin.ToString();
		ExtraCoinTxt.gameObject.SetActive(true);
	}
	/// <summary>
	/// Works like GiveCoinReward but for GetEnergy. For example, a win scored 10 or more has
	/// GetEnergy capped at 15, so the button adds another 15.
	/// </summary>
	public void GiveEnergyReward()
	{
		DoubleEnergyObj.SetActive(false);
		EncryptDecrypt.ins.AddEnergyToServer(GetEnergy);
		ExtraEnergyTxt.gameObject.SetActive(true);
		ExtraEnergyTxt.text = "+" + GetEnergy.ToString();
	}
	/// <summary>
	/// Adds the point bonus in three places: finalpointCount, the server, and the menu pack opener.
	/// JustAddCur is set on the pack opener before JustAddPoint is called.
	/// </summary>
	public void GivePointReward()
	{
		finalpointCount = finalpointCount + GetPoint;
		DoublePointObj.SetActive(false);
		EncryptDecrypt.ins.AddPoint(GetPoint);
		GuiManager.ins.MenuPackOpener.JustAddCur = true;
		GuiManager.ins.MenuPackOpener.JustAddPoint(GetPoint);
		ExtraPointTxt.gameObject.SetActive(true);
		ExtraPointTxt.text = "+" + GetPoint.ToString();
	}
	/// <summary>
	/// Bonus texts and double-offer buttons are all hidden first, so nothing from the previous
	/// match stays visible. Result runs last, so its choices override this method's, such as
	/// turning PackPanel back off.
	/// </summary>
	void OnEnable()
	{
		CoachReward.SetActive(false);
		Exibition_WinPar.SetActive(false);
		Grand_WinPar.SetActive(false);
		ExtraCoinTxt.gameObject.SetActive(false);
		ExtraEnergyTxt.gameObject.SetActive(false);
		ExtraPointTxt.gameObject.SetActive(false);
		DoubleEnergyObj.SetActive(false);
		DoublePointObj.SetActive(false);
		DoubleCoinObj.SetActive(false);
		// The AudioSource is looked up only once and then reused on later enables. Result's
		// PlayOneShot calls need it to be set.
		if (AS == null)
		{
			AS = GetComponent<AudioSource>();
		}
		// StartCoroutine with a string runs a method of that name on SquenceControler, so the
		// string has to match its method name exactly.
		SquenceControler.ins.StartCoroutine("AnalayticCompeletExibition");
		Assets.SimpleAndroidNotifications.LocalNotification.Ins.InitNotification();
		GuiManager.ins.CurMenu = GuiManager.MenuType.Shop;
		// Sets normal game speed again, in case time was slowed or paused before the window
		// opened.
		Time.timeScale = 1;
		CupTxt.transform.parent.gameObject.SetActive(false);
		CoinTxt.transform.parent.gameObject.SetActive(false);
		PointTxt.transform.parent.gameObject.SetActive(false);
		EnergyTxt.transform.parent.gameObject.SetActive(false);
		PackManager.ins.PackAddedToMenu = false;
		ExtraCoinTxt.text = "";
		ExtraEnergyTxt.text = "";
		ExtraPointTxt.text = "";
		PackPanel.gameObject.SetActive(false);
		PackPanel.SetActive(false);
		// In Exhibition, both players' names and logos are filled in, and each LogoId must be a
		// valid index into gamecontroller.AllLogoSp.
		if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition)
		{
			if (SquenceControler.ins.IsTrainMatch)
			{
				//trainmatch
				CanGetPack = true;
				P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
				P2NameTxt.text = SquenceControler.ins.TrainProfile.name.GetString();
				CoinTxt.transform.parent.gameObject.SetActive(true);
				PackPanel.gameObject.SetActive(true);
				p1Logo.sprite = gamecontroller.AllLogoSp[LocalDataCtrl.ins.Profile.LogoId.GetInt()];
				p2Logo.sprite = gamecontroller.AllLogoSp[SquenceControler.ins.TrainProfile.LogoId.GetInt()];
				CupTxt.transform.parent.gameObject.SetActive(false);
				// Each training match stores a different onboarding level: 3 after the first and 7
				// after the second.
				PlayerPrefs.SetInt("OnBoardingLevel", 3);
				DoubleEnergyObj.SetActive(false);
				DoublePointObj.SetActive(false);
				DoubleCoinObj.SetActive(false);
				GameAnalytics.NewDesignEvent("OnBoarding:TrainMatch1Compelte");
			}
			else if (SquenceControler.ins.IsTrainMatch2)
			{
				DoubleEnergyObj.SetActive(false);
				DoublePointObj.SetActive(false);
				DoubleCoinObj.SetActive(false);
				//trainmatch
				CanGetPack = true;
				P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
				P2NameTxt.text = SquenceControler.ins.TrainProfile.name.GetString();
				CoinTxt.transform.parent.gameObject.SetActive(true);
				PackPanel.gameObject.SetActive(true);
				p1Logo.sprite = gamecontroller.AllLogoSp[LocalDataCtrl.ins.Profile.LogoId.GetInt()];
				p2Logo.sprite = gamecontroller.AllLogoSp[SquenceControler.ins.TrainProfile.LogoId.GetInt()];
				CupTxt.transform.parent.gameObject.SetActive(false);
				PlayerPrefs.SetInt("OnBoardingLevel", 7);
				GameAnalytics.NewDesignEvent("OnBoarding:TrainMatch2Compelte");
			}
			else
			{
				CanGetPack = false;
				P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
				P2NameTxt.text = SquenceControler.ins.OpponentProfile.Profile.name.GetString();
				CoinTxt.transform.parent.gameObject.SetActive(true);
				PackPanel.gameObject.SetActive(true);
				p1Logo.sprite = gamecontroller.AllLogoSp[LocalDataCtrl.ins.Profile.LogoId.GetInt()];
				p2Logo.sprite = gamecontroller.AllLogoSp[SquenceControler.ins.OpponentProfile.Profile.LogoId.GetInt()];
			}
		}
		else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)
		{
			// Grand Prize fills in only player 1's name and logo. Player 2's fields keep whatever
			// they already held.
			P1NameTxt.text = LocalDataCtrl.ins.Profile.name.GetString();
			p1Logo.sprite = gamecontroller.AllLogoSp[LocalDataCtrl.ins.Profile.LogoId.GetInt()];
		}
		Result(gamecontroller.P1point, gamecontroller.p2point);
	}
	/// <summary>
	/// Works out and shows the rewards for the outcome. In Exhibition it hands them to
	/// GamerDatapanel.AddEndMatchCur with the GoldenTime multiplier applied. It also advances the
	/// daily challenge that matches the stored LastChalenge type.
	/// </summary>
	public void Result(int P1Point, int P2Point)
	{
		// The challenge type is read from PlayerPrefs, with "match" as the default. "match" counts
		// 1 for every match, "win" counts 1 only when player 1 scores strictly more, and
		// "tecpoint" adds player 1's score. Any other stored value advances nothing.
		if (PlayerPrefs.GetString("LastChalenge", "match") == "match")
		{
			ChallegeManager.ins.UpdateChallenge(1);
		}
		else if (PlayerPrefs.GetString("LastChalenge", "match") == "win")
		{
			if (P1Point > P2Point)
				ChallegeManager.ins.UpdateChallenge(1);
		}
		else if (PlayerPrefs.GetString("LastChalenge", "match") == "tecpoint")
		{
			ChallegeManager.ins.UpdateChallenge(P1Point);
		}
		// Every match played fills the match pack by one.
		GuiManager.ins.PreMatchWin.MatchpackPanel.Progress(1);
		// All totals are cleared before the branches set them, so an outcome that leaves one
		// untouched reports 0 instead of the previous match's value. finalpointCount was set by
		// SquenceControler.EndMatch for this match.
		CoachPoint = 0;
		CoachEnergy = 0;
		CoachCoin = 0;
		GetCoin = 0;
		GetEnergy = 0;
		GetCup = 0;
		GetPoint = 0;

		P1ResultTxt.text = P1Point.ToString();
		P2ResultTxt.text = P2Point.ToString();
		ExtraCoinTxt.text = "";
		ExtraCupTxt.text = "";
		win = 0;
		lose = 0;
		if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition)
		{
			// Both training matches count as wins whatever the score. They give a fixed 500 coins,
			// 15 energy, pack sprite 0 and +10 xp. They are reported with win and lose both 0, and
			// with no GoldenTime multiplier and no coach share.
			if (SquenceControler.ins.IsTrainMatch || SquenceControler.ins.IsTrainMatch2)
			{
				if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
				{
					CaptionTxt.text = "WIN!";
				}
				else
				{
					CaptionTxt.text = "پیروزی";
				}
				GetCoin = 500;
				GetCup = 0;
				CoinTxt.text = "+" + GetCoin.ToString();
				ExtraCoinTxt.text = "";

				GetEnergy = 15;
				EnergyTxt.text = "+" + GetEnergy.ToString();
				EnergyTxt.transform.parent.gameObject.SetActive(true);
				PackImage.sprite = allpackSp[0];
				PackPanel.gameObject.SetActive(true);

				if (SquenceControler.ins.IsTrainMatch)
				{
					//traimmatch1
					PackManager.ins.AddPack(10);
				}
				else
				{
					//traimmatch2
					PackManager.ins.AddPack(0);
				}
				LocalDataCtrl.ins.Profile.xp.Set(LocalDataCtrl.ins.Profile.xp.GetInt() + 10);
				Exibition_WinPar.SetActive(true);
				CanGetPack = true;
				AS.PlayOneShot(winSfx);
				GuiManager.ins.GamerDatapanel.AddEndMatchCur(GetCoin, 0, win, lose, P1Point, GetEnergy,0);
			}
			else
			{
				// Exhibition draw: coins are 50 + 3 × score, so a 2–2 draw gives 56. Energy is 2,
				// and points are 15, or 30 in GoldenTime. Cups stay 0.
				if (P1Point == P2Point)
				{
					PackPanel.gameObject.SetActive(false);
					EncryptDecrypt.ins.LastGameWin = "DrawMatch";
					if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
					{
						CaptionTxt.text = "DRAW!";
					}
					else
					{
						CaptionTxt.text = "مساوی!";
					}
					PointTxt.transform.parent.gameObject.SetActive(true);
					PointTxt.text = "+15";
					GetCoin = 50 + (P1Point * 3);
					// A stored GoldenTime value above 1 counts as GoldenTime. The Extra texts then
					// show a second copy of each base amount, and AddEndMatchCur multiplies the
					// coin, cup and energy totals by the stored value.
					if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
					{
						ExtraCoinTxt.text = "+" + GetCoin.ToString();
						ExtraCupTxt.text = "+" + GetCup.ToString();
						ExtraEnergyTxt.text = "+2";
						ExtraPointTxt.text = "+15";
						ExtraCoinTxt.gameObject.SetActive(true);
						ExtraEnergyTxt.gameObject.SetActive(true);
						ExtraPointTxt.gameObject.SetActive(true);
						GetPoint = 30;
					}
					else
					{
						ExtraCoinTxt.text = "";
						ExtraCupTxt.text = "";
						ExtraEnergyTxt.text = "";
						ExtraPointTxt.text = "";
						GetPoint = 15;
					}
					AS.PlayOneShot(DrawSfx);
					GetEnergy = 2;
					EnergyTxt.text = "+2";
					EnergyTxt.transform.parent.gameObject.SetActive(true);
					GuiManager.ins.CanAddPoint = true;
					CoinTxt.transform.parent.gameObject.SetActive(true);
					CoinTxt.text = "+" + GetCoin.ToString();
					// A draw is neither a win nor a loss.
					win = 0;
					gamecontroller.WinLastGame = false;
				}
				else if (P1Point > P2Point)
				{
					gamecontroller.WinLastGame = true;
					// Outside GoldenTime, one of the three double offers is picked at random with
					// equal odds: 0–9 energy, 10–19 points, 20–29 coin.
					if (PlayerPrefs.GetInt("GoldenTime", 1) <= 1)
					{
						int rnd = UnityEngine.Random.Range(0, 30);
						if (rnd < 10)
						{
							DoubleEnergyObj.SetActive(true);
						}
						else if (rnd < 20)
						{
							DoublePointObj.SetActive(true);
						}
						else
						{
							DoubleCoinObj.SetActive(true);
						}
					}
					CoachReward.SetActive(true);
					if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
					{
						CaptionTxt.text = "WIN!";
					}
					else
					{
						CaptionTxt.text = "پیروزی";
					}
					Exibition_WinPar.SetActive(true);
					EnergyTxt.transform.parent.gameObject.SetActive(true);
					AS.PlayOneShot(winSfx);
					// Coins are 100 + 15 × score, capped at 1500. A score of 10 gives 250, 93
					// gives 1495, and 94 or more hits the cap.
					GetCoin = 100 + (P1Point * 15);
					if (GetCoin > 1500)
					{
						GetCoin = 1500;
					}
					// The coach share is Coach_Reward percent of the base, rounded and at least 1.
					// For example, 250 coins with Coach_Reward 20 gives 50.
					CoachCoin = Mathf.RoundToInt(GetCoin * (LocalDataCtrl.ins.Profile.Coach.Coach_Reward / 100.0f));
					if (CoachCoin <= 1)
					{
						CoachCoin = 1;
					}
					CoachCoinTxt.text = "+" + CoachCoin.ToString();
					CoinTxt.text = "+" + GetCoin.ToString();

					// Energy is 5 + score, capped at 15, so any score of 10 or more gives 15.
					GetEnergy = 5 + P1Point;
					if (GetEnergy > 15)
					{
						GetEnergy = 15;
					}
					EnergyTxt.text = "+" + GetEnergy.ToString();
					CoachEnergy = Mathf.RoundToInt(GetEnergy * (LocalDataCtrl.ins.Profile.Coach.Coach_Reward / 100.0f));
					if (CoachEnergy <= 1)
					{
						CoachEnergy = 1;
					}
					CoachEnergyTxt.text = "+" + CoachEnergy.ToString();

					PointTxt.transform.parent.gameObject.SetActive(true);
					// Points are a fixed 30 on a win. The coach share is figured on them the same
					// way as for coin and energy, so Coach_Reward 20 gives 6.
					GetPoint = 30;
					PointTxt.text = "+30";
					CoachPoint = Mathf.RoundToInt(GetPoint * (LocalDataCtrl.ins.Profile.Coach.Coach_Reward / 100.0f));
					if (CoachPoint <= 1)
					{
						CoachPoint = 1;
					}
					CoachPointTxt.text = "+" + CoachPoint.ToString();

					// Cups are 9 × player 1's score, so a 10-point win gives 90.
					GetCup = P1Point * 9;
					CupTxt.text = "+" + GetCup.ToString();
					CupTxt.transform.parent.gameObject.SetActive(true);
					EncryptDecrypt.ins.LastGameWin = "WinMatch";
					GuiManager.ins.CanAddPoint = true;
					CoinTxt.transform.parent.gameObject.SetActive(true);
					if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
					{
						ExtraCoinTxt.text = "+" + GetCoin.ToString();
						ExtraCupTxt.text = "+" + GetCup.ToString();
						ExtraEnergyTxt.text = "+" + GetEnergy.ToString();
						ExtraPointTxt.text = "+30";
						ExtraCoinTxt.gameObject.SetActive(true);
						ExtraEnergyTxt.gameObject.SetActive(true);
						ExtraPointTxt.gameObject.SetActive(true);
					}
					else
					{
						ExtraCoinTxt.text = "";
						ExtraCupTxt.text = "";
						ExtraEnergyTxt.text = "";
						ExtraPointTxt.text = "";
					}
					// A pack is offered when at least one of the first four slots in
					// PackManager.AllSlot is empty. AllSlot must have at least four entries.
					for (int i = 0; i < 4; i++)
					{
						if (PackManager.ins.AllSlot[i].childCount <= 0)
						{
							CanGetPack = true;
						}
					}
					if (CanGetPack)
					{
						// The sprite and MenuPackId come from the same PackCycle entry, indexed by
						// the stored "Turn" value, which defaults to 0. The pack added is chosen
						// separately by GetMyCycle.
						PackImage.sprite = allpackSp[LocalDataCtrl.ins.PackCycle[PlayerPrefs.GetInt("Turn")]];
						PackManager.ins.MenuPackId = LocalDataCtrl.ins.PackCycle[PlayerPrefs.GetInt("Turn")];
						PackPanel.gameObject.SetActive(true);
						PackManager.ins.AddPack(LocalDataCtrl.ins.GetMyCycle());
					}
					else
					{
						PackPanel.gameObject.SetActive(false);
					}
					win = 1;
					lose = 0;
				}
				else if (P1Point < P2Point)
				{
					// Cups lost are 9 × the opponent's score, so a 0–3 loss gives −27. The value
					// is already negative, so the text gets no "+".
					GetCup = P2Point * -9;
					if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
					{
						CaptionTxt.text = "LOSE!";
					}
					else
					{
						CaptionTxt.text = "شکست";
					}
					GetCoin = 0;
					gamecontroller.WinLastGame = false;
					EncryptDecrypt.ins.LastGameWin = "LoseMatch";
					CupTxt.text = GetCup.ToString();
					CupTxt.transform.parent.gameObject.SetActive(true);
					CoinTxt.transform.parent.gameObject.SetActive(false);
					PackPanel.gameObject.SetActive(false);
					win = 0;
					lose = 1;
					EnergyTxt.transform.parent.gameObject.SetActive(false);
					// Zeroing the score here means AddEndMatchCur receives 0 for player 1's score
					// on a loss.
					P1Point = 0;
					AS.PlayOneShot(LoseSfx);
				}
				if (GetCoin > 2000)
				{
					DoubleCoinObj.SetActive(false);
				}
				if (GetEnergy > 100)
				{
					DoubleEnergyObj.SetActive(false);
				}
				if (GetPoint > 60)
				{
					DoublePointObj.SetActive(false);
				}
				// Coin, cup and energy are multiplied by GoldenTime before the coach shares are
				// added; points get only the coach share. For example, a 10–5 win with GoldenTime
				// 1 and Coach_Reward 20 reports 300 coins, 90 cups, 18 energy and 36 points. On a
				// loss, cups are multiplied too, so −27 becomes −54 in GoldenTime.
				GuiManager.ins.GamerDatapanel.AddEndMatchCur((GetCoin * PlayerPrefs.GetInt("GoldenTime", 1)) + CoachCoin, GetCup * PlayerPrefs.GetInt("GoldenTime", 1), win, lose, P1Point, (GetEnergy * PlayerPrefs.GetInt("GoldenTime", 1)) + CoachEnergy,GetPoint + CoachPoint);
			}

		}
		else if (GuiManager.ins.gameMode == GuiManager.GameMode.GrandPrize)
		{
			// Grand Prize draw: no coins or cups and no win or loss count. Only 2 energy and 15
			// points (30 in GoldenTime) are reported.
			if (P1Point == P2Point)
			{
				if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
				{
					CaptionTxt.text = "DRAW!";
				}
				else
				{
					CaptionTxt.text = "مساوی!";
				}
				PointTxt.transform.parent.gameObject.SetActive(true);
				PointTxt.text = "+15";
				if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
				{
					ExtraPointTxt.text = "+15";
					ExtraPointTxt.gameObject.SetActive(true);
					GetPoint = 30;
				}
				else
				{
					ExtraPointTxt.text = "";
					GetPoint = 15;
				}
				GuiManager.ins.CanAddPoint = true;
				AS.PlayOneShot(DrawSfx);

				EncryptDecrypt.ins.LastGameWin = "DrawMatch";
				GetEnergy = 2;
				EnergyTxt.text = "+2";
				EnergyTxt.transform.parent.gameObject.SetActive(true);
				CupTxt.transform.parent.gameObject.SetActive(false);
				CoinTxt.transform.parent.gameObject.SetActive(false);
				gamecontroller.WinLastGame = false;
				GuiManager.ins.GamerDatapanel.AddEndMatchCur(0, 0, 0, 0, P1Point, GetEnergy, GetPoint);
			}
			else if (P1Point > P2Point)
			{
				// Grand Prize win: energy follows the same 5 + score, capped at 15 rule as
				// Exhibition. Coins come from the current stage's NowReward rather than from the
				// score.
				gamecontroller.WinLastGame = true;
				EnergyTxt.text = "+5";
				PointTxt.text = "+30";
				PointTxt.transform.parent.gameObject.SetActive(true);
				GuiManager.ins.CanAddPoint = true;
				Grand_WinPar.SetActive(true);
				GetEnergy = 5 + P1Point;
				if (GetEnergy > 15)
				{
					GetEnergy = 15;
				}
				EnergyTxt.text = "+" + GetEnergy.ToString();
				AS.PlayOneShot(winSfx);
				if (PlayerPrefs.GetInt("GoldenTime", 1) > 1)
				{
					ExtraCoinTxt.text = "+" + SquenceControler.ins.grandPrize.NowReward.ToString();
					ExtraEnergyTxt.text = "+5";
					ExtraPointTxt.text = "+30";
					ExtraCoinTxt.gameObject.SetActive(true);
					ExtraEnergyTxt.gameObject.SetActive(true);
					ExtraPointTxt.gameObject.SetActive(true);
					GetPoint = 60;
				}
				else
				{
					ExtraCoinTxt.text = "";
					ExtraEnergyTxt.text = "";
					ExtraPointTxt.text = "";
					GetPoint = 30;
				}


				EncryptDecrypt.ins.LastGameWin = "WinMatch";
				if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
				{
					CaptionTxt.text = "WIN!";
				}
				else
				{
					CaptionTxt.text = "پیروزی";
				}
				CupTxt.transform.parent.gameObject.SetActive(false);
				CoinTxt.transform.parent.gameObject.SetActive(true);
				CoinTxt.text = "+" + SquenceControler.ins.grandPrize.NowReward.ToString();
				PackPanel.gameObject.SetActive(false);
				EnergyTxt.transform.parent.gameObject.SetActive(true);
				// The reward shown is paid before NextLevel moves NowReward to the next stage.
				GuiManager.ins.GamerDatapanel.AddEndMatchCur(SquenceControler.ins.grandPrize.NowReward * PlayerPrefs.GetInt("GoldenTime", 1), 0, 1, 0, P1Point, GetEnergy, 30);
				SquenceControler.ins.grandPrize.NextLevel();
			}
			else
			{
				AS.PlayOneShot(LoseSfx);
				// On a loss, the negative of the current NowReward is reported as the coin change,
				// and everything else is 0.
				GuiManager.ins.GamerDatapanel.AddEndMatchCur(SquenceControler.ins.grandPrize.NowReward * -1, 0, 0, 0, 0, 0, 0);
				EnergyTxt.transform.parent.gameObject.SetActive(false);
				gamecontroller.WinLastGame = false;
				CupTxt.transform.parent.gameObject.SetActive(false);
				CoinTxt.transform.parent.gameObject.SetActive(true);
				CoinTxt.text = "-" + SquenceControler.ins.grandPrize.MatchPrice.ToString();
				PackPanel.SetActive(false);
				if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
				{
					CaptionTxt.text = "LOSE!";
				}
				else
				{
					CaptionTxt.text = "شکست";
				}
				EncryptDecrypt.ins.LastGameWin = "LoseMatch";
			}
		}
	}
}
