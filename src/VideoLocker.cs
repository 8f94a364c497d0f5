/*
 * Gates a reward-ad button behind a cooldown saved in PlayerPrefs, with a separate pair of keys
 * for each ad type. Lock stores a deadline in Unix seconds, once, guarded by a per-type flag key,
 * then calls Check. Check subtracts the current time from that deadline and either shows the lock
 * panel with a countdown label and disables the button, or hides the panel and enables it. Check
 * also runs whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoLocker : MonoBehaviour
{
    public GameObject LockPanel;
    public enum AdT { Coin,Energy,Gem,Card};
    public AdT AdType;
    public Button MyBtn;
    /// <summary>
    /// Seconds left until the saved deadline; zero or negative means unlocked.
    /// </summary>
    int RemainTime;
    public Text TimeTxt;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Only writes a deadline when this type's lock flag is absent (read as -1), so an existing
    /// deadline is kept.
    /// </summary>
    public void Lock()
    {
        if (AdType == AdT.Energy)
        {
            if (PlayerPrefs.GetInt("EnergyAdLock", -1) == -1)
            {
                // The deadline is now plus locktime hours in seconds; for example, a locktime of 3
                // gives now + 10800.
                PlayerPrefs.SetInt("NextEnergyAd", LocalDataCtrl.ins.NowUnix + ADSCtrl.ins.locktime * 60 * 60);
                PlayerPrefs.SetInt("EnergyAdLock", 1);
            }
            
        }
        else if (AdType == AdT.Coin)
        {
            if (PlayerPrefs.GetInt("CoinAdLock", -1) == -1)
            {
                PlayerPrefs.SetInt("NextCoinAd", LocalDataCtrl.ins.NowUnix + ADSCtrl.ins.locktime * 60 * 60);
                PlayerPrefs.SetInt("CoinAdLock", 1);
            }
        }
        else if (AdType == AdT.Gem)
        {
            if (PlayerPrefs.GetInt("GemAdLock", -1) == -1)
            {
                PlayerPrefs.SetInt("NextGemAd", LocalDataCtrl.ins.NowUnix + ADSCtrl.ins.locktime * 60 * 60);
                PlayerPrefs.SetInt("GemAdLock", 1);
            }
        }
        else if (AdType == AdT.Card)
        {
            if (PlayerPrefs.GetInt("CardAdLock", -1) == -1)
            {
                // Card uses a fixed 43200 seconds (12 hours) instead of locktime.
                PlayerPrefs.SetInt("NextCardAd", LocalDataCtrl.ins.NowUnix + 43200);
                PlayerPrefs.SetInt("CardAdLock", 1);
            }
        }
        Check();
    }
    void OnEnable()
    {
        Check();   
    }

    void Check()
    {
        if (AdType == AdT.Energy)
        {
            // A missing key reads as 0, so RemainTime goes negative and the button is unlocked.
            RemainTime = PlayerPrefs.GetInt("NextEnergyAd") - LocalDataCtrl.ins.NowUnix;
        }
        else if (AdType == AdT.Coin)
        {
            RemainTime = PlayerPrefs.GetInt("NextCoinAd") - LocalDataCtrl.ins.NowUnix;

        }
        else if (AdType == AdT.Gem)
        {
            RemainTime = PlayerPrefs.GetInt("NextGemAd") - LocalDataCtrl.ins.NowUnix;

        }
        else if (AdType == AdT.Card)
        {
            RemainTime = PlayerPrefs.GetInt("NextCardAd") - LocalDataCtrl.ins.NowUnix;

        }

        if (RemainTime > 3600)
        {
            LockPanel.SetActive(true);
            MyBtn.enabled = false;
            // Integer division truncates, so 5400 seconds shows 1.
            TimeTxt.text = (RemainTime / 3600).ToString() + " ساعت دیگر ";

        }
        else if (RemainTime > 60)
        {
            MyBtn.enabled = false;
            LockPanel.SetActive(true);
            TimeTxt.text = (RemainTime / 60).ToString() + " دقیقه دیگر ";
        }
        else if (RemainTime > 0)
        {
            MyBtn.enabled = false;
            LockPanel.SetActive(true);
            TimeTxt.text = "دقیقه دیگر 1 ";
        }
        else
        {
            LockPanel.SetActive(false);
            MyBtn.enabled = true;
        }
            
    }
}
