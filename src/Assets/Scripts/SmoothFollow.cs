using UnityEngine;
/// <summary>
/// The main camera: eases to a point behind and above the target and looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public static Transform target;

	private float fDistance = 12f;
	private float fHeight = 6f;
	private float fDamping = 3f;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		Vector3 vWanted = target.position - target.forward * fDistance + Vector3.up * fHeight;
		transform.position = Vector3.Lerp(transform.position, vWanted, fDamping * Time.deltaTime);
		transform.LookAt(target);
	}
}
