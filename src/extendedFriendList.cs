using UnityEngine;
using UnityEngine.UI;

public class extendedFriendList : MonoBehaviour
{

	public GameObject fbPicPrefab;



	public void AddInvitableFriends ()
	{
		// Needs fbctr.UserAccount and its invitableFriends list, which exists only after
		// CallBackLoadInvitableFriends has run.
		fbctr.UserAccount.invitableFriends.friends.ForEach (AddFriendToTheList);
	}

	public void AddFriendToTheList (LeaderBoardModel.Friend friend)
	{
		// we create the picture with level indicator
		GameObject instance = Instantiate (fbPicPrefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
		// we show the picture
		instance.GetComponent<FbPicture>().SetPicture (friend.picture);
		// put it in the canvass
		instance.transform.SetParent(gameObject.transform);
		// SetParent keeps world scale by default, so the local scale is reset to one under the
		// scaled canvas.
		instance.transform.localScale = Vector3.one;
	}

}
