// Stand-in for the iTween library (not its code): a small working replacement with the members the
// scripts call. A tween is a component on its target that eases the scale, the position or the
// alpha of the renderer's colour from the current value to the target, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float elapsed;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "position", args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, "alpha", args);
	}

	/// <summary>A new tween of a kind replaces the one of that kind already running on the object.</summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind)
				Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key, float missing)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : missing;
	}

	Vector3 Current
	{
		get
		{
			if (kind == "scale")
				return transform.localScale;
			if (kind == "position")
				return transform.position;
			return new Vector3(GetComponent<Renderer>().material.color.a, 0, 0);
		}
		set
		{
			if (kind == "scale")
				transform.localScale = value;
			else if (kind == "position")
				transform.position = value;
			else
			{
				Material material = GetComponent<Renderer>().material;
				material.color = new Color(material.color.r, material.color.g, material.color.b, value.x);
			}
		}
	}

	void Update()
	{
		elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = elapsed - Number("delay", 0);
		if (t < 0)
			return;
		if (!begun)
		{
			begun = true;
			from = Current;
			to = kind == "alpha" ? new Vector3(Number("amount", 0), 0, 0) : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		}
		float time = Number("time", 1);
		t = time > 0 ? Mathf.Clamp(t / time, 0, 1) : 1;
		float eased = t;
		if (args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeInBack)
			eased = t * t * (2.70158f * t - 1.70158f);
		Current = from + (to - from) * eased;
		if (t < 1)
			return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
