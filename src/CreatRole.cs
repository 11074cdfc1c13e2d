/*
 * Validates a typed role name, sends it to the server with the sex and portrait chosen in
 * HeadMove, and on success loads the player's data into the Player and Package singletons before
 * switching scenes. CheckSubmit starts StartCreate as a coroutine only when the name passes both
 * checks. StartCreate waits on HttpRequest.POST and then reads the shared HttpRespone.respone, so
 * the parse must come after that yield. On success, each Init helper takes one branch of the
 * response's "body" object and writes it into the singletons. The scene load comes last, after
 * every helper has run.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;
using SimpleJSON;

public class CreatRole:MonoBehaviour
{
	public GameObject Success;
	public GameObject LongNameLength;
	public GameObject UnsafeName;
	public GameObject UsedName;
	public GameObject RoleName;
	public string rolename;
	public GameObject sysdialogue;
	public GameObject disObj;
	
	public GameObject logopar;
	public GameObject dilogo;

	void Start ()
	{
		// All feedback objects start hidden; StartCreate later shows UsedName for one second when
		// the server reports the name as taken.
		Success.SetActive (false);
		LongNameLength.SetActive (false);
		UnsafeName.SetActive (false);
		UsedName.SetActive (false);
	}
	void Update ()
	{
		// rolename mirrors the label every frame, but CheckSubmit and StartCreate read the label
		// directly rather than this field.
		rolename = RoleName.GetComponentInChildren<UILabel> ().text;
	}

	
	void CheckSubmit()
	{
		string name = RoleName.GetComponentInChildren<UILabel> ().text;
		// Length counts UTF-16 characters, so seven Chinese characters pass and an eighth is
		// rejected.
		if (name.Length>7) {
			Dialog.ShowToastDialog("角色名必须在7个字以内", sysdialogue);
		}else if(!ITools.isWriteString(name)){
			Dialog.ShowToastDialog("角色名包含非法字符",sysdialogue);
		}else{
			StartCoroutine(StartCreate());
		}
	}
	
	
	IEnumerator StartCreate (){
		Dictionary<string,string> dic = new Dictionary<string,string> ();
		dic.Add(JsonKey.uname, "" + RoleName.GetComponentInChildren<UILabel>().text);
		dic.Add(JsonKey.sex, ""+GameObject.Find("Panel_CreatRole").GetComponent<HeadMove>().sexNum );
		int pic=GameObject.Find("Panel_CreatRole").GetComponent<HeadMove>().picNum;
		// With the default Num of {1,2,3}, sexNum 1 is the value IsMan sets, and portraits 1–3 are
		// sent as 4–6. For example, picNum 2 is sent as 5, so the two sexes never share a pic
		// value.
		if(GameObject.Find("Panel_CreatRole").GetComponent<HeadMove>().sexNum==1)
		{
			pic+=3;
		}
		dic.Add(JsonKey.pic, ""+pic );
		// Waits for the whole POST to finish, so HttpRespone.respone holds this request's result
		// before it is parsed.
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CREATEROLE1, dic));
		JSONNode creatroleData = JSONNode.Parse (HttpRespone.respone.text);
		// int.Parse throws if "res" is not an integer string, which ends the coroutine with no
		// dialog. Here 0 means success and 1 means the name is taken; any other value is treated
		// as a lost connection.
		int res = int.Parse (creatroleData ["body"] ["res"].Value);
		if (res == 0) {
			Dialog.ShowToastDialog ("角色创建成功!", sysdialogue);
			// The id, session and opencopy values are stored first, and the helpers then fill the
			// rest. Application.LoadLevel runs last, so the next scene sees a fully loaded Player.
			Player.GetInstance ().PlayerId = long.Parse (creatroleData ["body"] ["playerId"].Value);
			Player.GetInstance ().SessionId = creatroleData ["body"] ["sessionId"].Value;
			Player.GetInstance ().Opencopy = int.Parse (creatroleData ["body"] ["opencopy"].Value);
			InitPlayer (creatroleData ["body"] ["player"]);
			InitCards (creatroleData ["body"] ["cardsinfo"] ["cards"]);
			InitPackage (creatroleData ["body"] ["bags"]);
			InitCopy();
			InitLott (creatroleData ["body"] ["lot"]);
			InitActivity (creatroleData ["body"] ["ats"]);
			Application.LoadLevel (GlobeScene.OpenCg);
		} else if (res == 1) {
			Dialog.ShowToastDialog ("角色名被占用", sysdialogue);
			// The coroutine keeps running through the wait, so UsedName stays visible for one
			// second and then hides itself.
			UsedName.SetActive(true);
			yield return new WaitForSeconds(1f);
			UsedName.SetActive(false);
		} else {
			//链接服务器失败
			Dialog.ShowContinueDialog("与服务器断开连接", disObj, sysdialogue, true);
		}
	}

	/// <summary>
	/// 初始化玩家数据.
	/// </summary>
	/// <param name="data">Data.</param>
	private void InitPlayer(JSONNode data){
		// Each field is parsed in order, so a non-numeric value throws and leaves every later
		// field with its earlier value.
		Player.GetInstance().Level = int.Parse(data["level"].Value);
		Player.GetInstance().Gold = int.Parse(data["gold"].Value);
		Player.GetInstance().Vcoin = long.Parse(data["vcoin"].Value);
		Player.GetInstance().Face = int.Parse(data["face"].Value);
		Player.GetInstance().Name = data["name"].Value;
		Player.GetInstance().Sex = int.Parse(data["sex"].Value);
		Player.GetInstance().Health = int.Parse(data["hp"].Value);
		Player.GetInstance().ChargeNum = int.Parse(data["charge"].Value);
		Player.GetInstance().Vip_level = int.Parse(data["vip_level"].Value);
		Player.GetInstance().Rank = int.Parse(data["rank"].Value);
		Player.GetInstance().MaxMobility = int.Parse(data["maxmo"].Value);
		Player.GetInstance().Maxcard = int.Parse(data["maxcard"].Value);
		Player.GetInstance().Pregr = int.Parse(data["pregr"].Value);
		Player.GetInstance().FreshLevel = int.Parse(data["fresh"].Value);
		
		// The three timestamps are optional: an empty string skips DateTime.Parse and keeps
		// whatever value Player already had.
		string fillT= data["fillT"].Value;
		if (fillT!=null && !string.Empty.Equals(fillT)) {
			Player.GetInstance().Lastfillmobi = DateTime.Parse(fillT);
		}
		string fillV= data["fillV"].Value;
		if (fillV!=null && !string.Empty.Equals(fillV)) {
			Player.GetInstance().Lastfillvcoin = DateTime.Parse(fillV);
		}
		string fillG= data["fillG"].Value;
		if (fillG!=null && !string.Empty.Equals(fillG)) {
			Player.GetInstance().Lastfillgold = DateTime.Parse(fillG);
		}
	}

	private void InitActivity(JSONNode data){
		// Clearing first keeps entries from an earlier load out of the collection, which is keyed
		// by the aid parsed below.
		if(Player.GetInstance().Bin_anounce!=null){
			Player.GetInstance().Bin_anounce.Clear();
		}
		for(int i=0;i<data.Count;i++){
			
			// Each announcement carries four time windows, A to D, and each window has a begin
			// hour, a begin minute, an end hour and an end minute.
			AnounceBin bin_anounce=new AnounceBin();
			bin_anounce.Id=int.Parse(data[i]["aid"].Value);
			bin_anounce.Name=data[i]["name"].Value;
			bin_anounce.Illustration=data[i]["ill"].Value;
			
			bin_anounce.BTimeHourA=int.Parse(data[i]["beTHA"].Value);
			bin_anounce.BTimeMinueA=int.Parse(data[i]["beTMA"].Value);
			bin_anounce.ETimeHourA=int.Parse(data[i]["endTHA"].Value);
			bin_anounce.ETimeMinueA=int.Parse(data[i]["endTMA"].Value);
			
			bin_anounce.BTimeHourB=int.Parse(data[i]["beTHB"].Value);
			bin_anounce.BTimeMinueB=int.Parse(data[i]["beTMB"].Value);
			bin_anounce.ETimeHourB=int.Parse(data[i]["endTHB"].Value);
			bin_anounce.ETimeMinueB=int.Parse(data[i]["endTMB"].Value);
			
			bin_anounce.BTimeHourC=int.Parse(data[i]["beTHC"].Value);
			bin_anounce.BTimeMinueC=int.Parse(data[i]["beTMC"].Value);
			bin_anounce.ETimeHourC=int.Parse(data[i]["endTHC"].Value);
			bin_anounce.ETimeMinueC=int.Parse(data[i]["endTMC"].Value);
			
			bin_anounce.BTimeHourD=int.Parse(data[i]["beTHD"].Value);
			bin_anounce.BTimeMinueD=int.Parse(data[i]["beTMD"].Value);
			bin_anounce.ETimeHourD=int.Parse(data[i]["endTHD"].Value);
			bin_anounce.ETimeMinueD=int.Parse(data[i]["endTMD"].Value);
			
			Player.GetInstance().Bin_anounce.Add(bin_anounce.Id,bin_anounce);
		}
		if (Define.DEBUG_LOG) {
			Debug.Log("anounce from server加载完成，anounce数量：" + Player.GetInstance().Bin_anounce.Count);	
		}
	}
	
	/// <summary>
	/// 初始化包裹数据.
	/// </summary>
	/// <param name="package_data">Package_data.</param>
	void InitPackage(JSONNode package_data)
	{
		// The props are appended to prop_store without clearing it first, so a second call adds
		// the same items again.
		Package.GetInstance().PackageNum = int.Parse(package_data["bag"].Value);
		JSONNode package = package_data["props"];
		for(int i=0;i<package.Count;i++)
		{
			Package.GetInstance().prop_store.Add(JsonTools.InitProp(package[i]));
		}
	}
	/// <summary>
	/// 初始化卡片数据.
	/// </summary>
	/// <param name="data">Data.</param>
	void InitCards(JSONNode data)
	{
		// Cards are appended to Player.cards, which is never cleared here.
		for(int i=0;i<data.Count;i++)
		{
			Player.GetInstance().cards.Add(JsonTools.InitCard(data[i]));
		}
	}

	private void InitCopy(){
		ITools.json2CheckPointData();
	}
	
	private void InitLott(JSONNode data){
		// "litem" arrives as a single string, and ITools.string2IntList turns it into the Lott
		// list.
		Player.GetInstance().ShowLott = true;
		Player.GetInstance().FreeLott  = int.Parse(data["rl"].Value);
		Player.GetInstance().TreeLott  = int.Parse(data["rml"].Value);
		Player.GetInstance().Lott  = ITools.string2IntList(data["litem"].Value);
		Player.GetInstance().LoginDay   = int.Parse(data["day"].Value);
	}
}
