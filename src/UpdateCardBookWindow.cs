/*
 * Fills the card-book detail dialog by id4excel. It shows a larger, unclickable copy of the chosen
 * card, up to three small cards for the evolution chain with arrows, and the card's description
 * text. The large card is replaced on each call. The evolution row is only built while ltph is
 * empty, so a second call on the same window keeps the first chain.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class UpdateCardBookWindow : MonoBehaviour {

	public GameObject arrow1;
	public GameObject arrow2;
	public UILabel description;
	public GameObject evogrid;
	public GameObject cardgrid;
	
	public GameObject dialogue;
	
	private GameObject ph;
	private List<GameObject> ltph= new List<GameObject>();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private Card getCardByShow(int id4excel){
		Card card = ITools.InitCardBook(id4excel);
		return card;
	}
	
	public void initEvoShow(int id4excel,int state){
		// Destroys the previous large card so cardgrid never holds more than one.
		if(ph != null){
			Destroy(ph);
		}
		GameObject CardBookWithInfo = Resources.Load("Perfabs/CardBookWithInfo")as GameObject;
		ph = Instantiate(CardBookWithInfo) as GameObject;
		ph.transform.parent = cardgrid.transform;
		ph.GetComponent<UpdateCardBook>().InitCard(getCardByShow(id4excel),state);
		ph.transform.localScale = new Vector3(1.1f,1.1f,1f);
		ph.transform.localPosition = new Vector3(0f,-5f,0f);
		// With its collider off, the enlarged card receives no NGUI clicks, so it cannot fire its
		// own OnClick.
		ph.GetComponent<BoxCollider>().enabled = false;
		TujianBin tub = ITools.gettujianbyid4excel(id4excel);
		CardBin cb;
		if(ltph.Count ==0){
			GameObject CardWithInfo= Resources.Load("Perfabs/CardWithInfo(Little)")as GameObject;
			// Each evolution id above 0 adds one small card in order. arrow1 is turned on whenever
			// stage 2 exists and arrow2 whenever stage 3 exists.
			if(tub.Evolution1>0){
				GameObject wcp =Instantiate(CardWithInfo) as GameObject;
				cb = ITools.getCardModule(tub.Evolution1);
				wcp.transform.parent = evogrid.transform;
				// hasphoto's result is passed as the small card's last argument, so it is drawn in
				// the player's collected state.
				int state1 = ITools.hasphoto(cb.Id);
				
				wcp.GetComponent<UpdateCardWithInfoLittle>().InitCard(cb.Id,cb.Star,0,true,gameObject,state1);
				wcp.transform.localScale = new Vector3(0.99f,0.99f,1f);
				wcp.transform.localPosition = new Vector3(0f,0f,0f);
				ltph.Add(wcp);
				// Tells UIGrid to lay its children out again on its next update, once the new card
				// is parented.
				evogrid.GetComponent<UIGrid>().repositionNow = true;
			}
			if(tub.Evolution2>0){
				arrow1.SetActive(true);
				GameObject wcp =Instantiate(CardWithInfo) as GameObject;
				cb = ITools.getCardModule(tub.Evolution2);
				wcp.transform.parent = evogrid.transform;
				int state1 = ITools.hasphoto(cb.Id);
				wcp.GetComponent<UpdateCardWithInfoLittle>().InitCard(cb.Id,cb.Star,0,true,gameObject,state1);
				wcp.transform.localScale = new Vector3(0.99f,0.99f,1f);
				wcp.transform.localPosition = new Vector3(0f,0f,0f);
				ltph.Add(wcp);
				evogrid.GetComponent<UIGrid>().repositionNow = true;
			}
			if(tub.Evolution3>0){
				arrow2.SetActive(true);
				GameObject wcp =Instantiate(CardWithInfo) as GameObject;
				cb = ITools.getCardModule(tub.Evolution3);
				wcp.transform.parent = evogrid.transform;
				int state1 = ITools.hasphoto(cb.Id);
				wcp.GetComponent<UpdateCardWithInfoLittle>().InitCard(cb.Id,cb.Star,0,true,gameObject,state1);
				wcp.transform.localScale = new Vector3(0.99f,0.99f,1f);
				wcp.transform.localPosition = new Vector3(0f,0f,0f);
				ltph.Add(wcp);
				evogrid.GetComponent<UIGrid>().repositionNow = true;
			}
		}
		description.GetComponent<UILabel>().text = tub.Reference;
	}
	

	private void dismiss()
	{
		Dialog.DestroyCommonDialog(dialogue);
	}
}
