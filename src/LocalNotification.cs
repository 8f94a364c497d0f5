using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// The device notification that tells the player a pack has finished its countdown.
    /// </summary>
    public class LocalNotification : MonoBehaviour
    {
        public static LocalNotification Ins;
        // Seconds until the counting pack is ready; -1 when no pack is counting down.
        public int RemainPackOpen = -1;
        public string PackName;

        void Awake()
        {
            Ins = this;
        }

        /// <summary>
        /// Schedules the "pack ready" notification RemainPackOpen seconds from now.
        /// </summary>
        public void InitNotification()
        {
            if (RemainPackOpen > 0)
            {
                Device.Show("notification", "at " + LocalDataCtrl.ins.NowDate.AddSeconds(RemainPackOpen).ToString("yyyy-MM-dd HH:mm:ss") + " (in " + RemainPackOpen + " s): بسته " + PackName + " آماده باز شدن است!");
            }
        }
    }
}
