/*
 * Decides which offer, rate or social window to show in the main menu and after a match, and keeps
 * offer rotation and timing in PlayerPrefs. ShowMainMenuOffer switches between the special and
 * card offers on each call through the LastMenuOffer key. It creates a new offer once the stored
 * end time has passed. ShowAfterMatchOffer hides the end-game window and runs ShowOneOffer two
 * seconds later, which picks a window from a random roll and the last match's result. Start
 * publishes the instance through the static ins field and flags both shop offers as shop offers.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class OfferManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it holds the last instance whose Start has run.
	/// </summary>
	public static OfferManager ins;

	public GameObject[] AllShopOffer;
	/// <summary>
	/// Seconds left until seven days after LastOfferSetTime, written by SetOffer.
	/// </summary>
	private int remaintime;
	private int h;
	private int m;
	private int s;
	private int d;
	private string h_str;
	private string M_str;
	private string S_str;
	public Text OfferTimeTxt;
	public GameObject MenuAdBtn;
	public SpecialOffer MenuSpecialOffer;
	public SpecialOffer MenuCardOffer;
	public SpecialOffer ShopSpecialOffer;
	public SpecialOffer ShopCardOffer;
	public SpecialOffer DailyDiscountOffer;
	public bool MustShow;
	public GameObject AdsOffer;
	public GameObject RateWin;
	public GameObject SocialWin;
	public GameObject VolleyballWin;
	public GameObject LoseOffer;
	public GameObject BuyLoading;
	/// <summary>
	/// Unix time from which SetOffer counts the seven-day window.
	/// </summary>
	public int LastOfferSetTime;

	public void CardOfferBuyed()
	{
		MenuCardOffer.SetNewCardOffer();
		MenuCardOffer.gameObject.SetActive(false);
	}

	public void ShowMainMenuOffer()
	{
		if (!SquenceControler.ins.IsTrainMatch && !SquenceControler.ins.IsTrainMatch2)
		{
			// The key records which offer was shown last, so each call flips it. A stored
			// CardOffer leads to the special offer. Anything else, including a missing key, leads
			// to the card offer.
			if (PlayerPrefs.GetString("LastMenuOffer", "Special") == "CardOffer")
			{
				PlayerPrefs.SetString("LastMenuOffer", "Special");
				// The stored time is the offer's end (seven days after it was set). A stored time of 0
				// makes the difference negative against any current Unix time, so a new offer is generated.
				if (PlayerPrefs.GetInt("SpecialOfferSetTime", 0) - LocalDataCtrl.ins.NowUnix < 0
				    || PlayerPrefs.GetString(PlayerPrefs.GetString("LastSpecialOffer", "No") + "Buyed", "NO") == "Yes")
				{
					// A new special offer is also made when the key built from the offer name plus
					// Buyed holds Yes, e.g. LastSpecialOffer Starter reads StarterBuyed.
					MenuSpecialOffer.SetNewSpecialOffer();
				}
				else
				{
					// Here the fallback name is Starter, while the Buyed check above falls back to
					// NoBuyed.
					MenuSpecialOffer.ShowOfferWin(PlayerPrefs.GetString("LastSpecialOffer", "Starter"));
				}
			}
			else
			{
				PlayerPrefs.SetString("LastMenuOffer", "CardOffer");
				// The stored time is the card offer's end, three days after it was set, so a card offer
				// stays the same for three days before it is replaced.
				if (PlayerPrefs.GetInt("CardOfferSetTime", 0) - LocalDataCtrl.ins.NowUnix < 0)
				{
					MenuCardOffer.SetNewCardOffer();
				}
				else
				{
					MenuCardOffer.ShowOfferWin("CardOffer");
				}
			}
		}
	}

	public void SetShopOffer() { }

	public void ShowAfterMatchOffer()
	{
		GuiManager.ins.EndGamewindow.gameObject.SetActive(false);
		// Invoke finds ShowOneOffer by its name string, so renaming the method breaks this call;
		// the two-second delay runs on scaled game time.
		Invoke("ShowOneOffer", 2);
	}

	public void ShowOneOffer()
	{
		if (!SquenceControler.ins.IsTrainMatch && !SquenceControler.ins.IsTrainMatch2)
		{
			// Integer Range excludes the upper bound, so num is 0 to 99. Below 60 (60%) tries the
			// ads offer, 60 to 74 (15%) the rate path, and 75 to 99 (25%) the social window.
			int num = UnityEngine.Random.Range(0, 100);
			if (GameController.ins.WinLastGame)
			{
				if (num < 60)
				{
					// Once ad progress reaches 4, this roll shows nothing.
					if (PlayerPrefs.GetInt("AdsOfferProgrees", 0) < 4)
					{
						AdsOffer.SetActive(true);
					}
				}
				else if (num < 75)
				{
					if (PlayerPrefs.GetInt("RateSystem_IsLike", 0) == 0)
					{
						// With no key the default is Rate, so the first time falls through to the
						// main menu offer. The rate window appears only after another return
						// offer, such as Social. A nonzero IsLike shows nothing.
						if (PlayerPrefs.GetString("LasteReturnOffer", "Rate") != "Rate")
						{
							RateWin.SetActive(true);
							GameAnalytics.NewDesignEvent("Rate:Show");
							PlayerPrefs.SetString("LasteReturnOffer", "Rate");
						}
						else
						{
							ShowMainMenuOffer();
						}
					}
				}
				else
				{
					SocialWin.SetActive(true);
					GameAnalytics.NewDesignEvent("Social:Show");
					PlayerPrefs.SetString("LasteReturnOffer", "Social");
				}
			}
			else if (PlayerPrefs.GetInt("AdsOfferProgrees", 0) < 4)
			{
				AdsOffer.SetActive(true);
			}
		}
	}

	private void OfferClosed()
	{
		AdsOffer.SetActive(true);
	}

	public void CheckOffer() { }

	public void SetOffer()
	{
		MenuCardOffer.ShowOfferWin("CardOffer");
		// Every shop offer object is hidden before the stored special offer is shown in the shop.
		for (int i = 0; i < AllShopOffer.Length; i++)
		{
			AllShopOffer[i].SetActive(false);
		}
		ShopSpecialOffer.ShowOfferWin(PlayerPrefs.GetString("LastSpecialOffer", "Starter"));
		// 604800 is seven days in seconds, e.g. LastOfferSetTime 1000 and now 2000 gives 603800.
		remaintime = LastOfferSetTime + 604800 - LocalDataCtrl.ins.NowUnix;
	}

	public void ShowAdsOffer() { }

	private void Start()
	{
		ins = this;
		// Only the shop instances get IsShopOffer set here; the menu instances are left as they
		// are.
		ShopSpecialOffer.IsShopOffer = true;
		ShopCardOffer.IsShopOffer = true;
	}

	public void CheckAdsOfferTime()
	{
		// The ads offer runs for twelve hours, as in AdsOffer. After that the button hides and ad progress returns to 0.
		if (PlayerPrefs.GetInt("AdsOfferStartTime", 0) + (12 * (60 * 60)) - LocalDataCtrl.ins.NowUnix > 0)
		{
			// With no stored start, 0 + 43200 minus any current Unix time is negative, so progress
			// is reset and the button hidden.
			MenuAdBtn.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("AdsOfferProgrees", 0);
			MenuAdBtn.SetActive(false);
		}
	}

	public void BuyOffer(string Sku)
	{
		// Only starts the purchase; hiding the menu offers happens separately in BuySuccesfull.
		InAppStore.ins.purchaseProduct(Sku);
	}

	public void BuySuccesfull(string Sku)
	{
		MenuCardOffer.gameObject.SetActive(false);
		MenuSpecialOffer.gameObject.SetActive(false);
	}
}
