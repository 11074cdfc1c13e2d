/*
 * Runs a chat overlay. Opening it shows the chat text, records and then disables every collider
 * under panelMenu, and empties the input. Hiding it restores those colliders. While the overlay is
 * shown, Update asks the server for messages about once a second through ReqGet. Whenever
 * ChatData.revMess is set after a reply, showText redraws the chat label and scrolls it so the
 * last ten lines stay visible. Typed text is kept in inputStr by inputChat, and butSend posts it.
 * While the overlay is hidden, the newest message is shown in the input label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class InputAll : MonoBehaviour {

	public GameObject chatBg;
	public GameObject chatText;
	public GameObject chatLabel;
	public GameObject inputBox;
	public GameObject inputLabel;
	public GameObject openBut;
	public GameObject sendBut;
	public GameObject panelMenu;

	private bool show;
	private const float Chat_Get_Time = 1f;
	private float time;
	private UIPanel chatPanel;
	/// <summary>
	/// chatClip1 is the panel clip range as set in the scene; chatClip2 is the same range scaled to
	/// the current screen height.
	/// </summary>
	private Vector4 chatClip1;
	private Vector4 chatClip2;
	private const float ScreenHeight = 640f;
	private float lineHeight1;
	private float lineHeight2;
	/// <summary>
	/// Holds the line count from the previous showText call, so the next call can tell whether the
	/// view sat at the bottom.
	/// </summary>
	private int lastChatLine;
	private bool initFlag;
	/// <summary>
	/// Maps each disabled menu collider to the enabled state it had before DisableTouch, so
	/// EnableTouch can restore it exactly.
	/// </summary>
	Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
	private string inputStr = string.Empty;
	// Use this for initialization
	void Start () {
		init ();
		initVar ();
		initStrength ();
	}
	
	// Update is called once per frame
	void Update () {
		updateMsg ();
		updateInputLabel ();
	}

	/**on open is pressed*/
	private void butOpen(){
		setShow (true);
		DisableTouch ();
		showText (true);
		clearInput ();
	}

	/**on send is clicked*/
	private void butSend(){
		// Text that ends up empty after stripping and trimming is never sent. If a chat request is
		// in flight, every coroutine on this component is stopped first, and that also cancels a
		// pending ReqGet.
		if (!string.Empty.Equals(inputStr)) {
			if (HttpRequest.chatConnect) {
				StopAllCoroutines();
			}
			StartCoroutine (ReqSend (inputStr));
		}
		clearInput ();
	}

	/**自动更新显示的文本*/
	private void showText(bool init = false){
		string str = ChatData.getInstance ().getAllMsg ();
		if (string.Empty.Equals (str)) {
			return;
		}
		updateLabel (chatLabel, str);
		int lineNum = ChatData.getInstance ().updateLines (chatLabel.GetComponent<UILabel> ());
		if (!init && lastChatLine - 10 >= 0 && chatText.transform.localPosition.y >=  (lastChatLine - 10) * lineHeight2|| init && lineNum > 10 && initFlag) {
			//修改显示的位置
			int i = lineNum - 10;
			chatText.transform.localPosition = new Vector3 (0, lineHeight2 * i, 0);
			Vector4 temp = chatPanel.clipRange;
			chatPanel.clipRange = new Vector4 (temp.x, chatClip2.y - lineHeight2 * i, temp.z, temp.w);

		} else if (init && lineNum > 10 && !initFlag) {
			int i = lineNum - 10;
			chatText.transform.localPosition = new Vector3 (0, lineHeight1 * i, 0);
			chatPanel.clipRange = new Vector4 (chatClip1.x, chatClip1.y - lineHeight1 * i, chatClip1.z, chatClip1.w);
		}

		if (!initFlag) {
			initFlag = true;
		}

		lastChatLine = lineNum;
	}
	
	/**on hide is clicked*/
	private void butHide(){
		setShow (false);
		ChatData.getInstance().revMess = false;
		EnableTouch ();
		clearInput ();
	}

	/**chat request and get*/
	IEnumerator ReqSend(string msg)
	{
		Dictionary<string,string> dic = new Dictionary<string,string>();
		dic.Add("msg",msg);
		
		yield return StartCoroutine(HttpRequest.POST2(URL.Url_SendMsg, dic));
		// The reply is read from HttpRespone.heartbeat after POST2 finishes; a res of 0 means
		// success.
		JSONNode json = JSONNode.Parse (HttpRespone.heartbeat.text);
		JSONNode result = json["body"]["res"];
		
		int r = result.AsInt;
		
		if (r == 0) {
			if(ChatData.getInstance().revMess){
				//如果本地有消息要显示 就直接显示
				ChatData.getInstance().revMess = false;
				showText(false);
			}
		}
	}

	/**chat request and get*/
	IEnumerator ReqGet()
	{
		Dictionary<string,string> dic = new Dictionary<string,string>();
		
		yield return StartCoroutine(HttpRequest.POST2(URL.Url_GetMsg, dic));
		JSONNode json = JSONNode.Parse (HttpRespone.heartbeat.text);
		JSONNode result = json["body"]["res"];
		
		int r = result.AsInt;
		
		if (r == 0) {
			if(ChatData.getInstance().revMess){
				//如果本地有消息要显示 就直接显示
				ChatData.getInstance().revMess = false;
				showText(false);
			}
		}
	}

	/** input the chat and replace the trash*/
	private void inputChat(string text){
		// NGUI symbol markup is stripped and then surrounding whitespace is trimmed, so input of
		// only spaces becomes empty and cannot be sent.
		string str = NGUITools.StripSymbols (text); 
		inputStr = str.Trim();
	}

	/**some init to begin*/
	private void init(){
		show = false;
		openBut.SetActive (!show);
		sendBut.SetActive (show);
	}

	/**some variables to begin*/
	private void initVar(){
		//屏幕分辨率 宽键比(本游戏的纵向很受限制 所以使用纵向计算)
		float ratio = Screen.height / ScreenHeight;

		//行高的计算
		lineHeight1 = chatLabel.GetComponent<UILabel>().transform.localScale.y;
		lineHeight2 = lineHeight1 * ratio;

		//裁剪的计算 因为终端屏幕的不同 导致显示的范围的不同 也是由于y距离的影响
		chatPanel = chatText.GetComponent<UIPanel> ();
		chatClip1 = chatPanel.clipRange;
		//ScreenHeight比网页上的屏幕要大 这么大 网页也必须要缩放 所以clip的范围也要随之缩放 计算之
		chatClip2 = new Vector4 (chatClip1.x * ratio, chatClip1.y * ratio, chatClip1.z * ratio, chatClip1.w * ratio);
	}

	/**set the obj to show or not*/
	private void setShow(bool flag){
		// Only a real change of state toggles the objects, so calling it twice with the same flag
		// does nothing.
		if (show != flag) {
			show = flag;
			chatBg.SetActive (show);
			chatText.SetActive (show);
			inputBox.GetComponent<BoxCollider>().enabled = show;
			openBut.SetActive (!show);
			sendBut.SetActive (show);
		}
	}

	private void clearInput(){
		inputStr = string.Empty;
		updateLabel (inputLabel, inputStr);
	}

	/**update the chat message every Chat_Get_Time seconds*/
	private void updateMsg(){
		if (show) {
			time += Time.deltaTime;
			if(time > Chat_Get_Time){
				// Subtracting 1 matches Chat_Get_Time; the tick is used up even when a busy
				// connection flag skips the request.
				time -= 1;
				if(!HttpRequest.chatConnect && !HttpRequest.connect){
					StartCoroutine(ReqGet());
				}
			}
		}
	}

	/**update the label input the scene*/
	private void updateInputLabel(){
		// While the overlay is hidden, a new message goes to the input label instead, and the flag
		// is cleared so it is shown once.
		if (!show && ChatData.getInstance ().revMess) {
			ChatData.getInstance().revMess = false;
			updateLabel (inputLabel, ChatData.getInstance().getLastMess());
		} 
	}

	private void DisableTouch()
	{
		BoxCollider[] bcTemp = panelMenu.GetComponentsInChildren<BoxCollider>();
		for (int i = 0, l = bcTemp.Length; i < l; ++i)
		{
			// DisableTouch must be followed by EnableTouch, which empties the dictionary; calling
			// it twice in a row adds the same colliders again, and Dictionary.Add throws on the
			// duplicate key.
			bcDic.Add(bcTemp[i], bcTemp[i].enabled);
			bcTemp[i].enabled = false;
		}
	}
	
	public void EnableTouch()
	{
		foreach (BoxCollider bcTemp in bcDic.Keys)
		{
			// A collider destroyed since it was recorded compares equal to null in Unity and is
			// skipped.
			if (bcTemp != null)
			{
				bcTemp.enabled = bcDic[bcTemp];
			}
			
		}
		bcDic.Clear();
	}

	private void updateLabel(GameObject obj, string str){
		obj.GetComponent<UILabel> ().text = str;
	}

	private void setImageButton(GameObject obj, string namePre){
		// Sprite names are namePre followed by 1 for the normal and hover states and by 2 for
		// pressed; a prefix "send" gives send1 and send2.
		obj.GetComponent<UIImageButton>().target.spriteName = namePre + 1;
		obj.GetComponent<UIImageButton>().normalSprite = namePre + 1;
		obj.GetComponent<UIImageButton>().hoverSprite = namePre + 1;
		obj.GetComponent<UIImageButton>().pressedSprite = namePre + 2;
	}
	#region 灵气相关方法

	private void initStrength(){
		// One fetch at Start loads waiting messages before the overlay is first opened.
		StartCoroutine(ReqGet());
	}
	#endregion
}
