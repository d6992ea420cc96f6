// Stand-in for the ad library (AdExtension: Singleton, AdDebug, AdManager, AdInterstitial,
// AdEscapeBanner, AdUtility) and the ad networks' types (NendUnityPlugin, ZucksAdNetwork).
// Ad services are not rebuilt: each call prints the ad it would show.
using System;
using System.Collections;
using UnityEngine;

namespace AdExtension
{
    public class Singleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance => instance ??= new T();
    }

    public static class AdDebug
    {
        public static void Log(object message) => Debug.Log(message);
        public static void LogWarning(object message) => Debug.LogWarning(message);
    }
}

public class AdManager : AdExtension.Singleton<AdManager>
{
    public void BannerShow(params string[] calltags) => Console.WriteLine("ad shown: banner " + string.Join(", ", calltags));
    public void BannerHide() => Console.WriteLine("ad hidden: banner");
}

public class AdInterstitial : AdExtension.Singleton<AdInterstitial>
{
    /// <summary>Loads the interstitial's ad codes; here there are none to load.</summary>
    public static IEnumerator DataDeserialize() { yield return null; }
    public void Init() => Debug.Log("interstitial ready");
    public void StageSelectAdShow() => Console.WriteLine("ad shown: interstitial");
}

public class AdEscapeBanner : MonoBehaviour
{
    public void Init() => Debug.Log("escape banner ready");
    public void Show() => Console.WriteLine("ad shown: escape banner");
    public void Hide() => Console.WriteLine("ad hidden: escape banner");
}

public static class AdUtility
{
    /// <summary>True: no ad removal was bought.</summary>
    public static bool IsAd => true;
}

namespace NendUnityPlugin.Common
{
    public enum Gravity { TOP, BOTTOM, CENTER_VERTICAL, CENTER_HORIZONTAL }
}

namespace NendUnityPlugin.AD
{
    public class NendAdBanner_Custom
    {
        public enum BannerSize { }
    }
}

public static class ZucksAdNetwork
{
    public enum PositionY { TOP, MIDDLE, BOTTOM }
    public enum AdSizeType { BANNER, DOUBLE_BANNER, RECTANGLE_BANNER }
}
