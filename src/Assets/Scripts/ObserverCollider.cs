using System;
using UnityEngine;
/// <summary>
/// A button: raises TouchDown and TouchUp when the pointer goes down and comes up on its collider.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public event Action<ObserverTouch> TouchDown;
	public event Action<ObserverTouch> TouchUp;

	void OnMouseDown()
	{
		if (TouchDown != null)
		{
			TouchDown(new ObserverTouch(GetComponent<Collider>()));
		}
	}

	void OnMouseUp()
	{
		if (TouchUp != null)
		{
			TouchUp(new ObserverTouch(GetComponent<Collider>()));
		}
	}
}
