/*
 * Builds one rewarded video object with the Deema SDK in Start. It sets a placement id, leaves
 * preloading on, adds a dialog config, and wires five callbacks in the order success, error,
 * ready, dismiss and play cancelled. Only a successful result calls GiveReward; the other
 * callbacks just log.
 */
using Deema;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Taptap;

public class DeemaTest : MonoBehaviour
{
    Deema.Video MyCoinVideo;
    Deema.Video MyRefreshVideo;
    Deema.Video MyCardVideo;
    Deema.Video MyEnergyVideo;
    Deema.Video OfferVideo;

    Deema.Video EndEnergyDeema;
    Deema.Video EndCoinDeema;
    Deema.Video EndPointDeema;
    private void Start()
    {

        // This title and description go to SetDialogConfig below.
        DialogConfig config = new DialogConfig { title = "title", description = "descriptio" };


        MyCoinVideo = DeemaSDK.Instance.
           CreateVideo()
           .SetPlacementId("YOUR_DEEMA_COIN_PLACEMENT_ID")
           .SetPreloadDisabled(false)
           .SetVideoCallback
           (
              (isSuccessful) =>
              {
                  if (isSuccessful)
                      GiveReward();


              },

              (ecallback) =>
              {
                  // Logs the message text carried by the SDK's error object.
                  Debug.Log("DeemaSDKLog–>OnUnityCallback->OnError:" + ecallback.Message);

              },
              () =>
              {

                  Debug.Log("DeemaSDKLog–>OnUnityCallback->OnReady");
              },
              () =>
              {


                  Debug.Log("DeemaSDKLog–>OnUnityCallback->OnVideoDismiss");
              },

            () =>
            {

                Debug.Log("DeemaSDKLog–> OnUnityCallback -> OnPlayCanceled");
            })
                .SetDialogConfig(config)
                .Build();


    }



    void GiveReward()
    {
    }


}
