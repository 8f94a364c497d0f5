/*
 * Drives the panel that announces each round's target attribute. StartNewGame fills both player
 * names and resets the round counters. Each Next call shows the rolling animation, rolls a random
 * target, maps it to MatchT, and sets the label and the win-reason text on both prematch cards. It
 * then plays the show animation and sound, and one second later ShowTarget reveals the target,
 * swaps the deck background and lets the player select a card. Hide plays the hide animation and
 * restores the unselected deck background.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class TargetWin : MonoBehaviour {
    public Text CountTxt;
    public Text TargetTxt;
    public Text P1PointTxt, P2PointTxt;
    public Text P1Name, P2Name;
    int P1Point, P2Point, MatchCount;
    public int target;
    public Animator Anim;
    public GameObject RemovePanel;
    public MatchT MatchTarget;
    AudioSource AS;

    public Image DeckBackIm;
    public Sprite[] AllDeckSp, AllDeckSpEn;
    public Sprite UnselectedDeck;
    public Image DeckBack;
    public GameObject TargetRoller;

    public enum MatchT {TEC,SPD,STA,GEN}

    void Start() {
        
    }

    /// <summary>
    /// MatchCount is reset here and Next increments it before display, so the first round after
    /// this shows count 1.
    /// </summary>
    public void StartNewGame() {
        P1Name.text = LocalDataCtrl.ins.Profile.name.GetString();
        if (GuiManager.ins.gameMode == GuiManager.GameMode.Exibition || GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan) {
            if (SquenceControler.ins.IsTrainMatch || SquenceControler.ins.IsTrainMatch2) {
                P2Name.text = SquenceControler.ins.TrainProfile.name.GetString();
            }
            else {
                P2Name.text = SquenceControler.ins.OpponentProfile.Profile.name.GetString();
            }
        }
        else {
            // CityName is read as a flat array with six cities per country, e.g. CountryLevel 2
            // and CityLevel 3 give index 15.
            P2Name.text = SquenceControler.ins.grandPrize.CityName[SquenceControler.ins.grandPrize.CountryLevel * 6 + SquenceControler.ins.grandPrize.CityLevel];
        }
        RemovePanel.SetActive(false);
        MatchCount = 0;
        P1Point = 0;
        P2Point = 0;
    }

    /// <summary>
    /// Runs one second after Next through Invoke. It swaps the roller for the target text, sets the
    /// deck background for the target and lets the player pick a card.
    /// </summary>
    void ShowTarget() {
        SquenceControler.ins.AwayDownCard();
        TargetRoller.SetActive(false);
        TargetTxt.gameObject.SetActive(true);
        SquenceControler.ins.mydeck.CanSel = true;
        SquenceControler.ins.InGame = false;

        // target (0 to 3) indexes both sprite arrays, so each needs at least four entries.
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN) {
            DeckBackIm.sprite = AllDeckSpEn[target];
        }
        else {
            DeckBackIm.sprite = AllDeckSp[target];
        }
        
        SquenceControler.ins.mydeck.ShowTarget(target);

    }

    /// <summary>
    /// Starts a round: it clears the previous selection and target, shows the roller, then rolls
    /// and labels the new target before the delayed reveal.
    /// </summary>
    public void Next() {
        SquenceControler.ins.mydeck.ISelectedCard = false;
        TargetRoller.SetActive(true);
        TargetTxt.gameObject.SetActive(false);
        SquenceControler.ins.mydeck.ResetTarget();
        MatchCount++;
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN) {
            CountTxt.text = "MATCH" + MatchCount.ToString();
        }
        else {
            CountTxt.text = "مسابقه " + MatchCount.ToString();
        }

        // Integer Random.Range excludes the upper bound, so target is 0, 1, 2 or 3, in the same
        // order as MatchT.
        target = UnityEngine.Random.Range(0, 4);

        // Each branch sets MatchTarget, the on-screen label (English abbreviation or the
        // non-English word) and the same win-reason text on both players' prematch cards.
        if (target == 0) {
            MatchTarget = MatchT.TEC;
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN) {
                TargetTxt.text = "TEC";
            }
            else {
                TargetTxt.text = "تکنیک";
            }
            SquenceControler.ins.PrematchCardP1.SetWinReasen("تکنیک بیشتر");
            SquenceControler.ins.PrematchCardP2.SetWinReasen("تکنیک بیشتر");
        }
        else if (target == 1) {
            MatchTarget = MatchT.SPD;
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN) {
                TargetTxt.text = "SPD";
            }
            else {
                TargetTxt.text = "سرعت";
            }
            SquenceControler.ins.PrematchCardP1.SetWinReasen("سرعت بیشتر");
            SquenceControler.ins.PrematchCardP2.SetWinReasen("سرعت بیشتر");
        }
        else if (target == 2) {
            MatchTarget = MatchT.STA;
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN) {
                TargetTxt.text = "STA";
            }
            else {
                TargetTxt.text = "سماجت";
            }
            SquenceControler.ins.PrematchCardP1.SetWinReasen("سماجت بیشتر");
            SquenceControler.ins.PrematchCardP2.SetWinReasen("سماجت بیشتر");
        }
        else if (target == 3) {
            MatchTarget = MatchT.GEN;
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN) {
                // In English the GEN target is labelled TAL.
                TargetTxt.text = "TAL";
            }
            else {
                TargetTxt.text = "نبوغ";
            }
            SquenceControler.ins.PrematchCardP1.SetWinReasen("نبوغ بیشتر");
            SquenceControler.ins.PrematchCardP2.SetWinReasen("نبوغ بیشتر");
        }
        // On the first round of a training match the roll is overridden to speed, so the text set
        // above is replaced with the speed label in the game's language.
        if (SquenceControler.ins.IsTrainMatch && SquenceControler.ins.matchCount == 0) {
            target = 1;
            MatchTarget = MatchT.SPD;
            TargetTxt.text = LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN ? "SPD" : "سرعت";
            SquenceControler.ins.PrematchCardP1.SetWinReasen("سرعت بیشتر");
            SquenceControler.ins.PrematchCardP2.SetWinReasen("سرعت بیشتر");
            GameAnalytics.NewDesignEvent("Train:ShowTarget");
        }

        // Show runs at once and ShowTarget a second later, so the panel animates in with the
        // roller visible before the target appears.
        Invoke("ShowTarget", 1f);
        Show();

    }

    public void Hide() {
        // Only the animation and sprite change here; this method does not deactivate the object.
        Anim.Play("Hide");
        DeckBackIm.sprite = UnselectedDeck;
    }
    void Show() {
        gameObject.SetActive(true);
        // The AudioSource is fetched on the first Show and cached, so the object needs one
        // attached.
        if (AS != null) {
            AS.Play();
        }
        else {
            AS = GetComponent<AudioSource>();
            AS.Play();
        }
        Anim.Play("Show");
    }

}
