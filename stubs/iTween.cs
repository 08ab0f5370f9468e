// Stand-in for the iTween library: MoveTo, MoveBy and ScaleTo, run linearly over the frames as a component on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private enum Kind
	{
		MoveTo,
		MoveBy,
		ScaleTo
	}

	private Kind kind;
	private Hashtable args;
	private float time = 1f;
	private float delay;
	private bool isLocal;

	private float elapsed;
	private bool running;
	private Vector3 from;
	private Vector3 to;
	private Vector3 moved;

	/// <summary>
	/// Moves to "x", "y", "z" (missing axes stay), in local space when "isLocal" is true.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveTo, args);
	}

	/// <summary>
	/// Moves by "x", "y", "z" along the target's own axes, from where it is when the tween starts.
	/// </summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveBy, args);
	}

	/// <summary>
	/// Scales the local scale to "x", "y", "z" (missing axes stay).
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ScaleTo, args);
	}

	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		// Copied, so the caller may reuse its table.
		tween.args = new Hashtable(args);
		// Keys are case-sensitive, as in iTween: "X" is not "x".
		if (args.ContainsKey("time"))
		{
			tween.time = Convert.ToSingle(args["time"]);
		}
		if (args.ContainsKey("delay"))
		{
			tween.delay = Convert.ToSingle(args["delay"]);
		}
		if (args.ContainsKey("isLocal"))
		{
			tween.isLocal = Convert.ToBoolean(args["isLocal"]);
		}
	}

	// Runs only while the object is active, so a tween pauses while its object is hidden.
	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!running)
		{
			Begin();
		}

		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		Apply(t);

		if (t >= 1f)
		{
			Destroy(this);
		}
	}

	private void Begin()
	{
		running = true;

		// A newer running tween of the same kind replaces an older one, as in iTween.
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.running && other.kind == kind)
			{
				other.running = false;
				other.enabled = false;
				Destroy(other);
			}
		}

		switch (kind)
		{
		case Kind.MoveTo:
			from = isLocal ? transform.localPosition : transform.position;
			to = Target(from);
			break;
		case Kind.MoveBy:
			from = Vector3.zero;
			to = Target(Vector3.zero);
			moved = Vector3.zero;
			break;
		case Kind.ScaleTo:
			from = transform.localScale;
			to = Target(from);
			break;
		}
	}

	private Vector3 Target(Vector3 current)
	{
		return new Vector3(Axis("x", current.x), Axis("y", current.y), Axis("z", current.z));
	}

	private float Axis(string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}

	private void Apply(float t)
	{
		// At t = 1 this is exactly the target.
		Vector3 value = t >= 1f ? to : from + (to - from) * t;

		switch (kind)
		{
		case Kind.MoveTo:
			if (isLocal)
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
			break;
		case Kind.MoveBy:
			Vector3 step = value - moved;
			moved = value;
			transform.Translate(step.x, step.y, step.z);
			break;
		case Kind.ScaleTo:
			transform.localScale = value;
			break;
		}
	}
}
