/*
 * Handles a click on one mission button in the menu list. It asks the server for the mission's
 * current data by id, rebuilds a MissionElement from the reply, updates the stored progress in
 * MissionData and opens a mission window prefab wired to this cell's scene objects. When a
 * checkpoint or menu controller is attached, the window's buttons are registered with it. Failure
 * codes become a short toast.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;


public class UpdateMissionCell : MonoBehaviour
{

		public GameObject scene;
		public GameObject menuCommon;
		public GameObject control;
		public GameObject controlmenu;
		
		public GameObject missionScene;
		public GameObject missionLayer;
		public GameObject dialogLayer;
		public GameObject effectfont;

		void OnEnable ()
		{

		}

		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
		

		MissionElement misson;

		//储存这个任务的数据。
		public MissionElement Misson {
				get {
						return misson;
				}
				set {
						misson = value;
				}
		}
			

		//当按下按钮之后，弹出任务窗口。
		void OnClick ()
		{
				StartCoroutine (AskForMission ());
		}

		private IEnumerator AskForMission ()
		{
				Dictionary<string,string> dic = new Dictionary<string, string> ();
				dic.Add ("id", string.Empty+misson.id);
				yield return StartCoroutine (HttpRequest.POST (URL.URL_MISSION_INFORMATION1, dic));

				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				int res = int.Parse (json ["body"] ["res"].Value);
				if (res == 0) {
						//成功返回信息。
						int id = int.Parse (json ["body"] ["task"] ["id"].Value);
						// id4excel is the task table key used as pathid, and fini becomes the
						// progress rate.
						int pathid = int.Parse (json ["body"] ["task"] ["id4excel"].Value);
						int state = int.Parse (json ["body"] ["task"] ["state"].Value);
						int fini = int.Parse (json ["body"] ["task"] ["fini"].Value);

						//任务数据。
						MissionElement m = new MissionElement (id, pathid, state, fini);
						// Only the progress of the matching stored mission is updated; the stored
						// entry itself is not replaced.
						MissionData.RefreshRate (m);
			
			
						GameObject obj = Resources.Load ("Perfabs/MissionWindow") as GameObject;
						GameObject missionWindow = Instantiate (obj) as GameObject;
						UpdateMissonWindow window= missionWindow.GetComponent<UpdateMissonWindow> ();
						window.missionScene = missionScene;
						window.systemLayer=dialogLayer;
						window.InitMissionWindow (m,control);//实现界面生成机制。
						window.effectfont=this.effectfont;
						Dialog.ShowCommonDialog (missionWindow, scene, missionLayer);

						// Both controller hooks are skipped when their objects are missing. The
						// window's receive and goto buttons fill fixed slots 2 and 5.
						if (control != null && control.GetComponent<CheckPointUI> () !=null) {
								control.GetComponent<CheckPointUI> ().freshButtons [2] = window.recieve;
								control.GetComponent<CheckPointUI> ().DestoryFreshLock ();
								control.GetComponent<CheckPointUI> ().InitDiaFresh ();
						}
			
						if (controlmenu != null) {
								controlmenu.GetComponent<Menu> ().lockScreenButtons [5] = window.gotobutton;
								controlmenu.GetComponent<Menu> ().InitDiaFresh ();
						}
			
						window.controler = control;
						window.menuCommon = menuCommon;
			
			
				} else {
						//失败原因。
						string report = string.Empty;

						// Codes not listed here, including 1, leave report empty.
						switch (res) {
						case 2:
								report = "未知错误";
								break;
						case 3:
								report = "与服务器断开连接";      
								break;
						case 4:
								report = "网络错误";         
								break;
						case 5:
								report = "网络错误";       
								break;
						case 6:
								report = "背包空间不足"; 
								break;
						}
						Dialog.ShowToastDialog (report, dialogLayer);
				}

		}
}
