/*
 * Map of the dungeon copies. Init opens it with a scale-up tween, hides the lock icons of
 * reachable copies and moves the marker to the current copy. Exit shrinks it, and the tween's
 * finish callback hides it and returns touch to MenuCommon. The button handlers load the menu or a
 * copy scene through the loading scene.
 */
using UnityEngine;

//副本地图

public class PanelMap : MonoBehaviour {
	public GameObject menuCommon;
	public GameObject systemDialog;
	public GameObject menuMask;
	/// <summary>
	/// Element i covers copy i+2; copy 1 has no lock icon.
	/// </summary>
	public GameObject[] copyLock = new GameObject[5];
	public GameObject nowPlayPos;

	private bool showFlag;

	private static float TIME_SHOW_PANEL = 0.15f;
	/// <summary>
	/// Marker position for each NowCopyId from 0 to 6; initNowPos leaves the marker where it is for
	/// other values.
	/// </summary>
	private Vector3[] nowPos = {new Vector3(-408,-100,0),new Vector3(-177,10,0),new Vector3(-108,188,0),
								new Vector3(169,95,0),new Vector3(-4,-120,0),new Vector3(288,-100,0),
								new Vector3(355,170,0)};
	void Start () {
	
	}

	void Update () {
	
	}
	public void Init(){
		initPanel ();
		ActionScale (gameObject, TIME_SHOW_PANEL, 0, 0, 1, 1);
	}
	/// <summary>
	/// Unlocks up to the smaller of AreaID and Opencopy: with AreaID 4 and Opencopy 3, the locks of
	/// copies 2 and 3 (indexes 0 and 1) are hidden.
	/// </summary>
	private void initPanel(){
		int ca = CheckPointData.getInstance ().AreaID;
		if (ca > Player.GetInstance ().Opencopy) {
			ca = Player.GetInstance ().Opencopy;
		}
		for(int i=2;i<=ca;i++){
			copyLock[i-2].SetActive(false);
		}
		showFlag = true;
		gameObject.SetActive (showFlag);
		menuMask.SetActive(showFlag);
		initNowPos ();
	}
	private void initNowPos(){
		int ca = Player.GetInstance ().NowCopyId;
		if (ca >= 0 && ca <= 6) {
			nowPlayPos.transform.localPosition = nowPos[ca];
		}
	}
	private void ActionScale(GameObject obj, float time, float fromX, float fromY, float toX, float toY){
		TweenScale tWeenscale = UITweener.Begin<TweenScale> (obj, time);
		tWeenscale.from = new Vector3 (fromX, fromY, 1);
		tWeenscale.to = new Vector3 (toX, toY, 1);
		tWeenscale.onFinished = ActionHand;
	}
	// 动画回调函数，播放完毕
	private void ActionHand(UITweener uiTween){
		if (!showFlag) {
			gameObject.SetActive (showFlag);
			menuCommon.GetComponent<MenuCommon> ().EnableTouch ();
		}
	}
	/// <summary>
	/// The mask hides at once; the panel itself hides when the shrink tween finishes.
	/// </summary>
	private void Exit(){
		showFlag = false;
		menuMask.SetActive(showFlag);
		ActionScale (gameObject, TIME_SHOW_PANEL, 1, 1, 0, 0);
	}
	//************按钮事件*******************
	public  void GoMenu(){
		GoScene (0);
	}
	private void GoCopy1(){
		GoScene (1);
	}
	private void GoCopy2(){
		GoScene (2);
	}
	private void GoCopy3(){
		GoScene (3);
	}
	private void GoCopy4(){
		GoScene (4);
	}
	private void GoCopy5(){
		GoScene (5);
	}
	private void GoCopy6(){
		GoScene (6);
	}
	/// <summary>
	/// A target must be within AreaID and differ from the current copy; the menu (0) always passes
	/// the Opencopy check. Copies beyond Opencopy only show a not-yet-open message.
	/// </summary>
	private void GoScene(int n){
		if (n <= CheckPointData.getInstance ().AreaID && n != Player.GetInstance().NowCopyId) {
			if(n == 0){			//返回主菜单
				GlobeScene.LoadName = GlobeScene.Menu;
				Application.LoadLevel(GlobeScene.Loading);
				// 设置当前所在副本
				Player.GetInstance().NowCopyId = n;
             } else if (n <= Player.GetInstance().Opencopy) {
				GlobeScene.LoadName = GlobeScene.CheckPoint;
				Application.LoadLevel (GlobeScene.Loading);
				// The chosen copy is stored as the last copy and saved before the current copy id
				// changes.
				Player.GetInstance().Last_copyid = n;
				ITools.saveCopyData();
				// 设置当前所在副本
				Player.GetInstance().NowCopyId = n;
			} else {
				Dialog.ShowContinueDialog("副本场景尚未开启,敬请期待",gameObject,systemDialog);
			}
		}
	}
}
