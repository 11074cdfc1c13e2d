/*
 * Continue prompt with three labels for title, info and continue text. It has one button, whose
 * UIButtonMessage setContinueBut routes to a caller's object and method.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateContinueDialog : MonoBehaviour {
	
	public GameObject titleText;		//标题
	public GameObject infoText;			//普通文字
	public GameObject contText;			//继续的文字
	
	public GameObject contBut;			//下半部分按钮
	
	/// <summary>
	/// When set, UpdateDialogButton resets session state and loads the load scene before it
	/// destroys this dialog.
	/// </summary>
	public bool isUnlogin = false;		//return to login的标志(顺便写了初始化函数)

	public Dictionary<BoxCollider, bool> bcDic;
	
	void Start () {}
	
	void Update () {}
	
	public void setContinueBut(GameObject target, string functionName){
		contBut.GetComponent<UIButtonMessage>().target = target;
		contBut.GetComponent<UIButtonMessage>().functionName = functionName;
	}
	
	public void setTitle(string str){
		titleText.GetComponent<UILabel>().text = str;
	}
	
	public void setInfo(string str){
		infoText.GetComponent<UILabel>().text = str;
	}
	
	public void setCont(string str){
		contText.GetComponent<UILabel>().text = str;
	}
}
