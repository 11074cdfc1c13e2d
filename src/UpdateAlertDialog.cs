/*
 * Alert view: SetTitle and SetText fill its two labels, and SetOKButton points the OK button's
 * UIButtonMessage at a caller's object and method name. bcDic is exposed here but not read.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateAlertDialog : MonoBehaviour {

	public GameObject title;
	public GameObject text;
	public GameObject okButton;
	public Dictionary<BoxCollider, bool> bcDic;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void SetOKButton(GameObject target, string functionName){
		okButton.GetComponent<UIButtonMessage>().target = target;
		okButton.GetComponent<UIButtonMessage>().functionName = functionName;
	}
	
	public void SetTitle(string t){
		title.GetComponent<UILabel>().text = t;
	}
	
	public void SetText(string t){
		text.GetComponent<UILabel>().text = t;
	}
}
