/*
 * Confirm view with a title, a body text and two buttons. The setters fill the labels and point
 * each button's UIButtonMessage at the caller's object and method name. bcDic is exposed for
 * collider states but not used in this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateConfirmDialog : MonoBehaviour {

	public GameObject title;
	public GameObject text;
	public GameObject okButton;
	public GameObject cancelButton;
	
	public Dictionary<BoxCollider, bool> bcDic;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void SetTitle(string t){
		title.GetComponent<UILabel>().text = t;
	}
	
	public void SetText(string t){
		text.GetComponent<UILabel>().text = t;
	}
	
	public void SetOKButton(GameObject target, string functionName){
		okButton.GetComponent<UIButtonMessage>().target = target;
		okButton.GetComponent<UIButtonMessage>().functionName = functionName;
	}
	
	public void SetCancelButton(GameObject target, string functionName){
		cancelButton.GetComponent<UIButtonMessage>().target = target;
		cancelButton.GetComponent<UIButtonMessage>().functionName = functionName;
	}
}
