// The "Connect" scene as the engine would load it: the social log-in, the friend list, a promo
// card and the way on to the map.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FarmStart
{
    public static class ConnectScene
    {
        /// <summary>
        /// The shared objects come first, then a canvas holding the log-in controller, the play
        /// button, the friend list and the promo card.
        /// </summary>
        public static void Build()
        {
            Host.Common();
            Transform canvas = Make.UI("Canvas", null);

            GameObject facebook = Make.Obj("Facebook");
            fbctr fb = facebook.AddComponent<fbctr>();
            // The log-in controller gets its button and its debug text. Its printer canvas is
            // hidden, and the gift and request animations are wired to "show".
            fb.btnLogin = Make.Button("LoginButton", canvas, fb.login).gameObject;
            fb.debuger = Make.Text("Debuger", canvas);
            fb.canvasPrinter = Make.UI("CanvasPrinter", canvas).gameObject;
            fb.canvasPrinter.SetActive(false);
            fb.giftSentAnim = Make.Anim(Make.UI("GiftSent", canvas).gameObject, 1, "show");
            fb.reqSentAnim = Make.Anim(Make.UI("RequestSent", canvas).gameObject, 1, "show");

            // GlobalScript.Instance is read only when Play is tapped, so the lambda reaches
            // whichever GlobalScript instance is current at that moment.
            Make.Button("PlayButton", canvas, () => GlobalScript.Instance.LoadMap());

            // A template holding a RectTransform, an FbPicture and an Image, which the friend list
            // is given as its picture prefab.
            GameObject picturePrefab = Make.Prefab("FbPicture");
            picturePrefab.AddComponent<RectTransform>();
            picturePrefab.AddComponent<FbPicture>().picture = picturePrefab.AddComponent<Image>();
            extendedFriendList friendList = Make.UI("FriendList", canvas).gameObject.AddComponent<extendedFriendList>();
            friendList.fbPicPrefab = picturePrefab;
            Make.Button("FriendsButton", canvas, friendList.AddInvitableFriends);

            game promo = Make.UI("PromoCard", canvas).gameObject.AddComponent<game>();
            Transform card = promo.transform;
            // The promo card's parts (title, images, five stars Star1 to Star5, and the two star
            // colours) are assigned by field name through Make.Set.
            Make.Set(promo, "title", Make.Text("Title", card));
            Make.Set(promo, "icon", Make.Image("Icon", card));
            Make.Set(promo, "cover", Make.Image("Cover", card));
            Make.Set(promo, "logo", Make.Image("Logo", card));
            Image[] stars = new Image[5];
            for (int i = 0; i < 5; i++)
                stars[i] = Make.Image("Star" + (i + 1), card);
            Make.Set(promo, "stars", stars);
            Make.Set(promo, "starActif", Color.yellow);
            Make.Set(promo, "startInActif", Color.gray);
            Make.Set(promo, "isNewGame", Make.UI("NewBadge", card).gameObject);
        }
    }
}
