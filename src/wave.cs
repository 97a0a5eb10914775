/*
 * Moves a wave sprite up from origin to target, then down to opacityTarget while flipped upside
 * down, then snaps it back to origin, over and over, fading alpha with height below opacityTarget.
 * A second coroutine starts the wave animation after a random delay.
 */
using UnityEngine;
using System.Collections;

public class wave : MonoBehaviour {

	public float target;
	public float origin;
	public float opacityTarget;
	public float maxOpacity;
	public float speed;
	public float direction = 1f;
	// Use this for initialization
	void Awake () {
		StartCoroutine("Move");
		StartCoroutine("StartWave");
	}

	IEnumerator StartWave(){
		// The integer overload gives a whole-second delay from 0 to 9.
		yield return new WaitForSeconds(Random.Range(0,10));
		GetComponent<Animator>().Play("wave");
	}


	IEnumerator Move(){
		Vector3 next = new Vector3(transform.position.x,target, transform.position.z);
		direction = 1;

		while(true){
			float y = Mathf.MoveTowards(transform.localPosition.y,next.y , Time.deltaTime*speed);
			transform.localPosition = new Vector3(transform.localPosition.x,y, transform.localPosition.z);
			// Below opacityTarget alpha follows height: rising with opacityTarget 2, y 1 gives
			// half of maxOpacity.
			if(opacityTarget > transform.localPosition.y){
				float opacity =maxOpacity;
				if(direction == 1){
					opacity = transform.localPosition.y/opacityTarget;
				}else{
					opacity = 1f-transform.localPosition.y/opacityTarget;
				}

				Color c = GetComponent<SpriteRenderer>().color;
				c.a = opacity*maxOpacity;
				GetComponent<SpriteRenderer>().color = c;
			}

			// Pour le Resto
			if(target == transform.localPosition.y && direction == 1){
				next = new Vector3(transform.position.x,opacityTarget, transform.position.z);
				direction = -1;

				// direction is now -1, so this flips the sprite vertically for the way down.
				transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y*direction,transform.localScale.z);
			}
			// pour l'eau
			if(opacityTarget == transform.localPosition.y && direction == -1) {
				// Jumps back to origin, with the scale flipped back and full alpha, for the next
				// rise.
				transform.localPosition = new Vector3(transform.localPosition.x, origin, transform.localPosition.z);
				direction = 1;

				next = new Vector3(transform.position.x,target, transform.position.z);
				transform.localScale = new Vector3(transform.localScale.x,-transform.localScale.y,transform.localScale.z);

				Color c = GetComponent<SpriteRenderer>().color;
				c.a = maxOpacity;
				GetComponent<SpriteRenderer>().color = c;
			}

			yield return null;
		}
	}

}
