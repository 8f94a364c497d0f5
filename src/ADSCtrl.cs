/*
 * Runs the game's rewarded video ads across three SDKs, Tapsell Plus, Deema and Adivery, and turns
 * a watched ad into an in-game reward. Start builds the Deema videos, initializes Tapsell Plus,
 * and configures and preloads the Adivery rewarded ads. Callers then go through ReqVideoAds or
 * ShowOfferAd, which advance a round-robin index over a string array that names the network to use
 * for each request. The request paths store the requested adstype in mytype, and the SDK reward
 * callbacks call GiveReward, which reads mytype at that moment to pick coins, energy, a card, a
 * wrestler refresh, the offer window or an end-of-match reward. A loading lock is shown during a
 * request and hidden by a timer, by Tapsell's open, close or error callbacks, or by GiveReward. In
 * the editor, ReqVideoAds, ShowOfferAd and RequestTapselPlus skip the SDKs and grant the reward at
 * once.
 */
using System;
using UnityEngine;
using TapsellPlusSDK;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ADSCtrl : MonoBehaviour
{
    /// <summary>
    /// Selects the reward GiveReward grants and, for each SDK, which zone or placement is shown;
    /// RequestTapselPlus, ShowDeemaVideo, ShowAdiveryVideo and GiveReward each have a branch for
    /// all eight values.
    /// </summary>
    public enum adstype
    {
        EnergyAd=0,
        GetCard=1,
        RefreshWresler=2,
        AddCoin=3,
        AdsOffer=4,
        EndEnergy = 5,
        EndCoin = 6,
        EndPoint = 7,
    }




    /// <summary>
    /// Set in Awake to the instance being awakened; other scripts reach the ad controller through
    /// it, so if two exist the one awakened last wins.
    /// </summary>
    public static ADSCtrl ins;


    public static TapsellPlusNativeBannerAd TapsellMenuNativeAd;
    public RawImage TapsellMenuNativeIm;
    public Text MenuNativeTxt;
    public Text EndNativeTxt;
    public GameObject MenuNativeObj;
    public GameObject EndNativeObj;
    public bool TapsellUse;
    public Text TapsellConfigTxt;
    public Text DeemaConfigTxt;
    public Text AdiveryConfigTxt;
    public Text GardanRewardTxt;
    public Text EndBannerConfigTxt;
    public Text EndVideoConfigTxt;
    public Text AdiveryOfferConfigTxt;
    public Text DeemaOfferConfigTxt;
    public Text MenuNativeConfigTxt;
    public Text EndNativeConfigTxt;
    public int locktime;
    public string NowEndBanner;
    public string NowEndVideo;


    /// <summary>
    /// Network names in rotation order for ReqVideoAds; only "Tap", "Deema" and "Adiver" start an
    /// ad, so any other entry leaves just the loading lock until its timer hides it.
    /// </summary>
    public string[] AllAdsCylces;
    /// <summary>
    /// Same kind of rotation, read by ShowOfferAd with its own index.
    /// </summary>
    public string[] AllOfferCycles;
    int turn = 0;
    public AdsOffer AdsOfferWin;
    /// <summary>
    /// Position in AllOfferCycles; it moves independently of rewardindex.
    /// </summary>
    int offerindex = 0;
    public string NowMenuNative;
    public void GetAdsConfige()
    {
        // Replaces GameAnalytics' allowed values for custom dimension 01 with the two market
        // names, so that the current market set by the next call is one of the accepted values;
        // the allowed list has to be in place before SetCustomDimension01.
        GameAnalyticsSDK.GameAnalytics.SettingsGA.CustomDimensions01.Clear();
        GameAnalyticsSDK.GameAnalytics.SettingsGA.CustomDimensions01.Add(EncryptDecrypt.market.bazzar.ToString());
        GameAnalyticsSDK.GameAnalytics.SettingsGA.CustomDimensions01.Add(EncryptDecrypt.market.myket.ToString());

        GameAnalyticsSDK.GameAnalytics.SetCustomDimension01(EncryptDecrypt.ins.NowMarket.ToString());
    }

    /// <summary>
    /// Plays the Deema end video only when NowEndVideo is exactly "Deema"; any other value shows
    /// nothing.
    /// </summary>
    public void ShowEndAd()
    {
        if(NowEndVideo=="Deema")
        {
            ForceVideo.Play();
        }
    }


    public void OpenTapsellMenuNativeUrl()
    {
        TapsellMenuNativeAd.RegisterImageGameObject(TapsellMenuNativeIm.gameObject);
    }


    public void Awake()
    {
        ins = this;
    }

    /// <summary>
    /// Offer counterpart of ReqVideoAds, with the same rotation and dispatch, but over
    /// AllOfferCycles with offerindex and a 5-second loading timer; mytype is fixed to AdsOffer so
    /// GiveReward routes to AdsOfferWin.
    /// </summary>
    public void ShowOfferAd()
    {
        Debug.Log("ShowOfferAd");
        mytype = adstype.AdsOffer;

        // Advances before reading and wraps at the end: with three entries, successive calls use
        // 1, 2, 0, 1. Outside the editor the array must not be empty, since an entry is read
        // regardless.
        if (offerindex < AllOfferCycles.Length - 1)
        {
            offerindex++;
        }
        else
        {
            offerindex = 0;
        }
        GuiManager.ins.LockLoading.SetActive(true);

        // Fallback hide after 5 seconds in case no SDK callback hides the lock first.
        Invoke("DeactiveLoading", 5);
        if (Application.isEditor)
        {
            GiveReward();
        }
        else
        {
            if (AllOfferCycles[offerindex] == "Tap")
            {
                RequestTapselPlus(mytype);
            }
            else if (AllOfferCycles[offerindex] == "Deema")
            {
                ShowDeemaVideo();
            }
            else if (AllOfferCycles[offerindex] == "Adiver")
            {
                ShowAdiveryVideo();
            }
        }
    }

    public void ReqMenuNative()
    {
    }

    public void ReqExitBanner()
    {
    }

    /// <summary>
    /// Only the "Tapsell" menu native is handled; it registers the menu image with the static
    /// Tapsell native ad.
    /// </summary>
    public void MenuNativeClicked()
    {
        if (NowMenuNative == "Tapsell")
        {
            OpenTapsellMenuNativeUrl();
        }
    }
    /// <summary>
    /// Builds one Deema video per placement with preloading left on, all sharing the same dialog
    /// config. The first delegate in each callback set receives whether playback completed, and
    /// only a completed video calls GiveReward, whose reward depends on mytype at that time.
    /// </summary>
    private void InitDeema()
    {

        Deema.DialogConfig dialogConfig = new Deema.DialogConfig()
        {
            title = "title",
            description = "descriptio",
        };

        MyCoinVideo = Deema.DeemaSDK.Instance.CreateVideo()
                             .SetPlacementId("DEEMA_COIN_PLACEMENT_ID")
                             .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();

    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
                             .SetDialogConfig(dialogConfig).Build();





        MyRefreshVideo = Deema.DeemaSDK.Instance.CreateVideo()
                                     .SetPlacementId("DEEMA_REFRESH_PLACEMENT_ID")
                                     .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();

    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();






        MyCardVideo = Deema.DeemaSDK.Instance.CreateVideo()
                                        .SetPlacementId("DEEMA_CARD_PLACEMENT_ID")
                                        .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();

    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();









        MyEnergyVideo = Deema.DeemaSDK.Instance.CreateVideo()
                                           .SetPlacementId("DEEMA_ENERGY_PLACEMENT_ID")
                                           .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();

    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();

        // ForceVideo has no completion handling, so playing it never grants a reward.
        ForceVideo = Deema.DeemaSDK.Instance.CreateVideo()
                               .SetPlacementId("DEEMA_FORCE_PLACEMENT_ID")
                               .SetPreloadDisabled(false)
.SetVideoCallback(
(bool completed) =>
{

},
(Exception ecallback) =>
{

},
() =>
{
},
() =>
{
    // on video Dismissed / closed

},
() =>
{

}        )
.SetDialogConfig(dialogConfig).Build();


        EndEnergyDeema = Deema.DeemaSDK.Instance.CreateVideo()
                                     .SetPlacementId("DEEMA_END_ENERGY_PLACEMENT_ID")
                                     .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();


    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();

        EndCoinDeema = Deema.DeemaSDK.Instance.CreateVideo()
                                     .SetPlacementId("DEEMA_END_COIN_PLACEMENT_ID")
                                     .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();


    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();

        EndPointDeema = Deema.DeemaSDK.Instance.CreateVideo()
                                     .SetPlacementId("DEEMA_END_POINT_PLACEMENT_ID")
                                     .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();


    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();


        OfferVideo = Deema.DeemaSDK.Instance.CreateVideo()
                                     .SetPlacementId("DEEMA_OFFER_PLACEMENT_ID")
                                     .SetPreloadDisabled(false)
.SetVideoCallback(
    (bool completed) =>
    {
        if (completed)
            GiveReward();


    },
    (Exception ecallback) =>
    {

    },
    () =>
    {
    },
    () =>
    {
        // on video Dismissed / closed

    },
    () =>
    {

    }        )
.SetDialogConfig(dialogConfig).Build();

    }

    /// <summary>
    /// Creates the SDK ad objects that the Show methods dereference, so an ad request made before
    /// Start has run would find them null.
    /// </summary>
    void Start()
    {
        InitDeema();
        // The Tapsell Plus init callbacks only log; nothing in this class waits for them before
        // requesting ads.
        TapsellPlus.Initialize("YOUR_TAPSELL_PLUS_APP_KEY", adNetworkName =>
        {
            Debug.Log(adNetworkName + " Initialized Successfully.");
        }, error =>
        {
            Debug.Log(error.ToString());
        });

        InitAdivery();
    }
    public void AdiveryMenuNativeClick()
    {
        AdiveryMenuNative.RecordClick();
    }
    /// <summary>
    /// All five rewarded ads share the same three handlers, so a handler cannot tell which ad
    /// fired, and GiveReward relies on mytype instead. Each ad starts loading right after its
    /// handlers are attached.
    /// </summary>
    public void InitAdivery()
    {

        AdiveryUnity.Adivery.Configure("YOUR_ADIVERY_APP_ID");


        AdiveryCoin = new AdiveryUnity.RewardedAd("ADIVERY_COIN_PLACEMENT_ID");
        // Note: Rewarded RewardedAd should be instantiated after Adivery's configuration
        AdiveryCoin.OnAdLoaded += OnRewardedAdLoaded;
        AdiveryCoin.OnAdRewarded += OnRewardedAdRewarded;
        AdiveryCoin.OnAdClosed += OnRewardedAdClosed;
        AdiveryCoin.LoadAd();

        AdiveryEnergy = new AdiveryUnity.RewardedAd("ADIVERY_ENERGY_PLACEMENT_ID");
        // Note: Rewarded RewardedAd should be instantiated after Adivery's configuration
        AdiveryEnergy.OnAdLoaded += OnRewardedAdLoaded;
        AdiveryEnergy.OnAdRewarded += OnRewardedAdRewarded;
        AdiveryEnergy.OnAdClosed += OnRewardedAdClosed;
        AdiveryEnergy.LoadAd();

        AdiveryCard = new AdiveryUnity.RewardedAd("ADIVERY_CARD_PLACEMENT_ID");
        // Note: Rewarded RewardedAd should be instantiated after Adivery's configuration
        AdiveryCard.OnAdLoaded += OnRewardedAdLoaded;
        AdiveryCard.OnAdRewarded += OnRewardedAdRewarded;
        AdiveryCard.OnAdClosed += OnRewardedAdClosed;
        AdiveryCard.LoadAd();

        AdiveryOffer = new AdiveryUnity.RewardedAd("ADIVERY_OFFER_PLACEMENT_ID");
        // Note: Rewarded RewardedAd should be instantiated after Adivery's configuration
        AdiveryOffer.OnAdLoaded += OnRewardedAdLoaded;
        AdiveryOffer.OnAdRewarded += OnRewardedAdRewarded;
        AdiveryOffer.OnAdClosed += OnRewardedAdClosed;
        AdiveryOffer.LoadAd();


        AdiverEndDouble = new AdiveryUnity.RewardedAd("ADIVERY_END_DOUBLE_PLACEMENT_ID");
        // Note: Rewarded RewardedAd should be instantiated after Adivery's configuration
        AdiverEndDouble.OnAdLoaded += OnRewardedAdLoaded;
        AdiverEndDouble.OnAdRewarded += OnRewardedAdRewarded;
        AdiverEndDouble.OnAdClosed += OnRewardedAdClosed;
        AdiverEndDouble.LoadAd();


        // please see API Document
        TapsellPlus.SetGdprConsent(true);


    }

    public void OnRewardedAdLoaded(object caller, EventArgs args)
    {
    }

    /// <summary>
    /// Shared reward handler for every Adivery rewarded ad; the loaded and closed handlers do
    /// nothing.
    /// </summary>
    public void OnRewardedAdRewarded(object caller, EventArgs args)
    {

        GiveReward();
    }

    public void OnRewardedAdClosed(object caller, EventArgs args)
    {

    }





    public string AdsCycle;
    public string OfferAdsCycle;
    int rewardindex = 0;
    /// <summary>
    /// Main entry for rewarded ads: it rotates to the next network in AllAdsCylces, stores t in
    /// mytype and shows the lock for up to 3 seconds, then hands off to that network's show path.
    /// </summary>
    public void ReqVideoAds(adstype t)
    {
        // Advances before use, so the first call after load uses entry 1 when the array has two or
        // more entries. With one entry it stays 0, and outside the editor an empty array makes the
        // read below throw.
        if (rewardindex < AllAdsCylces.Length - 1)
        {
            rewardindex++;
        }
        else
        {
            rewardindex = 0;
        }

        mytype = t;
        // Cancels any pending hide so the 3-second timer counts from this request; Invoke finds
        // DeactiveLoading by name, so renaming that method would stop the timer.
        CancelInvoke("DeactiveLoading");
        GuiManager.ins.LockLoading.SetActive(true);
        Invoke("DeactiveLoading", 3);
        if (Application.isEditor)
        {
            GiveReward();
        }
        else
        {
            if (AllAdsCylces[rewardindex] == "Tap")
            {
                RequestTapselPlus(t);

            }
            else if (AllAdsCylces[rewardindex] == "Deema")
            {
                ShowDeemaVideo();

            }
            else if (AllAdsCylces[rewardindex] == "Adiver")
            {
                ShowAdiveryVideo();
            }
        }
    }

    void DeactiveLoading()
    {
        GuiManager.ins.LockLoading.SetActive(false);

    }

    /// <summary>
    /// Maps the ad type to a Tapsell zone and requests a rewarded video there; on success it stores
    /// the response id and shows the ad at once, while a request error only logs and leaves the
    /// lock to its timer.
    /// </summary>
    public void RequestTapselPlus(adstype t)
    {
        mytype = t;
        if (mytype == adstype.GetCard)
        {
            zoneid = "TAPSELL_CARD_ZONE_ID";
        }
        else if (mytype == adstype.RefreshWresler)
        {
            zoneid = "TAPSELL_REFRESH_ZONE_ID";
        }
        else if (mytype == adstype.AddCoin)
        {
            zoneid = "TAPSELL_COIN_ZONE_ID";
        }
        else if (mytype == adstype.EnergyAd)
        {
            zoneid = "TAPSELL_ENERGY_ZONE_ID";
        }
        else if (mytype == adstype.AdsOffer)
        {
            zoneid = "TAPSELL_OFFER_ZONE_ID";
        }
        else if (mytype == adstype.EndCoin)
        {
            zoneid = "TAPSELL_END_COIN_ZONE_ID";
        }
        else if (mytype == adstype.EndPoint)
        {
            zoneid = "TAPSELL_END_POINT_ZONE_ID";
        }
        else if (mytype == adstype.EndEnergy)
        {
            zoneid = "TAPSELL_END_ENERGY_ZONE_ID";
        }

        if (Application.isEditor)
        {
            GiveReward();
        }
        else
        {
            // The response callback stores the id where ShowTapselPlus reads it, so the ad shown
            // is the one from the latest successful request.
            TapsellPlus.RequestRewardedVideoAd(zoneid, tapsellPlusAdModel =>
            {
                Debug.Log("on response " + tapsellPlusAdModel.responseId);
                _responseId = tapsellPlusAdModel.responseId;
                ShowTapselPlus(zoneid);
            }, error =>
            {
                Debug.Log("Error " + error.message);

            }
            );
        }
    }

    /// <summary>
    /// Written by the request callback and read by ShowTapselPlus; being static, it is shared by
    /// every ADSCtrl instance.
    /// </summary>
    static string _responseId;
    /// <summary>
    /// Number of rewarded coin or energy ads after which AddCoin or AddEnergy locks its panel; each
    /// type keeps its own count.
    /// </summary>
    public int AdsCountLimit;
    /// <summary>
    /// Shows the ad for _responseId. Opening, closing and errors hide the lock, a reward calls
    /// GiveReward, and an error also falls back to the Deema video for the current mytype.
    /// </summary>
    public void ShowTapselPlus(string ZONE_ID)
    {
        TapsellPlus.ShowRewardedVideoAd(_responseId, tapsellPlusAdModel =>
        {
            Debug.Log("onOpenAd " + tapsellPlusAdModel.zoneId);
            GuiManager.ins.LockLoading.SetActive(false);

        }, tapsellPlusAdModel =>
        {
            Debug.Log("onReward " + tapsellPlusAdModel.zoneId);
            GiveReward();


        }, tapsellPlusAdModel =>
        {
            Debug.Log("onCloseAd " + tapsellPlusAdModel.zoneId);
            GuiManager.ins.LockLoading.SetActive(false);

        }, error =>
        {
            Debug.Log("onError " + error.errorMessage);
            GuiManager.ins.LockLoading.SetActive(false);
            ShowDeemaVideo();

        }
           );
    }

    /// <summary>
    /// Single reward sink for all networks: it records revenue data, hides the lock, then grants
    /// the reward matching mytype. Because mytype is read when the callback fires, it must still
    /// hold the type of the ad being watched.
    /// </summary>
    void GiveReward()
    {


        EncryptDecrypt.ins.AddRevenueData(0, 11);
        GuiManager.ins.LockLoading.SetActive(false);
        if (mytype == adstype.GetCard)
        {
            AddCard();
        }
        else if (mytype == adstype.RefreshWresler)
        {
            RefreshWrestler();
        }
        else if (mytype == adstype.AddCoin)
        {
            AddCoin();
        }
        else if (mytype == adstype.EnergyAd)
        {
            AddEnergy();
        }
        else if (mytype == adstype.AdsOffer)
        {
            AdsOfferWin.GiveReward();
        }
        else if (mytype == adstype.EndPoint)
        {
            GuiManager.ins.EndGamewindow.GivePointReward();
        }
        else if (mytype == adstype.EndEnergy)
        {
            GuiManager.ins.EndGamewindow.GiveEnergyReward();
        }
        else if (mytype == adstype.EndCoin)
        {
            GuiManager.ins.EndGamewindow.GiveCoinReward();
        }
    }


    /// <summary>
    /// These end-of-match entry points only pick the type; rotation and dispatch happen in
    /// ReqVideoAds.
    /// </summary>
    public void ShowEndMatchEnergy()
    {
        mytype = adstype.EndEnergy;
ReqVideoAds(mytype);
    }

    public void ShowEndMatchCoin()
    {
        mytype = adstype.EndCoin;
        ReqVideoAds(mytype);
    }
    public void ShowEndMatchPoint()
    {
        mytype = adstype.EndPoint;
        ReqVideoAds(mytype);
    
    }

    int shopadcoin;

    public void AddCoin()
    {
        // Grows with level and is multiplied by GoldenTime (default 1), capped at 600. Level 5
        // with GoldenTime 1 gives 100+100=200; level 10 with GoldenTime 2 gives 300*2=600; level
        // 12 with GoldenTime 2 gives 680, cut to 600.
        shopadcoin = (100 + LocalDataCtrl.ins.Profile.level.GetInt() * 20) * PlayerPrefs.GetInt("GoldenTime", 1);
        if (shopadcoin > 600)
        {
            shopadcoin = 600;
        }
        GuiManager.ins.GamerDatapanel.AddCoinToServer(shopadcoin);
        // Counts rewarded coin ads in PlayerPrefs across sessions. When the count reaches
        // AdsCountLimit it restarts at 0, CoinAdLock is set to -1 and the coin panel locks; a
        // limit of 0 or less locks after every reward.
        PlayerPrefs.SetInt("CoinAdCount", PlayerPrefs.GetInt("CoinAdCount", 0) + 1);
        if (PlayerPrefs.GetInt("CoinAdCount", 0) >= AdsCountLimit)
        {
            PlayerPrefs.SetInt("CoinAdCount", 0);
            PlayerPrefs.SetInt("CoinAdLock", -1);
            CoinPanel.Lock();

        }
    }
    public void AddEnergy()
    {
        // Grants 10 energy per ad times GoldenTime; the count-and-lock rule below mirrors AddCoin,
        // using the energy keys and panel.
        GuiManager.ins.GamerDatapanel.AddEnergyToServer(10 * PlayerPrefs.GetInt("GoldenTime", 1));
        PlayerPrefs.SetInt("EnergyAdCount", PlayerPrefs.GetInt("EnergyAdCount", 0) + 1);
        if (PlayerPrefs.GetInt("EnergyAdCount", 0) >= AdsCountLimit)
        {
            PlayerPrefs.SetInt("EnergyAdCount", 0);
            EnergyPanel.Lock();

            PlayerPrefs.SetInt("EnergyAdLock", -1);

        }
    }
    /// <summary>
    /// Used for RefreshWresler rewards; hides the general Loading object after the refresh.
    /// </summary>
    public void RefreshWrestler()
    {
        GuiManager.ins.Msgctrl.endRestMsg.RefreshNow();
        GuiManager.ins.Loading.SetActive(false);
    }

    public VideoLocker EnergyPanel, CoinPanel, GemPanel, CardPanel;


    /// <summary>
    /// Goes straight to Tapsell for a coin reward, bypassing ReqVideoAds' rotation and loading
    /// timer.
    /// </summary>
    public void ShowCoinAd()
    {


        RequestTapselPlus(adstype.AddCoin);



    }
    public Wrestler Adwrestler;
    /// <summary>
    /// Ad type of the request in progress; written by the entry points and read by the SDK show
    /// methods and by GiveReward.
    /// </summary>
    adstype mytype;
    public RawImage NativeAdIcon;
    /// <summary>
    /// Zone chosen by RequestTapselPlus and read again inside its response callback.
    /// </summary>
    string zoneid;
    bool showed;


    /// <summary>
    /// Adds Adwrestler to the team and locks the card panel after a single reward, with no counter
    /// as used for coins and energy; then shows a message naming the wrestler and bumps the
    /// new-card badge.
    /// </summary>
    public void AddCard()
    {

        EncryptDecrypt.ins.AddCard(Adwrestler, 0, -1);
        CardPanel.Lock();

        PlayerPrefs.SetInt("CardAdLock", -1);

        GuiManager.ins.Msgctrl.InfoMsg("تبریک", " تبریک " + Adwrestler.MyName + " به تیم شما اضافه شد ");
        GuiManager.ins.newCardCount++;
        GuiManager.ins.NewCardCountTxt.text = GuiManager.ins.newCardCount.ToString();
        GuiManager.ins.NewCardNotif.SetActive(true);

    }
    /// <summary>
    /// Plays the Deema video matching mytype; it does not set mytype itself, so its callers,
    /// including the Tapsell error fallback, rely on the value already stored.
    /// </summary>
    public void ShowDeemaVideo()
    {
        if (mytype == adstype.GetCard)
        {
            MyCardVideo.Play();
        }
        else if (mytype == adstype.AddCoin)
        {
            MyCoinVideo.Play();
        }
        else if (mytype == adstype.EnergyAd)
        {
            MyEnergyVideo.Play();
        }
        else if (mytype == adstype.RefreshWresler)
        {
            MyRefreshVideo.Play();
        }
        else if (mytype == adstype.AdsOffer)
        {
            OfferVideo.Play();
        }
        else if (mytype == adstype.EndEnergy)
        {
            EndEnergyDeema.Play();
        }
        else if (mytype == adstype.EndPoint)
        {
            EndPointDeema.Play();
        }
        else if (mytype == adstype.EndCoin)
        {
            EndCoinDeema.Play();
        }
    }

    Deema.Native mynative;

    /// <summary>
    /// Hides the general loading object before showing. RefreshWresler has no placement of its own
    /// and shares the end-of-match one; mytype picks the reward.
    /// </summary>
    public void ShowAdiveryVideo()
    {
        GuiManager.ins.Loading.SetActive(false);
        if (mytype == adstype.GetCard)
        {
            AdiveryCard.Show();
        }
        else if (mytype == adstype.AddCoin)
        {
            AdiveryCoin.Show();
        }
        else if (mytype == adstype.EnergyAd)
        {
            AdiveryEnergy.Show();
        }
        else if (mytype == adstype.RefreshWresler)
        {
            AdiverEndDouble.Show();
        }
        else if (mytype == adstype.AdsOffer)
        {
            AdiveryOffer.Show();
        }
        else if (mytype == adstype.EndCoin)
        {
            // The three end-of-match types share this placement with the refresh; GiveReward tells
            // them apart by mytype.
            AdiverEndDouble.Show();
        }
        else if (mytype == adstype.EndEnergy)
        {
            AdiverEndDouble.Show();
        }
        else if (mytype == adstype.EndPoint)
        {
            AdiverEndDouble.Show();
        }
    }
    Deema.Video MyCoinVideo;
    Deema.Video MyRefreshVideo;
    Deema.Video MyCardVideo;
    Deema.Video MyEnergyVideo;
    Deema.Video OfferVideo;
    Deema.Video EndEnergyDeema;
    Deema.Video EndCoinDeema;
    Deema.Video EndPointDeema;
    public Deema.Video ForceVideo;
    public Text NetTestTxt;

    AdiveryUnity.RewardedAd AdiveryCoin;
    AdiveryUnity.RewardedAd AdiveryEnergy;
    AdiveryUnity.RewardedAd AdiveryCard;
    AdiveryUnity.RewardedAd AdiveryOffer;
    AdiveryUnity.RewardedAd AdiverEndDouble;
    public RawImage AdiveryMenuNativeIm;
    AdiveryUnity.NativeAd AdiveryMenuNative;
    /// <summary>
    /// Like ShowCoinAd, this goes straight to Tapsell, here for a card reward.
    /// </summary>
    public void ShowRewardedVedio()
    {
        RequestTapselPlus(adstype.GetCard);

    }


    /// <summary>
    /// Adds 100 coins to the local profile before pushing it, so that UpdateToServer sends the new
    /// balance.
    /// </summary>
    public void open_giftserver()
    {
        LocalDataCtrl.ins.Profile.coin.Set(LocalDataCtrl.ins.Profile.coin.GetLong() + 100);
        EncryptDecrypt.ins.UpdateToServer();
    }


    public void CashBaner()
    {
    }


    public bool ShowBaner()
    {
        return false;
    }

    /// <summary>
    /// These direct Deema entry points set mytype before Play so the completion callback's
    /// GiveReward grants the matching reward; they skip the rotation, the lock and the editor
    /// shortcut.
    /// </summary>
    public void ShowDeemaEndCoin()
    {
        mytype = adstype.EndCoin;
        EndCoinDeema.Play();
    }
    public void ShowDeemaEndPoint()
    {
        mytype = adstype.EndPoint;
        EndPointDeema.Play();
    }
    public void ShowDeemaEndEng()
    {
        mytype = adstype.EndEnergy;
        EndEnergyDeema.Play();
    }
    public void ShowDeemaOffer()
    {
        mytype = adstype.AdsOffer;
        OfferVideo.Play();
    }
}
