// Stand-in for the FPS kit's touch area: it reads the touches that began inside its rectangle
// (screen pixels, origin bottom left).
using System.Collections.Generic;
using UnityEngine;

public class TouchScreenVal
{
	Rect area;
	readonly Dictionary<int, Vector2> started = new Dictionary<int, Vector2>();

	public TouchScreenVal(Rect area)
	{
		this.area = area;
	}

	IEnumerable<Touch> Mine()
	{
		foreach (int finger in new List<int>(started.Keys))
		{
			if (System.Array.FindIndex(Input.touches, t => t.fingerId == finger) < 0) { started.Remove(finger); }
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && area.Contains(touch.position)) { started[touch.fingerId] = touch.position; }
			if (started.ContainsKey(touch.fingerId)) { yield return touch; }
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) { started.Remove(touch.fingerId); }
		}
	}

	/// <summary>How far the finger moved this frame.</summary>
	public Vector2 OnDragDirection(bool moving)
	{
		foreach (Touch touch in Mine())
		{
			if (touch.phase == TouchPhase.Moved) { return touch.deltaPosition; }
		}
		return Vector2.zero;
	}

	/// <summary>The direction from where the finger landed to where it is, at most one long.</summary>
	public Vector2 OnTouchDirection(bool moving)
	{
		foreach (Touch touch in Mine())
		{
			Vector2 d = touch.position - started[touch.fingerId];
			float length = Mathf.Max(d.magnitude, area.width / 4);
			return d * (1 / length);
		}
		return Vector2.zero;
	}
}
