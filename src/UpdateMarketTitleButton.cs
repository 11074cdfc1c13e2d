/*
 * Keeps five tab buttons and the market view in step. Enabling the object re-initialises the UI
 * and selects view 1, and setting ViewID passes the id to UpdateMarketUI and highlights only the
 * matching tab.
 */
using UnityEngine;

public class UpdateMarketTitleButton : MonoBehaviour {
	public UpdateMarketUI ui;
	public UpdateMarketTitleButtonCell[] buttons = new UpdateMarketTitleButtonCell[5];
	private int viewID;
	
	// Use this for initialization
	void OnEnable ()
	{
		ui.InitUI ();	
		ViewID = 1;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region Property
	public int ViewID {
		set { 
			viewID = value;
			ui.ViewID = viewID;
			SetViewTitle (viewID);
		}	
		get {
			return viewID;	
		}
	}
	#endregion
	
	#region Method
	void SetViewTitle (int id)
	{
		// Tab ids run from 1 to 5 and map to index id-1, so every slot of buttons must be filled,
		// and an id outside that range highlights none.
		for (int i=0; i<5; i++) {
			if (i == id - 1) {
				buttons [i].IsClick = true;	
			} else {
				buttons[i].IsClick = false;	
			}	
		}	
	}
	#endregion
}
