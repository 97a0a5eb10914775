/*
 * Checks online log-in, friend lists, gifts, invites, the leaderboard and sharing through fbctr,
 * reading what was sent from the lists that FB and HTTPRequest record. Also checks that an offline
 * boot hides log-in, and how the promo card loads its images and opens its link. Pictures come
 * from local files in Host.OnlineFolder, so loading them needs no network.
 */
using System.IO;
using System.Linq;
using BestHTTP;
using Facebook.Unity;
using FarmStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace FarmTests
{
    public class SocialTests
    {
        /// <summary>
        /// Full path of a picture file in Host.OnlineFolder, used as a picture URL.
        /// </summary>
        private static string Pic(string name) => Path.Combine(Host.OnlineFolder, name);

        [Fact]
        public void OnlineLogInLoadsFriendsSendsGiftsAndReadsTheLeaderboard()
        {
            Play.Boot(true);
            // Log-in loads the user and the friends; sendgift to friends 201 and 202 should
            // produce one gifting request and one app request.
            Play.Run("press Canvas/LoginButton Press", "press Facebook sendgift 201,202", "press Canvas/FriendsButton Press");
            fbctr fb = fbctr.UserAccount;
            Assert.Equal("Sam", fb.user.name);
            Assert.Equal(new[] { "Ann", "Bob" }, fb.invitableFriends.friends.Select(f => f.name));
            // The first friend's downloaded picture is the sprite shown in that friend's list
            // entry.
            Assert.Equal(fb.invitableFriends.friends[0].picture, Play.Get<FbPicture>("Canvas/FriendList/FbPicture(Clone)").picture.sprite);
            Assert.Equal("friend1", fb.invitableFriends.friends[0].picture.texture.name);
            Assert.Single(HTTPRequest.Sent, r => r.Uri.Query.Contains("action=gifting"));
            Assert.Single(FB.AppRequests);
            // Invites add an app request with the text "message", send one invite request and
            // count one invite.
            Play.Run("press Facebook SendInvites 201,202");
            Assert.Equal("message", FB.AppRequests.Last());
            Assert.Single(HTTPRequest.Sent, r => r.Uri.Query.Contains("action=invite"));
            Assert.Equal(1, FB.Invites);

            // The leaderboard JSON is keyed by rank: Ann has lastLevel 3, while Bob gives no level
            // and comes out as level 1, and both pictures load from local files.
            Play.Run("press Facebook Loaderboard {\"1\":{\"name\":\"Ann\",\"picURL\":\"" + Pic("friend1.png") + "\",\"lastLevel\":\"3\",\"stars\":\"7\"},\"2\":{\"name\":\"Bob\",\"picURL\":\"" + Pic("friend2.png") + "\"}}");
            Assert.Equal(new[] { 3, 1 }, fb.leaderBoard.friends.Select(f => f.level));
            Assert.Equal("friend2", fb.leaderBoard.friends[1].picture.texture.name);
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            // A completed share from the more-gems choices pays 10 gems.
            Play.Run("press Canvas/MoreGems ShowPanelChoices", "press Canvas/MoreGems/Choices/Share Press");
            Assert.Equal(10, GlobalScript.Instance.GemsNumber);
        }

        [Fact]
        public void OfflineHidesTheLogInAndPlaysOn()
        {
            Play.Boot();
            // Offline, the log-in button is hidden and pressing login does nothing: FB stays
            // uninitialized and no HTTP request goes out, while level 1 still starts with 100
            // gold.
            Assert.False(Play.Get<fbctr>("Facebook").btnLogin.activeSelf);
            Play.Run("press Facebook login", "press Canvas/PlayButton Press", "press LevelManager GoToLevel 1");
            Assert.False(FB.IsInitialized);
            Assert.Empty(HTTPRequest.Sent);
            Assert.Equal(100, Play.Mapper.gameManager.Gold);
        }

        [Fact]
        public void MissingPictureStaysUnsetAndCancelledShareGivesNothing()
        {
            Play.Boot(true);
            // The user picture URL points at a file that does not exist, and both shares and app
            // requests are answered as cancelled.
            FB.PictureUrl = Pic("none.png");
            FB.ShareCancelled = FB.RequestCancelled = true;
            Play.Run("press Canvas/LoginButton Press", "press Facebook SendInvites 201", "press Canvas/PlayButton Press", "press Canvas/MoreGems ShowPanelChoices", "press Canvas/MoreGems/Choices/Share Press");
            // The missing picture leaves the user's picture null; the cancelled share is still
            // recorded but pays no gems, and the invite request is still sent once.
            Assert.Null(fbctr.UserAccount.user.picture);
            Assert.Single(FB.Shares);
            Assert.Equal(0, GlobalScript.Instance.GemsNumber);
            Assert.Single(HTTPRequest.Sent, r => r.Uri.Query.Contains("action=invite"));
        }

        [Fact]
        public void PromoCardShowsTheGameAndOpensItsLink()
        {
            Play.Boot();
            // The arguments are title, icon URL, cover path, x, rating 3.2, link and the new flag;
            // Install then opens the link.
            Play.Run("press Canvas/PromoCard SetUpGame Fish file://" + Pic("icon.png") + " " + Pic("cover.png") + " x 3.2 http://a.b/c true", "press Canvas/PromoCard Install");
            Assert.Equal("Fish", Play.Get<TMPro.TextMeshProUGUI>("Canvas/PromoCard/Title").text);
            // The icon and cover widths, 16 and 32, show which file each image came from.
            Assert.Equal(16, Play.Get<UnityEngine.UI.Image>("Canvas/PromoCard/Icon").sprite.texture.width);
            Assert.Equal(32, Play.Get<UnityEngine.UI.Image>("Canvas/PromoCard/Cover").sprite.texture.width);
            // At a rating of 3.2, Star4 is lit yellow and Star5 is gray.
            Assert.Equal(Color.yellow, Play.Get<UnityEngine.UI.Image>("Canvas/PromoCard/Star4").color);
            Assert.Equal(Color.gray, Play.Get<UnityEngine.UI.Image>("Canvas/PromoCard/Star5").color);
            Assert.True(Play.Get<Transform>("Canvas/PromoCard/NewBadge").gameObject.activeSelf);
            Assert.Equal("http://a.b/c", Application.openedURLs.Single());
            // A failed icon download keeps the icon and still loads the cover.
            Play.Run("press Canvas/PromoCard SetUpGame Fish file://" + Pic("none.png") + " " + Pic("icon.png") + " x 3 http://a.b/c", "wait 1");
            Assert.Equal(16, Play.Get<UnityEngine.UI.Image>("Canvas/PromoCard/Icon").sprite.texture.width);
            Assert.Equal(16, Play.Get<UnityEngine.UI.Image>("Canvas/PromoCard/Cover").sprite.texture.width);
        }
    }
}
