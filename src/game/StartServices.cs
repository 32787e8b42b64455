/*
 * Sends the game's requests to its own server and turns every failure into null rather than an
 * exception. A feature call such as ClubRequest turns its data into JSON, joins the EventApiURL
 * base, the feature folder and the route, and posts through one HttpClient. All requests share
 * that client's CookieContainer, so cookies from one reply go out with later requests.
 * EventPartnerRequest also reads the reply into the caller's type.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using asap.core;
using Newtonsoft.Json;
using UnityEngine;

namespace game
{
    /// <summary>Error codes shown in the error dialog.</summary>
    public enum ErrorCode
    {
        INIT_UIROOT_FAIL = 1001,
    }

    /// <summary>Registered for the session; the title news itself is read by MailDataManager.</summary>
    public class TileNewsManager
    {
    }
}

namespace game
{
    /// <summary>
    /// Requests to the game's own servers: each kind of request goes to its path under the
    /// EventApiURL setting, posted as JSON with the session's cookies. A failed request gives null.
    /// </summary>
    public class CustomServerMgr : ICustomServerMgr
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public CookieContainer Cookie { get; } = new CookieContainer();

        public CustomServerMgr(IConfig config)
        {
            // A missing config or key leaves the base empty, and then Request returns null without
            // sending anything; the added slash lets base + "event/" join cleanly.
            baseUrl = config?.Get("EventApiURL", string.Empty) ?? string.Empty;
            if (baseUrl.Length > 0 && !baseUrl.EndsWith("/"))
                baseUrl += "/";
            // There is one client per object; a request slower than 10 seconds fails, is logged
            // and gives null.
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookie }) { Timeout = TimeSpan.FromSeconds(10) };
        }

        public async Task<string> GetStringAsync(string url)
        {
            try
            {
                // The url is used as given; a non-success status also throws here and so gives
                // null.
                return await client.GetStringAsync(url);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[CustomServerMgr] GET {url}: {e.Message}");
                return null;
            }
        }

        /// <summary>Posts to url; a route (e.g. "mail/fetch") goes under EventApiURL.</summary>
        public async Task<string> CustomServerPost(string url, string bodyString, string contentType = "application/json")
        {
            // Urls built by Request already hold an absolute base and pass through unchanged, so
            // the base is not joined twice.
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                url = baseUrl + url;
            try
            {
                using var content = new StringContent(bodyString ?? string.Empty, Encoding.UTF8, contentType);
                using var response = await client.PostAsync(url, content);
                // An error status and a lost connection both give null, so callers can't tell them
                // apart.
                if (!response.IsSuccessStatusCode)
                {
                    Debug.LogWarning($"[CustomServerMgr] POST {url}: {(int)response.StatusCode}");
                    return null;
                }
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[CustomServerMgr] POST {url}: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// For example, EventRequest("login", x) posts x to base + "event/login".
        /// </summary>
        public Task<string> AccountRequest(string url, object data) => Request("account/", url, data);
        public Task<string> EventRequest(string url, object data) => Request("event/", url, data);
        public Task<string> ClubRequest(string url, object data) => Request("club/", url, data);
        public Task<string> BombRequest(string url, object data) => Request("bomb/", url, data);
        public Task<string> DuelRequest(string url, object data) => Request("duel/", url, data);
        public Task<string> CommonDataRequest(string url, object data) => Request("commondata/", url, data);
        public Task<string> FriendRequest(string url, object data) => Request("friend/", url, data);

        public async Task<T> EventPartnerRequest<T>(string url, object data = null)
        {
            var json = await Request("eventpartner/", url, data);
            // A failed post or an empty body gives default(T): null for classes, zeroes for
            // structs.
            if (string.IsNullOrEmpty(json))
                return default;
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[CustomServerMgr] {url}: {e.Message}");
                return default;
            }
        }

        private Task<string> Request(string path, string url, object data)
        {
            if (string.IsNullOrEmpty(baseUrl))
                return Task.FromResult<string>(null);
            // Null data posts "{}", a string is sent as if it were JSON already, and any other
            // object is serialized.
            var body = data == null ? "{}" : data as string ?? JsonConvert.SerializeObject(data);
            return CustomServerPost(baseUrl + path + url, body);
        }
    }
}
