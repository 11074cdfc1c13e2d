/*
 * Runs the stamina-peach panel. Init resets the counts, reads how many of props 59 and 60 the
 * player holds, selects slot 1 and shows the panel. Choosing an empty slot opens a BuyProp dialog
 * for item 67 or 68 and blocks this panel's touch until BuyOverRefresh restores it and rereads the
 * counts. Confirming posts the selected prop's id; on result 5 it removes one from the package,
 * lowers the shown count and takes the new stamina from the reply. Cancel gives touch back to
 * MenuCommon, which disabled it when opening this panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class StrengthOpen : MonoBehaviour
{

		public GameObject menuCommon;
		public GameObject buyProp;
		public GameObject pos1;
		public GameObject pos2;
		public GameObject num1;
		public GameObject num2;
		public GameObject sel;
		public GameObject systemDialog;

		private int selNum = 0;			//当前选择的仙桃会根据此值显示类型
		private int strenNum1 = 0;		//仙桃数目
		private int strenNum2 = 0;
		private Prop prop1;
		private Prop prop2;
		private Dictionary<BoxCollider,bool> bcDic = new Dictionary<BoxCollider, bool>();//屏蔽触碰

		void Start ()
		{

		}

		void Update ()
		{

		}

		public void Init ()
		{
				initVar ();
				getPropShow ();
				setPos (1);
				gameObject.SetActive (true);
		}

		private void initVar ()
		{
				selNum = 0;
				strenNum1 = 0;
				strenNum2 = 0;
		}
	
		void getPropShow ()
		{
				prop1 = ITools.getPropByID (59);
				prop2 = ITools.getPropByID (60);
				if (prop1 != null) {
						strenNum1 = prop1.Amount;
				}
				if (prop2 != null) {
						strenNum2 = prop2.Amount;
				}
				num1.GetComponent<UILabel> ().text = strenNum1 + "";
				num2.GetComponent<UILabel> ().text = strenNum2 + "";
		}

		void sel1 ()
		{
				setPos (1);
				if (strenNum1 == 0) {
						GameObject obj = InitPerfab.Initprefab (buyProp, "buyprop");
						obj.GetComponent<BuyProp> ().Init (67, BuyProp.BuyPropKind.Strength, gameObject, systemDialog);
						DisableTouch ();
				}
		}

		void sel2 ()
		{
				setPos (2);
				if (strenNum2 == 0) {
						GameObject obj = InitPerfab.Initprefab (buyProp, "buyprop");
						obj.GetComponent<BuyProp> ().Init (68, BuyProp.BuyPropKind.Strength, gameObject, systemDialog);
						DisableTouch ();
				}
		}

		void setPos (int k)
		{
				selNum = k;
				if (k == 1) {
						//仙桃条显示点
						sel.transform.localPosition = pos1.transform.localPosition;
				} else if (k == 2) {
						sel.transform.localPosition = pos2.transform.localPosition;
				}
		}

		void butOk ()
		{
				//扣掉仙桃
				if (selNum == 1 && strenNum1 > 0) {
						StartCoroutine (StrenUse ());
				} else if (selNum == 2 && strenNum2 > 0) {
						StartCoroutine (StrenUse ());
				}
		}

		void butCancel ()
		{
				menuCommon.GetComponent<MenuCommon> ().EnableTouch ();
				gameObject.SetActive (false);

		}

		private IEnumerator StrenUse ()
		{
				Dictionary<string, string> dic = new Dictionary<string, string> ();
				// The slot is copied before the request so the reply is applied to the slot that
				// was used, even if the selection changes while waiting.
				int slot = selNum;
				int tempId = slot == 1 ? prop1.Id : prop2.Id;
				dic.Add ("id", tempId + "");
				yield return StartCoroutine (HttpRequest.POST (URL.URL_USEPROP1, dic));

				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				JSONNode result = json ["body"] ["res"];
				int r = result.AsInt;
				// For this request 5 is the success code; every other code goes to resolveWrongM.
				if (r == 5) {
						if (slot == 1) {
								Package.GetInstance ().SubProp (prop1, 1);
								strenNum1--;
								num1.GetComponent<UILabel> ().text = strenNum1 + "";
						} else {
								Package.GetInstance ().SubProp (prop2, 1);
								strenNum2--;
								num2.GetComponent<UILabel> ().text = strenNum2 + "";
						}
						int stren = json ["body"] ["move"].AsInt;
						Player.GetInstance ().Mobility=stren;
				} else {
						resolveWrongM (r);
				}
		}

		void resolveWrongM (int r)
		{
				string message = WrongMess.Mess (WrongMess.URL.URL_USEPROP, r);
				// Code 3 passes the extra true flag, as MenuCommon does for its lost-connection
				// dialogs.
				if (r == 3) {
						Dialog.ShowContinueDialog (message, gameObject, systemDialog, true);
				} else {
						Dialog.ShowContinueDialog (message, gameObject, systemDialog);
				}
		}

		//关闭触摸
		private void DisableTouch ()
		{
				BoxCollider[] bc = gameObject.GetComponentsInChildren<BoxCollider> ();
				for (int i=0,length=bc.Length; i<length; i++) {
						bcDic.Add (bc [i], bc [i].enabled);
						bc [i].enabled = false;
				}
		}

		//打开触摸
		private void EnableTouch ()
		{
				foreach (BoxCollider bc in bcDic.Keys) {
						if (bc != null) {
								bc.enabled = bcDic [bc];
						}
				}
				bcDic.Clear ();
		}

		public void BuyOverRefresh ()
		{
				EnableTouch ();
				getPropShow ();
				menuCommon.GetComponent<MenuCommon> ().updateGold ();
		}
}
