// Stand-in for the Metrix attribution SDK (ir.metrix.unity): the native side's messages that the game
// forwards are printed instead of being passed to the SDK's listeners.
using UnityEngine;

namespace ir.metrix.unity
{
    public static class Metrix
    {
        public static void OnDeferredDeeplink(string uri)
        {
            Device.Show("metrix", "deferred deeplink " + uri);
        }

        public static void OnAttributionChangeListener(string attributionData)
        {
            Device.Show("metrix", "attribution " + attributionData);
        }

        public static void OnReceiveUserIdListener(string userId)
        {
            Device.Show("metrix", "user id " + userId);
        }
    }
}
