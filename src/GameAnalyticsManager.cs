/*
 * Wraps the GameAnalytics SDK in one persistent object. Each public method turns a game event into
 * a design, business, resource or progression event and starts one of the Report coroutines. That
 * coroutine sends the event to the SDK and, for every kind except business events, logs it with a
 * "GameAnalytics>>" prefix. The first instance to wake survives scene loads and later copies
 * destroy their own GameObject, so callers go through Instance. The coroutines do all their work
 * before their first yield, so each event is sent during the public call itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameAnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake and null until one exists, so calls through it before then
    /// throw.
    /// </summary>
    public static GameAnalyticsManager Instance;
    void Awake()
    {
        MakeSingleton();
    }
    void MakeSingleton()
    {
        // A later copy, for example from reloading the scene that holds this object, destroys its
        // whole GameObject and leaves Instance pointing at the first one.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    #region Design Event
    public void ReportVersionNumber(string version)
    {
        string designEvent = "Version:" + version;
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void ReportOpeningByNotification(string time)
    {
        string designEvent = "OpeningByNotification:OpeningTime:" + time;
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    /// <summary>
    /// The level name comes first here: level "L3" and blade "saw" give "L3:Death:saw".
    /// </summary>
    public void DeathByLethalObject(string levelName, string bladeName)
    {
        string designEvent = levelName + ":Death:" + bladeName;
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void PurchaseEnterShop()
    {
        string designEvent = "Purchase:EnterShop";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void PurchaseShopSelectItem(string coinPackName)
    {
        string designEvent = "Purchase:SelectItem:" + coinPackName;
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void PurchaseCompleted()
    {
        string designEvent = "Purchase:PurchaseCompleted";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void ShareOpened()
    {
        string designEvent = "Share:ShareOpened";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void ShareCompleted()
    {
        string designEvent = "Share:ShareCompleted";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void SelectSkin(string skinName)
    {
        string designEvent = "SkinSelection:" + skinName;
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void CreditsOpened()
    {
        string designEvent = "Credits:Opened";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void RatingFromMainMenu()
    {
        string designEvent = "Rating:MainMenu";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void RatingFromLevels()
    {
        string designEvent = "Rating:Levels";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void TutorialStepStart(string stepName)
    {
        // The step name sits in the middle: step "move" gives "Tutorial:move:Start".
        string designEvent = "Tutorial:" + stepName + ":Start";
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    public void TutorialStepComplete(string stepName)
    {
        string designEvent = "Tutorial:" + stepName + ":Complete";
        // Started by method name with one argument, which Unity resolves on this object at run
        // time. The sent id has the same shape as the one from TutorialStepStart.
        StartCoroutine("ReportDesignEvent", designEvent);
    }
    public void ChangeLocalization(string languageName)
    {
        string designEvent = "Localization:" + languageName;
        StartCoroutine(ReportDesignEvent(designEvent));
    }
    #endregion



    #region Business Event
    public void BuyCoinPack(string coinPackName, int coinPackValue)
    {
        // The currency is always "RIAL" and the item type is always "coinPack". The pack value and
        // name are passed straight through with cart type "shop".
        StartCoroutine(ReportBussinessEvent("RIAL", coinPackValue, "coinPack", coinPackName, "shop"));
    }
    #endregion




    #region Resource Event
    public void EarnCoinByReachingCheckPoint(string levelName, int amount)
    {
        // Source events report coins gained. The earn methods differ only in item type and item
        // id, here "levels" and the level name.
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "levels", levelName));
    }
    public void EarnCoinBySharingGame(int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "social", "inviteFriend"));
    }
    public void EarnCoinByRatingGame(int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "rate", "rateGame"));
    }
    public void EarnCoinByPurcahsing(string coinPackName, int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "purchase", coinPackName));
    }
    public void EarnCoinByDouble(int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "reward", "doubleCoinByVideo"));
    }
    public void EarnCoinByTutorialReward(int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "reward", "tutorialReward"));
    }
    public void EarnCoinByLoosingInArcade(int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", amount, "arcade", "convertingScore"));
    }
    public void LooseCoinByBuyingSkin(string skinName, int amount)
    {
        // Sink events report coins spent, with the same positive amount rather than a negative
        // one.
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", amount, "skin", skinName));
    }
    public void LooseCoinByContinue(int amount)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", amount, "continuity", "extraLife"));
    }




    public void EarnLifeByStartingLevel(string levelName, int amount)
    {
        // Life events use the currency "life". The continue and death events always report exactly
        // 1.
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "life", amount, "startingLevels", levelName));
    }
    public void EarnLifeByPayingCoinToContinue()
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "life", 1, "continuity", "gameOver_payinCoin"));
    }
    public void EarnLifeByWatchVideoToContinue()
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "life", 1, "continuity", "gameOver_watchVideo"));
    }





    public void LooseLifeByDeath(string levelName)
    {
        StartCoroutine(ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "life", 1, "dieInLevel", levelName));
    }
    #endregion




    #region Progression Event
    public void ProgressionStartLevel(string levelName)
    {
        StartCoroutine(ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, levelName));
    }
    public void ProgressionFailedLevel(string levelName)
    {
        StartCoroutine(ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, levelName));
    }
    public void ProgressionFailedArcadeLevel(string levelName, int score)
    {
        // The score is attached as the event's number, so a failed arcade run with score 120
        // reports Fail, the level and 120.
        StartCoroutine(ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, levelName, score));
    }
    public void ProgressionCompleteLevel(string levelName)
    {
        StartCoroutine(ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, levelName));
    }
    public void ProgressionReachCheckPoint(string levelName, string checkPointName, int collectedCoin)
    {
        // Reported as a completion, with the checkpoint as the second progression part and the
        // collected coins as the score.
        StartCoroutine(ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, levelName, checkPointName, collectedCoin));
    }
    #endregion




    public void ReportToConsole(string consoleText)
    {
        // Every console line starts with "GameAnalytics>>", so these lines can be filtered in the
        // log.
        Debug.Log("GameAnalytics>>" + consoleText);
    }




    /// <summary>
    /// StartCoroutine runs this body at once up to yield break, so the SDK call and the log happen
    /// inside the caller's frame. Starting it requires this object to be active.
    /// </summary>
    public IEnumerator ReportDesignEvent(string designEvent)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(designEvent);
        ReportToConsole(designEvent);
        yield break;
    }
    public IEnumerator ReportBussinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
    {
        // Unlike the other reporters, this one writes nothing to the console.
        GameAnalyticsSDK.GameAnalytics.NewBusinessEvent(currency, amount, itemType, itemId, cartType);
        yield break;
    }
    public IEnumerator ReportResourceEvent(GameAnalyticsSDK.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
    {
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
        // Logs flow, currency, amount, item type and item id joined by arrows, for example
        // Source->coin->50->levels->L3.
        ReportToConsole(flowType + "->" + currency + "->" + amount + "->" + itemType + "->" + itemId);
        yield break;
    }
    public IEnumerator ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus status, string progression01)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(status, progression01);
        ReportToConsole(status + "->" + progression01);
        yield break;
    }
    public IEnumerator ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus status, string progression01, int score)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(status, progression01, score);
        ReportToConsole(status + "->" + progression01 + "->" + score);
        yield break;
    }
    public IEnumerator ReportProgressionEvent(GameAnalyticsSDK.GAProgressionStatus status, string progression01, string progression02, int score)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(status, progression01, progression02, score);
        // The score follows a colon rather than an arrow, for example Complete->L3->cp1:40.
        ReportToConsole(status + "->" + progression01 + "->" + progression02 + ":" + score);
        yield break;
    }
}
