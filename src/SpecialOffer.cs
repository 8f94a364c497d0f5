/*
 * Runs an offer window for wrestler card packs: it picks the pack to show, places its cards and
 * rewards, counts down the time left and starts the purchase. SetNewSpecialOffer and
 * SetNewCardOffer move on state kept in PlayerPrefs: the last pack shown, its randomly drawn card
 * ids and an absolute end time. ShowOfferWin, or SetNewCardOffer directly, then starts the SetData
 * coroutine. SetData reads that state back, spawns card prefabs under the card roots with short
 * pauses, fills the offer lists in EncryptDecrypt.ins and the texts, and calls SetTime, whose
 * StartOfferTimer formats the seconds left. BuyOffer either starts the purchase with Gem, Coin,
 * energy and mySku or, on a shop copy, opens the matching menu window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOffer : MonoBehaviour
{
    /// <summary>
    /// SetData fills these: the three reward counts come from Gem, Coin and energy, and each pack
    /// sets its own fixed price and discount strings. The price texts are written directly and are
    /// not taken from NowPrice or OldPrice.
    /// </summary>
    public Text GemTxt, CoinTxt, EnergyTxt, OldPriceTxt, NowPriceTxt, DisountTxt;
    /// <summary>
    /// For window copies, SetData turns TimeObj on when it starts and again when each pack
    /// finishes.
    /// </summary>
    public GameObject TimeObj;
    /// <summary>
    /// Reward amounts for the pack SetData last loaded. In the editor, BuyOffer passes them with
    /// mySku to the purchase call. A SKU that matches no branch leaves the earlier values in place.
    /// </summary>
    public int Coin, Gem, energy;
    /// <summary>
    /// Each time the buy panel is shown, downprice lowers OldPrice. Neither value is used by the
    /// price texts.
    /// </summary>
    public float NowPrice, OldPrice;
    /// <summary>
    /// Buybtn and ExitBtn appear three seconds after a window copy is enabled. Buybtn is hidden
    /// again once a purchase starts.
    /// </summary>
    public GameObject Buybtn, LockPanel;
    /// <summary>
    /// Key of the pack on display, such as "Starter" or "CardOffer". SetTime uses it to pick the
    /// stored end time, the purchase calls receive it, and it forms part of the analytics event
    /// name.
    /// </summary>
    public string mySku;
    /// <summary>
    /// WinCaption gets each pack's title. Only the card-offer branch and the 20Barabar branch write
    /// CardAka.
    /// </summary>
    public Text WinCaption, CardAka;
    /// <summary>
    /// True for the copy embedded in the shop. This script never activates or times it, it shows
    /// the card offer's six cards at once without sound, and its buy button opens the full window
    /// instead of buying.
    /// </summary>
    public bool IsShopOffer;
    /// <summary>
    /// Parents for the spawned cards. Two-card packs use slots 0 and 1, while the card offer and
    /// the 20Barabar pack stack all their cards under slot 0.
    /// </summary>
    public Transform[] AllCardRoot;
    /// <summary>
    /// Each spawn overwrites these references to the latest cards. Old cards are removed through
    /// the roots, not through these fields.
    /// </summary>
    WrestlerCard SO_temp, SO_temp2, SO_temp3;
    public GameObject ExitBtn;

    /// <summary>
    /// Wrestler ids for the pack being built. Starter and the card offer set fixed ids, and most
    /// other packs read theirs from PlayerPrefs. The 20Barabar branch reads P1Id to P3Id as they
    /// were left.
    /// </summary>
    public string P1Id, P2Id, P3Id, P4Id, P5Id, P6Id;
    /// <summary>
    /// As plays the card sound as each card appears. It is assigned separately from AS, which Start
    /// takes from this GameObject for ShowBuyPanel.
    /// </summary>
    public AudioSource As;
    public AudioClip CardSfx;

    /// <summary>
    /// In ShowBuyPanel, values 1 and 3 play Sfx1 and any other value plays Sfx2.
    /// </summary>
    int Offerid;

    /// <summary>
    /// Rotation key read back from "NowLegendName". It selects the six card ids and the captions of
    /// the card offer.
    /// </summary>
    public string LegendName;

    /// <summary>
    /// The 20Barabar branch reads this from "NowTeamMeliName", with "Iran" as the default.
    /// </summary>
    public string TeamMeliName;
    /// <summary>
    /// Parent for the single card of Welcome1, Welcome2 and UL_offer1. SetData removes its first
    /// child before it builds any pack.
    /// </summary>
    public Transform OneCardRoot;
    /// <summary>
    /// On a shop copy this chooses what BuyOffer opens: the special offer window with the last
    /// stored pack, or the card offer window.
    /// </summary>
    public bool IsSpecialOffer;

    AudioSource AS;
    public AudioClip Sfx1, Sfx2;
    /// <summary>
    /// Each downprice call subtracts pricedef / 30 from OldPrice and decrements Counter.
    /// </summary>
    int pricedef, Counter;


    private void Start()
    {
        // AS is only found here, so ShowBuyPanel needs Start to have run first.
        AS = GetComponent<AudioSource>();
    }
    private void OnEnable()
    {
        // Only window copies get the delayed buttons. A shop copy's buttons stay as the scene sets
        // them.
        if (!IsShopOffer)
        {
            // Invoke finds the method by its name string, so if ActiveBuyBtn is renamed this call
            // no longer reaches it.
            Invoke("ActiveBuyBtn", 3f);
        }

       
    }

    /// <summary>
    /// Reached only through the delayed Invoke in OnEnable.
    /// </summary>
    void ActiveBuyBtn()
    {
        Buybtn.SetActive(true);
        ExitBtn.SetActive(true);
    }


    /// <summary>
    /// Moves the card-offer rotation on by one step, stores an end time three days ahead and shows
    /// the window with the new legend's six cards.
    /// </summary>
    public void SetNewCardOffer()
    {

        // The stored key cycles khadem → Habibi → takhti → saitiev → movahed → medved → khadem.
        // With no key stored, the default "khadem" is read, so the first call ever shows "Habibi".
        LegendName = PlayerPrefs.GetString("NowLegendName", "khadem");
        // A stored value outside this cycle matches no branch, so it is left unchanged and SetData
        // keeps the previous card ids.
        if (LegendName == "khadem")
        {
            PlayerPrefs.SetString("NowLegendName", "Habibi");
        }
        else if (LegendName == "Habibi")
        {
            PlayerPrefs.SetString("NowLegendName", "takhti");
        }
        else if (LegendName == "takhti")
        {
            PlayerPrefs.SetString("NowLegendName", "saitiev");
        }
        else if (LegendName == "saitiev")
        {
            PlayerPrefs.SetString("NowLegendName", "movahed");
        }
        else if (LegendName == "movahed")
        {
            PlayerPrefs.SetString("NowLegendName", "medved");
        }
        else if (LegendName == "medved")
        {
            PlayerPrefs.SetString("NowLegendName", "khadem");
        }

        // The key is read back after the write so that LegendName and SetData's CardOffer branch
        // both see the new step.
        LegendName = PlayerPrefs.GetString("NowLegendName", "khadem");

        // This stores the stamp as an absolute end time.
        PlayerPrefs.SetInt("CardOfferSetTime", LocalDataCtrl.ins.NowUnix + EndCardtime);
        // The object is activated before StartCoroutine, because Unity cannot start a coroutine on
        // an inactive GameObject.
        gameObject.SetActive(true);
        // Stops a reveal still in progress from an earlier call, so two coroutines never spawn
        // cards into the same roots at once.
        StopAllCoroutines();
        StartCoroutine(SetData("CardOffer"));
    }

    // These durations are in seconds, measured against LocalDataCtrl.ins.NowUnix. 604800 is
    // seven days for special offers, and 259200 is three days for the card offer.
    int EndOffertime = 604800, EndCardtime = 259200;
    /// <summary>
    /// Picks the next special pack from "LastSpecialOffer" and whether that pack was bought, then
    /// stores the choice, a seven-day end time and any drawn card ids before showing it. Chain:
    /// none → Starter; Starter → Welcome2 if unbought, else UL_offer3; Welcome2 → Welcome1 or
    /// UL_offer1; Welcome1 → Welcome1 or UL_offer1; UL_offer1 → itself or UL_offer2; UL_offer2 →
    /// itself or UL_offer3; UL_offer3 → itself or M_Offer2; M_Offer2 → itself. Any other stored
    /// value changes nothing.
    /// </summary>
    public void SetNewSpecialOffer()
    {
        // Only a missing key reads as "null". The defaults in the later tests never come into
        // play, because this first test already catches the missing case.
        if (PlayerPrefs.GetString("LastSpecialOffer", "null") == "null")
        {
            // The end time is written before the pack is shown, so the SetTime call inside SetData
            // reads the new value.
            PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
            PlayerPrefs.SetString("LastSpecialOffer", "Starter");
            ShowOfferWin("Starter");
        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "2") == "Starter")
        {
            // Each "…Buyed" flag is compared with "NO". Any other stored string counts as bought.
            if (PlayerPrefs.GetString("StarterBuyed", "NO") == "NO")
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "Welcome2");
                // Random.Range with int arguments excludes the upper bound, so rand is 0 to 3 and
                // each of the four branches can match. For example, rand 2 stores "l26".
                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("Welcome2_card", "l23");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("Welcome2_card", "l18");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("Welcome2_card", "l26");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("Welcome2_card", "l30");
                }

                ShowOfferWin("Welcome2");
            }
            else
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer3");
                // Three pairs for rand 0 to 2. Each pair writes both card keys, so SetData never
                // combines ids from two different draws.
                int rand = Random.Range(0, 3);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul1");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul16");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul4");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul10");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul12");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul21");
                }

                ShowOfferWin("UL_offer3");
            }
        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "Starter") == "Welcome2")
        {
            // When Welcome2 was not bought, the single-card Welcome1 follows with one of four l
            // ids. When it was bought, UL_offer1 follows.
            if (PlayerPrefs.GetString("Welcome2Buyed", "NO") == "NO")
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "Welcome1");
                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l28");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l21");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l24");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l1");
                }

                ShowOfferWin("Welcome1");
            }
            else
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer1");

                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul5");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul14");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul15");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul19");
                }

                ShowOfferWin("UL_offer1");
            }

        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "Starter") == "Welcome1")
        {
            if (PlayerPrefs.GetString("Welcome1Buyed", "NO") == "NO")
            {
                // An unbought Welcome1 is offered again under the same key, with a fresh draw from
                // a list of ids that differs from the Welcome2 path's list.
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "Welcome1");
                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l27");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l17");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l2");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("Welcome1_card", "l1");
                }

                ShowOfferWin("Welcome1");
            }
            else
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer1");
                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul1");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul2");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul8");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul19");
                }

                ShowOfferWin("UL_offer1");
            }
        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "Starter") == "UL_offer1")
        {
            if (PlayerPrefs.GetString("UL_offer1Buyed", "NO") == "NO")
            {
                // From here on, an unbought pack repeats with a new draw and a new seven-day end
                // time.
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer1");
                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul1");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul2");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul8");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("UL_offer1_card", "ul19");
                }

                ShowOfferWin("UL_offer1");
            }
            else
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer2");
                int rand = Random.Range(0, 3);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer2_card0", "ul1");
                    PlayerPrefs.SetString("UL_offer2_card1", "l15");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer2_card0", "ul14");
                    PlayerPrefs.SetString("UL_offer2_card1", "l32");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer2_card0", "ul21");
                    PlayerPrefs.SetString("UL_offer2_card1", "l32");
                }

                ShowOfferWin("UL_offer2");
            }
        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "Starter") == "UL_offer2")
        {
            if (PlayerPrefs.GetString("UL_offer2Buyed", "NO") == "NO")
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer2");
                int rand = Random.Range(0, 3);

                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer2_card0", "ul1");
                    PlayerPrefs.SetString("UL_offer2_card1", "l15");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer2_card0", "ul14");
                    PlayerPrefs.SetString("UL_offer2_card1", "l32");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer2_card0", "ul21");
                    PlayerPrefs.SetString("UL_offer2_card1", "l32");
                }

                ShowOfferWin("UL_offer2");
            }
            else
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer3");
                int rand = Random.Range(0, 3);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul1");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul16");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul4");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul10");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul12");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul21");
                }
                ShowOfferWin("UL_offer3");
            }
        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "Starter") == "UL_offer3")
        {
            if (PlayerPrefs.GetString("UL_offer3Buyed", "NO") == "NO")
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "UL_offer3");
                int rand = Random.Range(0, 3);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul1");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul16");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul4");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul10");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("UL_offer3_card0", "ul12");
                    PlayerPrefs.SetString("UL_offer3_card1", "ul21");
                }

                ShowOfferWin("UL_offer3");
            }
            else
            {
                PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
                PlayerPrefs.SetString("LastSpecialOffer", "M_Offer2");

                // Six pairs for rand 0 to 5. Each pair is written to both M_Offer2 card keys.
                int rand = Random.Range(0, 6);
                if (rand == 0)
                {
                    PlayerPrefs.SetString("M_Offer2_card0", "m1");
                    PlayerPrefs.SetString("M_Offer2_card1", "m2");
                }
                else if (rand == 1)
                {
                    PlayerPrefs.SetString("M_Offer2_card0", "m3");
                    PlayerPrefs.SetString("M_Offer2_card1", "m4");
                }
                else if (rand == 2)
                {
                    PlayerPrefs.SetString("M_Offer2_card0", "m5");
                    PlayerPrefs.SetString("M_Offer2_card1", "m6");
                }
                else if (rand == 3)
                {
                    PlayerPrefs.SetString("M_Offer2_card0", "m7");
                    PlayerPrefs.SetString("M_Offer2_card1", "m8");
                }
                else if (rand == 4)
                {
                    PlayerPrefs.SetString("M_Offer2_card0", "m9");
                    PlayerPrefs.SetString("M_Offer2_card1", "m10");
                }
                else if (rand == 5)
                {
                    PlayerPrefs.SetString("M_Offer2_card0", "m11");
                    PlayerPrefs.SetString("M_Offer2_card1", "m12");
                }

                ShowOfferWin("M_Offer2");
            }
        }
        else if (PlayerPrefs.GetString("LastSpecialOffer", "Starter") == "M_Offer2")
        {
            // M_Offer2 is the last step. It is shown again with a newly drawn pair whether or not
            // it was bought.
            PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix + EndOffertime);
            PlayerPrefs.SetString("LastSpecialOffer", "M_Offer2");
            int rand = Random.Range(0, 6);
            if (rand == 0)
            {
                PlayerPrefs.SetString("M_Offer2_card0", "m1");
                PlayerPrefs.SetString("M_Offer2_card1", "m2");
            }
            else if (rand == 1)
            {
                PlayerPrefs.SetString("M_Offer2_card0", "m3");
                PlayerPrefs.SetString("M_Offer2_card1", "m4");
            }
            else if (rand == 2)
            {
                PlayerPrefs.SetString("M_Offer2_card0", "m5");
                PlayerPrefs.SetString("M_Offer2_card1", "m6");
            }
            else if (rand == 3)
            {
                PlayerPrefs.SetString("M_Offer2_card0", "m7");
                PlayerPrefs.SetString("M_Offer2_card1", "m8");
            }
            else if (rand == 4)
            {
                PlayerPrefs.SetString("M_Offer2_card0", "m9");
                PlayerPrefs.SetString("M_Offer2_card1", "m10");
            }
            else if (rand == 5)
            {
                PlayerPrefs.SetString("M_Offer2_card0", "m11");
                PlayerPrefs.SetString("M_Offer2_card1", "m12");
            }

            ShowOfferWin("M_Offer2");

        }

    }

    /// <summary>
    /// Opens a pack by key. SetNewSpecialOffer and a shop copy's BuyOffer call it. During a
    /// training match it does nothing, so mySku and the window stay as they were.
    /// </summary>
    public void ShowOfferWin(string Sku)
    {
        if (!SquenceControler.ins.IsTrainMatch)
        {
            mySku = Sku;
            if (!IsShopOffer)
            {
                // Only window copies are activated here. A shop copy must already be active, or
                // StartCoroutine below cannot run.
                gameObject.SetActive(true);
            }
            // A reveal still waiting from an earlier open is stopped, so its cards are not added
            // twice.
            StopAllCoroutines();
            StartCoroutine(SetData(Sku));
        }
    }
    /// <summary>
    /// Builds the pack named by Sku. It clears the previous cards, sets rewards, caption, price
    /// texts and the matching list in EncryptDecrypt.ins, and spawns one card per id, mostly with a
    /// sound and a 0.4 s pause. It then fills the reward texts and restarts the timer. A key that
    /// no branch handles goes straight to that common tail with the old rewards.
    /// </summary>
    IEnumerator SetData(string Sku)
    {
        if (!IsShopOffer)
        {
            TimeObj.SetActive(true);
        }

        // Only the first child of OneCardRoot and of each AllCardRoot slot is removed here. The
        // CardOffer and 20Barabar branches remove every child of slot 0 themselves. Destroy takes
        // effect at the end of the frame.
        if (OneCardRoot.childCount > 0)
        {
            Destroy(OneCardRoot.GetChild(0).gameObject);
        }

        // mySku is set here as well because SetNewCardOffer starts this coroutine directly,
        // without going through ShowOfferWin.
        mySku = Sku;
        for (int i = 0; i < AllCardRoot.Length; i++)
        {
            if (AllCardRoot[i].childCount > 0)
            {
                Destroy(AllCardRoot[i].GetChild(0).gameObject);
            }
        }
        // Starter uses fixed ids rather than stored ones, so it always shows the same two cards.
        if (Sku == "Starter")
        {
            // The list is emptied and then refilled with the wrestlers as they are placed, in
            // display order.
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "بسته ویژه شروع بازی!";
            Gem = 500;
            Coin = 5000;
            energy = 2500;


            P1Id = "l8";
            P2Id = "l24";

            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            // In these packs, l ids use prefab index 3, ul ids index 4 and m ids index 5.
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], AllCardRoot[0]);
            SO_temp.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            // The pause staggers the two cards. If a new open calls StopAllCoroutines during it,
            // the reveal ends with only the first card placed and listed.
            yield return new WaitForSeconds(0.4f);

            tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
            SO_temp2 = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], AllCardRoot[1]);
            SO_temp2.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            // For Starter, 14,900 is shown against 41,000 with the label %70.
            NowPriceTxt.text = "14,900";
            OldPriceTxt.text = "41,000";
            DisountTxt.text = "%70";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "Welcome1")
        {
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "پیشنهاد ویژه برای شما!";
            Gem = 50;
            Coin = 500;
            energy = 500;
            yield return new WaitForSeconds(0.4f);
            // Falls back to "l8" if SetNewSpecialOffer has never stored a card for Welcome1.
            P1Id = PlayerPrefs.GetString("Welcome1_card", "l8");

            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], OneCardRoot);
            SO_temp.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            NowPriceTxt.text = "5,900";
            OldPriceTxt.text = "11,900";
            DisountTxt.text = "%50";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "Welcome2")
        {
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "بسته ویژه فقط برای شما!";
            Gem = 100;
            Coin = 500;
            energy = 1000;
            P1Id = PlayerPrefs.GetString("Welcome2_card", "l1");
            yield return new WaitForSeconds(0.4f);

            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], OneCardRoot);
            SO_temp.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            NowPriceTxt.text = "9,900";
            OldPriceTxt.text = "19,800";
            DisountTxt.text = "%50";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "UL_offer2")
        {
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "بسته ویژه فقط برای شما!";
            Gem = 500;
            Coin = 2000;
            energy = 2000;
            // The defaults apply only when these keys have never been written.
            P1Id = PlayerPrefs.GetString("UL_offer2_card0", "ul9");
            P2Id = PlayerPrefs.GetString("UL_offer2_card1", "l9");
            yield return new WaitForSeconds(0.4f);

            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], AllCardRoot[0]);
            SO_temp.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            yield return new WaitForSeconds(0.4f);

            tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
            // UL_offer2 mixes templates: its ul card uses index 4 and its l card index 3.
            SO_temp2 = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], AllCardRoot[1]);
            SO_temp2.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            NowPriceTxt.text = "29,900";
            OldPriceTxt.text = "60,000";
            DisountTxt.text = "%50";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "UL_offer1")
        {
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "بسته ویژه فقط برای شما!";
            Gem = 150;
            Coin = 1000;
            energy = 1000;
            yield return new WaitForSeconds(0.4f);
            // In UL_offer1 the sound plays before the card is spawned.
            As.PlayOneShot(CardSfx);
            P1Id = PlayerPrefs.GetString("UL_offer1_card", "ul9");
            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], OneCardRoot);
            SO_temp.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            NowPriceTxt.text = "12,900";
            OldPriceTxt.text = "34,500";
            DisountTxt.text = "%60";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "UL_offer3")
        {
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "بسته ویژه فقط برای شما!";
            Gem = 650;
            Coin = 2000;
            energy = 2500;
            P1Id = PlayerPrefs.GetString("UL_offer3_card0", "ul9");
            P2Id = PlayerPrefs.GetString("UL_offer3_card1", "ul2");
            yield return new WaitForSeconds(0.4f);

            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], AllCardRoot[0]);
            SO_temp.SetData(tp);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            As.PlayOneShot(CardSfx);
            yield return new WaitForSeconds(0.4f);

            tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
            SO_temp2 = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], AllCardRoot[1]);
            SO_temp2.SetData(tp);
            As.PlayOneShot(CardSfx);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            NowPriceTxt.text = "39,900";
            OldPriceTxt.text = "80,000";
            DisountTxt.text = "%50";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "M_Offer1")
        {
            // SetNewSpecialOffer writes no M_Offer1 keys, so on that path the defaults "m1" and
            // "m2" are used.
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "بسته ویژه فقط برای شما!";
            Gem = 1000;
            Coin = 3000;
            energy = 3000;
            P1Id = PlayerPrefs.GetString("M_Offer1_card0", "m1");
            P2Id = PlayerPrefs.GetString("M_Offer1_card1", "m2");


            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
            SO_temp.SetData(tp);
            As.PlayOneShot(CardSfx);
            yield return new WaitForSeconds(0.4f);
            // In both M packs the first wrestler joins the list after the pause, not before it as
            // in the other packs.
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
            SO_temp2 = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[1]);
            SO_temp2.SetData(tp);
            As.PlayOneShot(CardSfx);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            NowPriceTxt.text = "69,900";
            OldPriceTxt.text = "119,000";
            DisountTxt.text = "%40";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "M_Offer2")
        {
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Clear();
            WinCaption.text = "اساطیر در خدمت شما!";
            Gem = 1500;
            Coin = 5000;
            energy = 5000;
            P1Id = PlayerPrefs.GetString("M_Offer2_card0", "m4");
            P2Id = PlayerPrefs.GetString("M_Offer2_card1", "m5");
            Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
            SO_temp.SetData(tp);
            As.PlayOneShot(CardSfx);
            yield return new WaitForSeconds(0.4f);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
            SO_temp2 = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[1]);
            SO_temp2.SetData(tp);
            As.PlayOneShot(CardSfx);
            EncryptDecrypt.ins.AllSpecialOfferWrestler.Add(tp);
            NowPriceTxt.text = "99,900";
            OldPriceTxt.text = "166,000";
            DisountTxt.text = "%30";
            if (TimeObj != null)
            {
                TimeObj.SetActive(true);
            }
        }
        else if (Sku == "CardOffer")
        {
            // The card offer fills AllCardOfferWrestler, not AllSpecialOfferWrestler. It calls
            // SetTime here and again in the common tail, and SetTime cancels any pending tick
            // first, so the second call only restarts the count.
            Gem = 250;
            Coin = 5000;
            energy = 1500;
            SetTime();
            NowPriceTxt.text = "49,900";
            OldPriceTxt.text = "100,000";
            DisountTxt.text = "%50";
            CoinTxt.text = Coin.ToString();
            GemTxt.text = Gem.ToString();
            EnergyTxt.text = energy.ToString();
            // Because Destroy is deferred, childCount stays fixed during the loop, and every child
            // of slot 0 is removed.
            for (int i = 0; i < AllCardRoot[0].childCount; i++)
            {
                Destroy(AllCardRoot[0].GetChild(i).gameObject);
            }

            EncryptDecrypt.ins.AllCardOfferWrestler.Clear();

            // Each rotation key maps to six ids whose prefixes m, ul, l, up, p and c go with
            // prefab indexes 5 down to 0. A key outside these six sets no ids, so the previous
            // ones are reused.
            LegendName = PlayerPrefs.GetString("NowLegendName", "khadem");
            if (LegendName == "khadem")
            {
                WinCaption.text = "رسول خادم!";
                CardAka.text = "تکرار نشدنی مثل";
                P1Id = "m14";
                P2Id = "ul21";
                P3Id = "l33";
                P4Id = "up45";
                P5Id = "p42";
                P6Id = "c50";
            }
            else if (LegendName == "Habibi")
            {
                WinCaption.text = "امامعلی حبیبی!";
                CardAka.text = "ببر مازندران";
                P1Id = "m12";
                P2Id = "ul18";
                P3Id = "l28";
                P4Id = "up42";
                P5Id = "p44";
                P6Id = "c52";
            }
            else if (LegendName == "takhti")
            {
                WinCaption.text = "غلامرضا تختی!";
                CardAka.text = "جهان پهلوان";
                P1Id = "m6";
                P2Id = "ul12";
                P3Id = "l20";
                P4Id = "up36";
                P5Id = "p43";
                P6Id = "c51";
            }
            else if (LegendName == "medved")
            {
                WinCaption.text = "الکساندر مدوید";
                CardAka.text = "خرس بلاروس!";
                P1Id = "m4";
                P2Id = "ul14";
                P3Id = "l22";
                P4Id = "up38";
                P5Id = "p45";
                P6Id = "c53";
            }
            else if (LegendName == "movahed")
            {
                WinCaption.text = "عبدالله موحد";
                CardAka.text = "گردن شکن بی رقیب!";
                P1Id = "m8";
                P2Id = "ul22";
                P3Id = "l34";
                P4Id = "up46";
                P5Id = "p46";
                P6Id = "c54";
            }
            else if (LegendName == "saitiev")
            {
                WinCaption.text = "بووایسار سایتیف";
                CardAka.text = "روس شکست ناپذیر!";
                P1Id = "m2";
                P2Id = "ul13";
                P3Id = "l21";
                P4Id = "up37";
                P5Id = "p47";
                P6Id = "c55";
            }

            // The shop copy spawns all six at once, without pauses or sound, from P6Id with prefab
            // 0 up to P1Id with prefab 5, so its list runs P6Id to P1Id. The window copy below
            // reveals P1Id first, and its list runs P1Id to P6Id.
            if (IsShopOffer)
            {
                Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P6Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[0], AllCardRoot[0]);
                SO_temp.SetData(tp);
             
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);

                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P5Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[1], AllCardRoot[0]);
                SO_temp.SetData(tp);
               
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);

                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P4Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[2], AllCardRoot[0]);
                SO_temp.SetData(tp);
           
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);

                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P3Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], AllCardRoot[0]);
                SO_temp.SetData(tp);
              
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);

                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], AllCardRoot[0]);
                SO_temp.SetData(tp);
               
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);

                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
                SO_temp.SetData(tp);
             
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
            }
            else
            {

                Wrestler tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
                SO_temp.SetData(tp);
                // Each card gets its sound and its list entry before the pause, so a stop during a
                // pause leaves the list matching the cards placed so far.
                As.PlayOneShot(CardSfx);
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
                yield return new WaitForSeconds(0.4f);
                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[4], AllCardRoot[0]);
                SO_temp.SetData(tp);
                As.PlayOneShot(CardSfx);
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
                yield return new WaitForSeconds(0.4f);
                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P3Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[3], AllCardRoot[0]);
                SO_temp.SetData(tp);
                As.PlayOneShot(CardSfx);
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
                yield return new WaitForSeconds(0.4f);
                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P4Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[2], AllCardRoot[0]);
                SO_temp.SetData(tp);
                As.PlayOneShot(CardSfx);
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
                yield return new WaitForSeconds(0.4f);
                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P5Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[1], AllCardRoot[0]);
                SO_temp.SetData(tp);
                As.PlayOneShot(CardSfx);
                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
                yield return new WaitForSeconds(0.4f);
                tp = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P6Id);
                SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[0], AllCardRoot[0]);
                SO_temp.SetData(tp);

                EncryptDecrypt.ins.AllCardOfferWrestler.Add(tp);
                // The last card's sound plays after its list entry, and no pause follows it.
                As.PlayOneShot(CardSfx);
            }


        }
        else if (Sku == "20Barabar")
        {
            mySku = "20Barabar";
            // This pack assigns no ids of its own. It uses P1Id, P2Id and P3Id as the last branch
            // that set them, or the Inspector, left them.
            Gem = 2000;
            Coin = 30000;
            energy = 10000;
            SetTime();
            NowPriceTxt.text = "500,000";
            OldPriceTxt.text = "2,000,000";
            DisountTxt.text = "%75";
            CoinTxt.text = Coin.ToString();
            GemTxt.text = Gem.ToString();
            EnergyTxt.text = energy.ToString();
            for (int i = 0; i < AllCardRoot[0].childCount; i++)
            {
                Destroy(AllCardRoot[0].GetChild(i).gameObject);
            }


            // This pack fills AllDailyDiscountWrestler, a list separate from those of the other
            // branches.
            EncryptDecrypt.ins.AllDailyDiscountWrestler.Clear();
            TeamMeliName = PlayerPrefs.GetString("NowTeamMeliName", "Iran");

            WinCaption.text = "با قدرت 20 برابر!";

            CardAka.text = "اساطیر جهان";



            // One scratch Wrestler is reused for all three cards. Inside this branch it hides the
            // field named t.
            Wrestler t = new Wrestler();

            // t is loaded from the base wrestler, and then four stats are multiplied by 20. For
            // example, a TEC of 45 becomes 900.
            t.Clone(LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P1Id));
            t.TEC = t.TEC * 20;
            t.SPD = t.SPD * 20;
            t.STA = t.STA * 20;
            t.GEN = t.GEN * 20;

            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
            SO_temp.SetData(t);

            // A new Wrestler receives t's values because t is reloaded for the next card. Adding t
            // itself would make every list entry the same object.
            Wrestler W1 = new Wrestler();
            W1.Clone(t);

            EncryptDecrypt.ins.AllDailyDiscountWrestler.Add(W1);
            As.PlayOneShot(CardSfx);
            yield return new WaitForSeconds(0.4f);

            t.Clone(LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P2Id));
            t.TEC = t.TEC * 20;
            t.SPD = t.SPD * 20;
            t.STA = t.STA * 20;
            t.GEN = t.GEN * 20;
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
            SO_temp.SetData(t);

            Wrestler W2 = new Wrestler();
            W2.Clone(t);
            EncryptDecrypt.ins.AllDailyDiscountWrestler.Add(W2);
            As.PlayOneShot(CardSfx);
            yield return new WaitForSeconds(0.4f);

            t.Clone(LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == P3Id));
            t.TEC = t.TEC * 20;
            t.SPD = t.SPD * 20;
            t.STA = t.STA * 20;
            t.GEN = t.GEN * 20;
            SO_temp = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[5], AllCardRoot[0]);
            SO_temp.SetData(t);
            Wrestler W3 = new Wrestler();
            W3.Clone(t);
            // The third card gets no sound and no pause.
            EncryptDecrypt.ins.AllDailyDiscountWrestler.Add(W3);
        }
        // Common tail for every key, unknown ones included: reward texts, timer restart and
        // TimeObj.
        CoinTxt.text = Coin.ToString();
        GemTxt.text = Gem.ToString();
        EnergyTxt.text = energy.ToString();
        // On a shop copy SetTime does nothing.
        SetTime();

        // Shop copies may have no TimeObj.
        if (TimeObj != null)
        {
            TimeObj.SetActive(true);
        }

        // Waits one frame, and then the coroutine ends.
        yield return 0;
    }
    /// <summary>
    /// Hides the shared loading overlay. BuyOffer schedules this for three seconds after it starts
    /// a device purchase.
    /// </summary>
    void DeactiveLoading()
    {
        OfferManager.ins.BuyLoading.SetActive(false);
    }
    /// <summary>
    /// Handles the buy button. A shop copy opens the matching menu window instead of buying. A
    /// window copy shows the loading overlay, hides Buybtn and starts the purchase. In the editor
    /// it passes Gem, Coin, energy and mySku to EncryptDecrypt.ins.BuySpecailOffer. On a device it
    /// passes mySku to LocalDataCtrl.ins.Startbuy.
    /// </summary>
    public void BuyOffer()
    {
        if (Application.isEditor == true)
        {
            if (IsShopOffer)
            {
                if (IsSpecialOffer)
                {
                    // Reopens whichever pack "LastSpecialOffer" holds, falling back to "Starter".
                    OfferManager.ins.MenuSpecialOffer.ShowOfferWin(PlayerPrefs.GetString("LastSpecialOffer", "Starter"));
                }
                else
                {
                    OfferManager.ins.MenuCardOffer.ShowOfferWin("CardOffer");
                }
            }
            else
            {

                OfferManager.ins.BuyLoading.SetActive(true);
                Buybtn.SetActive(false);
                EncryptDecrypt.ins.BuySpecailOffer(Gem, Coin, energy,mySku);
            }
        }
        else
        {
            if (IsShopOffer)
            {
                if (IsSpecialOffer)
                {
                    OfferManager.ins.MenuSpecialOffer.ShowOfferWin(PlayerPrefs.GetString("LastSpecialOffer", "Starter"));
                }
                else
                {
                    OfferManager.ins.MenuCardOffer.ShowOfferWin("CardOffer");
                }
            }
            else
            {

                // On a device DeactiveLoading hides the overlay after three seconds. The editor
                // branch above sets no such timer.
                Invoke("DeactiveLoading", 3f);
                OfferManager.ins.BuyLoading.SetActive(true);
                Buybtn.SetActive(false);
                LocalDataCtrl.ins.Startbuy(mySku);
            }
            
        }
    }
    /// <summary>
    /// Plays one of two sounds, asks LocalDataCtrl to announce the offer, logs a GameAnalytics
    /// design event and lowers OldPrice once. With mySku "UL_offer1" the event id is
    /// "BuyOffer:Show_UL_offer1".
    /// </summary>
    public void ShowBuyPanel()
    {
        if (Offerid == 1 || Offerid == 3)
        {
            AS.PlayOneShot(Sfx1);
        }
        else
        {
            AS.PlayOneShot(Sfx2);
        }
        LocalDataCtrl.ins.SayOffer1Name();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("BuyOffer:Show_" + mySku);
        downprice();
    }
    /// <summary>
    /// The integer division happens before rounding. With pricedef 100, 100 / 30 is 3, so OldPrice
    /// drops by 3 and RoundToInt has nothing left to round.
    /// </summary>
    void downprice()
    {
        OldPrice -= Mathf.RoundToInt(pricedef / 30);
        Counter--;
    }
    /// <summary>
    /// For window copies only, this turns the stored end time into seconds left and starts the
    /// countdown. CancelInvoke drops any pending tick, so only one chain of StartOfferTimer runs. A
    /// missing stamp reads as 0, which gives a negative count, and the text is not changed.
    /// </summary>
    public void SetTime()
    {
        if (!IsShopOffer)
        {
            CancelInvoke("StartOfferTimer");
            if (mySku == "CardOffer")
            {
                // CardOfferSetTime already holds the end time, NowUnix + 259200 (three days).
                remaintime = PlayerPrefs.GetInt("CardOfferSetTime", 0) - LocalDataCtrl.ins.NowUnix;
                // The first tick runs at once, so the value shown starts one second below the
                // stored difference.
                StartOfferTimer();
            }
            else
            {
                // SpecialOfferSetTime already holds the end time, NowUnix + 604800 (seven days).
                remaintime = PlayerPrefs.GetInt("SpecialOfferSetTime", 0) - LocalDataCtrl.ins.NowUnix;
                StartOfferTimer();
            }
        }
    }
    /// <summary>
    /// remaintime holds the seconds left and drops by one on each tick. The other fields keep the
    /// parts of the last text that was formatted.
    /// </summary>
    private int remaintime, h, m, s, d;
    private string d_str, h_str, M_str, S_str;
    public Text OfferTimeTxt;

    /// <summary>
    /// Lowers remaintime by one, then formats it by range: exactly one second, under a minute, up
    /// to an hour, under a day, or longer. Only the two ranges under an hour schedule another tick
    /// a second later. The other ranges write their text once, and it changes only when SetTime
    /// runs again. At 0 or below nothing is written.
    /// </summary>
    void StartOfferTimer()
    {
        remaintime--;
        if (remaintime > 0)
        {
            // Only a remaintime of exactly 1 reaches this branch, since the outer test already
            // requires a value above 0.
            if (remaintime <= 1)
            {
                OfferTimeTxt.text = " چند لحظه دیگر ";

            }
            else if (remaintime < 60)
            {
                // For example, 42 seconds left shows "42s" on a window copy.
                S_str = remaintime.ToString();
                if (IsShopOffer)
                {
                    OfferTimeTxt.text = remaintime.ToString()+" ثانیه دیگر ";
                }
                else
                {
                    OfferTimeTxt.text = S_str + "s";
                }
               
                // Re-arms itself for one second later. The chain ends when remaintime reaches 1 or
                // when SetTime cancels it.
                Invoke("StartOfferTimer", 1);
            }
            else if (remaintime <= 3600)
            {
                // For example, 89 gives m 1 and s 29, shown as "1m 29s". At exactly 3600, m is 60
                // and s is 0, shown as "60m 0s".
                m = remaintime / 60;
                s = remaintime % 60;
                if (m > 0)
                {
                    M_str = m.ToString() + "m" + " ";
                }
                else
                {
                    M_str = m.ToString();
                }
                S_str = s.ToString();
                if (IsShopOffer)
                {
                    OfferTimeTxt.text = m.ToString()+"  دقیقه و  " + s.ToString()+" ثانیه دیگر ";
                }
                else
                {
                    OfferTimeTxt.text = M_str + S_str + "s";
                }
                Invoke("StartOfferTimer", 1);
            }
            else if (remaintime < 86400)
            {
                // For example, 7384 seconds gives h 2 and m 3 (7384 % 3600 is 184), shown as "02h
                // 03". Seconds are not part of this text.
                h = remaintime / 3600;
                if (h > 0)
                {

                    if (h < 10)
                    {
                        h_str = "0" + h.ToString()+"h";
                    }
                    else
                    {
                        h_str = h.ToString() + "h";
                    }

                }
                m = (remaintime % 3600) / 60;
                if (m >= 60)
                {
                    m = 59;
                }
                if (m < 10)
                {
                    M_str = "0" + m.ToString();
                }
                else
                {
                    M_str = m.ToString();
                }
                s = (remaintime % 3600) % 60;
                if (IsShopOffer)
                {
                    OfferTimeTxt.text = (h-1).ToString() + "  ساعت و  " + m.ToString() + " دقیقه دیگر ";
                }
                else
                {
                    OfferTimeTxt.text = h_str + " " + M_str;
                }

            }
            else
            {
                // For example, 200000 seconds gives d 2, h 7, m 33 and s 20, shown as "2d 7h" on a
                // window copy. A zero hour part leaves h_str empty, so the text then ends in a
                // space.
                d = remaintime / 86400;
                if (d > 0)
                {
                    d_str = d.ToString() + "d";
                }
                else
                {
                    d_str = "";
                }
                h = (remaintime % 86400) / 3600;
                if (h > 0)
                {
                    h_str = h.ToString() + "h";
                }
                else
                {
                    h_str = "";
                }
                m = (remaintime % 86400 % 3600) / 60;
                if (m > 0)
                {
                    M_str = m.ToString() + "m";
                }
                else
                {
                    M_str = "";
                }
                s = remaintime % 86400 % 3600 % 60;
                S_str = s.ToString();
                if (IsShopOffer)
                {
                    OfferTimeTxt.text = d.ToString()+" روز و " + h_str +  " ساعت دیگر ";
                }
                else
                {
                    OfferTimeTxt.text = d_str + " "+h_str;
                }

            }

        }
    }

    void ActiveCards()
    {

    }

    Wrestler t = new Wrestler();
}
