/*
 * Forwards a click on a market cell to UpdateMarketUI. Card cells go to OnBuyEggButton and prop
 * cells to OnBuyPropButton.
 */
using UnityEngine;

public class UpdateMarketBuyButton : MonoBehaviour {
	public UpdateMarketUI ui;
	public GameObject cell;
	private ProductElement product;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick ()
	{
		// Unity messages can still reach a disabled component, so this check stops the forward.
		if (!enabled)
			return;
		if (cell.GetComponent<UpdateMarketCellCard> () != null) {
			product = cell.GetComponent<UpdateMarketCellCard> ().product;
			ui.OnBuyEggButton (product);
		}
		
		// This is a separate check, so a cell carrying both components triggers both handlers, egg
		// first.
		if (cell.GetComponent<UpdateMarketCellProp> () != null) {
			product = cell.GetComponent<UpdateMarketCellProp> ().product;
			ui.OnBuyPropButton (product);
		}
	}
}
