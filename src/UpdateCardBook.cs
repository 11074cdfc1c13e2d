/*
 * Draws one card-book slot: name image, stars, element frame and icon, and body sprite. A clicked
 * slot reports its card's Id4excel and state to UpdateCardShow on controler. The Card overload of
 * InitCard is the one that fills every part and stores cardClass, which OnClick needs.
 */
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using UnityEngine;

public class UpdateCardBook : MonoBehaviour {
	public GameObject controler;
	public GameObject card;
	public GameObject cardFrame;
	public GameObject cardKind;
	public GameObject name;
	public CardElement element;
	public Card cardClass;
	private int state;
	public List<GameObject>stars=new List<GameObject>();
public int State {
		get {
			return state;
		}
		set {
			state = value;
			// Only state 2 tints the body dark grey; other values leave the colour as it is.
			if(state == 2){
				card.GetComponent<UISprite>().color = new Color(0.25f,0.25f,0.25f);
			}
			
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void InitCard(int pathid, int quality, int kind,int llevel, int level, int health){
		if(name.Equals(string.Empty)){
			if (Define.DEBUG_LOG){
				Debug.Log("the name of the card mustn't be empty");
			}
			return;	
		}
		//初始化卡牌框
		SetQuality(quality);
	}
	
public void InitCard(CardElement c){
		if(name.Equals(string.Empty)){
			if (Define.DEBUG_LOG){
				Debug.Log("the name of the card mustn't be empty");
			}
			return;	
		}
		//初始化卡牌框
		InitCard(c.Pathid, c.star, c.element, c.savvy, c.level,c.hp);
		element = c;
	}
	public void InitCard(Card card, int state){
		if(name.Equals(string.Empty)){
			if (Define.DEBUG_LOG){
				Debug.Log("the name of the card mustn't be empty");
			}
			return;	
		}
		cardClass = card;
		// A positive state shows the card's own name, stars, element and body. Zero or less hides
		// the name, all stars and the element images, and loads body 0.
		if(state >0){
		//初始化卡牌框
		SetName(card.Id4excel);
		SetQuality(card.Star);
		SetKind(card.Element);
		SetSprite(card.Resource,state);
		}
		else{
			SetName(-1);
			SetQuality(0);
			SetKind(0);
			SetSprite(0,0);			
		}
		//判断卡牌状态作出相应显示
		State = state;
	}


	//设置卡牌属性图标（0）如果传入0则不显示
	void SetKind(int i){
		if(i == 0){
			cardFrame.SetActive(false);
			cardKind.SetActive(false);
		}
		else{
			cardFrame.GetComponent<UISprite> ().spriteName = "celement" + i;
			cardKind.GetComponent<UISprite> ().spriteName = "card_sm_five" + i;
		}
	}
	//设置卡牌图片
	void SetSprite(int resource, int state){
		// Resource 0 takes its atlas from getCardAtlas(1), while the sprite name below still uses
		// c_body_0.
		if (resource==0) {
			card.GetComponent<UISprite>().atlas = ITools.getCardAtlas(resource+1);
		}else{
			card.GetComponent<UISprite>().atlas = ITools.getCardAtlas(resource);	
		}
		card.GetComponent<UISprite>().spriteName =  "c_body_" + resource;
		//为增加灰度需调整深度
		card.transform.localPosition = new Vector3(0,0,-2);
	}
	//设置卡片星级
	void SetQuality(int i){
		// Hides stars from index i onward and never turns any back on. With five star objects and
		// i = 3, stars 3 and 4 are hidden and three stay visible.
		for(int index = i ; index < stars.Count; index++){
			NGUITools.SetActive(stars[index], false);
		}
	}
	//设置卡片的名字
	void SetName(int pathid){
		if(pathid<0){
			name.SetActive(false);
		}else{
		name.GetComponent<UISprite>().atlas =Resources.Load("Atlas/card/cardofui/cardofui",typeof(UIAtlas)) as UIAtlas;
		name.GetComponent<UISprite>().spriteName = "c_name_"+pathid;
		}
	}
	void OnClick(){
		// Needs cardClass from InitCard(Card, int); otherwise cardClass is null and this throws.
		controler.GetComponent<UpdateCardShow>().onCardEnter(cardClass.Id4excel,state);
	}
}
