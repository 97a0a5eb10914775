// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the delegates, result interfaces and access token that FB answers with.
// One plain result class implements every result interface; ResultDictionary is RawResult parsed by the MiniJSON stand-in.
using System.Collections.Generic;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>
    /// Only GET is defined here; the SDK's HttpMethod also has POST and DELETE.
    /// </summary>
    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    /// <summary>
    /// The SDK's IGraphResult declares ResultList and Texture; this one adds nothing to IResult, so
    /// ResultList is reachable only through FBResult.
    /// </summary>
    public interface IGraphResult : IResult
    {
    }

    /// <summary>
    /// The SDK's ILoginResult declares AccessToken; here that value is reachable only through
    /// FBResult.
    /// </summary>
    public interface ILoginResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
        string TargetUrl { get; }
    }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        // null until FB.LogInWithReadPermissions logs a user in
        public static AccessToken CurrentAccessToken { get; internal set; }
    }

    internal class FBResult : IGraphResult, ILoginResult, IAppLinkResult, IAppRequestResult, IShareResult, IAppInviteResult
    {
        internal FBResult(string rawResult, string error = null, bool cancelled = false)
        {
            RawResult = rawResult;
            Error = error;
            Cancelled = cancelled;
            object parsed = rawResult == null ? null : Json.Deserialize(rawResult);
            ResultDictionary = parsed as Dictionary<string, object>;
            ResultList = parsed as List<object>;
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public IList<object> ResultList { get; private set; }
        public AccessToken AccessToken { get; internal set; }
        public string Url { get; internal set; }
        public string TargetUrl { get; internal set; }
        public string Ref { get; internal set; }
        public string RequestID { get; internal set; }
        public IEnumerable<string> To { get; internal set; }
        public string PostId { get; internal set; }

        public override string ToString()
        {
            return Error != null ? "error: " + Error : (Cancelled ? "cancelled" : RawResult);
        }
    }
}
