// Stand-in for NGUI 2.x UITweener and its tweens (TweenAlpha, TweenColor, TweenPosition,
// TweenRotation, TweenScale, TweenTransform), written from their callers. A tween runs in Update
// over its duration by Time.deltaTime, after its delay; a Once tween then disables itself and
// calls onFinished and eventReceiver's callWhenFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
	}

	public delegate void OnFinished (UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	bool mStarted;
	float mDelayLeft;
	float mFactor;

	void Update ()
	{
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= Time.deltaTime;
			return;
		}

		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;

		if (mFactor >= 1f)
		{
			mFactor = 1f;
			Sample(1f);
			OnFinished finished = onFinished;
			GameObject receiver = eventReceiver;
			string call = callWhenFinished;
			// Disabled first, so a callback may Begin this tween again.
			enabled = false;
			if (finished != null) finished(this);
			if (receiver != null && !string.IsNullOrEmpty(call)) receiver.SendMessage(call, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor);
	}

	// Applies the tween at factor (0: from, 1: to) through the method's curve.
	void Sample (float factor)
	{
		float f = Mathf.Clamp01(factor);
		if (method == Method.EaseOut) f = Mathf.Sin(f * Mathf.PI * 0.5f);
		else if (method == Method.EaseInOut) f = 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI);
		OnUpdate(f);
	}

	abstract protected void OnUpdate (float factor);

	// Adds T to go or reuses it, and starts it over the duration from the beginning: Once,
	// no delay left over, no callbacks.
	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent(typeof(T)) as T;
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

// Fades the widget on the object (or the first one below it).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	public float alpha
	{
		get
		{
			UIWidget w = widget;
			return w != null ? w.alpha : 1f;
		}
		set
		{
			UIWidget w = widget;
			if (w != null) w.alpha = value;
		}
	}

	UIWidget widget
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
			return mWidget;
		}
	}

	override protected void OnUpdate (float factor) { alpha = Mathf.Lerp(from, to, factor); }

	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		return comp;
	}
}

// Tints the widget on the object (or the first one below it).
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	override protected void OnUpdate (float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) w = GetComponentInChildren<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	override protected void OnUpdate (float factor) { transform.localPosition = from * (1f - factor) + to * factor; }

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

// Turns the object from one set of Euler angles to another.
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	override protected void OnUpdate (float factor) { transform.localEulerAngles = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	override protected void OnUpdate (float factor) { transform.localScale = from * (1f - factor) + to * factor; }

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

// Moves and scales the object from one transform (or where it was at Begin) to another.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	Vector3 mStartPos;
	Vector3 mStartScale;

	override protected void OnUpdate (float factor)
	{
		if (to == null) return;
		Vector3 pos = (from != null) ? from.position : mStartPos;
		Vector3 scale = (from != null) ? from.localScale : mStartScale;
		transform.position = pos * (1f - factor) + to.position * factor;
		transform.localScale = scale * (1f - factor) + to.localScale * factor;
	}

	static public TweenTransform Begin (GameObject go, float duration, Transform to) { return Begin(go, duration, null, to); }

	static public TweenTransform Begin (GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.mStartPos = go.transform.position;
		comp.mStartScale = go.transform.localScale;
		return comp;
	}
}
