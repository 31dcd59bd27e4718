// Replacement for the iTween tween library (not iTween itself), written from this game's calls: MoveTo, ScaleTo and RotateTo
// with the keys x, y, z, time, delay, easetype, islocal, ignoretimescale, oncomplete, oncompleteparams and oncompletetarget.
// A tween is a component on the tweened object, driven by its Update.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each frame after the delay, this component eases the object's position, scale or rotation from
/// its value when the delay ends toward the given x, y and z over the tween's time, then removes
/// itself and sends the oncomplete message.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBack
	}

	private string strType;
	private Hashtable args;
	private Vector3 v3From;
	private Vector3 v3To;
	private float fElapsed;
	private bool blnStarted;

	// Keys and values in turn.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		launch(target, args, "move");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		launch(target, args, "scale");
	}

	// To Euler angles in degrees.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		launch(target, args, "rotate");
	}

	static void launch(GameObject target, Hashtable args, string type)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.strType = type;
		tween.args = args;
	}

	float number(string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	bool flag(string key)
	{
		return args.ContainsKey(key) && (bool)args[key];
	}

	bool isLocal
	{
		get { return flag("islocal"); }
	}

	Vector3 current
	{
		get
		{
			switch (strType)
			{
				case "move":
					return isLocal ? transform.localPosition : transform.position;
				case "scale":
					return transform.localScale;
				default:
					return (isLocal ? transform.localRotation : transform.rotation).eulerAngles;
			}
		}
		set
		{
			switch (strType)
			{
				case "move":
					if (isLocal)
						transform.localPosition = value;
					else
						transform.position = value;
					break;
				case "scale":
					transform.localScale = value;
					break;
				default:
					if (isLocal)
						transform.localRotation = Quaternion.Euler(value.x, value.y, value.z);
					else
						transform.rotation = Quaternion.Euler(value.x, value.y, value.z);
					break;
			}
		}
	}

	float ease(float t)
	{
		if (args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeOutBack)
		{
			const float overshoot = 1.70158f;
			return 1 + (overshoot + 1) * (t - 1) * (t - 1) * (t - 1) + overshoot * (t - 1) * (t - 1);
		}
		// Without an easetype this stub moves linearly, unlike iTween, whose default ease is
		// easeOutExpo.
		return t;
	}

	void Update()
	{
		fElapsed += flag("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		float fDelay = number("delay", 0);
		if (fElapsed < fDelay)
		{
			return;
		}
		if (!blnStarted)
		{
			blnStarted = true;
			v3From = current;
			v3To = new Vector3(number("x", v3From.x), number("y", v3From.y), number("z", v3From.z));
		}
		float fTime = number("time", 1);
		float t = fTime > 0 ? Mathf.Clamp01((fElapsed - fDelay) / fTime) : 1;
		current = Vector3.LerpUnclamped(v3From, v3To, ease(t));
		if (t < 1)
		{
			return;
		}
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject goTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			goTarget.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
