/*
 * Runs the card-pack opening screen. When it is enabled with JustAddCur false, OnEnable clears the
 * previous results. It then sets the card count, the gem and coin amounts and a rarity per slot
 * from the pack type, draws one wrestler per slot, records the contents through EncryptDecrypt,
 * and schedules CreatAllCard to spawn one placeholder per card. Each GiveCard call reveals one
 * step: gems, then coins, then cards from the highest slot down to slot 0, and a final call shows
 * everything given. BuyPack picks the pack type and charges gems, BackToSelectGift closes each
 * reveal, and DesableWin returns to the shop.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System;
using ArabicSupport;


public class PackOpenController : MonoBehaviour
{
    /// <summary>
    /// Pack kinds. OnEnable sets a different card count, currency range and slot rarities for each
    /// one, and BuyPack maps its Type codes 0 to 4 onto the first five.
    /// </summary>
    public enum PType
    {
        common, Pro, UltraPro, Legend, UltraLegend, StartingPack, TrainPack, LeaguePack
    };
    public Transform AllCardRoot;
    public Transform CardRoot;
    /// <summary>
    /// Cards still to reveal. GiveCard decrements it and then uses the new value as the slot index,
    /// so slots are shown from the highest down to 0.
    /// </summary>
    public int ChooseCount;
    /// <summary>
    /// Card prefabs indexed by the rarity value held in GiftCycle; AllCardSound is indexed the same
    /// way.
    /// </summary>
    public List<WrestlerCard> AllCards = new List<WrestlerCard>();
    public PackGivenCardCntr packGivenCardCntr;
    /// <summary>
    /// Wrestler drawn for each slot, parallel to GiftCycle: entry i is revealed with rarity
    /// GiftCycle[i].
    /// </summary>
    public List<Wrestler> AllPackWrster = new List<Wrestler>();
    public GameObject FirstWrestlerMsg;
    public PType PackType;
    public GameObject CardLight;
    public WrestlerCard SupportPrefab;
    public bool InTrain;
    public GameObject ContinueBtn;
    public AudioSource AS;
    public List<WrestlerCard> InsantCard = new List<WrestlerCard>();
    public Text PackName;
    /// <summary>
    /// Set true for each new pack, and set false by GetExtrachoos and when a starting-pack card is
    /// closed.
    /// </summary>
    public bool CanShowVideo;
    public GameObject GemObj, CoinObj;
    public Transform CreatRoot;
    public Text GemCountTxt, CoinCountTxt, RemainCountTxt;
    Animator GemTxtanim, CoinTxtAnim;
    /// <summary>
    /// Amounts granted in the current opening: Gr gems, Cr coins, Er energy and Pr points.
    /// GiveCurrency passes each one to its matching panel.
    /// </summary>
    int Gr, Cr, Er, Pr;
    public MyCardsMenu MyCardsmenu;
    public AudioClip GemSfx, CoinSfx;
    public AudioClip[] AllCardSound;
    public Transform AllGivedRoot;
    bool IsEn;
    public int LeagueRewardLevel, LeagueRewardRank;
    string cardid;

    /// <summary>
    /// Pending currency reveals. GiveCard shows gems while haveGem is set and coins while haveCoin
    /// is set, and GiveCurrency clears the flag so the next call moves on.
    /// </summary>
    bool haveCoin, haveGem, haveEnergy, havepoint;
    public Animator SqureBackAnim;
    GameObject GemTemp;
    int createdCount;
    PackGivenCardCntr placeholder;
    WrestlerCard InsCard, InsCard2;
    bool ShowCardHelp;
    int CardTempId;
    bool IsReward;
    int price;
    //لیست کارتهای فوق العاده یکی شان در پک معمولی دریافت میشود
    //لیست کارتهای فوق العاده یکی شان در پک حرفه ایی دریافت میشود
    //لیست کارتهای فوق العاده یکی شان در پک فوق حرفه ایی دریافت میشود
    bool famousUPGet, famousPGet, famousCGet;
    /// <summary>
    /// Rarity per card slot. Values 0 to 5 pick the card prefab, sound, backdrop colour and
    /// wrestler id prefix. A value of 100 or more marks a support card whose id is the value
    /// itself. OnEnable sets every slot to -1 before filling the ones a pack uses.
    /// </summary>
    public int[] GiftCycle;
    Wrestler w;
    public Animator NormalCardAnim, MainCardAnim;
    public Image PackIm;
    public Sprite[] AllpackImFA, AllpackImEN;
    Animator PackImAnim;

    /// <summary>
    /// Prefabs that GiveCurrency instantiates, one per currency type; tempcur holds the latest
    /// instance.
    /// </summary>
    public PackCurrencyPanel GemCurPanel, CoinCurPanel, EnergyCurPanel, PointCurPanel;
    public PackCurrencyPanel tempcur;
    /// <summary>
    /// While true, enabling the object skips the whole pack setup in OnEnable; BuyPack sets it to
    /// false.
    /// </summary>
    public bool JustAddCur;
    public GameObject NormalBackBtn;
    public void GiveLeaguePack()
    {
    }
    /// <summary>
    /// Runs on every activation. The first steps reset the shared UI, and the block inside the
    /// JustAddCur check rebuilds the pack. Order matters inside that block: the amounts and slot
    /// rarities are set per type, the wrestlers are drawn from those rarities, and only then are
    /// the placeholders scheduled.
    /// </summary>
    void OnEnable()
    {
        AllGivedRoot.gameObject.SetActive(false);

        PackName.text = "";
        PackIm.gameObject.SetActive(false);
        NormalBackBtn.SetActive(false);
        if (!JustAddCur)
        {

            MyCardsmenu.MustGiveFromFirst = true;
            GuiManager.ins.PreMatchWin.MustGiveFromFirst = true;
            GuiManager.ins.GrandPar.SetActive(false);
            GuiManager.ins.ExibitionPar.SetActive(false);
            // IsEn selects the English or Persian texts and pack images for the rest of the
            // opening; GiveCurrency reads it as well.
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
            {
                IsEn = true;
            }
            else
            {
                IsEn = false;
            }
            Cr = 0;
            GemCountTxt.text = "";
            CoinCountTxt.text = "";
            haveGem = false;
            haveCoin = false;

            GemTxtanim = GemCountTxt.GetComponent<Animator>();
            CoinTxtAnim = CoinCountTxt.GetComponent<Animator>();
            if (PackImAnim == null)
            {
                PackImAnim = PackIm.GetComponent<Animator>();
            }

            // Clears the summary cards of the previous opening. Unity's Destroy takes effect at
            // the end of the frame, so childCount stays fixed during the loop and each child is
            // visited.
            if (AllGivedRoot.childCount > 0)
            {
                for (int i = 0; i < AllGivedRoot.childCount; i++)
                {
                    Destroy(AllGivedRoot.GetChild(i).gameObject);
                }
            }
            AllGivedRoot.gameObject.SetActive(false);
            GuiManager.ins.PrematchMenu.gameObject.SetActive(false);
            GiftCycle[20] = 0;


            CanShowVideo = true;
            // CardRoot holds the item currently revealed, and each reveal removes child 0 before
            // adding its own.
            if (CardRoot.childCount > 0)
            {
                Destroy(CardRoot.GetChild(0).gameObject);
            }
            for (int i = 0; i < AllCardRoot.childCount; i++)
            {
                Destroy(AllCardRoot.GetChild(i).gameObject);
            }
            // Each slot starts at -1, so any slot a pack type does not set keeps -1.
            for (int i = 0; i < GiftCycle.Length; i++)
            {
                GiftCycle[i] = -1;
            }

            isExtraCard = false;
            createdCount = 0;
            // Continue stays hidden until GiveCard finds no cards left.
            ContinueBtn.SetActive(false);
            LocalData = LocalDataCtrl.ins;
            // League rewards come from one of five tables chosen by LeagueRewardLevel (0 to 3, or
            // 10). LeagueRewardRank is 1-based, so rank 1 reads entry 0. Each table gives the card
            // count, the coins and one card level, which is copied into slots 0 to 2. Gr stays 0,
            // so a league pack grants no gems.
            if (PackType == PType.LeaguePack)
            {
                Gr = 0;
                if (IsEn)
                {
                    PackName.text = "LEAGUE PACK";
                }
                else
                {
                    PackName.text = "جوایز " + "لیگ";

                }
                if (LeagueRewardLevel == 0)
                {
                    ChooseCount = LocalData.CommonLeagueReward[LeagueRewardRank - 1].CardCount;
                    Cr = LocalData.CommonLeagueReward[LeagueRewardRank - 1].CoinCount;
                    GiftCycle[0] = LocalData.CommonLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[1] = LocalData.CommonLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[2] = LocalData.CommonLeagueReward[LeagueRewardRank - 1].CardLevel;
                }
                else if (LeagueRewardLevel == 1)
                {
                    ChooseCount = LocalData.ProLeagueReward[LeagueRewardRank - 1].CardCount;
                    Cr = LocalData.ProLeagueReward[LeagueRewardRank - 1].CoinCount;
                    GiftCycle[0] = LocalData.ProLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[1] = LocalData.ProLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[2] = LocalData.ProLeagueReward[LeagueRewardRank - 1].CardLevel;
                }
                else if (LeagueRewardLevel == 2)
                {
                    ChooseCount = LocalData.StarLeagueReward[LeagueRewardRank - 1].CardCount;
                    Cr = LocalData.StarLeagueReward[LeagueRewardRank - 1].CoinCount;
                    GiftCycle[0] = LocalData.StarLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[1] = LocalData.StarLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[2] = LocalData.StarLeagueReward[LeagueRewardRank - 1].CardLevel;
                }
                else if (LeagueRewardLevel == 3)
                {
                    ChooseCount = LocalData.KingsLeagueReward[LeagueRewardRank - 1].CardCount;
                    Cr = LocalData.KingsLeagueReward[LeagueRewardRank - 1].CoinCount;
                    GiftCycle[0] = LocalData.KingsLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[1] = LocalData.KingsLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[2] = LocalData.KingsLeagueReward[LeagueRewardRank - 1].CardLevel;
                }
                else if (LeagueRewardLevel == 10)
                {
                    ChooseCount = LocalData.OldLeagueReward[LeagueRewardRank - 1].CardCount;
                    Cr = LocalData.OldLeagueReward[LeagueRewardRank - 1].CoinCount;
                    GiftCycle[0] = LocalData.OldLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[1] = LocalData.OldLeagueReward[LeagueRewardRank - 1].CardLevel;
                    GiftCycle[2] = LocalData.OldLeagueReward[LeagueRewardRank - 1].CardLevel;
                }
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[5];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[5];
                }
            }
            //-----------COMMON PACK---------------
            else if (PackType == PType.common)
            {
                if (IsEn)
                {
                    PackName.text = "COMMON PACK";
                }
                else
                {
                    PackName.text = "" + "بسته معمولی";

                }
                // Gr is 1 or 2, because Range's upper bound is exclusive for ints. Coins are 40 to
                // 59 plus 15 per profile level, capped at 200. Level 5 gives 115 to 134, and level
                // 11 or more always gives 200.
                ChooseCount = 3;
                Gr = UnityEngine.Random.Range(1, 3);
                Cr = UnityEngine.Random.Range(40, 60) + (LocalData.Profile.level.GetInt() * 15);
                if (Cr > 200)
                {
                    Cr = 200;
                }

                GiftCycle[0] = 0;
                GiftCycle[1] = 0;
                GiftCycle[2] = 0;
                GiftCycle[3] = 0;
                GiftCycle[4] = 0;
                GiftCycle[5] = 0;
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[0];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[0];
                }
            }
            else if (PackType == PType.Pro)
            {
                //-----------PRO PACK---------------
                if (IsEn)
                {
                    PackName.text = "PRO PACK";
                }
                else
                {
                    PackName.text = "" + "بسته حرفه ای";

                }
                ChooseCount = 4;
                // Gems are 3 to 5 and coins are 80 to 149 plus 15 per level, capped at 600. Of the
                // four cards, slots 2 and 3 are rarity 0 and slots 0 and 1 are rarity 1. Reveals
                // run from the top slot down, so the two rarity-1 cards come last.
                Gr = UnityEngine.Random.Range(3, 6);
                Cr = UnityEngine.Random.Range(80, 150) + (LocalData.Profile.level.GetInt() * 15);
                if (Cr > 600)
                {
                    Cr = 600;
                }
                GiftCycle[0] = 1;
                GiftCycle[1] = 1;
                GiftCycle[2] = 0;
                GiftCycle[3] = 0;
                GiftCycle[4] = 0;
                GiftCycle[5] = 0;
                GiftCycle[6] = 0;
                GiftCycle[7] = 0;
                GiftCycle[7] = 0;
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[1];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[1];
                }
            }
            else if (PackType == PType.UltraPro)
            {
                //-----------ULTRA PRO PACK---------------
                if (IsEn)
                {
                    PackName.text = "ULTRA PRO PACK";
                }
                else
                {
                    PackName.text = "" + "بسته فوق حرفه ای";

                }
                Gr = 0;
                // No gems. Coins are 250 to 349 plus 15 per level, capped at 600. Five cards use
                // slots 0 to 4 with rarities 2, 2, 1, 1, 0, and slot 4 is shown first.
                Cr = UnityEngine.Random.Range(250, 350) + (LocalData.Profile.level.GetInt() * 15);
                ChooseCount = 5;
                if (Cr > 600)
                {
                    Cr = 600;
                }
                GiftCycle[0] = 2;
                GiftCycle[1] = 2;
                GiftCycle[2] = 1;
                GiftCycle[3] = 1;
                GiftCycle[4] = 0;
                GiftCycle[5] = 0;
                GiftCycle[6] = 1;
                GiftCycle[7] = 2;
                GiftCycle[8] = 2;
                GiftCycle[9] = 0;
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[2];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[2];
                }
            }
            else if (PackType == PType.Legend)
            {
                //-----------LEGEND PACK---------------
                if (IsEn)
                {
                    PackName.text = "LEGEND PACK";
                }
                else
                {
                    PackName.text = "" + "بسته افسانه ای ";

                }
                // Seven cards use slots 0 to 6 with rarities 3, 2, 2, 2, 1, 1, 1. Coins are 1000
                // to 1199 plus 15 per level, capped at 2000.
                ChooseCount = 7;
                Gr = 0;
                Cr = UnityEngine.Random.Range(1000, 1200) + (LocalData.Profile.level.GetInt() * 15);
                if (Cr > 2000)
                {
                    Cr = 2000;
                }
                GiftCycle[0] = 3;
                GiftCycle[1] = 2;
                GiftCycle[2] = 2;
                GiftCycle[3] = 2;
                GiftCycle[4] = 1;
                GiftCycle[5] = 1;
                GiftCycle[6] = 1;
                GiftCycle[7] = 2;
                GiftCycle[8] = 2;
                GiftCycle[9] = 3;
                GiftCycle[10] = 0;
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[3];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[3];
                }
            }
            else if (PackType == PType.UltraLegend)
            {
                //-----------ULTRA LEGEND PACK---------------
                if (IsEn)
                {
                    PackName.text = "ULTRA LEGEND PACK";
                }
                else
                {
                    PackName.text = "" + "بسته فوق افسانه ای ";

                }
                // Five cards use slots 0 to 4 with rarities 4, 4, 3, 3, 2. Coins are 2000 to 2999
                // plus 15 per level, capped at 3500.
                ChooseCount = 5;
                Gr = 0;
                Cr = UnityEngine.Random.Range(2000, 3000) + (LocalData.Profile.level.GetInt() * 15);
                if (Cr > 3500)
                {
                    Cr = 3500;
                }
                GiftCycle[0] = 4;
                GiftCycle[1] = 4;
                GiftCycle[2] = 3;
                GiftCycle[3] = 3;
                GiftCycle[4] = 2;
                GiftCycle[8] = 1;
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[4];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[4];
                }
            }
            else if (PackType == PType.StartingPack)
            {
                //-----------START PACK---------------
                PackName.text = "بسته شروع بازی (هفت کشتی گیر خود را انتخاب کنید)";
                // Seven cards use slots 0 to 6 with rarities 2, 1, 1, 1, 0, 0, 0. No currency is
                // granted, and the first-wrestler message is shown.
                ChooseCount = 7;
                Gr = 0;
                Cr = 0;
                GiftCycle[0] = 2;
                GiftCycle[1] = 1;
                GiftCycle[2] = 1;
                GiftCycle[3] = 1;
                GiftCycle[4] = 0;
                GiftCycle[5] = 0;
                GiftCycle[6] = 0;
                FirstWrestlerMsg.SetActive(true);
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[0];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[0];
                }
            }
            if (PackType == PType.common)
            {
                if (IsEn)
                {
                    PackName.text = "COMMON PACK";
                }
                else
                {
                    PackName.text = "" + "بسته معمولی";

                }
                ChooseCount = 3;
                Gr = UnityEngine.Random.Range(1, 3);
                Cr = UnityEngine.Random.Range(40, 60) + (LocalData.Profile.level.GetInt() * 15);
                if (Cr > 200)
                {
                    Cr = 200;
                }

                GiftCycle[0] = 0;
                GiftCycle[1] = 0;
                GiftCycle[2] = 0;
                GiftCycle[3] = 0;
                GiftCycle[4] = 0;
                GiftCycle[5] = 0;
                if (IsEn)
                {
                    PackIm.overrideSprite = AllpackImEN[0];
                }
                else
                {
                    PackIm.overrideSprite = AllpackImFA[0];
                }
            }
            else if (PackType == PType.TrainPack)
            {
                // The training pack grants a fixed 5 gems and 150 coins with three rarity-0 cards.
                // It hides the onboarding hint and always uses Persian pack image 0.
                OnBoarding.Ins.PackHelp1.SetActive(false);
                if (IsEn)
                {
                    PackName.text = "PRO PACK";
                }
                else
                {
                    PackName.text = "بسته تمرینی";

                }
                ChooseCount = 3;
                Gr = 5;
                Cr = 150;
                GiftCycle[0] = 0;
                GiftCycle[1] = 0;
                GiftCycle[2] = 0;
                GiftCycle[3] = 0;
                PackIm.overrideSprite = AllpackImFA[0];
            }
            RemainCountTxt.text = ChooseCount.ToString();
            // A zero amount leaves its flag false, so GiveCard skips that currency reveal and goes
            // straight on to the next one.
            if (Gr > 0)
            {
                haveGem = true;
            }
            if (Cr > 0)
            {
                haveCoin = true;
            }
            PackIm.gameObject.SetActive(true);
            // The player data panel receives the amounts only when at least one of them is
            // positive.
            if (Cr > 0 || Gr > 0)
            {
                GuiManager.ins.GamerDatapanel.AddPackCur(Cr, Gr);
            }


            // Both wrestler lists are cleared together and filled in the same order below, so
            // index i matches across both lists and GiftCycle.
            EncryptDecrypt.ins.AllPackWrestler.Clear();
            AllPackWrster.Clear();
            // While the onboarding level is 4 or lower, every pack of three cards except league
            // rewards gives the same three fixed cards; a larger pack draws its own cards below.
            if (UnityEngine.PlayerPrefs.GetInt("OnBoardingLevel", 1) <= 4 && PackType != PType.LeaguePack && ChooseCount <= 3)
            {
                cardid = "c36";
                w = LocalData.AllWrestler.Find(a => a.Id == cardid);
                AllPackWrster.Add(w);
                EncryptDecrypt.ins.AllPackWrestler.Add(w);

                cardid = "c41";
                w = LocalData.AllWrestler.Find(a => a.Id == cardid);
                AllPackWrster.Add(w);
                EncryptDecrypt.ins.AllPackWrestler.Add(w);

                cardid = "c40";
                w = LocalData.AllWrestler.Find(a => a.Id == cardid);
                AllPackWrster.Add(w);
                EncryptDecrypt.ins.AllPackWrestler.Add(w);
            }
            else
            {
                for (int i = 0; i < ChooseCount; i++)
                {
                    // While the player has zero wins, the first slot of each rarity 0 to 2 gets
                    // one card from a short fixed list. The famous flags are never reset, so this
                    // happens only once per rarity for this component.
                    if (LocalData.Profile.win.GetInt() == 0 && !famousUPGet && GiftCycle[i] == 2)
                    {
                        // Range(0, 4) yields 0 to 3, so each of the four listed ids has an equal
                        // chance.
                        int a = UnityEngine.Random.Range(0, 4);
                        if (a == 0)
                        {
                            cardid = "up2";
                        }
                        else if (a == 1)
                        {
                            cardid = "up17";
                        }
                        else if (a == 2)
                        {
                            cardid = "up39";
                        }
                        else if (a == 3)
                        {
                            cardid = "up40";
                        }
                        famousUPGet = true;
                    }
                    else if (LocalData.Profile.win.GetInt() == 0 && !famousPGet && GiftCycle[i] == 1)
                    {
                        int a = UnityEngine.Random.Range(0, 4);
                        if (a == 0)
                        {
                            cardid = "p1";
                        }
                        else if (a == 1)
                        {
                            cardid = "p7";
                        }
                        else if (a == 2)
                        {
                            cardid = "p29";
                        }
                        else if (a == 3)
                        {
                            cardid = "p37";
                        }
                        famousPGet = true;
                    }
                    else if (LocalData.Profile.win.GetInt() == 0 && !famousCGet && GiftCycle[i] == 0)
                    {
                        int a = UnityEngine.Random.Range(0, 4);
                        if (a == 0)
                        {
                            cardid = "c7";
                        }
                        else if (a == 1)
                        {
                            cardid = "c13";
                        }
                        else if (a == 2)
                        {
                            cardid = "c16";
                        }
                        else if (a == 3)
                        {
                            cardid = "c44";
                        }
                        famousCGet = true;
                    }
                    else if (GiftCycle[i] == 0)
                    {
                        // Otherwise the rarity picks an id prefix and a uniform number: c1 to c48,
                        // p1 to p38, up1 to up41, l1 to l27, ul1 to ul17 or m1 to m13. Any other
                        // rarity keeps the previous cardid. Draws can repeat within one pack.
                        cardid = "c" + (UnityEngine.Random.Range(1, 49)).ToString();
                    }
                    else if (GiftCycle[i] == 1)
                    {
                        cardid = "p" + (UnityEngine.Random.Range(1, 39)).ToString();
                    }
                    else if (GiftCycle[i] == 2)
                    {
                        cardid = "up" + (UnityEngine.Random.Range(1, 42)).ToString();
                    }
                    else if (GiftCycle[i] == 3)
                    {
                        cardid = "l" + (UnityEngine.Random.Range(1, 28)).ToString();
                    }
                    else if (GiftCycle[i] == 4)
                    {
                        cardid = "ul" + (UnityEngine.Random.Range(1, 18)).ToString();
                    }
                    else if (GiftCycle[i] == 5)
                    {
                        cardid = "m" + (UnityEngine.Random.Range(1, 14)).ToString();
                    }
                    // List.Find returns null when no wrestler has this id, and the result is added
                    // either way, so the lists keep one entry per slot.
                    w = LocalData.AllWrestler.Find(a => a.Id == cardid);
                    EncryptDecrypt.ins.AllPackWrestler.Add(w);
                    AllPackWrster.Add(w);

                }

            }
            EncryptDecrypt.ins.AddPackCards(Gr, Cr);
            // The new-card badge counts ChooseCount as it is set here, before GiveCard starts
            // decrementing it.
            GuiManager.ins.newCardCount += ChooseCount;
            GuiManager.ins.NewCardCountTxt.text = GuiManager.ins.newCardCount.ToString();

            GuiManager.ins.NewCardNotif.SetActive(true);
            InsantCard.Clear();
            // The first placeholder appears after 0.2 s, and CreatAllCard then schedules the rest.
            Invoke("CreatAllCard", 0.2f);
        }

    }
    /// <summary>
    /// Shows "+" followed by the gem count, then spawns five gem effects under CreatRoot 0.2 s
    /// apart, about one second in all. GemTemp keeps only the latest one.
    /// </summary>
    IEnumerator AddGem()
    {
        GemCountTxt.text = "+" + Gr.ToString();
        GemTxtanim.Play("Go", 0, 0);
        for (int i = 0; i < 5; i++)
        {

            GemTemp = Instantiate(GemObj, CreatRoot);
            yield return new WaitForSeconds(0.2f);
        }

    }
    /// <summary>
    /// Same as AddGem, for the coin count and CoinObj.
    /// </summary>
    IEnumerator AddCoin()
    {
        CoinCountTxt.text = "+" + Cr.ToString();
        CoinTxtAnim.Play("Go", 0, 0);
        for (int i = 0; i < 5; i++)
        {

            GemTemp = Instantiate(CoinObj, CreatRoot);
            yield return new WaitForSeconds(0.2f);
        }

    }
    /// <summary>
    /// Set by GetExtrachoos and reset by OnEnable.
    /// </summary>
    bool isExtraCard;
    /// <summary>
    /// Spawns one placeholder per card, 0.1 s apart, and sets poc so each placeholder knows this
    /// controller. With ChooseCount 3, placeholders appear 0.2, 0.3 and 0.4 s after enabling. The
    /// count is checked after spawning, so one placeholder is made even when ChooseCount is 0.
    /// </summary>
    void CreatAllCard()
    {
        placeholder = Instantiate(packGivenCardCntr, AllCardRoot);
        placeholder.poc = this;
        // createdCount is reset in OnEnable. ChooseCount must already be set, because the chain stops
        // once createdCount reaches it.
        createdCount++;
        if (createdCount < ChooseCount)
        {
            Invoke("CreatAllCard", 0.1f);
        }
    }
    /// <summary>
    /// Type 0 to 4 buys a common, Pro, UltraPro, Legend or UltraLegend pack for 80, 78, 225, 569 or
    /// 1500 gems. Types -100, -1 and -2 open a league, common or Pro pack as an uncharged reward
    /// and set IsReward for DesableWin. JustAddCur is cleared first so the next activation builds a
    /// full pack.
    /// </summary>
    public void BuyPack(int Type)
    {
        JustAddCur = false;

        if (Type == 0)
        {
            price = 80;
        }
        else if (Type == 1)
        {
            price = 78;
        }
        else if (Type == 2)
        {
            price = 225;
        }
        else if (Type == 3)
        {
            price = 569;
        }
        else if (Type == 4)
        {
            price = 1500;
        }

        if (Type == -100)
        {
            IsReward = true;
            PackType = PType.LeaguePack;
            GuiManager.ins.OpenPack();
        }
        else if (Type == -1)
        {
            IsReward = true;
            PackType = PType.common;
            GuiManager.ins.OpenPack();
        }
        else if (Type == -2)
        {
            IsReward = true;
            PackType = PType.Pro;
            GuiManager.ins.OpenPack();
        }
        else
        {
            // The gem balance is compared with price. PackType is set before OpenPack, and the
            // gems are deducted after it by sending the negated price. When the balance is short,
            // only the Persian info message appears.
            if (LocalDataCtrl.ins.Profile.gem.GetInt() >= price)
            {
                if (Type == 0)
                {
                    PackType = PType.common;
                }
                else if (Type == 1)
                {
                    PackType = PType.Pro;
                }
                else if (Type == 2)
                {
                    PackType = PType.UltraPro;
                }
                else if (Type == 3)
                {
                    PackType = PType.Legend;
                }
                else if (Type == 4)
                {
                    PackType = PType.UltraLegend;
                }

                GuiManager.ins.OpenPack();
                GuiManager.ins.GamerDatapanel.AddGemToServer(price * -1);
                GuiManager.ins.ShopPanel.SetActive(false);
            }
            else
            {
                GuiManager.ins.Msgctrl.InfoMsg("کمبود الماس", "الماس شما برای خرید کافی نیست!");
            }



        }



    }
    /// <summary>
    /// Activating the object runs OnEnable, which rebuilds a pack only when JustAddCur is false.
    /// The amount is assigned after activation, so it overrides any gem amount OnEnable set; then
    /// the gem reveal is shown along with the plain back button.
    /// </summary>
    public void JustAddGem(int count)
    {
        gameObject.SetActive(true);
        Gr = count;
        GiveCurrency(0);
        NormalBackBtn.SetActive(true);
    }
    /// <summary>
    /// Same as JustAddGem, for coins (GiveCurrency type 1).
    /// </summary>
    public void JustAddCoin(int count)
    {
        gameObject.SetActive(true);
        Cr = count;
        GiveCurrency(1);
        NormalBackBtn.SetActive(true);
    }
    /// <summary>
    /// Same as JustAddGem, for energy (GiveCurrency type 2).
    /// </summary>
    public void JustAddEnergy(int count)
    {
        gameObject.SetActive(true);
        Er = count;
        GiveCurrency(2);
        NormalBackBtn.SetActive(true);
    }
    /// <summary>
    /// Same as JustAddGem, for points (GiveCurrency type 3).
    /// </summary>
    public void JustAddPoint(int count)
    {
        gameObject.SetActive(true);
        Pr = count;
        GiveCurrency(3);
        NormalBackBtn.SetActive(true);
    }
    //---------ادد کردن ارز ها
    public void GiveCurrency(int type)
    {
        // Type 0 is gems, 1 coins, 2 energy and 3 points; each has its own panel prefab, amount
        // field, sound and backdrop colour, and other values do nothing. Clearing the matching
        // have flag lets the next GiveCard move past this reveal. Each branch deactivates CardRoot
        // and nothing here turns it back on.
        if (type == 0)
        {
            haveGem = false;
            NormalCardAnim.gameObject.SetActive(true);
            CardRoot.gameObject.SetActive(false);
            if (CardRoot.childCount > 0)
            {
                Destroy(CardRoot.GetChild(0).gameObject);
            }
            if (IsEn)
            {
                tempcur = Instantiate(GemCurPanel, CardRoot);
            }
            else
            {
                tempcur = Instantiate(GemCurPanel, CardRoot);
            }

            SqureBackAnim.Play("Purple", 0, 0);
            tempcur.SetData(Gr);
            AS.PlayOneShot(GemSfx);
        }
        else if (type == 1)
        {
            AS.PlayOneShot(CoinSfx);
            haveCoin = false;
            NormalCardAnim.gameObject.SetActive(true);
            CardRoot.gameObject.SetActive(false);
            if (CardRoot.childCount > 0)
            {
                Destroy(CardRoot.GetChild(0).gameObject);
            }
            if (IsEn)
            {
                tempcur= Instantiate(CoinCurPanel, CardRoot);
            }
            else
            {
                tempcur = Instantiate(CoinCurPanel, CardRoot);
            }
            tempcur.SetData(Cr);
            SqureBackAnim.Play("Yellow", 0, 0);
        }
        else if (type == 2)
        {
            AS.PlayOneShot(CoinSfx);
            haveEnergy = false;
            NormalCardAnim.gameObject.SetActive(true);
            CardRoot.gameObject.SetActive(false);
            if (CardRoot.childCount > 0)
            {
                Destroy(CardRoot.GetChild(0).gameObject);
            }
            tempcur = Instantiate(EnergyCurPanel, CardRoot);
            tempcur.SetData(Er);
            SqureBackAnim.Play("Blue", 0, 0);
        }
        else if (type == 3)
        {
            AS.PlayOneShot(CoinSfx);
            havepoint = false;
            NormalCardAnim.gameObject.SetActive(true);
            CardRoot.gameObject.SetActive(false);
            if (CardRoot.childCount > 0)
            {
                Destroy(CardRoot.GetChild(0).gameObject);
            }
            tempcur = Instantiate(PointCurPanel, CardRoot);
            tempcur.SetData(Pr);
            SqureBackAnim.Play("Red", 0, 0);
        }
    }

    /// <summary>
    /// Advances the reveal by one step per call. Example: a Pro pack with gems and coins shows gems
    /// on call 1, coins on call 2 and slots 3, 2, 1, 0 on calls 3 to 6. Call 7, with ChooseCount at
    /// 0, shows all given cards and the Continue button. The gem step also plays the pack-open
    /// animation, but the coin step does not.
    /// </summary>
    public void GiveCard()
    {

        if (ChooseCount > 0)
        {

            if (haveGem)
            {
                GiveCurrency(0);
                PackImAnim.Play("Open", 0, 0);
            }
            else if (haveCoin)
            {
                GiveCurrency(1);
            }
            else
            {
                NormalCardAnim.gameObject.SetActive(true);
                NormalCardAnim.Play("Go", 0, 0);
                // The count is decremented first, so the value indexes the slot being shown and
                // the remaining-count text is already correct.
                ChooseCount--;
                RemainCountTxt.text = ChooseCount.ToString();
                PackImAnim.Play("Open", 0, 0);
                CardRoot.gameObject.SetActive(false);
                if (CardRoot.childCount > 0)
                {
                    Destroy(CardRoot.GetChild(0).gameObject);
                }

                // For a support card the slot value itself is the card id. The card is saved
                // through AddCard at once and kept in InsantCard, and no copy goes to
                // AllGivedRoot.
                if (GiftCycle[ChooseCount] >= 100)
                {
                    CardTempId = GiftCycle[ChooseCount];
                    InsCard = Instantiate(SupportPrefab, CardRoot);
                    InsCard.SetFirstData(CardTempId);
                    InsantCard.Add(InsCard);
                    EncryptDecrypt.ins.AddCard(InsCard.mydata, 0, -1);
                }
                else
                {
                    // Two copies are made, one in CardRoot for the reveal and one in AllGivedRoot
                    // for the final summary, and both get the same wrestler. The backdrop colour
                    // and the sound follow the rarity.
                    InsCard = Instantiate(AllCards[GiftCycle[ChooseCount]], CardRoot);
                    InsCard2 = Instantiate(AllCards[GiftCycle[ChooseCount]], AllGivedRoot);
                    if (GiftCycle[ChooseCount] == 0)
                    {

                        SqureBackAnim.Play("White", 0, 0);
                    }
                    else if (GiftCycle[ChooseCount] == 1)
                    {

                        SqureBackAnim.Play("Blue", 0, 0);
                    }
                    else if (GiftCycle[ChooseCount] == 2)
                    {

                        SqureBackAnim.Play("Green", 0, 0);
                    }
                    else if (GiftCycle[ChooseCount] == 3)
                    {

                        SqureBackAnim.Play("Purple", 0, 0);
                    }
                    else if (GiftCycle[ChooseCount] == 4)
                    {

                        SqureBackAnim.Play("Red", 0, 0);
                    }
                    else if (GiftCycle[ChooseCount] == 5)
                    {

                        SqureBackAnim.Play("Yellow", 0, 0);
                    }
                    AS.PlayOneShot(AllCardSound[GiftCycle[ChooseCount]]);
                    CardTempId = GiftCycle[ChooseCount];
                    // Only the reveal copy is flagged InMatchCard.
                    InsCard.InMatchCard = true;
                    InsCard.SetData(AllPackWrster[ChooseCount]);
                    InsCard2.SetData(AllPackWrster[ChooseCount]);

                }
            }


        }
        else
        {

            // Nothing is left to reveal: the last shown item is cleared and the summary and
            // Continue button are shown.
            if (CardRoot.childCount > 0)
            {
                Destroy(CardRoot.GetChild(0).gameObject);
            }
            AllGivedRoot.gameObject.SetActive(true);
            ContinueBtn.SetActive(true);
            PackIm.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Grants one more card. No pack setup runs; slot 0 gets a new common card for the next
    /// reveal. CanShowVideo is set to false, so this extra grant is offered only once.
    /// </summary>
    public void GetExtrachoos()
    {
        isExtraCard = true;
        GiftCycle[0] = 0;
        cardid = "c" + (UnityEngine.Random.Range(1, 49)).ToString();
        // Slot 0's wrestler is replaced, so AllPackWrster must already hold at least one entry.
        // The card is saved with AddCard now, before it is revealed.
        AllPackWrster[0] = LocalData.AllWrestler.Find(a => a.Id == cardid);
        EncryptDecrypt.ins.AddCard(AllPackWrster[0], 0, -1);
        ChooseCount = 1;
        for (int i = 0; i < AllCardRoot.childCount; i++)
        {
            // Calls ChangeToNormal on each placeholder that CreatAllCard spawned.
            AllCardRoot.GetChild(i).GetComponent<PackGivenCardCntr>().ChangeToNormal();
        }
        CanShowVideo = false;
        GuiManager.ins.Loading.SetActive(false);
        ContinueBtn.SetActive(false);
    }
    /// <summary>
    /// Closes the current reveal and adds InsCard to the GivenCards list of the packGivenCardCntr
    /// field. After the last card is closed (ChooseCount 0), DesableWin runs 0.5 s later. For the
    /// starting pack, CanShowVideo is also turned off.
    /// </summary>
    public void BackToSelectGift()
    {
        CardRoot.gameObject.SetActive(false);
        CardLight.SetActive(false);
        packGivenCardCntr.GivenCards.Add(InsCard);
        if (PackType == PType.StartingPack)
        {
            CanShowVideo = false;
        }
        if (ChooseCount == 0)
        {
            Invoke("DesableWin", 0.5f);
        }

    }
    /// <summary>
    /// Assigned from LocalDataCtrl.ins in OnEnable during pack setup; GetExtrachoos reads it and so
    /// depends on that setup having run.
    /// </summary>
    private LocalDataCtrl LocalData;
    public void DesableWin()
    {
        // IsReward is passed to GuiManager once and then cleared, so a later paid pack does not
        // carry it. The screen then returns to the shop menu and deactivates itself, so the next
        // activation runs OnEnable again.
        if (IsReward)
        {
            GuiManager.ins.IsReward = true;
            IsReward = false;
        }
        GuiManager.ins.CurMenu = GuiManager.MenuType.Shop;
        GuiManager.ins.ShowMainMenu();
        gameObject.SetActive(false);
    }
}
