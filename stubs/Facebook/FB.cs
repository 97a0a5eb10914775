// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in service, not rebuilt. Its user and friends are data the host or a test sets.
// Every call answers synchronously from that data, records what the game asked for, and prints one "FB.<Method> ..." console line.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.Unity
{
    // stand-in data: one invitable friend
    public class FBFriend
    {
        public string id, name, pictureUrl;
    }

    public static class FB
    {
        // ---- stand-in data, set by the host or a test ----
        public static string UserId;
        public static string FirstName;
        public static string PictureUrl;
        public static List<FBFriend> InvitableFriends = new List<FBFriend>();
        public static bool ShareCancelled;          // the next FeedShare answers cancelled
        public static bool RequestCancelled;        // the next AppRequest answers cancelled
        public static string AppLinkTargetUrl = "";

        // ---- stand-in records, read by tests ----
        public static readonly List<string> AppRequests = new List<string>(); // message of each AppRequest
        public static readonly List<string> Shares = new List<string>();      // linkName of each FeedShare
        public static int Invites { get; private set; }                        // FB.Mobile.AppInvite calls

        private static int nextId;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        // stand-in only: logged out, not initialised, records and data cleared
        public static void Reset()
        {
            IsInitialized = false;
            IsLoggedIn = false;
            AccessToken.CurrentAccessToken = null;
            AppRequests.Clear();
            Shares.Clear();
            Invites = 0;
            nextId = 0;
            UserId = null;
            FirstName = null;
            PictureUrl = null;
            InvitableFriends = new List<FBFriend>();
            ShareCancelled = false;
            RequestCancelled = false;
            AppLinkTargetUrl = "";
        }

        /// <summary>
        /// The stub never uses onHideUnity or authResponse, unlike the Facebook SDK, which calls
        /// onHideUnity when it shows or hides its own interface.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            Console.WriteLine("FB.Init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("FB.ActivateApp");
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            string target = AppLinkTargetUrl ?? "";
            Console.WriteLine("FB.GetAppLink target=\"" + target + "\"");
            var raw = new JObject { ["url"] = target, ["target_url"] = target };
            var result = new FBResult(raw.ToString(Formatting.None)) { Url = target, TargetUrl = target, Ref = "" };
            callback?.Invoke(result);
        }

        /// <summary>
        /// Permissions are only printed, and any non-empty UserId logs in at once, whereas the SDK
        /// shows a login dialog and grants the permissions the user accepts.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Console.WriteLine("FB.LogInWithReadPermissions " + string.Join(",", permissions ?? Enumerable.Empty<string>())
                + " user=" + (UserId ?? "(none)"));
            FBResult result;
            if (string.IsNullOrEmpty(UserId))
            {
                result = Error("no user");
            }
            else
            {
                IsLoggedIn = true;
                AccessToken.CurrentAccessToken = new AccessToken("token-" + UserId, UserId);
                var raw = new JObject { ["user_id"] = UserId, ["access_token"] = AccessToken.CurrentAccessToken.TokenString };
                result = new FBResult(raw.ToString(Formatting.None)) { AccessToken = AccessToken.CurrentAccessToken };
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// The method and formData are only printed, not used, and only queries starting with two
        /// fixed prefixes get data, whereas the SDK sends every query to the Graph API.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Console.WriteLine("FB.API " + method + " " + query);
            FBResult result;
            if (!IsLoggedIn)
            {
                result = Error("not logged in");
            }
            else if (query != null && query.StartsWith("me?fields=", StringComparison.Ordinal))
            {
                var raw = new JObject
                {
                    ["id"] = UserId,
                    ["first_name"] = FirstName,
                    ["picture"] = Picture(PictureUrl),
                };
                result = new FBResult(raw.ToString(Formatting.None));
            }
            else if (query != null && query.StartsWith("me/invitable_friends", StringComparison.Ordinal))
            {
                var data = new JArray();
                foreach (var f in InvitableFriends ?? new List<FBFriend>())
                {
                    if (f == null) continue;
                    data.Add(new JObject { ["id"] = f.id, ["name"] = f.name, ["picture"] = Picture(f.pictureUrl) });
                }
                result = new FBResult(new JObject { ["data"] = data }.ToString(Formatting.None));
            }
            else
            {
                result = Error("unsupported query");
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// The stub ignores filters, excludeIds, maxRecipients, data and title, which the SDK
        /// passes on to its request dialog.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> toList = to == null ? new List<string>() : to.ToList();
            string requestId = (++nextId).ToString();
            string joined = string.Join(",", toList);
            Console.WriteLine("FB.AppRequest \"" + message + "\" to=" + joined);
            AppRequests.Add(message);
            if (RequestCancelled)
            {
                callback?.Invoke(Cancelled());
                return;
            }
            var raw = new JObject { ["request"] = requestId, ["to"] = joined };
            callback?.Invoke(new FBResult(raw.ToString(Formatting.None)) { RequestID = requestId, To = toList });
        }

        /// <summary>
        /// The link, caption, description, picture and mediaSource are printed or dropped, and no
        /// post is made, unlike the SDK's share dialog.
        /// </summary>
        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "",
            string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("FB.FeedShare \"" + linkName + "\" link=" + link + (ShareCancelled ? " (cancelled)" : ""));
            Shares.Add(linkName);
            FBResult result;
            if (ShareCancelled)
            {
                result = Cancelled();
            }
            else
            {
                string owner = string.IsNullOrEmpty(toId) ? (UserId ?? "") : toId;
                string postId = owner + "_" + (++nextId);
                result = new FBResult(new JObject { ["post_id"] = postId }.ToString(Formatting.None)) { PostId = postId };
            }
            callback?.Invoke(result);
        }

        public static class Mobile
        {
            /// <summary>
            /// previewImageUrl is ignored and every call reports success, unlike the SDK's invite
            /// dialog.
            /// </summary>
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Console.WriteLine("FB.Mobile.AppInvite " + appLinkUrl);
                Invites++;
                callback?.Invoke(new FBResult(new JObject { ["success"] = true }.ToString(Formatting.None)));
            }
        }

        private static JObject Picture(string url)
        {
            return new JObject { ["data"] = new JObject { ["url"] = url } };
        }

        private static FBResult Cancelled()
        {
            return new FBResult(new JObject { ["cancelled"] = true }.ToString(Formatting.None), null, true);
        }

        private static FBResult Error(string message)
        {
            return new FBResult(new JObject { ["error"] = message }.ToString(Formatting.None), message);
        }
    }
}
