/*
 * Fills a small card view from a Card: ITools picks the body atlas from the resource, sprite names
 * are built from resource and element, and Blood gets the card's health.
 */
using UnityEngine;

public class InitCardf : MonoBehaviour {

	public GameObject cardBody;
	public GameObject cardName;
	public GameObject cardBg;
	public GameObject cardFive;
	public GameObject cardBlood;
	public GameObject[] cardStar = new GameObject[5];
	public static int cardNumPerAltas = 40;

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
	
	}

	public void Init(Card card){
		cardBody.GetComponent<UISprite>().atlas=ITools.getCardAtlas(card.Resource);
		cardBody.GetComponent<UISprite>().spriteName="c_body_"+card.Resource;;
		cardName.GetComponent<UISprite>().spriteName="c_name_"+card.Resource;
		cardBg.GetComponent<UISprite>().spriteName="celement"+card.Element;
		cardFive.GetComponent<UISprite>().spriteName="card_sm_five"+card.Element;
		cardBlood.GetComponent<Blood>().setTotalBlood(card.Health,0.5f);
		// Hides stars from the last slot down to index Star, so Star 3 with five slots hides slots
		// 4 and 3; lower slots are not re-enabled here.
		for(int i=cardStar.Length-1;i>=card.Star;i--){
			cardStar[i].SetActive(false);
		}

	}
	
}
