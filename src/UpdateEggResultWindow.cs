/*
 * Fills a result popup with a prop's name styled by its grade, an amount label such as "X3" for
 * amount 3, and the sprite named "prop" plus the prop's Resource.
 */
using UnityEngine;

public class UpdateEggResultWindow : MonoBehaviour {
	public UpdateMarketUI ui;
	public GameObject prop;
	public GameObject nameLabel;
	public GameObject amountLabel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitWindow (PropBin pbin, int amount)
	{
		nameLabel.GetComponent<UILabel> ().text = pbin.Name;
		UILabel label = nameLabel.GetComponent<UILabel>();
		// The text is set first, and setLabelGrade then styles that same label by the prop's
		// grade.
		ITools.setLabelGrade(label,pbin.Grade );
		amountLabel.GetComponent<UILabel> ().text = "X" + amount;
		prop.GetComponent<UISprite> ().spriteName = "prop" + pbin.Resource;
	}
}
