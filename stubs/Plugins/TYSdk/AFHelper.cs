// Stand-in for tysdk (the publisher's account, store and attribution SDK): the AppsFlyer deep-link helper. No deep link reaches this machine and no link service is reachable.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace tysdk
{
    public class AFHelper
    {
        public static AFHelper Instance { get; } = new AFHelper();

        public bool DidReceivedDeepLink { get; private set; }
        public bool IsFirstLaunch { get; private set; } = true;
        public Dictionary<string, object> DeepLinkParamsDictionary { get; private set; }

        /// <summary>The referrer of the deep link the app was opened with; false without one.</summary>
        public bool GetDLReferer(out string pid, out string uid)
        {
            pid = null;
            uid = null;
            if (DeepLinkParamsDictionary == null)
                return false;
            object p, u;
            DeepLinkParamsDictionary.TryGetValue("pid", out p);
            DeepLinkParamsDictionary.TryGetValue("uid", out u);
            pid = p as string;
            uid = u as string;
            return pid != null && uid != null;
        }

        /// <summary>The link service is unreachable here, so no link is made.</summary>
        public Task<string> GenInviteLink(string customId, string userId)
        {
            return Task.FromResult<string>(null);
        }
    }

    public static class UnityBridgeFunc
    {
        /// <summary>Facebook sharing is not available here; the call is accepted.</summary>
        public static void FBShareLink(string title, string content, string link)
        {
        }
    }

    public static class AppRequestReview
    {
        /// <summary>No store review sheet exists here; the call is accepted.</summary>
        public static void RequestReview(string storeUrl)
        {
        }
    }
}
