/*
 * Lets a card in a list be dragged out as a floating CardWithInfo copy that follows the pointer,
 * while UpdateCardConfigControl records which card is being carried. Dragging only starts while a
 * DragPanelContents on the same object reports dragMode -1. Releasing the press destroys the copy.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class UpdateCardConfigAvaDrag : MonoBehaviour {
public GameObject dragElement;
	public GameObject controlPanel;//用来检测卡片拖动情况
	public GameObject ui;
	private bool isDrag = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//松开鼠标 停止拖动
	void OnPress(bool isPressed){
		if(isPressed){
			
		}else{
			if(dragElement!=null){
				UnityEngine.Object.Destroy(dragElement);
				dragElement = null;
			}
		}
	}
	void OnDrag(Vector2 delta){//长按拖动卡牌
		
		// Without a DragPanelContents, isDrag keeps its last value, which starts false, so such
		// cards never drag.
		if(gameObject.GetComponent<DragPanelContents>()!=null){
			int dragMode = gameObject.GetComponent<DragPanelContents>().dragMode;
			if(dragMode ==-1){
				isDrag = true;
			}else{
				isDrag = false;
			}
		}
		if(!isDrag){
			return;
		}
		if(dragElement == null){
			GameObject cardLoad = Resources.Load("Perfabs/CardWithInfo")as GameObject;	
			dragElement = Instantiate(cardLoad) as GameObject;
			dragElement.transform.parent = ui.transform;
			dragElement.GetComponent<UpdateCardWithInfo>().InitCard(gameObject.GetComponent<UpdateCardWithInfo>().mcard);
			// The copy is placed by the same pointer formula used on each later drag event, so it
			// appears under the pointer at once.
			float x= AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x/2;
			float y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y/2;
			float z =-100f;
			dragElement.transform.localPosition = new Vector3(x,y,z);
			dragElement.transform.localScale = AdaptiveTools.CalculateScale(new Vector3(0.7f,0.7f,1f));
			dragElement.GetComponent<BoxCollider>().enabled =false;
			// The control panel gets fromarea 0 and this card's mcard once, when the drag copy is
			// first made.
			controlPanel.GetComponent<UpdateCardConfigControl>().fromarea = 0;
			controlPanel.GetComponent<UpdateCardConfigControl>().tmpcard= gameObject.GetComponent<UpdateCardWithInfo>().mcard;
		}
		if(dragElement!=null){
			float x= AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x/2;
			float y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y/2;
			// The first event places the copy at z -100; later events move it at z -50.
			float z =-50f;
			dragElement.transform.localPosition = new Vector3(x,y,z);
		}
		
	}
}
