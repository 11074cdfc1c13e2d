/*
 * Builds the server-selection screen and runs the login that follows it. InitServerData copies
 * Player's servers into ServerCellElement entries and remembers the last-login server.
 * InitServerPage turns the entries into grid rows sorted by descending id, plus one separate
 * last-login row. OnLogin reads the chosen row, then SendSerID reports its id and starts
 * DoLoginReq, which posts the account and branches on the res code. On success the Init*1 helpers
 * fill the Player, Package and MailData singletons before the loading scene opens; the helpers
 * without the suffix use other parsers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateServerSelect : MonoBehaviour {
	/// <summary>
	/// Row objects in the grid. UpdateCellServer.OnClick reaches this list through its controler so
	/// it can clear the other rows.
	/// </summary>
	public List<GameObject> servers = new List<GameObject>();
	public List<ServerCellElement> SerCellEles = new List<ServerCellElement>();
	/// <summary>
	/// Last-login server found by InitServerData; null when no server matched.
	/// </summary>
	private ServerCellElement lastserver;
	public GameObject lastSerParent;
	public GameObject ServersParent;
	/// <summary>
	/// Separate row shown under lastSerParent. It is not added to servers, so OnLogin never reads
	/// it.
	/// </summary>
	private GameObject lastSerObj;
	public GameObject fstLogin;
	public GameObject scene;
	public GameObject sysdia;
	private string url = string.Empty;

	/// <summary>
	/// Id of the chosen server, kept between calls; it stays 0 until a chosen row has been read.
	/// </summary>
	private int lstSID;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	//页面加载数据
	public void InitServerData() {
		// Tears down the old entries and rows before rebuilding, so repeated calls do not stack
		// duplicate rows.
		if (SerCellEles.Count > 0) {
			SerCellEles.Clear();
		}
		if (null != servers) {
			foreach(GameObject s in servers) {
				Destroy(s);
			}
			servers.Clear();
		}
		if (null != lastSerObj) {
			Destroy (lastSerObj);
		}
		//读取所有服务器的数据
		for(int i = 0; i < Player.GetInstance().Servers.Count; i ++) {
			Server se = Player.GetInstance().Servers[i];
			SerCellEles.Add (new ServerCellElement(se.Id,se.Name,se.Ip_port,se.State));
			//加载最后一次登录的服务器，以备只用
			int lstLogin = Player.GetInstance().Last_login_server;
			// Last_login_server 0 means there was no previous login. When ids repeat, the later
			// entry wins.
			if (lstLogin != 0 && lstLogin == se.Id) {
				lastserver = new ServerCellElement(se.Id,se.Name,se.Ip_port,se.State);
			}
		}
		//加载剩下的服务器
		InitServerPage ();
	}
	//加载服务器的prefab
	public void InitServerPage() {
		// The prefab is loaded once per build and then instantiated for every row.
		GameObject serCell =  Resources.Load("Perfabs/ServerCell") as GameObject;
		int newServer = 0;
		//排序操作
		SerCellEles.Sort(new SortServer());
		//寻找最新的游戏服
		foreach (ServerCellElement sce in SerCellEles) {
			// Finds the highest id, which marks the newest server. newServer stays 0 when the list
			// is empty or every id is 0 or less.
			if (sce.Id > newServer) {
				newServer = sce.Id;
			}
		}
		for(int i = 0; i < SerCellEles.Count; i ++) {
			//这里改成可以记录服务器的对象
			GameObject new_serCell = (GameObject) GameObject.Instantiate(serCell);
			// Setting transform.parent keeps the world position and scale. The next lines
			// therefore reset the local values, placing the row at the parent's origin at unit
			// size for the grid.
			new_serCell.transform.parent = ServersParent.transform;
			//将物体的坐标归零
			new_serCell.transform.localPosition = new Vector3(0,0,0);
			//将大小恢复原来的比例
			new_serCell.transform.localScale = new Vector3(1,1,1);
			UpdateCellServer updateCellServer = new_serCell.GetComponent<UpdateCellServer>();
			ServerCellElement ele = SerCellEles[i];
			// Rows in the grid are never marked last, so they stay clickable.
			bool isLastServer = false;
			// A row is chosen when it matches the last login, or when it is the newest row and
			// there is no last login. Example: ids 3, 7, 5 sort to 7, 5, 3. With Last_login_server
			// 0, row 7 is both chosen and latest. With Last_login_server 5, row 5 is chosen and
			// row 7 is only latest.
			updateCellServer.InitCellElement(ele,isLastServer,
			                                 Player.GetInstance().Last_login_server == SerCellEles[i].Id ? true :
			                      (SerCellEles[i].Id == newServer && Player.GetInstance().Last_login_server == 0) ? true : false,
			                                 SerCellEles[i].Id == newServer ? true : false);
			//将毁灭者设置为自己，因为当被调用后，将从自己开始寻找组件
			new_serCell.GetComponent<UpdateCellServer>().controler = gameObject;
			//然后更新场景
			ServersParent.GetComponent<UIGrid>().repositionNow = true;
			//加入到集合中
			servers.Add(new_serCell);
		}

		// Duplicate of the last-login server, placed under lastSerParent. Passing Last as true
		// leaves it unchosen and unclickable; it is latest only when it is also the newest server.
		if (null != lastserver) {
			lastSerObj = (GameObject) GameObject.Instantiate(serCell);
			lastSerObj.transform.parent = lastSerParent.transform;
			//将物体的坐标归零
			lastSerObj.transform.localPosition = new Vector3(0,0,0);
			//将大小恢复原来的比例
			lastSerObj.transform.localScale = new Vector3(1,1,1);
			lastSerObj.GetComponent<UpdateCellServer>().InitCellElement(lastserver,true,false,
			                                                            lastserver.Id == newServer ? true : false);
		}
   }

	//返回
	void OnBack() {
		// Returns to the first-login panel and hides this screen. It also shows the diradio and
		// logoParti objects held by LoginPanelChange on Anchor.
		fstLogin.SetActive(true);
		gameObject.SetActive(false);
		GameObject.Find ("Anchor").GetComponent<LoginPanelChange>().diradio.SetActive(true);
		GameObject.Find ("Anchor").GetComponent<LoginPanelChange>().logoParti.SetActive(true);
	}

	//登录
	void OnLogin() {
		//遍历服务的对象，找到单选框被选中的
		foreach (GameObject st in servers) {
			// If more than one row were chosen, the last one in list order would decide url and
			// lstSID. Each chosen row also refreshes URL with its own address.
			UpdateCellServer ucserver = st.GetComponent<UpdateCellServer>();
			if (st.GetComponent<UpdateCellServer>().IsChoosen) {
				url = ucserver.Ip_port;
				lstSID = ucserver.Id;
				//找到选择器，并且将URL赋值到全局变量当中
				URL.refreshLOCAL_URL(url);
			}
		}
		//开始验证的方法
		//发送登陆请求 先取得最新服务器id
		if (lstSID > 0){
			// This is the only path into the login requests; with no valid id, a toast is shown
			// instead.
			StartCoroutine(SendSerID());
		}
		else{
			Dialog.ShowToastDialog("请选择服务器",sysdia);
		}
	}

	private IEnumerator DoLoginReq() {
		string username = Player.GetInstance().Account;
		string pass = Player.GetInstance().Pass;
		string uid = Player.GetInstance().Uid;
		// Any null credential ends the coroutine with no request and no message.
		if (username != null && pass != null && uid != null){
			Dictionary<string, string> dic = new Dictionary<string, string> ();
			dic.Add (JsonKey.name, username);
			dic.Add (JsonKey.password, pass);
			dic.Add (JsonKey.uid, uid);
			yield return  StartCoroutine(HttpRequest.POST (URL.LOAD_URL1, dic));
			// Reads the reply through the static HttpRespone.respone once the POST coroutine has
			// finished.
			JSONNode jsonData = JSONNode.Parse (HttpRespone.respone.text);
			int result = jsonData["body"]["res"].AsInt;
			// Handled res codes: 0 logs in, 1 leads to role creation, 2 is a wrong password and 10
			// is a frozen account. Any other code is shown as an unknown player.
			if (result == 0) {
				// Ids are stored before the Init*1 calls. A non-numeric field makes int.Parse or
				// long.Parse throw, which stops the coroutine before the scene load.
				Player.GetInstance().PlayerId = long.Parse(jsonData["body"]["playerId"].Value);
				Player.GetInstance().SessionId = jsonData["body"]["sessionId"].Value;
				Player.GetInstance().Opencopy = int.Parse(jsonData["body"]["opencopy"].Value);
				InitPlayer1 (jsonData["body"]["player"]);
				InitCards1 (jsonData["body"]["cardsinfo"]["cards"]);
				InitPackage1 (jsonData["body"]["bags"]);
				InitCopy1 (jsonData["body"]["copy"]);
				InitLott1 (jsonData["body"]["lot"]);
				InitActivity1 (jsonData["body"]["ats"]);
				InitMail1 (jsonData["body"]["mails"]);
				if (Define.DEBUG_LOG) {
					Debug.Log ("玩家卡牌数:" + Player.GetInstance().cards.Count);
				}
				if (Define.DEBUG_LOG) {
					Debug.Log ("玩家道具数:" + Package.GetInstance().prop_store.Count);
				}
				// The next scene name is stored in GlobeScene.LoadName, and the Loading scene is
				// opened in its place.
				string nextScene = ITools.getFreshNxtScene();
				GlobeScene.LoadName=nextScene;	
				Application.LoadLevel(GlobeScene.Loading);
			} else if (result == 1) {
				// The session ids are kept, and the role-creation panel replaces the first-login
				// and server-select panels.
				Player.GetInstance().PlayerId = long.Parse(jsonData["body"]["playerId"].Value);
				Player.GetInstance().SessionId = jsonData["body"]["sessionId"].Value;
				GameObject.Find ("Anchor").GetComponent<LoginPanelChange>().firsttimelogin.SetActive(false);
				GameObject.Find ("Anchor").GetComponent<LoginPanelChange>().selectServer.SetActive(false);
				GameObject.Find ("Anchor").GetComponent<LoginPanelChange>().creatrole.SetActive(true);
			} else if (result == 2) {
				Dialog.ShowContinueDialog ("密码错误,请重试", scene, sysdia);
			} else if (result == 10) {
				Dialog.ShowContinueDialog ("您的角色已被冻结，请联系客服解冻", scene, sysdia,true);
			} else {
				Dialog.ShowContinueDialog ("无此玩家,请重试", scene, sysdia);
			}
		}
	}

	private IEnumerator SendSerID() {
		//获取游戏服ID
		int lastid = lstSID;
		// A null Uid skips both requests, so nothing visible happens.
		string uid = Player.GetInstance().Uid;
		if (uid != null) {
			// The reply to the id report is not inspected. DoLoginReq starts only after that
			// request completes, and SendSerID ends without waiting for the login.
			Dictionary<string, string> dic = new Dictionary<string, string> ();
			dic.Add ("id", lastid + "");
			dic.Add (JsonKey.uid, uid);
			//将最后一次登陆的服务器编号通知给服务器同时登录的结果
			yield return  StartCoroutine(HttpRequst4Login.POST (URL.GAME_LOGIN_SERVER + "getLastServerid.do", dic));
			//再连服务器判断是否可以登陆最终发送跳转游戏服请求
			StartCoroutine(DoLoginReq());
		}
	}

	/// <summary>
	/// Copies the player block into the Player singleton, parsing numeric fields with int.Parse or
	/// long.Parse. The four date fields go through DateTime.Parse only when non-empty, so an empty
	/// date leaves the old value.
	/// </summary>
	private void InitPlayer(JSONNode data) {
		Player.GetInstance().Level = int.Parse (data["level"].Value);
		Player.GetInstance().Gold = int.Parse (data["gold"].Value);
		Player.GetInstance().Vcoin = long.Parse (data["vcoin"].Value);
		Player.GetInstance().Face = int.Parse (data["face"].Value);
		Player.GetInstance().Name = data["name"].Value;
		Player.GetInstance().Sex = int.Parse (data["sex"].Value);
		Player.GetInstance().Exp = long.Parse (data["exp"].Value);
		Player.GetInstance().Health=int.Parse (data["hp"].Value);
		Player.GetInstance().ChargeNum=int.Parse(data["charge"].Value);
		Player.GetInstance().Vip_level=int.Parse(data["vip_level"].Value);
		Player.GetInstance().Rank=int.Parse(data["rank"].Value);
		Player.GetInstance().MaxMobility=int.Parse(data["maxmo"].Value);
		Player.GetInstance().Maxcard = int.Parse (data["maxcard"].Value);
		Player.GetInstance().Pregr=int.Parse (data["pregr"].Value);
		Player.GetInstance().FreshLevel=int.Parse (data["fresh"].Value);
		string dleTime=data["dble"].Value;
		if(dleTime!=null && !string.Empty.Equals(dleTime)){
			Player.GetInstance().Dble= DateTime.Parse(dleTime);
		}
		string fillTime=data["fillT"].Value;
		if(fillTime!=null && !string.Empty.Equals(fillTime)){
			Player.GetInstance().Lastfillmobi=DateTime.Parse(fillTime);
		}
		string fillTimeV=data["fillV"].Value;
		if(fillTimeV!=null && !string.Empty.Equals(fillTimeV)){
			Player.GetInstance().Lastfillvcoin=DateTime.Parse(fillTimeV);
		}
		string fillTimeG=data["fillG"].Value;
		if(fillTimeG!=null && !string.Empty.Equals(fillTimeG)){
			Player.GetInstance().Lastfillgold=DateTime.Parse(fillTimeG);
		}
	}
	
	
		/// <summary>
		/// Same mapping as InitPlayer; this is the variant that DoLoginReq calls.
		/// </summary>
		private void InitPlayer1(JSONNode data) {
			Player.GetInstance().Level = int.Parse (data["level"].Value);
			Player.GetInstance().Gold = int.Parse (data["gold"].Value);
			Player.GetInstance().Vcoin = long.Parse (data["vcoin"].Value);
			Player.GetInstance().Face = int.Parse (data["face"].Value);
			Player.GetInstance().Name = data["name"].Value;
			Player.GetInstance().Sex = int.Parse (data["sex"].Value);
			Player.GetInstance().Exp = long.Parse (data["exp"].Value);
			Player.GetInstance().Health=int.Parse (data["hp"].Value);
			Player.GetInstance().ChargeNum=int.Parse(data["charge"].Value);
			Player.GetInstance().Vip_level=int.Parse(data["vip_level"].Value);
			Player.GetInstance().Rank=int.Parse(data["rank"].Value);
			Player.GetInstance().MaxMobility=int.Parse(data["maxmo"].Value);
			Player.GetInstance().Maxcard = int.Parse (data["maxcard"].Value);
			Player.GetInstance().Pregr=int.Parse (data["pregr"].Value);
			Player.GetInstance().FreshLevel=int.Parse (data["fresh"].Value);
			string dleTime=data["dble"].Value;
			if(dleTime!=null && !string.Empty.Equals(dleTime)){
				Player.GetInstance().Dble= DateTime.Parse(dleTime);
			}
			string fillTime=data["fillT"].Value;
			if(fillTime!=null && !string.Empty.Equals(fillTime)){
				Player.GetInstance().Lastfillmobi=DateTime.Parse(fillTime);
			}
			string fillTimeV=data["fillV"].Value;
			if(fillTimeV!=null && !string.Empty.Equals(fillTimeV)){
				Player.GetInstance().Lastfillvcoin=DateTime.Parse(fillTimeV);
			}
			string fillTimeG=data["fillG"].Value;
			if(fillTimeG!=null && !string.Empty.Equals(fillTimeG)){
				Player.GetInstance().Lastfillgold=DateTime.Parse(fillTimeG);
			}
		}
		

	/// <summary>
	/// PackageNum comes from bag. prop_store is emptied and then refilled in server order using
	/// JsonTools.InitProp.
	/// </summary>
	private void InitPackage(JSONNode package_data) {
		Package.GetInstance ().PackageNum = int.Parse (package_data["bag"].Value);
		JSONNode prop_data=package_data["props"];
		if (null != Package.GetInstance ().prop_store) {
			Package.GetInstance ().prop_store.Clear();
		}
		for (int i = 0; i< prop_data.Count;i++) {
			Package.GetInstance().prop_store.Add(JsonTools.InitProp(prop_data[i]));
		}
	}

	/// <summary>
	/// Same as InitPackage, but builds each prop with JsonTools.InitProp1.
	/// </summary>
	private void InitPackage1(JSONNode package_data) {
		Package.GetInstance ().PackageNum = int.Parse (package_data["bag"].Value);
		JSONNode prop_data=package_data["props"];
		if (null != Package.GetInstance ().prop_store) {
			Package.GetInstance ().prop_store.Clear();
		}
		for (int i = 0; i< prop_data.Count;i++) {
			Package.GetInstance().prop_store.Add(JsonTools.InitProp1(prop_data[i]));
		}
	}


	/// <summary>
	/// Replaces Player.cards with one JsonTools.InitCard result per array entry, in array order.
	/// </summary>
	private void InitCards(JSONNode data) {
		if (null != Player.GetInstance ().cards) {
			Player.GetInstance ().cards.Clear();
		}
		for (int i = 0; i < data.Count; i++) {
			Player.GetInstance().cards.Add(JsonTools.InitCard(data[i]));
		}
	}
	
	/// <summary>
	/// InitCard1 variant, used at login.
	/// </summary>
	private void InitCards1(JSONNode data) {
		if (null != Player.GetInstance ().cards) {
			Player.GetInstance ().cards.Clear();
		}
		for (int i = 0; i < data.Count; i++) {
			Player.GetInstance().cards.Add(JsonTools.InitCard1(data[i]));
		}
	}

	/// <summary>
	/// Hands the data to ITools.json2CheckPointData.
	/// </summary>
	private void InitCopy(JSONNode data) {
		ITools.json2CheckPointData (data);

	}
	
	/// <summary>
	/// Uses the json2CheckPointDataJSN parser instead.
	/// </summary>
	private void InitCopy1(JSONNode data) {
		ITools.json2CheckPointDataJSN (data);

	}

	/// <summary>
	/// ShowLott is raised on every load. litem arrives as a single string and is split into ints by
	/// ITools.string2IntList.
	/// </summary>
	private void InitLott(JSONNode data){
		Player.GetInstance().ShowLott=true;
		Player.GetInstance().FreeLott=data["rl"].AsInt;
		Player.GetInstance().TreeLott=data["rml"].AsInt;
		Player.GetInstance().Lott=ITools.string2IntList(data["litem"].Value);
		Player.GetInstance().LoginDay=data["day"].AsInt;
	}

	/// <summary>
	/// Identical to InitLott.
	/// </summary>
	private void InitLott1(JSONNode data){
		Player.GetInstance().ShowLott=true;
		Player.GetInstance().FreeLott=data["rl"].AsInt;
		Player.GetInstance().TreeLott=data["rml"].AsInt;
		Player.GetInstance().Lott=ITools.string2IntList(data["litem"].Value);
		Player.GetInstance().LoginDay=data["day"].AsInt;
	}

	/// <summary>
	/// Clears MailData and rebuilds it. Insert(0) reverses the order, so a JSON list with ids 1, 2,
	/// 3 ends up as mails 3, 2, 1.
	/// </summary>
	private void InitMail(JSONNode data){
		MailData.getInstance().mails.Clear();
		for(int i=0;i<data.Count;i++){
			Mail mail=new Mail();
			mail.Id=long.Parse(data[i]["id"].Value);
			mail.Title=data[i]["title"].Value;
			mail.Context=data[i]["context"].Value;
			mail.Pid= int.Parse(data[i]["pid"].Value);
			mail.Pnum= int.Parse(data[i]["pnum"].Value);
			mail.State= int.Parse(data[i]["state"].Value);
			mail.EndTime=DateTime.Parse(data[i]["outTime"].Value);
			mail.SendName=data[i]["sendName"].Value;
			MailData.getInstance().mails.Insert(0,mail);
		}
	}

		/// <summary>
		/// Same as InitMail. outTime goes through DateTime.Parse, which throws on an empty or
		/// malformed value.
		/// </summary>
		private void InitMail1(JSONNode data){
			MailData.getInstance().mails.Clear();
			for(int i=0;i<data.Count;i++){
				Mail mail=new Mail();
				mail.Id=long.Parse(data[i]["id"].Value);
				mail.Title=data[i]["title"].Value;
				mail.Context=data[i]["context"].Value;
				mail.Pid= int.Parse(data[i]["pid"].Value);
				mail.Pnum= int.Parse(data[i]["pnum"].Value);
				mail.State= int.Parse(data[i]["state"].Value);
				mail.EndTime=DateTime.Parse(data[i]["outTime"].Value);
				mail.SendName=data[i]["sendName"].Value;
				MailData.getInstance().mails.Insert(0,mail);
			}
		}

	/// <summary>
	/// Each entry carries four daily windows, A to D, each with a begin and an end hour and minute.
	/// Entries are keyed by aid, and Dictionary.Add throws if an aid repeats.
	/// </summary>
	private void InitActivity(JSONNode data){
		if (Player.GetInstance().Bin_anounce != null) {
			Player.GetInstance().Bin_anounce.Clear();
		}
		for (int i = 0; i<data.Count; i++) {
			AnounceBin anounce=new AnounceBin();
			anounce.Id=int.Parse(data[i]["aid"].Value);
			anounce.Name=data[i]["name"].Value;
			anounce.Illustration=data[i]["ill"].Value;
			anounce.BTimeHourA=int.Parse(data[i]["beTHA"].Value);
			anounce.BTimeMinueA=int.Parse(data[i]["beTMA"].Value);
			anounce.ETimeHourA=int.Parse(data[i]["endTHA"].Value);
			anounce.ETimeMinueA=int.Parse(data[i]["endTMA"].Value);
			anounce.BTimeHourB=int.Parse(data[i]["beTHB"].Value);
			anounce.BTimeMinueB=int.Parse(data[i]["beTMB"].Value);
			anounce.ETimeHourB=int.Parse(data[i]["endTHB"].Value);
			anounce.ETimeMinueB=int.Parse(data[i]["endTMB"].Value);
			anounce.BTimeHourC=int.Parse(data[i]["beTHC"].Value);
			anounce.BTimeMinueC=int.Parse(data[i]["beTMC"].Value);
			anounce.ETimeHourC=int.Parse(data[i]["endTHC"].Value);
			anounce.ETimeMinueC=int.Parse(data[i]["endTMC"].Value);
			anounce.BTimeHourD=int.Parse(data[i]["beTHD"].Value);
			anounce.BTimeMinueD=int.Parse(data[i]["beTMD"].Value);
			anounce.ETimeHourD=int.Parse(data[i]["endTHD"].Value);
			anounce.ETimeMinueD=int.Parse(data[i]["endTMD"].Value);
			Player.GetInstance().Bin_anounce.Add(anounce.Id,anounce);
		}
		if (Define.DEBUG_LOG) {
			Debug.Log ("anounce from server加载完成，anounce数量：" + Player.GetInstance().Bin_anounce.Count);
		}
	}

		/// <summary>
		/// Same as InitActivity; this is the variant that runs at login.
		/// </summary>
		private void InitActivity1(JSONNode data){
			if (Player.GetInstance().Bin_anounce != null) {
				Player.GetInstance().Bin_anounce.Clear();
			}
			for (int i = 0; i<data.Count; i++) {
				AnounceBin anounce=new AnounceBin();
				anounce.Id=int.Parse(data[i]["aid"].Value);
				anounce.Name=data[i]["name"].Value;
				anounce.Illustration=data[i]["ill"].Value;
				anounce.BTimeHourA=int.Parse(data[i]["beTHA"].Value);
				anounce.BTimeMinueA=int.Parse(data[i]["beTMA"].Value);
				anounce.ETimeHourA=int.Parse(data[i]["endTHA"].Value);
				anounce.ETimeMinueA=int.Parse(data[i]["endTMA"].Value);
				anounce.BTimeHourB=int.Parse(data[i]["beTHB"].Value);
				anounce.BTimeMinueB=int.Parse(data[i]["beTMB"].Value);
				anounce.ETimeHourB=int.Parse(data[i]["endTHB"].Value);
				anounce.ETimeMinueB=int.Parse(data[i]["endTMB"].Value);
				anounce.BTimeHourC=int.Parse(data[i]["beTHC"].Value);
				anounce.BTimeMinueC=int.Parse(data[i]["beTMC"].Value);
				anounce.ETimeHourC=int.Parse(data[i]["endTHC"].Value);
				anounce.ETimeMinueC=int.Parse(data[i]["endTMC"].Value);
				anounce.BTimeHourD=int.Parse(data[i]["beTHD"].Value);
				anounce.BTimeMinueD=int.Parse(data[i]["beTMD"].Value);
				anounce.ETimeHourD=int.Parse(data[i]["endTHD"].Value);
				anounce.ETimeMinueD=int.Parse(data[i]["endTMD"].Value);
				Player.GetInstance().Bin_anounce.Add(anounce.Id,anounce);
			}
			if (Define.DEBUG_LOG) {
				Debug.Log ("anounce from server加载完成，anounce数量：" + Player.GetInstance().Bin_anounce.Count);
			}
		}

		/// <summary>
		/// Orders servers by descending id. It returns 0 when both ids are equal.
		/// </summary>
		private class SortServer : IComparer<ServerCellElement> {
			public int Compare(ServerCellElement x, ServerCellElement y) {
				// Comparing with relational tests instead of subtracting ids keeps extreme values
				// such as int.MinValue from overflowing the result.
				int i = (x.Id > y.Id) ? -1 : (x.Id < y.Id) ? 1 : 0;
				return i;
			}
		}
}
