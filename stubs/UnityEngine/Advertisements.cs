// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements, UnityEngine.Monetization): not
// Unity Ads. No ad network is called: once initialized every placement is ready, and a shown ad is
// printed and reported finished to the listeners at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        private static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        private static bool isInitialized;

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("[ads] show " + placementId);
            foreach (IUnityAdsListener listener in listeners.ToArray())
                listener.OnUnityAdsDidStart(placementId);
            foreach (IUnityAdsListener listener in listeners.ToArray())
                listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
        }

        /// <summary>A listener is registered once, however often it is added.</summary>
        public static void AddListener(IUnityAdsListener listener)
        {
            if (!listeners.Contains(listener))
                listeners.Add(listener);
        }

        public static void RemoveListener(IUnityAdsListener listener)
        {
            listeners.Remove(listener);
        }

        public static class Banner
        {
            public static void Hide(bool destroy)
            {
            }
        }
    }
}

namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
