using UnityEngine;
/// <summary>
/// A touch on a button: the collider touched.
/// </summary>
public class ObserverTouch
{
	public Collider TouchCollider;

	public ObserverTouch(Collider touchCollider)
	{
		TouchCollider = touchCollider;
	}
}
