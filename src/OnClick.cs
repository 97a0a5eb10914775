/*
 * Holds a UnityEvent that InvokeClick fires for anything wired to it.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnClick : MonoBehaviour
{
	public UnityEvent   onClick = new UnityEvent();

	public void InvokeClick()
	{
		onClick.Invoke();
	}
}
