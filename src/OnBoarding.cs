using UnityEngine;

/// <summary>
/// Walks a new player through the game with help windows, one shown at a time. The step is kept
/// in the pref "OnBoardingLevel": 1 first training match, 3 open the training pack, 4 train a card,
/// 5 hire a coach, 6 second training match, 7 second match played, 8 done (every menu open).
/// Level 2 is never written in this order (ShowMainMenu's level-2 coach check is not reached).
/// </summary>
public class OnBoarding : MonoBehaviour
{
    public static OnBoarding Ins;
    public GameObject TrainCampObj;
    public GameObject WelcomeHelp, CardIntroHelp, BetterCardHelp, UpPowerHelp;
    public GameObject PackHelp1, PackHelp2;
    public GameObject TrainHelp1, TrainHelp2, TrainHelp3;
    public GameObject CoachHelp1, CoachHelp2;
    public GameObject TrainMatchHelp, Match2SelectHelp, SelectPowerHelp1;
    // 1: the coach help sent the player to the technique menu, which then opens the power tab.
    public int coachHelpLevel;
    // 1: second training match's prematch (set by PrematchWindow); 2: its power help was shown.
    public int Match2Level;
    GameObject NowHelp;

    void Awake()
    {
        Ins = this;
    }

    // Shows a help window and hides the one shown before it.
    void Show(GameObject help)
    {
        if (NowHelp)
        {
            NowHelp.SetActive(false);
        }
        NowHelp = help;
        NowHelp.SetActive(true);
    }

    /// <summary>
    /// Called from the menu with IsTrainMatch or IsTrainMatch2 set. Builds the training rival when
    /// a training match is next; a new player goes straight into the first one.
    /// </summary>
    public void CheckTrainData()
    {
        if (PlayerPrefs.GetInt("OnBoardingLevel", -1) < 3)
        {
            PlayerPrefs.SetInt("OnBoardingLevel", 1);
            // Read by PrematchWindow: until training is over the prematch has no back button.
            PlayerPrefs.SetInt("TrainCompelet", 0);
            SquenceControler.ins.CreatTrainProfile();
            SquenceControler.ins.GotoTrainMatch();
        }
        else if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 6)
        {
            SquenceControler.ins.CreatTrainProfile();
        }
    }

    /// <summary>
    /// Menu at steps 5 to 7. With a coach hired (5) the second training match comes next and its
    /// help shows (6); after that match (7) onboarding ends.
    /// </summary>
    public void TrainEnd()
    {
        if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 7)
        {
            PlayerPrefs.SetInt("OnBoardingLevel", 8);
            PlayerPrefs.SetInt("TrainCompelet", 1);
            SquenceControler.ins.IsTrainMatch = false;
            SquenceControler.ins.IsTrainMatch2 = false;
            TrainCampObj.SetActive(false);
            return;
        }
        if (PlayerPrefs.GetInt("OnBoardingLevel", -1) == 5)
        {
            PlayerPrefs.SetInt("OnBoardingLevel", 6);
            SquenceControler.ins.IsTrainMatch = false;
            SquenceControler.ins.IsTrainMatch2 = true;
            CheckTrainData();
        }
        ShowHelpTrainMatch();
    }

    public void ShowHelpTrainMatch()
    {
        TrainCampObj.SetActive(true);
        Show(TrainMatchHelp);
    }

    /// <summary>
    /// First training match: the salon opens with the welcome (only once, "MatchTrainLevel"), then
    /// goes on to the first target.
    /// </summary>
    public void ShowWelcome()
    {
        PlayerPrefs.SetInt("MatchTrainLevel", 1);
        Show(WelcomeHelp);
        SquenceControler.ins.Invoke("ShowSalon", 6f);
    }

    public void ShowCardIntro()
    {
        Show(CardIntroHelp);
    }

    public void ShowBetterCardHelp()
    {
        Show(BetterCardHelp);
    }

    void ShowUpPowerHelp()
    {
        Show(UpPowerHelp);
    }

    public void ShowPackHelp()
    {
        Show(PackHelp1);
    }

    public void ShowPackHelpNext()
    {
        Show(PackHelp2);
    }

    public void PackHelpEnd()
    {
        PackHelp2.SetActive(false);
    }

    public void ShowTrainHelp()
    {
        Show(TrainHelp1);
    }

    public void ShowTrainHelp2()
    {
        Show(TrainHelp2);
    }

    public void ShowTrainHelp3()
    {
        Show(TrainHelp3);
    }

    /// <summary>
    /// A card has been trained: the coach is next (UpgradeController then calls ShowCoach).
    /// </summary>
    public void TrainHelpCompelet()
    {
        PlayerPrefs.SetInt("OnBoardingLevel", 5);
    }

    public void ShowCoach()
    {
        coachHelpLevel = 1;
        Show(CoachHelp1);
    }

    public void ShowCoach2()
    {
        coachHelpLevel = 2;
        Show(CoachHelp2);
    }

    public void SelectHelp()
    {
        Show(Match2SelectHelp);
    }

    /// <summary>
    /// Five cards chosen: in the second training match the help points at the powers, once.
    /// </summary>
    public void ShowPowerHelp()
    {
        if (Match2Level == 1)
        {
            Match2Level = 2;
            Show(SelectPowerHelp1);
        }
    }
}
