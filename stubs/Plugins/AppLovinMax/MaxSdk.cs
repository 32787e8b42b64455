// Stand-in for the AppLovin MAX ad SDK: no ad network is reachable here, so no ad ever loads (IsRewardedAdReady stays false and every load fails with no fill).
using System;
using System.Threading;

public class MaxSdkBase
{
    public class SdkConfiguration
    {
        public bool IsSuccessfullyInitialized;
    }

    public class AdInfo
    {
        public string AdUnitIdentifier;
        public string NetworkName;
        public string Placement;
        public double Revenue;
    }

    public enum ErrorCode
    {
        NoFill = 204,
        NoNetwork = -1009,
        AdNotReady = -24,
    }

    public class ErrorInfo
    {
        public ErrorCode Code;
        public string Message;

        public override string ToString()
        {
            return "(Code: " + (int)Code + ", Message: " + Message + ")";
        }
    }

    public class Reward
    {
        public string Label;
        public int Amount;
    }

    /// <summary>Raises an SDK callback on the engine's loop when there is one, else at once.</summary>
    internal static void Raise(Action callback)
    {
        SynchronizationContext context = SynchronizationContext.Current;
        if (context != null)
            context.Post(_ => callback(), null);
        else
            callback();
    }
}

public class MaxSdkAndroid : MaxSdkBase
{
    private static bool s_Verbose;

    public static void SetVerboseLogging(bool enabled)
    {
        // Only stored here; unlike MAX, where it turns on detailed SDK logs, nothing reads it.
        s_Verbose = enabled;
    }

    /// <summary>The SDK starts, but without a network it reaches no ad server.</summary>
    public static void InitializeSdk()
    {
        // MAX reports true when its setup succeeds; this stub always reports false.
        var configuration = new SdkConfiguration { IsSuccessfullyInitialized = false };
        Raise(() => MaxSdkCallbacks.InvokeSdkInitialized(configuration));
    }

    public static bool IsRewardedAdReady(string adUnitIdentifier)
    {
        return false;
    }

    public static void LoadRewardedAd(string adUnitIdentifier)
    {
        var error = new ErrorInfo { Code = ErrorCode.NoFill, Message = "No ad network is reachable" };
        Raise(() => MaxSdkCallbacks.Rewarded.InvokeLoadFailed(adUnitIdentifier, error));
    }

    public static void ShowRewardedAd(string adUnitIdentifier, string placement)
    {
        var error = new ErrorInfo { Code = ErrorCode.AdNotReady, Message = "No ad is ready" };
        var info = new AdInfo { AdUnitIdentifier = adUnitIdentifier, Placement = placement };
        Raise(() => MaxSdkCallbacks.Rewarded.InvokeDisplayFailed(adUnitIdentifier, error, info));
    }

    /// <summary>
    /// Empty here; MAX opens its creative debugger screen.
    /// </summary>
    public static void ShowCreativeDebugger()
    {
    }

    /// <summary>
    /// Empty here; MAX opens its mediation debugger screen.
    /// </summary>
    public static void ShowMediationDebugger()
    {
    }
}

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    internal static void InvokeSdkInitialized(MaxSdkBase.SdkConfiguration configuration)
    {
        OnSdkInitializedEvent?.Invoke(configuration);
    }

    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;

        internal static void InvokeLoadFailed(string adUnitIdentifier, MaxSdkBase.ErrorInfo error)
        {
            OnAdLoadFailedEvent?.Invoke(adUnitIdentifier, error);
        }

        internal static void InvokeDisplayFailed(string adUnitIdentifier, MaxSdkBase.ErrorInfo error, MaxSdkBase.AdInfo info)
        {
            OnAdDisplayFailedEvent?.Invoke(adUnitIdentifier, error, info);
        }
    }
}
