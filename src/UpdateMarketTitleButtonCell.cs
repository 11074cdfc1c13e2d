/*
 * A single market tab: a click asks the shared UpdateMarketTitleButton to switch to this tab's id,
 * and IsClick swaps between the highlighted and plain sprites.
 */
using UnityEngine;

public class UpdateMarketTitleButtonCell : MonoBehaviour {
	public int id;
	public int pathid;
	public GameObject button;
	public UpdateMarketTitleButton bControl;
	private bool isClick;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region Property
	public bool IsClick {
		set { 
			isClick = value;
			if(isClick)
			{
				// Selected uses pathid and unselected uses pathid-1, so both sprites must exist.
				// For example, pathid 4 shows "market_list_but_4" when selected and
				// "market_list_but_3" otherwise.
				button.GetComponent<UISprite>().spriteName="market_list_but_"+pathid;
				button.GetComponent<UISprite>().MakePixelPerfect();
			}else{
				button.GetComponent<UISprite>().spriteName="market_list_but_"+(pathid-1);
				button.GetComponent<UISprite>().MakePixelPerfect();
			}
		}	
		get {
			return isClick;	
		}
	}
	#endregion
	
	void OnClick ()
	{
		bControl.ViewID = id;
	}
}
