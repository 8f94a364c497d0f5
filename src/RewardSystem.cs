/*
 * Runs a timed reward button whose state lives in PlayerPrefs. "NextReward" holds the unlock time,
 * "RewardSet" marks whether a reward has been rolled, and "RewardType" stores the roll. SetReward
 * either shows the rolled reward or hands off to LockPanel and hides itself. OpenReward grants the
 * reward and pushes the unlock time 12*3600 = 43200 ahead of NowUnix. It then calls SetReward,
 * which now sees a positive remaining time and locks the button.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewardSystem : MonoBehaviour
{
    public enum Reward { Gem, CommonPack, coinPack, Energy }
    public Reward MyReward;
    public GameObject GemPanel;
    private int GemCount;
    public GameObject PackPanel;
    public GameObject CoinPanel;
    public GameObject EnergyPanel;
    private int CoinCount;
    public LockReward LockPanel;
    public Text DailyShopRemainTime;
    private int RemainTime;
    private void OnEnable()
    {
        // The -1 default only matches when the key has never been written. On a first run the
        // reward therefore starts locked for 43200 from now, with RewardSet already 1.
        if (PlayerPrefs.GetInt("RewardSet", -1) == -1)
        {
            PlayerPrefs.SetInt("NextReward",LocalDataCtrl.ins.NowUnix+ 12*3600);
            PlayerPrefs.SetInt("RewardSet", 1);
        }
        SetReward();
    }

    public void SetReward()
    {
        // Zero unlocks too: the countdown ends on it, and a lock shown at zero would restart it at once.
        RemainTime = PlayerPrefs.GetInt("NextReward") - LocalDataCtrl.ins.NowUnix;
        if (RemainTime <= 0)
        {
            gameObject.SetActive(true);
            LockPanel.transform.parent.gameObject.SetActive(false);
            GetComponent<Button>().enabled = true;
            GemPanel.SetActive(false);
            CoinPanel.SetActive(false);
            PackPanel.SetActive(false);
            EnergyPanel.SetActive(false);

            // RewardSet 0 is written by OpenReward after a claim, so a new reward is rolled only
            // once per unlock.
            if (PlayerPrefs.GetInt("RewardSet", 0) == 0)
            {
                PlayerPrefs.SetInt("RewardSet", 1);
                // The roll is 0 to 99. The odds are 26 values for Gem (0 to 25), 25 for coins, 25
                // for energy and 24 for the pack (76 to 99).
                int num = Random.Range(0, 100);
 
                if (num <= 25)
                {
                    MyReward = Reward.Gem;
                    GemPanel.SetActive(true);
                    PlayerPrefs.SetInt("RewardType", 0);
                }
                else if (num <= 50)
                {
                    MyReward = Reward.coinPack;
                    CoinPanel.SetActive(true);
                    PlayerPrefs.SetInt("RewardType", 1);
                }
                else if (num <= 75)
                {
                    MyReward = Reward.Energy;
                    EnergyPanel.SetActive(true);
                    PlayerPrefs.SetInt("RewardType", 2);
                }
                else
                {
                    MyReward = Reward.CommonPack;
                    PackPanel.SetActive(true);
                    PlayerPrefs.SetInt("RewardType", 3);
                }
            }
            else
            {
                // A reward that was already rolled is restored from RewardType, so reopening the
                // panel keeps the same prize. Any value other than 0 to 3 leaves every panel
                // hidden.
                if (PlayerPrefs.GetInt("RewardType", 0) == 0)
                {
                    MyReward = Reward.Gem;
                    GemPanel.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("RewardType", 0) == 1)
                {
                    MyReward = Reward.coinPack;
                    CoinPanel.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("RewardType", 0) == 2)
                {
                    MyReward = Reward.Energy;
                    EnergyPanel.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("RewardType", 0) == 3)
                {
                    MyReward = Reward.CommonPack;
                    PackPanel.SetActive(true);
                }
            }
        }
        else
        {
            // While time remains, the countdown display goes to LockPanel and this button is
            // hidden.
            LockPanel.SetRemainTime();
            gameObject.SetActive(false);

        }

    }
    public void OpenReward()
    {
        // Both keys are written before SetReward runs below, so that call finds time remaining and
        // locks the button. A re-roll happens at the next unlock.
        PlayerPrefs.SetInt("RewardSet", 0);
        PlayerPrefs.SetInt("NextReward", LocalDataCtrl.ins.NowUnix + 12 * 3600);
        if (MyReward == Reward.CommonPack)
        {
            GuiManager.ins.MenuPackOpener.BuyPack(-1);
            SetReward();
        }
        else if (MyReward == Reward.Gem)
        {
            // Gem, coin and energy amounts go through GamerDatapanel. The same amount is also
            // reported to GameAnalytics as a resource source.
            GuiManager.ins.GamerDatapanel.AddGemToServer(10);
            SetReward();
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Gem", 10, "DailyReward", "GemReward");
        }
        else if (MyReward == Reward.coinPack)
        {
            GuiManager.ins.GamerDatapanel.AddCoinToServer(500);
            SetReward();
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", 500, "DailyReward", "CoinReward");
        }
        else if (MyReward == Reward.Energy)
        {
            GuiManager.ins.GamerDatapanel.AddEnergyToServer(30);
            SetReward();
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Energy", 30, "DailyReward", "EnergyReward");
        }
        // LastReward is written after any branch, including when MyReward matches none of the four
        // cases.
        PlayerPrefs.SetInt("LastReward", LocalDataCtrl.ins.NowUnix);
    }

}
