/*
 * Fills a small card widget from a Card: the level and name labels, a body sprite chosen from the
 * card's Id4excel, and one star for each point of Star, cloned from a template star. InitCard can
 * run again on the same widget because it first destroys the stars it made the last time.
 * InitCardNoName updates only the level and the sprite, and hides the level background.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmallCard : MonoBehaviour {
	public Card card;
	public GameObject star;
	public GameObject level;
	public GameObject levelBg;
	public GameObject	name;
	public GameObject	sprite;
	
	public	List<GameObject> starlist;
	// Use this for initialization
	void Start () {
	}
	
	public void InitCard(Card cc)
	{
		if(starlist == null)
		{
			starlist = new List<GameObject>();		
		}
		// Removes the stars from an earlier call so they do not pile up. Entries that were already
		// destroyed elsewhere compare equal to null and are skipped.
		foreach (GameObject g in starlist) {
			if(g!= null)
			{
				Destroy(g);		
			}		
		}
		starlist.Clear();
		card = cc;
		level.GetComponent<UILabel>().text = string.Empty + card.Level;
		name.GetComponent<UILabel>().text = string.Empty + card.Name;
		sprite.GetComponent<UISprite>().spriteName = "c_lbody_" + card.Id4excel;
		// Places each clone 15 units right of the template's local x. For Star = 3 the offsets are
		// 0, 15 and 30. A Star of 0 or less adds no stars.
		for (int i = 0; i < card.Star; i++) {
				GameObject s =Instantiate(star) as GameObject;
				s.transform.parent = gameObject.transform;
				s.transform.localPosition = new Vector3(star.transform.localPosition.x + 15 * i,star.transform.localPosition.y,star.transform.localPosition.z);
				s.transform.localScale = new Vector3(star.transform.localScale.x,star.transform.localScale.y,star.transform.localScale.z);
				s.GetComponent<UISprite>().depth = 3;
				starlist.Add(s);
		}
	}
	
	/// <summary>
	/// Leaves starlist and the name label unchanged, so stars and a name from an earlier InitCard
	/// stay on screen.
	/// </summary>
	public void InitCardNoName(Card cc)
	{
			card = cc;
			level.GetComponent<UILabel>().text = string.Empty + card.Level;
			sprite.GetComponent<UISprite>().spriteName = "c_lbody_" + card.Id4excel;
			levelBg.SetActive(false);
	}
}
