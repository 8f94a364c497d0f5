/*
 * Runs a timed, repeating challenge with five reward tiers, and keeps progress and tier state in
 * PlayerPrefs so they survive restarts. OnEnable restores each tier's collect button.
 * CheckChallenge then either resumes the stored challenge kind or, once the stored end time has
 * passed, clears progress and moves to the next kind in ChalengeCycle. SetDataChallenge fills the
 * five rewards, labels and Targets for that kind, then calls UpdateChallenge(0), which places the
 * bar and arms the tier whose band holds the progress. UpdateChallenge adds its argument to stored
 * progress, and CollectReward claims a tier; each key ChallMustGive0 to ChallMustGive4 holds 1 for
 * ready, 0 for not ready and -1 for collected.
 */
using GameAnalyticsSDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallegeManager : MonoBehaviour
{
    public List<int> RewardCycle = new List<int>();
    /// <summary>
    /// Five ascending thresholds for the current kind, indexed like the tiers. The list is empty
    /// until SetDataChallenge runs, and UpdateChallenge reads all five entries.
    /// </summary>
    public List<int> Targets = new List<int>();
    public List<string> TypeCycle = new List<string>();
    /// <summary>
    /// SetDataChallenge rebuilds this with five entries, and entry i goes to AllRewardPanel[i].
    /// AllRewardPanel can therefore hold at most five panels.
    /// </summary>
    public List<RewardElement> AllReward = new List<RewardElement>();

    public static ChallegeManager ins;
    public Text[] AllTarget;
    public Text TimeTxt;
    public Text ChallengeCaption;
    public Text ChallengeInfo;
    /// <summary>
    /// Sets the order in which challenge kinds follow each other. SetDataChallenge only acts on
    /// "match", "tecpoint" and "win".
    /// </summary>
    public string[] ChalengeCycle;
    public GameObject NotifBtn;

    /// <summary>
    /// A scratch reward. A new instance is made before each Add, so the list never holds the same
    /// object twice.
    /// </summary>
    RewardElement re = new RewardElement();

    public ChallengeReward[] AllRewardPanel;
    public DateTime NowDate;
    /// <summary>
    /// A scratch copy of one tier's ChallMustGive value.
    /// </summary>
    int mustGive;

    int PointAvrage;
    int Mylvl;
    int reward;
    string targetList;

    public Image Fill;
    public Scrollbar ScrolBar;
    /// <summary>
    /// The stored progress count, not an array index. Depending on the kind it counts matches,
    /// points or wins.
    /// </summary>
    int NowIndex;
    float value;
    public Text NowIndexTxt;

    int chalindex;
    /// <summary>
    /// Challenge length in seconds; it is added to LocalDataCtrl.ins.NowUnix to form the stored end
    /// time.
    /// </summary>
    public int ChalengeTime;
    /// <summary>
    /// Seconds left until the stored end time; each run of StartTimer lowers it by one.
    /// </summary>
    int remaintime;

    int h;
    int m;
    int s;
    int d;

    string d_str, h_str, M_str, S_str;
    public Text OfferTimeTxt;

    /// <summary>
    /// Base fill and scroll positions of the current band. Below the first target, ScrollStep is
    /// added on top of them.
    /// </summary>
    float lastfill;
    float lastscroll;
    int NowTarget;
    /// <summary>
    /// Set once the end message has been shown, so it appears at most once per instance. It is
    /// neither stored nor cleared here.
    /// </summary>
    bool IsShowEndChalMsg;

    void Start()
    {
        // Unity runs Start after the first OnEnable, so the work done in OnEnable cannot reach
        // this object through ins.
        ins = this;
    }

    /// <summary>
    /// Returns the integer mean of Point over entries with Level above zero; points 10 and 15 give
    /// 12. The sum is divided by the count, so at least one such entry must exist.
    /// </summary>
    public int GetPointAvrage()
    {
        int total = 0;
        int count = 0;


        for (int i = 0; i < LocalDataCtrl.ins.Profile.MyTec.Count; i++)
        {
            if (LocalDataCtrl.ins.Profile.MyTec[i].Level > 0)
            {
                total += LocalDataCtrl.ins.Profile.MyTec[i].Point;
                count++;

            }
        }

        return total/count;

    }

    void OnEnable()
    {
        // The level is read here for the reward formulas in SetDataChallenge, which CheckChallenge
        // reaches below.
        Mylvl = LocalDataCtrl.ins.Profile.level.GetInt();

        for (int i = 0; i < 5; i++)
        {
            AllCollectBtn[i].SetActive(false);
            // A key that was never written reads -1 here, so that tier is treated as collected and
            // its panel shows the given state.
            mustGive = PlayerPrefs.GetInt("ChallMustGive" + i.ToString(),-1);

            if (mustGive == 1)
            {
                NotifBtn.SetActive(true);
                AllCollectBtn[i].SetActive(true);
            }
            else if(mustGive == 0)
            {
                AllCollectBtn[i].SetActive(false);
            }
            else if (mustGive == -1)
            {
                AllCollectBtn[i].SetActive(false);
                AllRewardPanel[i].Gived();
            }

        }
       
        // This runs after the buttons are restored; if the challenge has ended, CheckChallenge
        // clears them again.
        CheckChallenge();
    }

    /// <summary>
    /// Each kind builds five level-scaled rewards clamped to a range, plus labels and Targets. An
    /// unrecognised kind changes nothing here, but UpdateChallenge(0) still redraws.
    /// </summary>
    public void SetDataChallenge(string CurChallenge)
    {
        if (CurChallenge == "match")
        {
            ChallengeCaption.text = "چالش مسابقه";
            ChallengeInfo.text = " هدف این چالش مسابقست"+ "\n"+ " فقط مسابقه بده و جوایز رو درو کن";
            AllReward.Clear();
           

            re = new RewardElement();
            re.TypeId = 1;  //Coin
            // At level 10 the coin tier is 500 + 200 = 700; from level 25 upward it stays at the
            // cap of 1000.
            reward = 500 + Mylvl * 20;
            re.Count = Mathf.Clamp(reward, 500, 1000);
            re.CardId = "";
            AllReward.Add(re);

             re = new RewardElement();
            re.TypeId = 0;  //Gem
            reward = 10 + Mylvl * 1;
            re.Count = Mathf.Clamp(reward, 10, 20);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 100 + Mylvl * 5;
            re.Count = Mathf.Clamp(reward, 100, 300);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 150 + Mylvl * 5;
            re.Count = Mathf.Clamp(reward, 100, 350);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 0; //Gem
            reward = 25 + Mylvl * 5;
            re.Count = Mathf.Clamp(reward, 25, 40);
            re.CardId = "";
            AllReward.Add(re);



            for (int i = 0; i < AllRewardPanel.Length; i++)
            {
                AllRewardPanel[i].SetData(AllReward[i]);
            }
            AllTarget[0].text = "1 مسابقه";
            AllTarget[1].text = "5 مسابقه";
            AllTarget[2].text = "10 مسابقه";
            AllTarget[3].text = "20 مسابقه";
            AllTarget[4].text = "40 مسابقه";

            Targets = new List<int>() {1,5,10,20,40 };

            targetList = "";
            for (int i = 0; i < Targets.Count; i++)
            {
                targetList += Targets[i].ToString()+",";
            }
            // Targets are also saved as a comma-joined string with a trailing comma, for example
            // "1,5,10,20,40,".
            PlayerPrefs.SetString("ChallTarget",targetList);
        }
        else if(CurChallenge == "tecpoint")
        {
            // GetPointAvrage's precondition applies here. With an average of 12, one unit is 36
            // and the targets are 72, 180, 360, 540 and 720.
            PointAvrage = GetPointAvrage();

            ChallengeCaption.text = "چالش امتیاز";
            ChallengeInfo.text = " هدف این چالش امتیاز از طریق فنونه" + "\n" + " فنون مختلف رو بزن و جایزه بگیر";
            AllReward.Clear();


            re = new RewardElement();
            re.TypeId = 1;  //Coin
            reward = 500 + Mylvl * 20;
            re.Count = Mathf.Clamp(reward, 500, 1500);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 1;  //Coin
            reward = 800 + Mylvl * 25;
            re.Count = Mathf.Clamp(reward, 800, 1600);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 150 + Mylvl * 10;
            re.Count = Mathf.Clamp(reward, 150, 300);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 200 + Mylvl * 10;
            re.Count = Mathf.Clamp(reward, 200, 400);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 250 + Mylvl * 10;
            re.Count = Mathf.Clamp(reward, 250, 500);
            re.CardId = "";
            AllReward.Add(re);


            for (int i = 0; i < AllRewardPanel.Length; i++)
            {
                AllRewardPanel[i].SetData(AllReward[i]);
            }

            
            // Labels use the multipliers 2, 5, 10, 15, 20 of Targets below.
            AllTarget[0].text = (2*(PointAvrage*3)).ToString()+ " امتیاز";
            AllTarget[1].text = (5 * (PointAvrage * 3)).ToString() + " امتیاز";
            AllTarget[2].text = (10* (PointAvrage * 3)).ToString() + " امتیاز";
            AllTarget[3].text = (15* (PointAvrage * 3)).ToString() + " امتیاز";
            AllTarget[4].text = (20 * (PointAvrage * 3)).ToString() + " امتیاز";

            Targets = new List<int>() { (2*(PointAvrage*3)), (5 * (PointAvrage * 3)), (10 * (PointAvrage * 3)), (15 * (PointAvrage * 3)), (20 * (PointAvrage * 3)) };

            targetList = "";
            for (int i = 0; i < Targets.Count; i++)
            {
                targetList += Targets[i].ToString() + ",";
            }
            PlayerPrefs.SetString("ChallTarget", targetList);
        }
        else if (CurChallenge == "win")
        {
            PointAvrage = GetPointAvrage();

            ChallengeCaption.text = "چالش پیروزی";
            ChallengeInfo.text = " بر دیگران مسلط شو" + "\n" + " پیروز شو و جایزه بگیر";
            AllReward.Clear();


            re = new RewardElement();
            re.TypeId = 0;  //Gem
            reward = 15 + Mylvl * 5;
            re.Count = Mathf.Clamp(reward, 15, 25);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 1;  //Coin
            reward = 1000 + Mylvl * 10;
            re.Count = Mathf.Clamp(reward, 1000, 2000);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 250 + Mylvl * 10;
            re.Count = Mathf.Clamp(reward, 250, 350);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 2; //Energy
            reward = 250 + Mylvl * 10;
            re.Count = Mathf.Clamp(reward, 250, 500);
            re.CardId = "";
            AllReward.Add(re);

            re = new RewardElement();
            re.TypeId = 0; //Gem
            reward = 30 + Mylvl * 1;
            re.Count = Mathf.Clamp(reward, 30, 45);
            re.CardId = "";
            AllReward.Add(re);


            for (int i = 0; i < AllRewardPanel.Length; i++)
            {
                AllRewardPanel[i].SetData(AllReward[i]);
            }

            AllTarget[0].text = "2 پیروزی";
            AllTarget[1].text = "7 پیروزی";
            AllTarget[2].text = "10 پیروزی";
            AllTarget[3].text = "15 پیروزی";
            AllTarget[4].text = "20 پیروزی";

            Targets = new List<int>() { 2, 7, 10, 15, 20 };

            targetList = "";
            for (int i = 0; i < Targets.Count; i++)
            {
                targetList += Targets[i].ToString() + ",";
            }
            PlayerPrefs.SetString("ChallTarget", targetList);
        }
        // Adding zero redraws the bar and buttons for the new Targets without changing stored
        // progress.
        UpdateChallenge(0);
    }

    public void CheckChallenge()
    {


        // A missing end-time key reads 0, so the first run goes to the else branch and starts a
        // new challenge.
        remaintime = PlayerPrefs.GetInt("ChalengeEndTime", 0) - LocalDataCtrl.ins.NowUnix;

        if (remaintime > 0)
        {

            // Resumes the stored kind; stored progress and tier states stay as they are.
            SetDataChallenge(PlayerPrefs.GetString("LastChalenge", "match"));
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt("ChallMustGive" + i.ToString(), 0);
                AllCollectBtn[i].SetActive(false);
                AllRewardPanel[i].UnLock();
            }
            // EndChallenge zeroes stored progress before SetDataChallenge calls
            // UpdateChallenge(0), so the new challenge starts with an empty bar.
            EndChallenge();

            
                PlayerPrefs.SetInt("ChalengeEndTime", LocalDataCtrl.ins.NowUnix + ChalengeTime);
          
            // The index defaults to -1, so the first increment selects entry 0. Below, it wraps to
            // 0 after the last entry of ChalengeCycle.
            chalindex = PlayerPrefs.GetInt("NowChalIndex", -1);
            chalindex++;

            // Recomputed after the new end time is stored, so the countdown starts from
            // ChalengeTime.
            remaintime = PlayerPrefs.GetInt("ChalengeEndTime", 0) - LocalDataCtrl.ins.NowUnix;


            if (chalindex >= ChalengeCycle.Length)
            {
                PlayerPrefs.SetInt("NowChalIndex", 0);
                chalindex = 0;
            }
            else
            {
                PlayerPrefs.SetInt("NowChalIndex", chalindex);

            }
            PlayerPrefs.SetString("LastChalenge", ChalengeCycle[chalindex]);
            SetDataChallenge(ChalengeCycle[chalindex]);
        }
        StartTimer();

    }

    /// <summary>
    /// Lowers remaintime by one and writes the time left as text. Only the branches under one hour
    /// call Invoke to run again a second later. From one hour up the text stays fixed until
    /// CheckChallenge runs again, and at one second or less the countdown stops.
    /// </summary>
    void StartTimer()
    {
        remaintime--;
        if (remaintime > 0)
        {


            if (remaintime <= 1)
            {
                OfferTimeTxt.text = " چند لحظه دیگر ";
            }
            else if (remaintime < 60)
            {
                S_str = remaintime.ToString();
                OfferTimeTxt.text = remaintime.ToString() + " ثانیه دیگر ";
                Invoke("StartTimer", 1);
            }
            else if (remaintime <= 3600)
            {
                // Exactly 3600 lands here and reads as 60 minutes and 0 seconds; 149 reads as 2
                // minutes and 29 seconds.
                m = remaintime / 60;
                s = remaintime % 60;


                S_str = (s).ToString();
                OfferTimeTxt.text = m.ToString() + "  دقیقه و  " + (s).ToString() + " ثانیه دیگر ";
                Invoke("StartTimer", 1);
            }
            else if (remaintime < 86400)
            {
                // For 3724 seconds, h is 1 and m is (3724 % 3600) / 60 = 2, shown as 1 hour and 2
                // minutes.
                h = remaintime / 3600;
                if (h > 0)
                {
                    if (h < 10)
                        h_str = "0" + h.ToString() + "h";
                    else
                        h_str = h.ToString() + "h";
                }

                m = (remaintime % 3600) / 60;
                if (m >= 60)
                {
                    m = 59;
                }
                if (m < 10)
                    M_str = "0" + m.ToString();
                else
                    M_str = m.ToString();

                s = (remaintime % 3600) % 60;

                OfferTimeTxt.text = (h).ToString() + "  ساعت و  " + (m).ToString() + " دقیقه دیگر ";




            }
            else
            {
                // Shows whole days only, so 90000 seconds shows 1 day.
                d = remaintime / 86400;
                if (d > 0)
                {
                    d_str = d.ToString() + "d";
                }

                OfferTimeTxt.text = d.ToString() + " روز دیگر ";


            }
        }
    }

    /// <summary>
    /// Adds to stored progress and sets bar, scroll and collect buttons; the band between a target
    /// and the next decides which tier becomes collectable.
    /// </summary>
    public void UpdateChallenge(int AddProgress)
    {
        // Progress is stored before it is used, so it builds up across calls and restarts until
        // EndChallenge zeroes it.
        PlayerPrefs.SetInt("ChallengProgress",PlayerPrefs.GetInt("ChallengProgress",0)+AddProgress);
        NowIndex = PlayerPrefs.GetInt("ChallengProgress", 0);

        NowIndexTxt.text = NowIndex.ToString();
        // Targets must hold five ascending values, which SetDataChallenge sets before calling
        // this. With targets 1, 5, 10, 20, 40 and progress 7, the band from 5 up to 10 is chosen,
        // tier 1 is armed, and the bar sits at 0.35 scroll and 0.3 fill.
        if (NowIndex > Targets[4])
        {
            ScrolBar.value = 1;
            Fill.fillAmount = 1;

            for (int i = 0; i < 5; i++)
            {
                mustGive = PlayerPrefs.GetInt("ChallMustGive" + i.ToString(), -1);

                // The message shows as soon as any tier reads -1 (collected or never written).
                if (mustGive == -1 && !IsShowEndChalMsg)
                {
                    GuiManager.ins.Msgctrl.InfoMsg("پایان چالش", "چالش به پایان رسیده، منتظر چالش بعدی باش، به زودی خبرت میکنیم");
                    IsShowEndChalMsg = true;
                }
            }

            // Progress that stepped over the last target reaches its tier too.
            if (PlayerPrefs.GetInt("ChallMustGive" + 4.ToString(), 0) != -1)
                ReadyToCollect(4);
        }
        else if(NowIndex >= Targets[0] && NowIndex < Targets[1])
        {
            // Stores the band number for ScrollStep, which uses it as an index into Targets.
            PlayerPrefs.SetInt("ChallengNowTarget",1);
            NowTarget = 1;

            lastscroll = 0.14f;
            ScrolBar.value = lastscroll;

            lastfill = 0.17f;
            Fill.fillAmount =lastfill;

            // A tier marked -1 is not armed again. This read defaults to 0, so a missing key
            // counts as not collected.
            if (PlayerPrefs.GetInt("ChallMustGive" + 0.ToString(), 0) != -1)
            ReadyToCollect(0);
        }
        else if (NowIndex >= Targets[1] && NowIndex < Targets[2])
        {
            PlayerPrefs.SetInt("ChallengNowTarget", 2);
            NowTarget = 2;

            lastscroll = 0.35f ;
            ScrolBar.value = lastscroll;

            lastfill = 0.3f;
            Fill.fillAmount = lastfill;

            if (PlayerPrefs.GetInt("ChallMustGive" + 1.ToString(),0) != -1)
                ReadyToCollect(1);

        }
        else if (NowIndex >= Targets[2] && NowIndex < Targets[3])
        {
            PlayerPrefs.SetInt("ChallengNowTarget", 3);
            NowTarget = 3;

            lastscroll = 0.56f;
            ScrolBar.value = lastscroll;

            lastfill = 0.5f;
            Fill.fillAmount = lastfill;

            if (PlayerPrefs.GetInt("ChallMustGive" + 2.ToString(),0) != -1)
                ReadyToCollect(2);
        }
        else if (NowIndex >= Targets[3] && NowIndex < Targets[4])
        {
            PlayerPrefs.SetInt("ChallengNowTarget", 4);
            NowTarget = 4;

            lastscroll = 0.79f;
            ScrolBar.value = lastscroll;

            lastfill = 0.66f;
            Fill.fillAmount = lastfill;

            if (PlayerPrefs.GetInt("ChallMustGive" + 3.ToString(),0) != -1)
                ReadyToCollect(3);
        }
        else if (NowIndex >= Targets[4])
        {
            ScrolBar.value = 1;
            lastscroll = 1;
            lastfill = 1;
            Fill.fillAmount = lastfill;

            if (PlayerPrefs.GetInt("ChallMustGive" + 4.ToString(), 0) != -1)
                ReadyToCollect(4);

        }
        else
        {
            // Reached when progress is below Targets[0]. The bar starts at 0, and ScrollStep adds
            // a part that grows as the first target nears.
            if(NowIndex < Targets[0])
            {
                lastscroll = 0;
                lastfill = 0;
            }
            else if (NowIndex < Targets[1])
            {
                lastscroll = 0.14f;
                lastfill = 0.17f;
            }
            else if (NowIndex < Targets[2])
            {
                lastscroll =0.35f;
                lastfill = 0.3f;
            }
            else if (NowIndex < Targets[3])
            {
                lastscroll = 0.56f;
                lastfill = 0.5f;
            }
            else if (NowIndex < Targets[4])
            {
                lastscroll = 0.79f;
                lastfill = 0.66f;
            }




           // Example: the win targets start at 2, so progress 1 with stored target 0 gives 0.2 /
           // (2 - 1) = 0.2 for both scroll and fill.
           ScrolBar.value = lastscroll +ScrollStep();
           Fill.fillAmount =lastfill +ScrollStep();
        }

    }

    /// <summary>
    /// Returns 0.2 divided by the gap between progress and the target at the stored
    /// ChallengNowTarget index. It returns 0 when progress is zero or has reached that target.
    /// </summary>
    float ScrollStep()
    {
        if (NowIndex == 0)
        {
            return 0;
        
        }
        else
        {
            int lastTarget = PlayerPrefs.GetInt("ChallengNowTarget",0);

            if (Targets[lastTarget] - NowIndex > 0)
            {
                return 0.2f / (Targets[lastTarget] - NowIndex);
            }
        }

        return 0;
    }

    /// <summary>
    /// One button per tier, in the same order as AllRewardPanel and the ChallMustGive keys.
    /// </summary>
    public GameObject[] AllCollectBtn;
    void ReadyToCollect(int index)
    {
        // Storing 1 lets OnEnable show the button again after a restart.
        PlayerPrefs.SetInt("ChallMustGive" + index.ToString(), 1);
        AllCollectBtn[index].SetActive(true);
    }

    public void CollectReward(int level)
    {
        // Storing -1 stops UpdateChallenge and OnEnable from arming this tier again until a new
        // challenge writes 0.
        PlayerPrefs.SetInt("ChallMustGive" + level.ToString(), -1);
        AllCollectBtn[level].SetActive(false);
        AllRewardPanel[level].Collect();
    }

    /// <summary>
    /// Hides every button and writes 0 to each tier, the stored band and the progress, then empties
    /// the bar. CheckChallenge calls it before loading the next kind.
    /// </summary>
    public void EndChallenge()
    {
        for (int i = 0; i < 5; i++)
        {
            AllCollectBtn[i].SetActive(false);
            PlayerPrefs.SetInt("ChallMustGive" + i.ToString(), 0);
        }
        NowTarget =0;
        PlayerPrefs.SetInt("ChallengNowTarget", 0);

        PlayerPrefs.SetInt("ChallengProgress",0);
        NowIndex = PlayerPrefs.GetInt("ChallengProgress", 0);

        NowIndexTxt.text = NowIndex.ToString();
        
      
        value = 0;
        Fill.fillAmount = 0;

        ScrolBar.value = 0;
    }

    public void MatchComplete()
    {
    }

    [Serializable]
    public class RewardElement
    {
        public int TypeId;
        public int Count;
        public string CardId;

        public void clone(RewardElement r)
        {
            TypeId = r.TypeId;
            Count = r.Count;
            CardId = r.CardId;
        }
    }
}
