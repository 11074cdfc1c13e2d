/*
 * Runs the account login panel. Start loads the saved credentials into the labels, flags Android,
 * keeps the screen awake, and posts an activation with the device model and a device id. gameLogin
 * first calls send.postLogIn for a code and a user id. Only code 10023 with a nonzero id, plus a
 * username and password of at least four characters, leads on to HttpRequst4Login.POST. In that
 * case the server list fills Player.Servers and the panel switches to server selection. Otherwise
 * the code picks one of three toasts.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
	using System;

public class LoginRole : MonoBehaviour {
	  private static GameObject loginRole;
	  private static GameObject mainMenu;
		public GameObject name;
	    public GameObject password;
		public GameObject fstLogin;
		public GameObject slctServer;
		public GameObject sysalert;
		public GameObject diradio;
		public GameObject logoParti;
		private bool next;
	// Use this for initialization
		private int userid;
	void Start () {
		ITools.getPlayerData ();
		// Only null is checked, so an empty saved value still overwrites the label.
		if (Player.GetInstance ().Account != null) {
			name.GetComponent<UILabel> ().text = Player.GetInstance ().Account;
		}
		if (Player.GetInstance ().Pass != null) {
			password.GetComponent<UILabel> ().text = Player.GetInstance ().Pass;
		}

		if (Application.platform == RuntimePlatform.Android) {
			Player.GetInstance().UseGC = true;
		}
		
		
	
	
		init();
		// On iPhone the id comes from ITools.UID, and on other platforms from Unity's
		// deviceUniqueIdentifier. gameLogin and UpdateCrRegist choose the id the same way.
		string uid = string.Empty;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			uid = ITools.UID;
		} else {
			uid = SystemInfo.deviceUniqueIdentifier;
		}
	  	StartCoroutine(	send.postActive (
	  	                 		SystemInfo.deviceModel,
	  	                 		uid));
	}

		
	// Update is called once per frame
	void Update () {
	}
	void init() {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void message(string str){
		if (Define.DEBUG_LOG) {
			Debug.Log("android call this method :  msg--" + str);
		}
		// int.Parse throws if str is not numeric, which leaves userid unchanged.
		userid = int.Parse (str);
		if (Define.DEBUG_LOG) {
			Debug.Log("android call login method :  userId--" + str);
		}
		
	}
		//用户登录
		
		IEnumerator gameLogin(){
		string username = name.GetComponent<UILabel> ().text;
		string pass = password.GetComponent<UILabel> ().text;
		string uid = string.Empty;
		int[] res = new int[2];


		string imei = string.Empty;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			imei = ITools.UID;
		} else {
			imei = SystemInfo.deviceUniqueIdentifier;
		}
		yield return StartCoroutine (send.postLogIn (
				         username,                              
				         pass,imei));
		           
		// send.postLogIn fills logCode and logUid as strings, and either parse throws if the
		// string is not an integer.
		res [0] = int.Parse (send.logCode);
		res [1] = int.Parse (send.logUid);
	
		if (res [0] == 10023) {
			// Only this path sets next to true, and it sends the id to the game server encrypted
			// with ITools.Encrypt.
			if (res [1] != 0) {
				next = true;
				uid = ITools.Encrypt ("" + res [1]);
			}
		} else {
			next = false;
		}
		
		
		// For example, a three-letter username fails this check and reaches the switch. There, a
		// code outside 10021, 10022 and 10024 shows no message at all.
		if (username != null && pass != null && username.Length >= 4 && pass.Length >= 4 && next) {
			Dictionary<string, string> dic = new Dictionary<string, string> ();
			dic.Add (JsonKey.name, username);
			dic.Add (JsonKey.password, pass);
			dic.Add("uid",uid);
			dic.Add("model","1");//1为手机平台
			yield return StartCoroutine (HttpRequst4Login.POST(URL.GAME_LOGIN, dic)); 
			JSONNode jsn = JSONNode.Parse (HttpRespone.respone.text);
				if (initLoginServer1 (jsn)) {
					// The credentials are saved only when no account is stored yet or a different
					// username logged in.
					if (string.Empty.Equals (Player.GetInstance ().Account) || !username.Equals (Player.GetInstance ().Account)) {
						Player.GetInstance ().Pass = pass;
						Player.GetInstance ().Account = username;
						ITools.saveAccountData ();
					}
					Player.GetInstance ().Uid = uid;
					fstLogin.SetActive (false);
					slctServer.SetActive (true);										
					// InitServerData runs after initLoginServer1 has refilled Player.Servers, so
					// the panel shows the new list.
					slctServer.GetComponent<UpdateServerSelect> ().InitServerData();
					
					diradio.SetActive(false);
					logoParti.SetActive(false);
				} else {
					Dialog.ShowToastDialog ("登录失败", sysalert);
				}
		} else {
			switch(res[0]){
			case 10021:
				Dialog.ShowToastDialog ("用户名不存在,请重试", sysalert);
				break;
			case 10022:
				Dialog.ShowToastDialog ("密码错误,请重试", sysalert);
				break;
			case 10024:
				Dialog.ShowToastDialog ("账号被冻结或已托管", sysalert);
				break;
			}
		}
	}
		
		bool initLoginServer(JSONNode json){
			int res = int.Parse (json ["res"].Value);
			// For these login calls, res 1 means success, unlike the role-creation response, where
			// 0 does.
			if (res == 1) {
				int lastLogin=int.Parse(json["ls"].Value);
				Player.GetInstance().Last_login_server=lastLogin;
				Player.GetInstance().Servers.Clear();
				JSONNode servers=json["servers"];
				for(int i=0;i<servers.Count;i++){
					Server server=new Server();
					server.Id=int.Parse(servers[i]["id"].Value);
					server.Name=servers[i]["name"].Value;
					server.Ip_port=servers[i]["ip_port"].Value;
					server.State=int.Parse(servers[i]["state"].Value);
					Player.GetInstance().Servers.Add(server);
				}
				return true;
			}
			return false;
		}
	/// <summary>
	/// This matches initLoginServer, except that "ls" and "id" use SimpleJSON's AsInt, which yields
	/// 0 instead of throwing on a non-numeric value. "state" still uses int.Parse.
	/// </summary>
	bool initLoginServer1(JSONNode json){
		int res = int.Parse (json ["res"].Value);
		if (res == 1) {
			int lastLogin = json["ls"].AsInt;
			Player.GetInstance().Last_login_server=lastLogin;
			// The list is cleared before it is refilled, so logging in again does not duplicate
			// servers.
			Player.GetInstance().Servers.Clear();
			JSONNode servers=json["servers"];
			for(int i=0;i<servers.Count;i++){
				Server server=new Server();
				server.Id=  servers[i]["id"].AsInt;
				server.Name=servers[i]["name"].Value;
				server.Ip_port=servers[i]["ip_port"].Value;
				server.State=int.Parse(servers[i]["state"].Value);
				Player.GetInstance().Servers.Add(server);
			}
			return true;
		}
		return false;
	}
}
