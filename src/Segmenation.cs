/*
 * Sorts the player into a spending segment using purchases reported by a server and match and ad
 * counters stored on the device. SegmentAction starts the GetPurchaseData coroutine, which posts
 * the device id to a backend and adds a fixed price for each product code it recognises in the
 * reply. It then calls SetMySegment, which maps that total to a segment and starts the
 * league-reward coroutine on EncryptDecrypt.ins. The static ins is assigned in Start, so other
 * scripts can reach this component only after Start has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Segmenation : MonoBehaviour
{

    public enum MyType
    {
        FullFree,
        Free,
        Fish,
        BigFish,
        vale
    }

    /// <summary>
    /// Set in Start and null before that.
    /// </summary>
    public static Segmenation ins;
    /// <summary>
    /// Start sets this to Free. A non-paying player who meets none of the match and ad rules keeps
    /// whatever value it held before.
    /// </summary>
    public MyType MySegment;

    public int MatchCount;
    public int VideoCount;

    public int PurchaseValue;

    void Start()
    {
        ins = this;
        MySegment = MyType.Free;
    }

    public void SetMySegment()
    {
        // Thresholds are checked from highest to lowest and the first match wins. For example,
        // 250000 fails the test above 500000, passes the test above 200000, and becomes BigFish.
        if (PurchaseValue > 500000)
        {
            MySegment = MyType.vale;
        }
        else if (PurchaseValue > 200000)
        {
            MySegment = MyType.BigFish;
        }
        else if (PurchaseValue > 0)
        {
            MySegment = MyType.Fish;
        }
        else if (PurchaseValue <= 0)
        {
            // Once MatchCount reaches 20, both stored counters go back to 0 before the checks
            // below run, so none of those checks can match on this call.
            if(PlayerPrefs.GetInt("MatchCount",0)>=20)
            {
                PlayerPrefs.SetInt("MatchCount",0);
                PlayerPrefs.SetInt("AdCount",0);
            }
            // The ad cap rises with matches played. With MatchCount 12 and AdCount 15 this test
            // fails because 12 is under 15, but the next one passes because 12 is at least 10 and
            // 15 is under 20, giving FullFree.
            if (PlayerPrefs.GetInt("MatchCount",0) >= 15 && PlayerPrefs.GetInt("AdCount",0)<30)
            {
                MySegment = MyType.FullFree;
            }
            else if (PlayerPrefs.GetInt("MatchCount",0) >= 10 &&  PlayerPrefs.GetInt("AdCount",0)<20)
            {
                MySegment = MyType.FullFree;
            }
            else if (PlayerPrefs.GetInt("MatchCount",0) >= 5 && PlayerPrefs.GetInt("AdCount",0)<12)
            {
                MySegment = MyType.FullFree;
            }
        }
        else
        {
            MySegment = MyType.Free;
        }

        // The coroutine is started by its string name on another component. It runs after every
        // segment decision, including when the request fails.
        EncryptDecrypt.ins.StartCoroutine("IsHaveLeagueReward");
    }

    /// <summary>
    /// Range excludes its upper bound, so each part is a seven-digit number from 1000000 to
    /// 7999999. That gives a 14-digit value after "?p=".
    /// </summary>
    private string URLAntiCacheRandomizer(string url)
    {
        string randomDigits = "";
        randomDigits += UnityEngine.Random.Range(1000000, 8000000).ToString();
        randomDigits += UnityEngine.Random.Range(1000000, 8000000).ToString();
        return url+"?p="+randomDigits;
    }
    public void SegmentAction()
    {
        StartCoroutine(GetPurchaseData());
    }

    IEnumerator GetPurchaseData()
    {
        WWWForm form = new WWWForm();
        // The '>' matches the delimiter used to split the reply below.
        form.AddField("GetPurchaseData", EncryptDecrypt.ins.imei + ">");
        UnityWebRequest www = UnityWebRequest.Post("http://game-backend.example/userlast7.php", form);
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        // The total is reset before the result is checked, so a failed request leaves 0 and the
        // player is treated as non-paying.
        PurchaseValue = 0;

        if (www.isNetworkError || www.isHttpError)
        {
            SetMySegment();
        }
        else
        {
            // The reply is split on '>', and the loop stops one short of the last piece. For
            // example, "SSO>GEM150>" splits into "SSO", "GEM150" and "", which sums to 12900 +
            // 5900 = 18800 and gives Fish. The piece after the final '>' is never counted.
            string[] s = www.downloadHandler.text.Split('>');
            for (int i = 0; i < s.Length - 1; i++)
            {
               
                // Codes that match no branch add nothing, and a code that repeats adds its price
                // each time it appears.
                if (s[i] == "SSO")
                {
                    PurchaseValue += 12900;
                }
                else if (s[i] == "SO_1")
                {
                    PurchaseValue += 36900;
                }
                else if (s[i] == "SO_2")
                {
                    PurchaseValue += 59900;
                }
                else if (s[i] == "SO_3")
                {
                    PurchaseValue += 79900;
                }
                else if (s[i] == "GEM150")
                {
                    PurchaseValue += 5900;
                }
                else if (s[i] == "GEM500")
                {
                    PurchaseValue += 15900;
                }
                else if (s[i] == "GEM1500")
                {
                    PurchaseValue += 39900;
                }
                else if (s[i] == "GEM2800")
                {
                    PurchaseValue += 69900;
                }
                else if (s[i] == "GEM5000")
                {
                    PurchaseValue += 119900;
                }
                else if (s[i] == "GEM10000")
                {
                    PurchaseValue += 199900;
                }
                else if (s[i] == "ENG1000")
                {
                    PurchaseValue += 5900;
                }
                else if (s[i] == "ENG10000")
                {
                    PurchaseValue += 49900;
                }
                else if (s[i] == "ENG20000")
                {
                    PurchaseValue += 9900;
                }
                else if (s[i] == "ENG50000")
                {
                    PurchaseValue += 254900;
                }
                else if (s[i] == "CardOffer")
                {
                    PurchaseValue += 49900;
                } else if (s[i] == "M_Offer2")
                {
                    PurchaseValue += 99900;
                } else
                if (s[i] == "Welcome1")
                {
                    PurchaseValue += 5900;
                } else if (s[i] == "Starter")
                {
                    PurchaseValue += 14900;
                } else if (s[i] == "Welcome2")
                {
                    PurchaseValue += 9900;
                }
                else if (s[i] == "UL_offer1")
                {
                    PurchaseValue += 12900;
                }
                else if (s[i] == "UL_offer2")
                {
                    PurchaseValue += 29900;
                }
                else if (s[i] == "UL_offer3")
                {
                    PurchaseValue += 39900;
                }
                else if (s[i] == "M_Offer1")
                {
                    PurchaseValue += 69900;
                }
                else if (s[i] == "M_Offer2")
                {
                    PurchaseValue += 99900;
                }
            }
            
            // Runs once the whole reply has been summed, so the segment reflects every counted
            // purchase.
            SetMySegment();
        }
    }
}
