/*
 * Counts down to the time stored under NextReward and calls the reward system when it runs out.
 * SetRemainTime shows the parent object, takes the current Unix time from the stored value and
 * restarts the countdown. Each pass takes off one second, writes the time as h:mm:ss with empty
 * leading parts dropped, waits a second and starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockReward : MonoBehaviour
{
    public Text TimeTxt;
    public RewardSystem Rewardsystem;
    int h;
    int m;
    int s;
    int RemainTime;
    string h_str;
    string M_str;
    string S_str;
    void Start()
    {
    }
    public void SetRemainTime()
    {
        transform.parent.gameObject.SetActive(true);
        RemainTime = PlayerPrefs.GetInt("NextReward") - LocalDataCtrl.ins.NowUnix;
        StopAllCoroutines();
        StartCoroutine(DecTime());
    }
    IEnumerator DecTime()
    {
        RemainTime--;
        if (RemainTime >= 0)
        {

            h = RemainTime / 3600;
            m = (RemainTime % 3600) / 60;
            if (RemainTime >= 60)
            {
                // Removes the whole hours and minutes, e.g. 3724 gives h=1, m=2 and 3724 % 3720 =
                // 4, shown as 1:02:04.
                s = RemainTime % ((h * 3600) + (m * 60));
            }
            else
            {
                s = RemainTime;
            }
            if (h > 0)
            {
                h_str = h.ToString() + ":";
            }
            else
            {
                h_str = "";
            }
            if (m > 0 || h > 0)
            {
                if (m < 10)
                {
                    M_str = "0" + m.ToString() + ":";
                }
                else
                {
                    M_str = m.ToString() + ":";
                }
            }
            else
            {
                M_str = "";
            }
            if (s < 10)
            {
                S_str = "0" + s.ToString();
            }
            else
            {
                S_str = s.ToString();
            }
            TimeTxt.text = h_str + M_str + S_str;
            yield return new WaitForSeconds(1);
            StartCoroutine("DecTime");
        }
        else
        {
            Rewardsystem.SetReward();
        }
    }
}
