/*
 * Two-button dialog. Each setter routes its button's UIButtonMessage to the caller's object and
 * method. It first disables that button's UpdateCommonDialogButton, whose OnClick returns when
 * disabled, so the default close-and-restore handling stops once a custom callback is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateCommonDialog : MonoBehaviour {

	public GameObject okButton;
	public GameObject cancelButton;
	
	public Dictionary<BoxCollider, bool> bcDic;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void SetOKButton(GameObject target, string functionName){
		if(okButton.GetComponent<UpdateCommonDialogButton>() != null){
			okButton.GetComponent<UpdateCommonDialogButton>().enabled = false; //防止尚未设置时被调用影响其它功能
		}
		okButton.GetComponent<UIButtonMessage>().target = target;
		okButton.GetComponent<UIButtonMessage>().functionName = functionName;
	}
	
	public void SetCancelButton(GameObject target, string functionName){
		if(cancelButton.GetComponent<UpdateCommonDialogButton>() != null){
			cancelButton.GetComponent<UpdateCommonDialogButton>().enabled = false;
		}
		cancelButton.GetComponent<UIButtonMessage>().target = target;
		cancelButton.GetComponent<UIButtonMessage>().functionName = functionName;
	}
	
}
