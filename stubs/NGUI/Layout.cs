// Stand-in for NGUI's layout parts (the NGUI asset is outside code that can't be had): UIGrid,
// UIScrollView, UICenterOnChild, SpringPanel and the NGUITools helpers.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	// The active children in their order; converts to the array some callers keep.
	public class ChildList : List<Transform>
	{
		public static implicit operator Transform[](ChildList list) { return list.ToArray(); }
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Cells per row (per column when Vertical); 0 means no wrapping.
	public int maxPerLine;
	// Set to lay the children out on the next Update.
	public bool repositionNow;

	public ChildList GetChildList()
	{
		ChildList list = new ChildList();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	// Puts the active children in cells, left to right and top to bottom (top to bottom first when Vertical).
	public virtual void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}

	protected virtual void Start() { Reposition(); }

	protected virtual void Update() { if (repositionNow) Reposition(); }
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onDragStarted;
	public OnDragNotification onMomentumMove;

	[SerializeField] protected Vector3 mStartPosition;
	[SerializeField] protected bool mStartKnown;

	protected virtual void Awake() { Remember(); }

	void Remember()
	{
		if (mStartKnown) return;
		mStartPosition = transform.localPosition;
		mStartKnown = true;
	}

	// Brings the content back to where it started.
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = new Vector2(0f, 0f);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	GameObject mCentered;

	// The child last centred on.
	public GameObject centeredObject { get { return mCentered; } }

	// Centres the view on target: the panel springs so the target comes to its middle, then onFinished runs.
	public void CenterOn(Transform target)
	{
		mCentered = target != null ? target.gameObject : null;
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (target == null || panel == null)
		{
			if (onFinished != null) onFinished();
			return;
		}
		// The target's place in the panel's space (positions of the objects in between added up).
		Vector3 offset = Vector3.zero;
		for (Transform t = target; t != null && t != panel.transform; t = t.parent) offset = offset + t.localPosition;
		Vector3 view = new Vector3(panel.clipOffset.x, panel.clipOffset.y, 0f);
		Vector3 move = offset - view;
		move.z = 0f;
		SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - move, springStrength).onFinished = onFinished;
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	// Moves go's panel towards pos (its clip offset following, so the view stays put), then runs onFinished.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	protected virtual void Update()
	{
		Vector3 before = transform.localPosition;
		float t = strength * Time.deltaTime;
		bool done = t >= 1f || Vector3.Distance(before, target) < 0.5f;
		Vector3 after = done ? target : Vector3.Lerp(before, target, t);
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(after.x - before.x, after.y - before.y);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}
}

public static class NGUITools
{
	// A copy of prefab (made by the engine's Instantiate) as a child of parent, keeping the prefab's local placement.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	// An empty child of parent.
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	// Destroys obj; a Transform or GameObject takes its whole object, first taken off its parent so
	// lists of children (e.g. a grid's) no longer count it.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		Transform tr = obj as Transform;
		GameObject go = tr != null ? tr.gameObject : obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
			Object.Destroy(go);
		}
		else Object.Destroy(obj);
	}
}
