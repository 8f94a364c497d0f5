// Stand-in for the TapsellPlus ads SDK: initializing and requesting a rewarded video succeed at once,
// and showing it opens, rewards and closes at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapsellPlusSDK
{
    public class TapsellPlusAdModel
    {
        public string responseId;
        public string zoneId;
    }

    /// <summary>What a failed request reports.</summary>
    public class TapsellPlusErrorModel
    {
        public string zoneId;
        public string message;
    }

    /// <summary>What a failed show reports.</summary>
    public class TapsellPlusShowErrorModel
    {
        public string zoneId;
        public string errorMessage;
    }

    /// <summary>What a failed initialization reports.</summary>
    public class TapsellPlusAdNetworkError
    {
        public string adNetwork;
        public string errorMessage;

        public override string ToString()
        {
            return adNetwork + ": " + errorMessage;
        }
    }

    public static class TapsellPlus
    {
        static readonly Dictionary<string, string> responses = new Dictionary<string, string>();
        static int nextResponse;

        public static void Initialize(string appKey, Action<string> onSuccess, Action<TapsellPlusAdNetworkError> onError)
        {
            Device.Show("ad", "TapsellPlus initialized (app key " + appKey + ")");
            onSuccess?.Invoke("TapsellPlus");
        }

        public static void SetGdprConsent(bool consent)
        {
            Device.Show("ad", "TapsellPlus GDPR consent " + (consent ? "given" : "refused"));
        }

        /// <summary>An ad is found at once; its response id is what ShowRewardedVideoAd takes.</summary>
        public static void RequestRewardedVideoAd(string zoneId, Action<TapsellPlusAdModel> onSuccess, Action<TapsellPlusErrorModel> onError)
        {
            string responseId = "tapsell-" + (++nextResponse);
            responses[responseId] = zoneId;
            onSuccess?.Invoke(new TapsellPlusAdModel { responseId = responseId, zoneId = zoneId });
        }

        /// <summary>Each response id shows one video; an unknown or used one reports an error.</summary>
        public static void ShowRewardedVideoAd(string responseId, Action<TapsellPlusAdModel> onOpen, Action<TapsellPlusAdModel> onReward, Action<TapsellPlusAdModel> onClose, Action<TapsellPlusShowErrorModel> onError)
        {
            if (responseId == null || !responses.TryGetValue(responseId, out string zoneId))
            {
                onError?.Invoke(new TapsellPlusShowErrorModel { errorMessage = "no ad for response id " + responseId });
                return;
            }
            responses.Remove(responseId);
            var model = new TapsellPlusAdModel { responseId = responseId, zoneId = zoneId };
            onOpen?.Invoke(model);
            Device.Show("ad", "TapsellPlus rewarded video shown (zone " + zoneId + "), watched to the end");
            onReward?.Invoke(model);
            onClose?.Invoke(model);
        }
    }

    public class TapsellPlusNativeBannerAd
    {
        public string zoneId;

        /// <summary>The image a tap on the banner goes through.</summary>
        public void RegisterImageGameObject(GameObject image)
        {
            Device.Show("ad", "TapsellPlus native banner (zone " + zoneId + ") image registered on " + (image != null ? image.name : "nothing"));
        }
    }
}
