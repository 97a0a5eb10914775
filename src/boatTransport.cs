/*
 * Plays boat animations by state name: Send and Recall on layer 1 with the speed appended, and
 * SelectLevel on layer 2 for levels 0 to 5.
 */
using UnityEngine;

public class boatTransport : MonoBehaviour {

	Animator boatAnim;
	int lvl = 1;

	// Use this for initialization
	void Awake () {
		boatAnim = GetComponent<Animator>();
	}

	public void Send(int speed){
		boatAnim.Play("go"+speed,1);
	}

	public void Recall(int speed){
		boatAnim.Play("come"+speed,1);
	}

	public void SelectLevel(int i){
		if(i<6 && i>=0){
			boatAnim.Play("level"+i,2);
			lvl = i;

			// Level 0 turns the 2D collider off; any higher level turns it on.
			if(!GetComponent<BoxCollider2D>().enabled && i>0)
				GetComponent<BoxCollider2D>().enabled = true;
			else if(i == 0)
				GetComponent<BoxCollider2D>().enabled = false;
		}
	}


}
