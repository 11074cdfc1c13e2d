/*
 * Scales a UIPanel's clip size, and optionally its position, with the screen size relative to a
 * 960x640 design window. Start records the clip size and the parent's local position as the
 * design-size values. Update reapplies the scaling whenever the screen size changes.
 */
using UnityEngine;

public class PanelAdaptive2:MonoBehaviour {

	public GameObject parent;
	
	private float ClipWidth, ClipHeight;
	private float OriScreenWidth, OriScreenHeight;
	private float posX;
	private float posY;
	private GameObject panel;
	private UIPanel up;
	
	public float WindowWidth  = 960;
	public float WindowHeight  = 640;
	
	void Start(){
		panel = gameObject;
		up = panel.GetComponent<UIPanel> ();
		ClipWidth = up.clipRange.z;
		ClipHeight = up.clipRange.w;
		OriScreenWidth = Screen.width;
		OriScreenHeight = Screen.height;
		if (parent != null) {
			posX = parent.transform.localPosition.x;
			posY = parent.transform.localPosition.y;
		}
		PanelClipAdaptive ();
	}
	
	void Update() {
		if ((Screen.width != OriScreenWidth)  || (Screen.height != OriScreenHeight)) {
			PanelClipAdaptive ();		
			OriScreenWidth = Screen.width;
			OriScreenHeight = Screen.height;
		}
	}
	
	void PanelClipAdaptive() {
		float ScreenWidth = Screen.width;
		float ScreenHeight = Screen.height;
		// Scaling always starts from the clip size captured in Start, so repeated resizes don't
		// compound: a clip width of 800 on a 1920-wide screen gives 800*1920/960 = 1600.
		float clipWidth = ClipWidth * ScreenWidth/WindowWidth;
		float clipHeight = ClipHeight * ScreenHeight/WindowHeight;
		panel.GetComponent<UIPanel> ().clipRange = new Vector4(up.clipRange.x, up.clipRange.y, clipWidth, clipHeight); 
		if (parent != null) {
			// The new position comes from the parent's starting position, not the panel's own, and
			// is scaled on each axis separately.
			panel.transform.localPosition = new Vector3(posX*ScreenWidth/WindowWidth, posY*ScreenHeight/WindowHeight, panel.transform.localPosition.z);
		}
	}
}
