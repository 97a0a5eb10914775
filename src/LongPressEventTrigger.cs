/*
 * Turns a held pointer into repeated onLongPress calls. Pointer down records the time and starts
 * ChangeVal, which checks each frame while isPointerDown holds and fires once durationThreshold
 * has passed. After every call the gap between calls is multiplied by incrementalSpeed. Pointer
 * up, exit and disable call Reset, which ends the loop on its next frame and restores the starting
 * gap.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.EventSystems;

public class LongPressEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{

	[Tooltip("How long must pointer be down on this object to trigger a long press")]
	public float durationThreshold;

	[Tooltip("Duration between Steps")]
	public float distanceThreshold = 0.2f;

	public float incrementalSpeed =1f;

	public UnityEvent onLongPress = new UnityEvent();

	private bool isPointerDown;
	private float timePressStarted;

	public System.Action action {get;set;}

	float timeLastInvoke = -99;
	float lastDistanceThreshold;

	void Start()
	{
		lastDistanceThreshold = distanceThreshold;
	}

	private IEnumerator ChangeVal()
	{
		while(isPointerDown)
		{
			// Real time is used, so time scale has no effect; with a gap of 0.2 and
			// incrementalSpeed 0.5, calls come 0.2, 0.1, then 0.05 s apart.
			if(Time.realtimeSinceStartup - timePressStarted > durationThreshold && Time.realtimeSinceStartup - timeLastInvoke > lastDistanceThreshold)
			{
				lastDistanceThreshold *= incrementalSpeed;
				timeLastInvoke = Time.realtimeSinceStartup;
				onLongPress.Invoke();
			}
			yield return null;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		timePressStarted = Time.realtimeSinceStartup;
		isPointerDown = true;
		StartCoroutine("ChangeVal");
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Reset();
		isPointerDown = false;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		Reset();
	}

	public void OnDisable()
	{
		Reset();
	}

	void Reset()
	{
		isPointerDown = false;
		lastDistanceThreshold = distanceThreshold;
	}
}
