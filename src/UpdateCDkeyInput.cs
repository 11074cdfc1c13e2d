/*
 * Handles CD-key redemption. Submit checks the entered key and free package space, then starts
 * AskForCDkey, which posts the key and acts on the integer res code in the JSON reply. On success
 * the granted props go into the Package singleton and gold and vcoin are added to the Player
 * singleton. This panel is then hidden and the UpdateCDkeyReward panel is filled and shown; every
 * other code shows a message through Dialog. Exit clears the input and returns to the panelActiv
 * view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateCDkeyInput : MonoBehaviour {
	//CDkey文字区
	public GameObject cdkeytext;
	public GameObject menucommon;
	public GameObject panelActiv;
	public GameObject cdkeyreward;
	public GameObject disableobj;
	public GameObject sysdia;
	private List<Prop> propget;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The label is cleared so the next visit starts with an empty key, and InitBut runs on the
	/// announcement view before it is shown again.
	/// </summary>
	void Exit(){
		cdkeytext.GetComponent<UILabel>().text = string.Empty;
		this.gameObject.SetActive (false);
		panelActiv.GetComponent<UpdateAnounceView> ().InitBut ();
		panelActiv.SetActive(true);

	}

	//点击提交CD-Key事件
	void Submit(){
		string cdkey = cdkeytext.GetComponent<UILabel>().text;
		if (cdkey.Length <= 0) {
			Dialog.ShowContinueDialog("请输入CD-key",disableobj,sysdia);
			return;
		}
		// Rejects the request locally when getPackageNumLast reports fewer than 5; with 4 the
		// server is never contacted. The server can still answer PACKAGE_LESS.
		if (Package.GetInstance().getPackageNumLast() < 5) {
			Dialog.ShowContinueDialog("请至少在背包内空出5个位置",disableobj,sysdia);
			return;		
		}
		StartCoroutine(AskForCDkey(cdkey));
	}
	
	IEnumerator AskForCDkey(string cdkey){
		Dictionary<string,string> dic = new Dictionary<string,string>();
		dic.Add("key", cdkey);
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CDKEY1, dic));
		// The reply is taken from the static HttpRespone.respone once the POST coroutine has
		// finished; res must parse as an integer or int.Parse throws.
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json ["body"] ["res"].Value);
		switch (res) {
		case (int)Info.FLAG_CDKEY.SUCCESS:
			JSONNode props = json["body"]["props"];
			propget = new List<Prop>();
			int gold = int.Parse(json["body"]["gold"].Value);
			int vcoin = int.Parse(json["body"]["vcoin"].Value);
			// Each prop is added to the package and also collected in propget, a fresh list per
			// success, which is handed to the reward panel for display.
			for(int i = 0 ; i < props.Count ; i++){
				Prop pr = JsonTools.InitProp(props[i]);
				Package.GetInstance().AddProp(pr);
				propget.Add(pr);
			}
			cdkeytext.GetComponent<UILabel>().text = string.Empty;
			this.gameObject.SetActive(false);
			Player.GetInstance().Gold += gold;
			Player.GetInstance().Vcoin += vcoin;
			menucommon.GetComponent<MenuCommon>().updateGold();
			cdkeyreward.GetComponent<UpdateCDkeyReward>().Init(gold, vcoin, propget, menucommon);
			cdkeyreward.SetActive(true);
			break;
		case (int)Info.FLAG_CDKEY.CDKEY_USED:
			//原来就存在
			Dialog.ShowContinueDialog("您已经兑换过同类型的礼包了",disableobj,sysdia);
			break;
		// Both codes fall through to the same invalid-key message.
		case (int)Info.FLAG_CDKEY.NULL_CDKEY:
		case (int)Info.FLAG_CDKEY.SAME_CDKEYACTIV:
			Dialog.ShowContinueDialog("无效的CD-Key",disableobj,sysdia);
			break;
		case (int)Info.FLAG_CDKEY.USED_CDKEY:
			Dialog.ShowContinueDialog("您输入的CD-Key已经被使用了",disableobj,sysdia);
			break;
		case (int)Info.FLAG_CDKEY.PACKAGE_LESS:
			Dialog.ShowContinueDialog("背包空间不足",disableobj,sysdia);
			break;
		case (int)Info.FLAG_CDKEY.OVERDUE_CDKEY:
			Dialog.ShowContinueDialog("CD-Key过期了哦",disableobj,sysdia);
			break;
		// Any code not listed above shows the disconnect message, with the extra true argument
		// passed to Dialog.
		default:
			Dialog.ShowContinueDialog("与服务器断开连接",disableobj,sysdia,true);
			break;
		}
	}
}
