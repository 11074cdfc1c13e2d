/*
 * Shows one skill-book prop as a selectable card and keeps selection exclusive among its peers.
 * Start looks up the prop's table entry to fill in its name, amount and icon. A click clears
 * isSelect and hides the highlight objects on every card in cards, then marks this one. Other code
 * finds the chosen prop by scanning the cards for isSelect.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class PropSkill : MonoBehaviour
{
	public GameObject name;
	public GameObject sprite;
	public Prop prop;
	public bool isSelect = false;
	public GameObject Card_Grid;
	public GameObject tbz;
	public GameObject tby;
	public GameObject select;
	public List<GameObject> cards;
	void Start ()
	{
		if (prop != null) {
			PropBin bin = Player.GetInstance ().Bin_props [prop.Id4excel];
			name.GetComponent<UILabel> ().text = bin.Name + "(" + prop.Amount + ")";
			SetName (bin.Name + "\nX" + prop.Amount, bin.Grade);
			sprite.GetComponent<UISprite> ().spriteName = "prop" + prop.Resource;
		}
	}
	void OnClick ()
	{
		foreach (GameObject go in cards) {
			if (go != null) {
				if (go.GetComponent<PropSkill> ().isSelect) {
					go.GetComponent<PropSkill> ().isSelect = false;
					go.GetComponent<PropSkill> ().tbz.SetActive (false);
					go.GetComponent<PropSkill> ().tby.SetActive (false);
					go.GetComponent<PropSkill> ().select.SetActive (false);
				}
				
			}
			
		}
		tbz.SetActive (true);
		tby.SetActive (true);
		select.SetActive (true);
		this.isSelect = true;
	
		
		
	}
	/// <summary>
	/// Colours the label by grade and sets its text: 2 green, 3 blue, 4 purple, 5 orange, and any
	/// other value white.
	/// </summary>
	private void SetName (string names, int Grade)
	{
		UILabel label = name.GetComponent<UILabel> ();
		switch (Grade) {
		case 2:
			label.color = new Color (0.133f, 0.675f, 0.22f);
			break;
		case 3:
			label.color = new Color (0.000f, 0.631f, 0.914f);
			break;
		case 4:
			label.color = new Color (0.573f, 0.027f, 0.514f);
			break;
		case 5:
			label.color = new Color (1.000f, 0.392f, 0.000f);
			break;
		default:
			label.color = new Color (1f, 1f, 1f);
			break;
		}
		label.text = names;
	}

}
