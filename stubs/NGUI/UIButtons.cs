// Stand-in for NGUI 2.x buttons and controls (UIButtonMessage, UIImageButton, UICheckbox, UISlider,
// UICamera), written from their callers. The events (OnClick, OnPress, OnHover) arrive by name, as
// NGUI's UICamera sends them, e.g. by GameObject.SendMessage("OnClick").
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void Awake ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnEnable () { SetSprite(normalSprite); }

	void OnHover (bool isOver)
	{
		if (enabled) SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress (bool pressed)
	{
		if (enabled) SetSprite(pressed ? pressedSprite : normalSprite);
	}

	void SetSprite (string sprite)
	{
		if (target == null || string.IsNullOrEmpty(sprite)) return;
		target.spriteName = sprite;
		target.MakePixelPerfect();
	}
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange (bool state);

	public OnStateChange onStateChange;
	bool mChecked = true;

	// Setting a new value tells onStateChange.
	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (onStateChange != null) onStateChange(value);
		}
	}

	void OnClick ()
	{
		if (enabled) isChecked = !isChecked;
	}
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

// Input comes from whoever drives the frames; these switches are kept for the scripts to set.
public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
}
