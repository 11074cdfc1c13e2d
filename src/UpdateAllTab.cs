/*
 * Swaps every element tab to its plain sprite, highlights the chosen one, then has UpdateCardShow
 * redraw page 1 for that element.
 */
using System.Security.Cryptography;
using UnityEngine;

public class UpdateAllTab : MonoBehaviour {

	public UISprite[] eleTabs;
	public GameObject Controler;
	private int index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void onEleChange(int index){
		for(int i=0;i<eleTabs.Length;i++)
		{
			eleTabs[i].spriteName = "u_taban_tj_"+(i+1);
			eleTabs[i].MakePixelPerfect();
		}
		eleTabs[index-1].spriteName = "u_tab_tj_"+(index);
		eleTabs[index-1].MakePixelPerfect();
		
		int currentEle = 0;
		// Tab 1 maps to element 6, which the card list treats as all elements. Any other tab maps
		// to its number minus one, so tab 3 maps to element 2.
		if(index == 1){
			currentEle = 6;
		}else{
			currentEle = index-1;
		}
		Controler.GetComponent<UpdateCardShow>().updateCardShow(1,(currentEle));
	}
}
