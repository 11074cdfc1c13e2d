/*
 * Drags a card out of a set as a clone of its own GameObject and reports it to UpdateCardConfigUI.
 * When the clone is made, mainUI.RemoveCard is set to this card's element. On release after a
 * drag, that RemoveCard is written to mainUI.AddCard and isRemove is cleared. The drag only starts
 * while DragPanelContents reports dragMode -1.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class UpdateCardConfigCardDrag : MonoBehaviour {

	public CardElement element;
	public UpdateCardConfigUI mainUI;//管理页 脚本
	public GameObject ui;
	private GameObject dragElement;
	private bool isDrag = false;
	private bool isRemove = false;
	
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
			// isRemove is only set after a drag passes the dragMode check, so a plain tap never
			// assigns AddCard.
			if(mainUI.RemoveCard != null && isRemove){
				mainUI.AddCard = mainUI.RemoveCard;
			}
			isRemove = false;
		}
	}
	
	void OnDrag(Vector2 delta){//长按拖动卡牌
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
		isRemove  =true;
		if(dragElement == null){
			// Clones this whole object and turns off the clone's collider so it cannot catch the
			// pointer.
			dragElement = Instantiate(gameObject) as GameObject;
			dragElement.transform.parent = ui.transform;
			
			float x= AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x/2;
			float y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y/2;
			float z =-100f;
			dragElement.transform.localPosition = new Vector3(x,y,z);
			dragElement.transform.localScale = AdaptiveTools.CalculateScale(new Vector3(0.7f,0.7f,1f));
			
			dragElement.GetComponent<BoxCollider>().enabled =false;
			element = gameObject.GetComponent<UpdateCardWithInfo>().element;

			mainUI.RemoveCard = gameObject.GetComponent<UpdateCardWithInfo>().element;
		}
		if(dragElement!=null){
			float x= AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x/2;
			float y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y/2;
			float z =-100f;
			dragElement.transform.localPosition = new Vector3(x,y,z);
		}
		
	}

		/// <summary>
		/// Returns the last result of the dragMode check. Releasing does not reset it, so it stays
		/// true until a later drag event checks again.
		/// </summary>
		public bool IsDrag {
			get {
				return isDrag;
			}
		}
}
