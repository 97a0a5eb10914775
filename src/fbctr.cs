/*
 * Manages one persistent Facebook session object. Awake initializes the SDK when the network is
 * reachable and logs in automatically after a delay when the page URL carries the canvas marker.
 * Login then sends Graph API requests whose callbacks fill the user and invitableFriends models
 * and start picture-download coroutines. Gifts, requests, invites and shares go through
 * app-request and feed-share dialogs, and some of them also send GET tracking URLs to the game
 * server with BestHTTP. Loaderboard builds the leaderboard from server JSON and, once every
 * picture callback has fired, marks it ready and asks GlobalScript to load the map.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

using Facebook.Unity;
using Facebook.MiniJSON;
using TMPro;

public class fbctr : MonoBehaviour
{
	
	public long AppId = 0;
    public const string DOMAIN = "https://www.farmrush.belvafen.example";
	public GameObject btnLogin;
	public LeaderBoardModel.LeaderBoard leaderBoard; // holds the full leaderboard loaded from the database
	public LeaderBoardModel.LeaderBoard invitableFriends; // holds the indhitable friends list from fb
	public bool leaderBoardready;
	private LeaderBoardModel.Friend friend;

	public LeaderBoardModel.Friend user;
	private List<GameObject> Levelstargets;

    private string fbDns=string.Empty;
    private List<string> playersIds = new List<string>();
    private List<string> invitesIds = new List<string>();
  
	private Image connectButton;
	private Sprite connectedsprite;
	private Sprite notconnectedsprite;
	private Text notifText;
	private bool loading = false;
	private List<string> readPermission = new List<string>() { "user_friends", "user_games_activity", "public_profile" };

	public string accessToken;

	private List<string> publishPermission = new List<string>() { "publish_actions" };

	private GameObject userInvitePrefab;
	private GameObject userInviteCotainer;

	private string getScoreAPIString = "app/scores?fields=score";
	private string loadInvitableFriendsString = "me/invitable_friends?fields=name,picture&limit=300";
	private string loadRequests = "me/apprequests";
	public Animator giftSentAnim ;
	public Animator reqSentAnim ;
	private GameObject deepLinkingWindow;


	private Sprite ischecked;
	private Sprite notchecked;
	private GameObject inviteContainer;
	private string userID;
	private bool connected = false;

	private bool invitesFetched = false;

	public static bool isInit = false;
	public static bool canUseFb;
	public Image bntStartGame;
	public TextMeshProUGUI debuger;
	public GameObject canvasPrinter; 

    void printer(string message)
    {
        // New messages are placed above older ones with a separator, so the latest appears first.
        debuger.text = message + "\n ------------------------ \n" + debuger.text;
    }

    public void ClearPrinter()
    {
        debuger.text = string.Empty;
    }


	// Use this for initialization

	public static fbctr UserAccount = null;


	/// <summary>
	/// The first instance survives scene loads and becomes UserAccount, while later copies reset
	/// isInit and destroy themselves. Without Facebook, the login button is hidden on the Connect
	/// scene.
	/// </summary>
	void Awake() {

		fbDns = "canvas=facebook";

		canUseFb = IsFbCanvas();
		isInit = false;
		leaderBoardready = true;
		user = null;

		if (canUseFb) {
			if (UserAccount == null) {
				DontDestroyOnLoad (gameObject);
				UserAccount = this;

				// When the SDK is already initialized, InitCallback is called directly, so the
				// login state is handled on both paths.
				if (!FB.IsInitialized) {
					// Initialize the Facebook SDK
					FB.Init(InitCallback, OnHideUnity);
				} else {
					// Already initialized, signal an app activation App Event
					FB.ActivateApp();
					InitCallback();
				}
				string currenturl = Application.absoluteURL;

				if (currenturl.Contains(fbDns)) {
					StartCoroutine(LoginWithDelai());
				}
			} else if (UserAccount != this) {
				isInit = false;
				Destroy (gameObject);
			}
		}else {

			if (SceneManager.GetActiveScene ().name == "Connect") {
                if (btnLogin != null)
                {
                    btnLogin.SetActive(false);
                }
			}
		}
	}

	/// <summary>
	/// Returns true whenever the internet is reachable; the platform itself is not checked.
	/// </summary>
	bool IsFbCanvas()
	{
		bool isCanvasFb =false;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			isCanvasFb = true;
		}
		return isCanvasFb;
	}

	/// <summary>
	/// Requests the app link, then reuses an existing session through LoginCallback, or otherwise
	/// shows the login button.
	/// </summary>
	private void InitCallback () {

		if (FB.IsInitialized) {
			FB.GetAppLink(DeepLinkCallback);
			// Signal an app activation App Event
			FB.ActivateApp();
			if (FB.IsLoggedIn) {
				LoginCallback ();
			} else {
				btnLogin.SetActive (true);
			}
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// Pausing is done by setting the global time scale, which stops the Walk coroutines'
	/// time-based motion and rotation as well.
	/// </summary>
	private void OnHideUnity (bool isGameShown) {
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
	/// <summary>
	/// Parses request_ids from the target URL's query string and splits it on the encoded comma
	/// "%2C"; for example, "?request_ids=12%2C34&amp;x=1" yields "12" and "34".
	/// </summary>
	private void DeepLinkCallback (IAppLinkResult result) {
		if(!string.IsNullOrEmpty(result.TargetUrl))
		{
			Uri uri = new Uri(result.TargetUrl);
			int startOfQuery = uri.Query.IndexOf("request_ids");
			if(startOfQuery != -1)
			{
				string[] queries = result.TargetUrl.Split('?');
				string[] eachQuery = queries[1].Split('&');
				string[] requestIds =null;
				foreach(string query in eachQuery)
				{
					
					string[] parts = query.Split('=');
					if(parts[0] == "request_ids")
					{
						requestIds = parts[1].Split(new string[] { "%2C" }, StringSplitOptions.None);
						break;
					}
				}

				string firstRequestID = requestIds[0];


			}
		}
		
	}

	public void Reset () {
		Destroy (gameObject);
	}

	/// <summary>
	/// The login button is hidden during the 2-second wait, and login only runs if no session
	/// exists by then.
	/// </summary>
	IEnumerator LoginWithDelai () {
		btnLogin.SetActive (false);
		yield return new WaitForSeconds (2);
		if (!FB.IsLoggedIn) {
			login ();
		}
	}
	//facebook 
	public void login() {
		// With an existing session, this goes straight to LoginCallback without showing the login
		// dialog.
		if (canUseFb)
		{
			if (!FB.IsLoggedIn)
			{
				loading = true;
				FB.LogInWithReadPermissions (readPermission, LoginCallback);
			}
			else 
			{
				LoginCallback ();
			}
		}
	}

	/// <summary>
	/// Also called with no result from InitCallback and login. isInit becomes true before the
	/// profile request returns, so user.name and user.picture are filled in later, asynchronously.
	/// </summary>
	void LoginCallback(ILoginResult result = null) {
		if (canUseFb && FB.IsLoggedIn) {
            if (SceneManager.GetActiveScene().name == "Connect")
            {
                if (btnLogin != null)
                {
                    btnLogin.SetActive(false);
                }
            }

            user = new LeaderBoardModel.Friend();
			accessToken = AccessToken.CurrentAccessToken.TokenString;
            user.id = AccessToken.CurrentAccessToken.UserId;

			// Only the user with this fixed id gets the on-screen debug canvas.
			if("100000000000001" == user.id)
			{
				canvasPrinter.SetActive(true);
			}

			isInit = true;
			FB.API("me?fields=id,first_name,picture.width(128).height(128)", HttpMethod.GET, delegate(IGraphResult x) { 
				Dictionary<string, object> data = Json.Deserialize (x.RawResult) as Dictionary<string, object>;
				user.name = data["first_name"] as string;
				user.level = 1;
				user.stars = 0;
				// The picture URL sits at picture.data.url in the response, and backslashes are
				// removed before downloading.
				string picURI = ((string)((Dictionary<string,object>)((Dictionary<string,object>)data["picture"])["data"])["url"]).Replace("\\","");
				StartCoroutine(LoadPicRoutine(picURI, (Sprite sprite) => {
					if(sprite != null)
						user.picture = sprite;
				}));
			}, null);
			// The friends request is sent right away, without waiting for the profile callback.
			LoadInvitableFriends();
		}
	}


	/// <summary>
	/// Friend ids are joined with "-" in the server URL; for example, ids 1 and 2 give "to=1-2".
	/// The server call and "gifting" tracking happen before the dialog, and the callback plays the
	/// animation whatever the result.
	/// </summary>
	public void sendgift(List<string> friendsIDs) {
		if (canUseFb) {
			string items = string.Join ("-",friendsIDs.ToArray ());
			string url = DOMAIN+@"/index.php?menu=facebook&from="+user.id+"&to="+items;

			BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(url));
			request.Send();
			TrackAction("gifting");

			FacebookDelegate<IAppRequestResult> callback = result =>
			{
				giftSentAnim.Play("show");
				print(result.Error);
				print(result.RawResult);
				print(result.ResultDictionary);
				print(result.To);
			};

			FB.AppRequest ("just sent you gems, go check it now!", friendsIDs, null, null, null, "", "", callback);
		}
		
	}

	public void requestGifts(List<string> friendsIDs) {
		if (canUseFb) {
			FacebookDelegate<IAppRequestResult> callback = result =>
			{
				reqSentAnim.Play("show");
				print(result.Error);
				print(result.RawResult);
				print(result.ResultDictionary);
				print(result.To);
			};
			// Works like sendgift but makes no server or tracking call.
			FB.AppRequest ("need your help, send gems to your friends now!", friendsIDs, null, null, null, "", "", callback);
		}
		
	}
	public void LoadInvitableFriends() {
		if (canUseFb) {
			FB.API (loadInvitableFriendsString, HttpMethod.GET, CallBackLoadInvitableFriends);
		}
		
	}
	//when friends are ready to be invited, show them~!
	void CallBackLoadInvitableFriends(IGraphResult result) {
		// Each call rebuilds the list. Every friend first gets an empty placeholder sprite, which
		// the download callback replaces at the same index.
		if (canUseFb) {
			invitesFetched = true;
			invitableFriends = new LeaderBoardModel.LeaderBoard ();
			invitableFriends.friends = new List<LeaderBoardModel.Friend> ();
			JSONObject friendsJson = new JSONObject (result.RawResult).GetField ("data");
			if (friendsJson.Count > 0) {
				for (int i = 0; i < friendsJson.Count; i++) {
					LeaderBoardModel.Friend newfriend = new LeaderBoardModel.Friend ();
					newfriend.name = friendsJson [i] ["name"].str;
					newfriend.id = friendsJson [i] ["id"].str;
					newfriend.picture = new Sprite ();
					newfriend.level = 1;
					newfriend.stars = 0;
					newfriend.bestTime = 0;

					invitableFriends.friends.Add (new LeaderBoardModel.Friend());
					invitableFriends.friends [i] = newfriend;

					// The lambda runs after the loop has ended, so it needs its own copy of the
					// index rather than the shared loop variable.
					int index = i;
					string picURI = friendsJson[i]["picture"]["data"]["url"].str.Replace("\\","");

					StartCoroutine(LoadPicRoutine(picURI, (Sprite sprite) => {
						if(sprite != null) invitableFriends.friends[index].picture = sprite;
					}));

				}

			}
		}

	}

	/// <summary>
	/// Sends both an app-request dialog and a mobile app invite; "invite" is tracked from the
	/// app-request callback.
	/// </summary>
	public void SendInvites(List<string> friendsIDs) {
		if (canUseFb) {
			FacebookDelegate<IAppRequestResult> callback = x => {
				appRequestCallback(x);
				TrackAction("invite");
			};

			FB.AppRequest("message", friendsIDs, null, null, null, "", "", callback);
			FB.Mobile.AppInvite(
                new Uri("https://belvafen.example/content/farm-rush/"),
                new Uri("https://belvafen.example/wp-content/uploads/2017/04/farmRushCoverwithlogo.jpg"),
                null
            );
		}
		
	}

	private void appRequestCallback(IAppRequestResult result, string actionType =null, string objectname  = null, string objid =null) {
		// Only successful, non-cancelled results are read, taking the comma-separated "to" list
		// and the "request" id from the raw JSON.
		if (canUseFb && result != null && result.Error == null && !result.Cancelled) {
			var dict = Json.Deserialize (result.RawResult) as Dictionary<string, object>;
			int playersCount = 1;
			string playerID = (string)dict["to"];
			if (playerID.Contains (",")) {
				playersCount = playerID.Split (',').Length + 1;
			}
			string requestID = (string)dict["request"];
		}
		
	}

	public void Share(MoreGems callbackofShare) {
		if (canUseFb) {
			// The MoreGems reward and the "share" tracking happen only when the share succeeds and
			// is not cancelled. The link name is built from the user's name and level.
			FacebookDelegate<IShareResult> callback = result => {
				if (result != null && result.Error == null && !result.Cancelled) {
					callbackofShare.RewardPlayer ();
					TrackAction("share");
				}
			};


			FB.FeedShare(
				toId: user.id,
				link: new Uri ("http://farmrush.belvafen.example/fbshare.php"),
				linkName: "" + user.name + " has reached level " +  user.level,
				callback: callback);
		}
		
	}

	#region pictures

	/// <summary>
	/// On an error the callback receives null. On success the whole texture becomes a sprite with a
	/// centered pivot. If there is neither an error nor a texture, the callback is not called.
	/// </summary>
	private IEnumerator LoadPicRoutine(string url, Action<Sprite> callback) {
		if (canUseFb) {
			WWW www = new WWW(url);
			yield return www;
 
			if(www.error != null && www.error != string.Empty){
				callback(null);
			}else if(www.texture != null){
				
				Texture2D texture  = www.texture;
				Sprite pic = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,0.5f));
				loading = false;
				callback(pic);
			}	
		}else {
			yield return null;
		}
    }

    #endregion

	#region track
	private void TrackAction(string action) {
        // The access token and action name travel in the query string of a GET request.
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(DOMAIN+"/index.php?menu=fbtracking&token="+accessToken+"&action="+action));
		request.Send();

	}
	#endregion


	/// <summary>
	/// Expects a JSON object keyed by friend id, with string fields name, picURL, lastLevel, stars
	/// and bestTime. Missing numbers default to 1, 0 and 999999999. Empty input leaves
	/// leaderBoardready unchanged and never calls LoadMap.
	/// </summary>
	public void Loaderboard (JSONObject leaderBoardJSON) {
		if (canUseFb) {
			leaderBoard = new LeaderBoardModel.LeaderBoard ();
			leaderBoard.friends = new List<LeaderBoardModel.Friend> ();

			if (leaderBoardJSON.Count > 0) {
				leaderBoardready = false;
			}
			string picURI = string.Empty;
			int loadedSprites = 0;
			for (int i = 0; i < leaderBoardJSON.Count; i++) {
				LeaderBoardModel.Friend newfriend = new LeaderBoardModel.Friend ();
				newfriend.id = leaderBoardJSON.keys [i];
				newfriend.name = leaderBoardJSON [newfriend.id] ["name"].str;
				picURI = leaderBoardJSON [newfriend.id] ["picURL"].str;
				// Quote and backslash characters are stripped from the URL before downloading.
				picURI = picURI.Replace ("\"", "").Replace ("\\", "");
                newfriend.picture = new Sprite ();
				newfriend.level = leaderBoardJSON [newfriend.id] ["lastLevel"].str != null ? int.Parse (leaderBoardJSON [newfriend.id] ["lastLevel"].str) : 1;
				newfriend.stars = leaderBoardJSON [newfriend.id] ["stars"].str != null ? int.Parse (leaderBoardJSON [newfriend.id] ["stars"].str) : 0;
				newfriend.bestTime = leaderBoardJSON [newfriend.id] ["bestTime"].str != null ? int.Parse (leaderBoardJSON [newfriend.id] ["bestTime"].str) : 999999999;


				leaderBoard.friends.Add (new LeaderBoardModel.Friend ());
				leaderBoard.friends [i] = newfriend;
				int index = i;
				StartCoroutine(LoadPicRoutine(picURI, (Sprite sprite) => {
					// All the lambdas share this one counter, and failed downloads count too
					// because it is incremented before the null check. Readiness and map loading
					// occur only when it equals the number of entries.
					loadedSprites +=1;
					if(sprite != null) leaderBoard.friends[index].picture = sprite;
					if(leaderBoardJSON.Count == loadedSprites){
						leaderBoardready = true;
                        if (GlobalScript.Instance != null)
                        {
                            GlobalScript.Instance.LoadMap();
                        }
                    }
				
				}));
			}
        }

    }
}
