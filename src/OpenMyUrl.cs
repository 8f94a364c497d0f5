/*
 * Drives the rating prompt, player feedback and outbound links, logging steps as GameAnalytics
 * design events. ShowRate and SocialMediaIvite decide by chance whether to show this object. Star
 * and reason answers lead to a follow-up panel or a thank-you message, and link methods open
 * Telegram, Instagram or a store page chosen by EncryptDecrypt.ins.NowMarket.
 */
using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenMyUrl : MonoBehaviour
{
    int chance;
    public GameObject GoodVotePanel;
    public GameObject BadVotePanel;

    /// <summary>
    /// Returns the stored rated flag, 0 when never set.
    /// </summary>
    public int CheckForRate()
    {
        return  PlayerPrefs.GetInt("RateSystem_IsLike");

    }
    public void GoUrl(string URL)
    {
        Application.OpenURL(URL);
        // Only an object named Vote records the click, which ShowRate later checks.
        if (transform.name == "Vote")
            PlayerPrefs.SetInt("ClickVote1", 1);
    }

    public void ShowRate()
    {
        
        // Runs only after a won match above level 3. The roll is 0 to 99: below 20 may show the
        // rating prompt, 20 to 49 shows an offer after two seconds, and 50 and up does nothing.
        if (GameController.ins.WinLastGame && LocalDataCtrl.ins.Profile.level.GetInt() > 3 )
        {
            chance = Random.Range(0, 100);
            if (chance < 20)
            {
                // GoUrl stores "ClickVote1" once the Vote object is clicked and GamerGiveRate
                // "RateSystem_IsLike" once the player rated, so the prompt shows until either.
                if (PlayerPrefs.GetInt("ClickVote1", 0) < 1 && CheckForRate() < 1)
                {
                    GameAnalytics.NewDesignEvent("Vote:Show");
                    this.gameObject.SetActive(true);
                }
            }
            else if (chance < 50)
            {
               OfferManager.ins.Invoke("ShowOneOffer", 2);
            }

        }
    }

    public void SetFirstReaction(int star)
    {
        // Four or five stars open the good panel and anything lower opens the bad one; only values
        // 1 to 5 are logged.
        if (star >= 4)
            GoodVotePanel.SetActive(true);
        else
            BadVotePanel.SetActive(true);

        if(star==5)
            GameAnalytics.NewDesignEvent("FeedBack:5star");
        else if (star == 4)
            GameAnalytics.NewDesignEvent("FeedBack:4star");
        else if (star == 3)
            GameAnalytics.NewDesignEvent("FeedBack:3star");
        else if (star == 2)
            GameAnalytics.NewDesignEvent("FeedBack:2star");
        else if (star == 1)
            GameAnalytics.NewDesignEvent("FeedBack:1star");

    }

    public void SetBadReaction(int answer)
    {
        // Answers 0 to 3 are logged, and any answer still shows the thank-you message and hides
        // this object.
        if (answer == 0)
            GameAnalytics.NewDesignEvent("BadFeedBack:LowGraphic");
        else if (answer == 1)
            GameAnalytics.NewDesignEvent("BadFeedBack:LoseAndOpp");
        else if (answer == 2)
            GameAnalytics.NewDesignEvent("BadFeedBack:ServerError");
        else if (answer == 3)
            GameAnalytics.NewDesignEvent("BadFeedBack:NotIntrest");
        GuiManager.ins.Msgctrl.InfoMsg("ممنون", "از این که نظرتون رو با ما در میان گذاشتین بسیار ممنونیم، ما تک تک نظرات رو برای بهبود بازی بررسی میکنیم!");
        this.gameObject.SetActive(false);
    }

    public void GamerGiveRate()
    {
        PlayerPrefs.SetInt("RateSystem_IsLike", 1);
        IntentCtrl.ins.Like();
        GameAnalytics.NewDesignEvent("Vote:Gived");
    }

    public void GotoTeleram()
    {
        StartCoroutine(SocialClicked(0));
    }
    public void GotoInstagram()
    {
        StartCoroutine(SocialClicked(1));
    }
  
    public void SocialMediaIvite()
    {
        if (LocalDataCtrl.ins.Profile.win.GetInt() > 3)
        {
            // The int overload of Random.Range excludes 30, so only 26 to 29 pass: 4 chances in
            // 30, and only after more than three wins.
            chance = Random.Range(0, 30);
            if (chance > 25)
            {
                GameAnalytics.NewDesignEvent("SocialMedia:Show");
                this.gameObject.SetActive(true);

            }
        }
    }
    /// <summary>
    /// Id 0 opens Telegram and 1 opens Instagram with the profile name from EncryptDecrypt; any
    /// other id opens nothing.
    /// </summary>
    IEnumerator SocialClicked(int id)
    {
        if(id==0)
        {
            GameAnalytics.NewDesignEvent("SocialMedia:TelegramOpened");
            Application.OpenURL("https://t.me/example_game_channel");

        }
        else if(id==1)
        {
            GameAnalytics.NewDesignEvent("SocialMedia:InstagramOpened");
            Application.OpenURL("https://www.instagram.com/" + EncryptDecrypt.ins.InstagramId + "/");

        }

        yield return null;
    }
    public void OpenVolleyballGame()
    {
        PlayerPrefs.SetInt("VolleyBallOfferClick", 1);
        // The bazzar market opens one store page and every other market opens the other; the event
        // name includes the market and the player's segment.
        if (EncryptDecrypt.ins.NowMarket == EncryptDecrypt.market.bazzar)
        {
            GameAnalytics.NewDesignEvent("Volleyball:MarketClicked:Bazzar:" + Segmenation.ins.MySegment);
            Application.OpenURL("https://cafebazaar.ir/app/ir.meldario.mvb19");

        }

        else
        {
            GameAnalytics.NewDesignEvent("Volleyball:MarketClicked:Myket:"+ Segmenation.ins.MySegment);
            Application.OpenURL("https://myket.ir/app/ir.meldario.mvb19");

        }
    }
}
