// Stand-in for NGUI 2.x panels and lists (UIPanel, UIDraggablePanel, UIDragPanelContents,
// SpringPanel, UIGrid), written from their callers. Moving a panel moves its clipRange offset
// the other way, so the clipped window stays where it is on screen.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// x, y: centre offset; z, w: width and height of the clipped area.
	public Vector4 clipRange;

	public Transform cachedTransform { get { return transform; } }

	// Moves go by offset in local space, and the clip centre of its panel back by as much.
	static internal void MoveRelative (GameObject go, Vector3 offset)
	{
		go.transform.localPosition = go.transform.localPosition + offset;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel == null) return;
		panel.clipRange.x -= offset.x;
		panel.clipRange.y -= offset.y;
	}
}

// Drags a panel's contents with the pointer (Input.mousePosition), then lets the drag run on
// with its momentum.
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished ();

	// Axes the contents move along (0: does not move on that axis).
	public Vector3 scale = Vector3.one;
	public float momentumAmount = 35f;
	public OnDragFinished onDragFinished;

	Vector3 mMomentum = Vector3.zero;
	Vector3 mLastPos;
	Vector3 mStartPos;
	bool mPressed;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	void Awake () { mStartPos = transform.localPosition; }

	public void Press (bool pressed)
	{
		mPressed = pressed;
		if (pressed)
		{
			mMomentum = Vector3.zero;
			mLastPos = Input.mousePosition;
		}
		else if (onDragFinished != null) onDragFinished();
	}

	public void Drag ()
	{
		Vector3 delta = Input.mousePosition - mLastPos;
		mLastPos = Input.mousePosition;
		Vector3 offset = new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
		mMomentum = offset;
		UIPanel.MoveRelative(gameObject, offset);
	}

	public void Scroll (float delta)
	{
		mMomentum = mMomentum - new Vector3(scale.x, scale.y, 0f) * delta;
	}

	// Back to where the panel started, with the clip window back on its first contents.
	public void ResetPosition ()
	{
		mMomentum = Vector3.zero;
		UIPanel.MoveRelative(gameObject, mStartPos - transform.localPosition);
	}

	// Released: the contents go on moving by the momentum, which dies away.
	void LateUpdate ()
	{
		if (mPressed || mMomentum == Vector3.zero) return;
		UIPanel.MoveRelative(gameObject, mMomentum);
		mMomentum = mMomentum * (1f - Mathf.Clamp01(9f * Time.deltaTime));
		if (mMomentum.sqrMagnitude < 0.0001f) mMomentum = Vector3.zero;
	}
}

// Forwards presses, drags and scrolls on a list item to its draggable panel.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start ()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}

	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Press(pressed);
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Drag();
	}

	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Scroll(delta);
	}
}

// Moves a panel toward target a part of the way each frame (more with a higher strength),
// then calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update ()
	{
		Vector3 pos = transform.localPosition;
		Vector3 next = pos + (target - pos) * Mathf.Clamp01(strength * Time.deltaTime);
		bool done = (target - next).sqrMagnitude < 0.01f;
		if (done) next = target;

		UIPanel.MoveRelative(gameObject, next - pos);

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

// Lays the active children out in rows of maxPerLine cells (0: one row), left to right and
// top to bottom.
public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool repositionNow;

	void Start () { Reposition(); }

	void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition ()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			t.localPosition = new Vector3(cellWidth * x, 0f - cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
