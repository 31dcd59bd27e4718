using UnityEngine;
/// <summary>
/// The truck: drives and steers from gameplay's controls, delivers its load at the finish and crashes on obstacles.
/// </summary>
public class Car : MonoBehaviour
{
	public float motorInput = 0;

	// Units a second at full motor, and degrees a second at full lock
	private float fMaxSpeed = 12f;
	private float fTurnSpeed = 45f;

	private gameplay objGameplay;

	void Start()
	{
		objGameplay = GameObject.Find("scriptGameplay").GetComponent<gameplay>();
	}

	void Update()
	{
		if (gameplay.isGameStopped)
		{
			return;
		}
		if (objGameplay.isAccelerate)
		{
			motorInput = 1f;
		}
		else if (objGameplay.isBrake)
		{
			motorInput = -1f;
		}

		// Steering: -1 full left, 1 full right
		float fSteer = 0;
		switch (PlayerPrefs.GetInt("GameControl"))
		{
			case 0:
			case 1:
				fSteer = objGameplay.isTurnLeft ? -1f : (objGameplay.isTurnRight ? 1f : 0f);
				break;
			case 2:
			case 3:
				fSteer = Input.acceleration.x;
				break;
			case 4:
			case 5:
				fSteer = -gameplay.wheelAngle / objGameplay.maximumAngle;
				break;
		}
		transform.localRotation = transform.localRotation * Quaternion.Euler(0, fSteer * fTurnSpeed * motorInput * Time.deltaTime, 0);
		transform.position = transform.position + transform.forward * (motorInput * fMaxSpeed * Time.deltaTime);
	}

	// At the finish: the load's colliders still on the truck are delivered
	void OnTriggerEnter(Collider other)
	{
		if (other.name != "finish")
		{
			return;
		}
		Bounds bTruck = GetComponent<Collider>().bounds;
		int cntDelivered = 0;
		foreach (Collider coll in GetComponentsInChildren<Collider>())
		{
			if (coll.gameObject != gameObject && bTruck.Contains(coll.transform.position))
			{
				cntDelivered++;
			}
		}
		objGameplay.showLevelCleared(cntDelivered);
	}

	void OnCollisionEnter(Collision collision)
	{
		Transform trParent = collision.collider.transform.parent;
		if (trParent != null && trParent.name == "obstacles")
		{
			objGameplay.showLevelFailed();
		}
	}
}
