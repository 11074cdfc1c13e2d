/*
 * Exit asks the Exit component on exitObj to quit now and then closes the dialog. Cancel restores
 * the colliders recorded in bcDic, skipping destroyed ones, and then closes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateExitDialog : MonoBehaviour {
	
	public GameObject exitObj;
	
	public Dictionary<BoxCollider, bool> bcDic;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	private void Exit(){
		exitObj.GetComponent<Exit>().setExitNow();
		Destroy(this.gameObject);
	}
	
	private void Cancel(){
		foreach(BoxCollider key in bcDic.Keys){
			if(key != null)
				key.enabled = bcDic[key];
		}
		Destroy(this.gameObject);
	}
}
