/*
 * Sends login-flow form posts and blocks touch input while each request is pending. POST adds the
 * player id and session id from Player, then the caller's pairs. It stores the WWW in the shared
 * HttpRespone.respone and yields until the request completes. Around that wait, SetConnect shows a
 * "connect" prefab and turns off touch on the "Camera" and "Camera3D" objects, then restores both.
 * connectFlag makes a repeated show or hide do nothing. Callers read HttpRespone.respone.text
 * themselves after the yield.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class HttpRequst4Login  {
  
	private static bool connectFlag=false;
	private static GameObject  loadPic;

	public static IEnumerator POST(string url,Dictionary<string,string> post)
	{
		WWWForm form = new WWWForm();
		form.AddField(JsonKey.playerid, ""+Player.GetInstance().PlayerId);
		form.AddField(JsonKey.sessionid, Player.GetInstance().SessionId);
		// The caller's pairs are added after the two session fields, so a caller key equal to one
		// of those adds a second field rather than replacing it.
		foreach(KeyValuePair<string,string> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		// The result lives in a static field, so a second POST started before this one ends
		// replaces it.
		HttpRespone.respone = new WWW(url,form);
		SetConnect(true);
		yield return HttpRespone.respone;
		SetConnect(false);
		if (HttpRespone .respone.error != null)
		{
			if (Define.DEBUG_LOG) {
				Debug.Log("error is :" + HttpRespone.respone.error);
			}
			//服务器断开，重连失败
			Dialog.ShowContinueDialog("服务器断开,请重新登录",
			                        GameObject.Find("Camera"),
				                    GameObject.Find("SystemDialog"),
				                   true);
		}
		else 
		{  
			if (Define.DEBUG_LOG) {
				Debug.Log("request ok : " + HttpRespone.respone.text);
			}
			
			
		}
		
	}
	private static void SetConnect(bool flag){
		if(flag){
			// connectFlag keeps a second show from creating a second prefab instance that loadPic
			// would lose track of.
			if(!connectFlag){
				connectFlag=true;
				ShowPic(true);
				SetEnable(GameObject.Find("Camera"),false);
				SetEnable(GameObject.Find("Camera3D"),false);
			}
		}else{
			if(connectFlag){
				connectFlag=false;
				ShowPic(false);
				SetEnable(GameObject.Find("Camera"),true);
				SetEnable(GameObject.Find("Camera3D"),true);
			}
		}
		
	}
	private static void SetEnable(GameObject cameraObj,bool flag){
		if(cameraObj!=null){
			// The cameras are looked up by name, and a missing object is skipped.
			cameraObj.GetComponent<UICamera>().useTouch=flag;
		}
	}
	private static void ShowPic(bool flag){
		if(flag){
			// loadPic keeps the instance so that ShowPic(false) can destroy it.
			loadPic=InitPerfab.Initprefab("SystemDialog", "connect");
		}else{
			InitPerfab.DestroyPrefab(loadPic);
		}
	}
}
