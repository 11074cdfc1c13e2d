/*
 * Sends form posts and applies each successful JSON reply to client state: missions, stamina,
 * mails, chats and two broadcast queues. POST is the blocking request: while it waits, SetConnect
 * shows a connecting prefab and turns off input on the Camera and Camera3D UI cameras, and an
 * error opens a dialog saying the server disconnected. POST2 is the heartbeat: it keeps its reply
 * in a separate field, leaves input alone and drops errors silently. Both run as Unity coroutines
 * and read their replies from static fields on HttpRespone, so the reply handlers must run after
 * the yield.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class HttpRequest
{
	//请求中的图片
	private static GameObject loadPic;
	/// <summary>
	/// True only between the start and end of the POST wait, so other code can tell a blocking
	/// request is pending.
	/// </summary>
	public static bool connect = false;
	public static bool chatConnect = false;
	//正常请求
	public static IEnumerator POST (string url,Dictionary<string,string> post)
	{
		WWWForm form = PackageForm (post);
		// Kept in the static field because DealMissionData1 reads the reply text from there rather
		// than taking it as an argument.
		HttpRespone.respone = new WWW(url, form);
		// Input is turned off before the yield, so clicks on those cameras are ignored during the
		// wait.
		SetConnect (true);
		connect = true;
		yield return HttpRespone.respone;
		// Input and the connect prefab are restored before the result is handled, so the error
		// dialog below appears with input already on.
		SetConnect (false);
		connect = false;
		if(HttpRespone.respone.error!=null){
			if (Define.DEBUG_LOG) {
				Debug.Log("error is :" + HttpRespone.respone.error);
			}
			Dialog.ShowContinueDialog("服务器断开,请重新登录", GameObject.Find("Camera"), GameObject.Find("SystemDialog"), true);
		}else{
			if (Define.DEBUG_LOG) {
				Debug.Log("request ok : " + HttpRespone.respone.text);
			}
			
			// Runs before the main parse and parses the same text again on its own, so missions
			// are refreshed before stamina, mails and chats; a throw here skips all of them.
			DealMissionData1();
			JSONNode jsonData = JSONNode.Parse(HttpRespone.respone.text);
			//体力
			Player.GetInstance().Mobility = int.Parse(jsonData ["extra"] ["t"].Value);
			Player.GetInstance().Dt = DateTime.Parse(jsonData ["extra"] ["d"].Value);
            //邮件
			InitMail1(jsonData ["extra"] ["mails"]);
			//聊天
			InitChats1(jsonData ["extra"] ["chats"]);
			//系统消息
			InitBroadcast1(jsonData ["extra"]);
			//GM
			InitBroadcast4Gm1(jsonData ["extra"]);
			//初始化体力固定时间增长
			initStren();
		}
	}
	
	//心跳请求
	public static IEnumerator POST2 (string url,Dictionary<string,string> post)
	{
		WWWForm form = PackageForm (post);
		// Unlike POST there is no SetConnect, so a heartbeat neither shows the connect prefab nor
		// blocks input.
		HttpRespone.heartbeat = new WWW(url, form);
		chatConnect = true;
		yield return HttpRespone.heartbeat;
		chatConnect = false;

		// A failed heartbeat is ignored; a good reply is applied like POST's but without missions
		// and without Dt.
		if(HttpRespone.heartbeat.error==null){
			JSONNode jsonData = JSONNode.Parse(HttpRespone.heartbeat.text);
			//体力
			Player.GetInstance().Mobility = int.Parse(jsonData ["extra"] ["t"].Value);
            //邮件
			InitMail1(jsonData ["extra"] ["mails"]);
			//聊天
			InitChats1(jsonData ["extra"] ["chats"]);
			//系统消息
			InitBroadcast1(jsonData ["extra"]);
			//GM
			InitBroadcast4Gm1(jsonData ["extra"]);
			//初始化体力固定时间增长
			initStren();
		}
	}

	//POST请求不带图片
	private static WWWForm PackageForm (Dictionary<string,string> post)
	{
		WWWForm form = new WWWForm ();
		// Player id and session id go first on every form; a caller key with the same name is
		// added as a second field, not a replacement.
		form.AddField (JsonKey.playerid, Player.GetInstance().PlayerId.ToString());
		form.AddField (JsonKey.sessionid, Player.GetInstance().SessionId);
		// post must not be null, or the foreach throws.
		foreach (KeyValuePair<string,string> item in post) {
			form.AddField(item.Key, item.Value);
		}
		
		return form;
	}
	
	/// <summary>
	/// Same parsing as InitMail1 but without the ITools.updateMailState call.
	/// </summary>
	private static void InitMail(JSONNode data){
		for (int i=0; i<data.Count; i++) {
			Mail mail = new Mail();
			mail.Id = long.Parse(data[i]["id"].Value);
			mail.Title = data[i]["title"].Value;
			mail.Context = data[i]["context"].Value;
			mail.Pid = int.Parse(data[i]["pid"].Value);
			mail.Pnum = int.Parse(data[i]["pnum"].Value);
			mail.State = int.Parse(data[i]["state"].Value);
			mail.EndTime = DateTime.Parse(data[i]["outTime"].Value);
			mail.SendName = data[i]["sendName"].Value;
			MailData.getInstance().mails.Insert(0,mail);
		}
	}
	
	private static void InitMail1(JSONNode data){
		for (int i=0; i<data.Count; i++) {
			Mail mail = new Mail();
			mail.Id = long.Parse(data[i]["id"].Value);
			mail.Title = data[i]["title"].Value;
			mail.Context = data[i]["context"].Value;
			mail.Pid = int.Parse(data[i]["pid"].Value);
			mail.Pnum = int.Parse(data[i]["pnum"].Value);
			mail.State = int.Parse(data[i]["state"].Value);
			mail.EndTime = DateTime.Parse(data[i]["outTime"].Value);
			mail.SendName = data[i]["sendName"].Value;
			// Insert at index 0 puts each mail ahead of the list, so a reply array a, b, c ends up
			// ordered c, b, a before older mails.
			MailData.getInstance().mails.Insert(0,mail);
		}
		// Called once after the whole batch is inserted, even when the batch is empty.
		ITools.updateMailState();
	}
	
	private static void InitChats(JSONNode data){
		for (int i=0; i<data.Count; i++) {
			Chat chat = new Chat();
			chat.Id = long.Parse(data[i]["id"].Value);
			chat.Id4player = long.Parse(data[i]["id4player"].Value);
			chat.Msg = data[i]["msg"].Value;
			chat.Name = data[i]["name"].Value;
			chat.Type = int.Parse(data[i]["type"].Value);
			
			ChatData.getInstance().addChat(chat);
		}
	}
	
	private static void InitChats1(JSONNode data){
		for (int i=0; i<data.Count; i++) {
			Chat chat = new Chat();
			chat.Id = long.Parse(data[i]["id"].Value);
			chat.Id4player = long.Parse(data[i]["id4player"].Value);
			chat.Msg = data[i]["msg"].Value;
			chat.Name = data[i]["name"].Value;
			chat.Type = int.Parse(data[i]["type"].Value);
			
			ChatData.getInstance().addChat(chat);
		}
	}
	
	private static void InitBroadcast(JSONNode json){
		int bnNo = int.Parse(json["bn"].Value);
		if(bnNo>0){
			JSONNode bsArr = json["bs"];
			for(int i=0;i<bsArr.Count;i++){
				if(bsArr[i]!=null){
					Player.GetInstance().Broadcast.Enqueue(bsArr[i].Value);
				}
			}
		}
	}
	
	private static void InitBroadcast1(JSONNode json){
		// bn acts as a gate: when it is 0 or less, bs is not read; otherwise the loop follows bs's
		// own count, not bn.
		int bnNo = int.Parse(json["bn"].Value);
		if(bnNo>0){
			JSONNode bsArr = json["bs"];
			for(int i=0;i<bsArr.Count;i++){
				// Null entries in bs are skipped rather than queued.
				if(bsArr[i]!=null){
					Player.GetInstance().Broadcast.Enqueue(bsArr[i].Value);
				}
			}
		}
	}
	
	private static void InitBroadcast4Gm(JSONNode json){
		int bnNo = int.Parse(json["gn"].Value);
		if(bnNo>0){
			JSONNode bsArr = json["gb"];
			for(int i=0;i<bsArr.Count;i++){
				if(bsArr[i]!=null){
					Player.GetInstance().Broadcast4gm.Enqueue(bsArr[i].Value);
				}
			}
		}
	}
	
	private static void InitBroadcast4Gm1(JSONNode json){
		// Same gate for the GM queue, using gn as the count and gb as the array.
		int bnNo = int.Parse(json["gn"].Value);
		if(bnNo>0){
			JSONNode bsArr = json["gb"];
			for(int i=0;i<bsArr.Count;i++){
				if(bsArr[i]!=null){
					Player.GetInstance().Broadcast4gm.Enqueue(bsArr[i].Value);
				}
			}
		}
	}
	
	//初始化体力时间，不是超过限制再进行自动增长
	private static void initStren(){
		// Resets the stamina timer after every reply that reached this point.
		Player.GetInstance().TimeStren = 0f;
	}
	
	//连接开始标记,屏蔽点击层
	private static bool connectFlag = false;
	/// <summary>
	/// connectFlag makes repeated calls with the same flag do nothing, so only one connect prefab
	/// exists and input is restored once.
	/// </summary>
	private static void SetConnect(bool flag){
		if (flag) {
			if (!connectFlag) {
				connectFlag = true;
				ShowPic(true);
				SetEnable (GameObject.Find ("Camera"), false);
				SetEnable (GameObject.Find ("Camera3D"), false);
			}
		}else{
			if (connectFlag) {
				connectFlag = false;
				ShowPic(false);
				SetEnable (GameObject.Find ("Camera"), true);
				SetEnable (GameObject.Find ("Camera3D"), true);
			}
		}
	}
	
	private static void SetEnable(GameObject cameraObj,bool flag){
		if (cameraObj != null) {
			// Only Android touch and Windows mouse input are toggled; on other platforms the
			// cameras keep taking input during a request.
			if(Application.platform == RuntimePlatform.Android){
				cameraObj.GetComponent<UICamera> ().useTouch = flag;
			} else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
				cameraObj.GetComponent<UICamera>().useMouse = flag;
			}
		}
	}
	
	private static void ShowPic(bool flag){
		if (flag) {
			// Initprefab returns null if SystemDialog is not found or the prefab fails to load;
			// DestroyPrefab then skips it.
			loadPic = InitPerfab.Initprefab ("SystemDialog", "connect");
		}else{
			InitPerfab.DestroyPrefab(loadPic);
		}
	}
	
	private static void DealMissionData(){
		
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int tain = int.Parse(json["extra"]["flag"]["ta"].Value);
		if(tain >= 1){
			JSONNode tasksArr = json["extra"]["info"]["tasks"];
			for(int i=0;i<tasksArr.Count;i++){
				long id = long.Parse(tasksArr[i]["id"].Value);
                //脚本中的Id  
				int id4excel = int.Parse(tasksArr[i]["id4excel"].Value);
				int state = int.Parse(tasksArr[i]["state"].Value);
				int fini = int.Parse(tasksArr[i]["fini"].Value);
				
				MissionData.RefreshMission(new MissionElement(id,id4excel,state,fini));
			}
		}
	}
	
	private static void DealMissionData1(){
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		// Tasks are read only when extra.flag.ta is 1 or more; each one is passed to
		// MissionData.RefreshMission as a new MissionElement.
		int tain = int.Parse(json["extra"]["flag"]["ta"].Value);
		if(tain >= 1){
			JSONNode tasksArr = json["extra"]["info"]["tasks"];
			for(int i=0;i<tasksArr.Count;i++){
				long id = long.Parse(tasksArr[i]["id"].Value);
				//脚本中的Id
				int id4excel = int.Parse(tasksArr[i]["id4excel"].Value);
				int state = int.Parse(tasksArr[i]["state"].Value);
				int fini = int.Parse(tasksArr[i]["fini"].Value);
				
				MissionData.RefreshMission(new MissionElement(id,id4excel,state,fini));
			}
		}
	}
}
