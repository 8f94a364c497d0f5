// Stand-in for the Deema ads SDK: a built rewarded video is ready at once, and Play shows it at once
// and reports it watched (completion callback with true, then dismissed).
using System;
using UnityEngine;

namespace Deema
{
    public class DeemaSDK
    {
        public static DeemaSDK Instance { get; } = new DeemaSDK();

        public VideoBuilder CreateVideo()
        {
            return new VideoBuilder();
        }
    }

    /// <summary>The texts of the dialog the SDK shows before a video.</summary>
    public class DialogConfig
    {
        public string title;
        public string description;
    }

    public class VideoBuilder
    {
        readonly Video video = new Video();

        public VideoBuilder SetPlacementId(string placementId)
        {
            video.PlacementId = placementId;
            return this;
        }

        public VideoBuilder SetPreloadDisabled(bool disabled)
        {
            video.PreloadDisabled = disabled;
            return this;
        }

        /// <summary>completed(watched), error, ready, dismissed, canceled.</summary>
        public VideoBuilder SetVideoCallback(Action<bool> onCompleted, Action<Exception> onError, Action onReady, Action onDismissed, Action onCanceled)
        {
            video.OnCompleted = onCompleted;
            video.OnError = onError;
            video.OnReady = onReady;
            video.OnDismissed = onDismissed;
            video.OnCanceled = onCanceled;
            return this;
        }

        public VideoBuilder SetDialogConfig(DialogConfig config)
        {
            video.Dialog = config;
            return this;
        }

        /// <summary>Unless preloading is disabled, the video loads here and reports ready.</summary>
        public Video Build()
        {
            if (!video.PreloadDisabled) video.Load();
            return video;
        }
    }

    public class Video
    {
        public string PlacementId;
        internal bool PreloadDisabled;
        internal DialogConfig Dialog;
        internal Action<bool> OnCompleted;
        internal Action<Exception> OnError;
        internal Action OnReady;
        internal Action OnDismissed;
        internal Action OnCanceled;
        bool loaded;

        internal void Load()
        {
            loaded = true;
            OnReady?.Invoke();
        }

        public void Play()
        {
            if (!loaded) Load();
            Device.Show("ad", "Deema rewarded video shown (placement " + PlacementId + "), watched to the end");
            OnCompleted?.Invoke(true);
            OnDismissed?.Invoke();
        }
    }

    /// <summary>A native ad; the game only declares a field of this type.</summary>
    public class Native
    {
    }
}
