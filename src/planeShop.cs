/*
 * Drives the plane's animator by state name, with sends and recalls on layer 2, engine states on
 * layer 1 and levels 0 to 5 on layer 3, and bobs the plane up and down while the engine runs.
 */
using UnityEngine;
using System.Collections;

public class planeShop : MonoBehaviour {

	Animator planeAnim;
	int lvl = 1;
	public float bounceZone = 0.1f;

	public float bounceSpeed = 1f;


	void Awake () {
		planeAnim = GetComponent<Animator>();
	}

	public void Send(int speed){
		planeAnim.Play("go "+speed,2);
	}
	
	public void Recall(int speed){
		planeAnim.Play("come "+speed,2);
	}

	public void EngineOn(){
		planeAnim.Play("turn",1);
		StartCoroutine("Bounce");
	}
	public void EngineOff(){
		planeAnim.Play("stop",1);
		// Stopping leaves the plane at whatever height it has reached.
		StopCoroutine("Bounce");
	}

	IEnumerator Bounce(){
		Vector3 target = transform.localPosition;

		while(true){
			// The target flips only when MoveTowards lands exactly on it. Starting at y 0 with
			// bounceZone 0.1 gives 0.1, -0.1, 0.1 and so on; a start at 0.3 swings between 0.3 and
			// -0.3 instead.
			if(target ==  transform.localPosition){
				if(target.y == 0f){
					target.y = bounceZone;
				}else{
					target.y*=-1f;
				}
			}

			transform.localPosition = Vector3.MoveTowards(transform.localPosition,target , bounceSpeed * Time.deltaTime);
			yield return null;
		}
	}
	
	public void SelectLevel(int i){
		if(i<6 && i>=0){
			planeAnim.Play("level"+i,3);
			lvl = i;
		}
	}

	
}
