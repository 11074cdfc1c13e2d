/*
 * Holds the choices of a sort-and-filter window and switches between its three pages. TurnOrder,
 * TurnAttribute and TurnQuality each show one of orderLayer, attributeLayer and qualityLayer and
 * restyle the three page buttons. Checkbox callbacks write the order flags and the five attribute
 * and five quality flags, which other code reads through oCondition, aCondition and qCondition.
 * ForbidScene and EnableScene disable and later restore every BoxCollider under scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateScreenWindow : MonoBehaviour {
	
	public bool isDes = true;
	public bool isAes;
	public bool byQuality = true;
	public bool byLevel;
	
	public GameObject scene;
	/// <summary>
	/// Maps each collider to its enabled state from before ForbidScene ran; ForbidScene fills it
	/// and EnableScene empties it.
	/// </summary>
	Dictionary<BoxCollider,bool> bcDic = new Dictionary<BoxCollider,bool>();
	
	public GameObject aesCB;
	public GameObject desCB;
	
	public GameObject byLevelCB;
	public GameObject byQualityCB;
	
	public GameObject orderLayer;
	public GameObject attributeLayer;
	public GameObject qualityLayer;
	
	public GameObject orderButton;
	public GameObject attributeButton;
	public GameObject qualityButton;
	
	/// <summary>
	/// One flag per attribute checkbox, with OnA1CB to OnA5CB writing indexes 0 to 4; all start
	/// true.
	/// </summary>
	public bool[] isAttribute = new bool[]{true,true,true,true,true};
	/// <summary>
	/// Same scheme for the quality checkboxes, On1QCB to On5QCB.
	/// </summary>
	public bool[] isQuality = new bool[]{true,true,true,true,true};
	
	// Use this for initialization
	void Start () {
		// The order page is the one shown first.
		TurnOrder();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void TurnOrder()
	{
		// The selected page's button uses one sprite for normal, hover and pressed, so it keeps
		// its look when touched again. An unselected button switches to its pressed sprite when
		// pressed.
		orderButton.GetComponent<UISprite>().spriteName = "u_button_2";
		orderButton.GetComponent<UIImageButton>().normalSprite = "u_button_2";
		orderButton.GetComponent<UIImageButton>().hoverSprite = "u_button_2";
		orderButton.GetComponent<UIImageButton>().pressedSprite = "u_button_2";
		
		attributeButton.GetComponent<UISprite>().spriteName = "u_button_5";
		attributeButton.GetComponent<UIImageButton>().normalSprite = "u_button_5";
		attributeButton.GetComponent<UIImageButton>().hoverSprite = "u_button_5";
		attributeButton.GetComponent<UIImageButton>().pressedSprite = "u_button_6";
		
		qualityButton.GetComponent<UISprite>().spriteName = "u_button_3";
		qualityButton.GetComponent<UIImageButton>().normalSprite = "u_button_3";
		qualityButton.GetComponent<UIImageButton>().hoverSprite = "u_button_3";
		qualityButton.GetComponent<UIImageButton>().pressedSprite = "u_button_4";
		
		NGUITools.SetActive(orderLayer,true);
		NGUITools.SetActive(attributeLayer,false);
		NGUITools.SetActive(qualityLayer,false);
	}
	
	void TurnAttribute()
	{
		orderButton.GetComponent<UISprite>().spriteName = "u_button_1";
		orderButton.GetComponent<UIImageButton>().normalSprite = "u_button_1";
		orderButton.GetComponent<UIImageButton>().hoverSprite = "u_button_1";
		orderButton.GetComponent<UIImageButton>().pressedSprite = "u_button_2";
		
		attributeButton.GetComponent<UISprite>().spriteName = "u_button_6";
		attributeButton.GetComponent<UIImageButton>().normalSprite = "u_button_6";
		attributeButton.GetComponent<UIImageButton>().hoverSprite = "u_button_6";
		attributeButton.GetComponent<UIImageButton>().pressedSprite = "u_button_6";
		
		qualityButton.GetComponent<UISprite>().spriteName = "u_button_3";
		qualityButton.GetComponent<UIImageButton>().normalSprite = "u_button_3";
		qualityButton.GetComponent<UIImageButton>().hoverSprite = "u_button_3";
		qualityButton.GetComponent<UIImageButton>().pressedSprite = "u_button_4";
		
		NGUITools.SetActive(orderLayer,false);
		NGUITools.SetActive(attributeLayer,true);
		NGUITools.SetActive(qualityLayer,false);
	}
	
	void TurnQuality()
	{
		orderButton.GetComponent<UISprite>().spriteName = "u_button_1";
		orderButton.GetComponent<UIImageButton>().normalSprite = "u_button_1";
		orderButton.GetComponent<UIImageButton>().hoverSprite = "u_button_1";
		orderButton.GetComponent<UIImageButton>().pressedSprite = "u_button_2";
		
		attributeButton.GetComponent<UISprite>().spriteName = "u_button_5";
		attributeButton.GetComponent<UIImageButton>().normalSprite = "u_button_5";
		attributeButton.GetComponent<UIImageButton>().hoverSprite = "u_button_5";
		attributeButton.GetComponent<UIImageButton>().pressedSprite = "u_button_6";
		
		qualityButton.GetComponent<UISprite>().spriteName = "u_button_4";
		qualityButton.GetComponent<UIImageButton>().normalSprite = "u_button_4";
		qualityButton.GetComponent<UIImageButton>().hoverSprite = "u_button_4";
		qualityButton.GetComponent<UIImageButton>().pressedSprite = "u_button_4";
		
		NGUITools.SetActive(orderLayer,false);
		NGUITools.SetActive(attributeLayer,false);
		NGUITools.SetActive(qualityLayer,true);
	}
	
	void OnDesCB(bool b)
	{
		isDes = b;
		// isDes and isAes exclude each other. Checking one clears the other flag and unticks its
		// checkbox; unchecking leaves the other alone.
		if(isAes && b)
		{
			isAes = false;
			aesCB.GetComponent<UICheckbox>().isChecked = false;
		}
	}
	
	void OnAesCB(bool b)
	{
		isAes = b;
		if(isDes && b)
		{
			isDes = false;
			desCB.GetComponent<UICheckbox>().isChecked = false;
		}
	}
	
	void OnByQualityCB(bool b)
	{
		// Checking byQuality clears byLevel and unticks byLevelCB.
		byQuality = b;
		if(byLevel && b)
		{
			byLevel = false;
			byLevelCB.GetComponent<UICheckbox>().isChecked = false;
		}
	}
	
	void OnByLevelCB(bool b)
	{
		byLevel = b;
		if(byQualityCB && b)
		{
			byQuality = false;
			byQualityCB.GetComponent<UICheckbox>().isChecked = false;
		}
	}
	
	void OnA1CB(bool b)
	{
		isAttribute[0] = b;
	}
	
	void OnA2CB(bool b)
	{
		isAttribute[1] = b;
	}
	
	void OnA3CB(bool b)
	{
		isAttribute[2] = b;
	}
	
	void OnA4CB(bool b)
	{
		isAttribute[3] = b;
	}
	
	void OnA5CB(bool b)
	{
		isAttribute[4] = b;
	}
	
	void On1QCB(bool b)
	{
		isQuality[0] = b;
	}
	
	void On2QCB(bool b)
	{
		isQuality[1] = b;
	}
	
	void On3QCB(bool b)
	{
		isQuality[2] = b;
	}
	
	void On4QCB(bool b)
	{
		isQuality[3] = b;
	}
	
	void On5QCB(bool b)
	{
		isQuality[4] = b;
	}
	
	
	public bool[] aCondition{
		get{
			// Returns the live array, so a caller's changes alter this window's flags, and later
			// checkbox changes show through to the caller.
			return isAttribute;
		}
	}
	
	public bool[] qCondition{
		get{
			return isQuality;
		}
	}
	
	public bool[] oCondition{
		get{
			// Builds a new array on each call, ordered isDes, isAes, byQuality, byLevel.
			bool[] bs = new bool[]{isDes,isAes,byQuality,byLevel};
			return bs;
		}
	}
	
	public void ForbidScene()
	{
		BoxCollider[] all = scene.GetComponentsInChildren<BoxCollider>();
		for(int i = 0;i < all.Length;i++)
		{
			// Calling ForbidScene again before EnableScene throws, since Dictionary.Add rejects a
			// collider that is already recorded.
			bcDic.Add(all[i],all[i].enabled);
			all[i].enabled = false;
		}
	}
	
	public void EnableScene()
	{
		foreach(BoxCollider bc in bcDic.Keys)
		{
			// Colliders destroyed since ForbidScene compare equal to null in Unity and are
			// skipped.
			if(bc != null)
			{
				bc.enabled = bcDic[bc];
			}
		}
		// Clearing lets the next ForbidScene record fresh states.
		bcDic.Clear();
	}
}
