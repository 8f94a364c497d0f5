using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using SimpleJSON;

#if UNITY_ANDROID
using EasyMobile;
#endif


public class RemoteConfigue : MonoBehaviour
{
    public static RemoteConfigue ins;
    public bool IsDailyOfferActive;
    JSONNode config;
    public ChallegeManager chm;
    public SpecialOffer DailyOffer;
    public GameObject ChalDeactive;
    void Start()
    {
        ins = this;
        chm.ChalengeCycle[0] = "match";
        chm.ChalengeCycle[1] = "win";
        GetConfigeAction();
        
    }  
    public void GetConfigeAction()
    {
        StartCoroutine(GetRemoteConfigue());
    }

    IEnumerator GetRemoteConfigue()
    {
        EncryptDecrypt.ins.GardanReward = "habibi";
        WWWForm f = new WWWForm();
        UnityWebRequest www = UnityWebRequest.Post("http://config.example/RemoteConfigue.php", f);
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("error  :" + www.error);
        }
        else
        {

            if(www.downloadHandler.text.Length < 10)
            {
                StartCoroutine(GetRemoteConfigue());
                yield break;
            }
            config = SimpleJSON.JSONNode.Parse(www.downloadHandler.text);
            EncryptDecrypt.ins.GardanReward = FindConfigueAsString("GardanReward");
            ADSCtrl.ins.AllAdsCylces = FindConfigueAsString("AdsCycle").Split(',');
            ADSCtrl.ins.AllOfferCycles = FindConfigueAsString("OfferAdsCycle").Split(',');
            chm.ChalengeCycle = FindConfigueAsString("ChalengeCycle").Split(',');
            ADSCtrl.ins.locktime = FindConfigueAsint("ShopLockHoure");
            ADSCtrl.ins.AdsCountLimit = FindConfigueAsint("AdsCountLimit");
            chm.ChalengeTime = FindConfigueAsint("ChalengeTime") * 60 * 60;

            if (FindConfigueAsString("ChalengeActive") == "0")
            {
                ChalDeactive.SetActive(true);
            }

           
            if (FindConfigueAsString("DailyOfferActive") == "1")
            {

                IsDailyOfferActive = true;

            }
            string[] AllOfferIds = FindConfigueAsString("DailyOfferIds").Split(',');
            OfferManager.ins.DailyDiscountOffer.P1Id = AllOfferIds[0];
            OfferManager.ins.DailyDiscountOffer.P2Id = AllOfferIds[1];
            OfferManager.ins.DailyDiscountOffer.P3Id = AllOfferIds[2];

            if (FindConfigueAsString("ActiveShopWrestler") == "1")
            {
                EncryptDecrypt.ins.Shopcontroler.IsGetWrestlerFromServer = true;
                EncryptDecrypt.ins.Shopcontroler.AllServerWrestler = FindConfigueAsString("ShopWrestler").Split(',');

            }
        }

    }

    public string FindConfigueAsString(string KeyName)
    {
       return config[KeyName].Value;
    }
    public int FindConfigueAsint(string KeyName)
    {
       return config[KeyName].AsInt;
    }

}
