/*
 * Runs the equipment screen. It splits EquipData's shared equipment list into weapon, cloth and
 * decorate lists for the current group, shows the worn item in each slot plus one clickable cell
 * for every other item, and totals the worn items' stats on the labels. Selecting an item goes
 * through CurrentEquip and CurrentElement, which push its sprite, name and data into the smelt,
 * strengthen and reset windows. Saving, switching groups, opening smelt, reset or strengthen, and
 * unlocking a group each post to the server from a coroutine and read body.res, where 0 means
 * success. ForbidScene and EnableScene bracket each modal window.
 */
using System;
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class UpdateEquipUI : MonoBehaviour
{
		/// <summary>
		/// Shared singleton whose AllList holds every item; ClassifyEquip writes the state field on
		/// those same objects.
		/// </summary>
		private EquipData equipData;

		private int currentGroupID;
		/// <summary>
		/// Group captured before each server request. The request saves the worn items into this
		/// group, and a failure rolls CurrentGroupID back to it.
		/// </summary>
		private int preGroupID;

		//--------------status--------------
		// 0...normal
		// 1...in other groups
		//----------------------------------
		private List<EquipElement> weList = new List<EquipElement> ();
		/// <summary>
		/// Items of type 2; weList holds type 1 and deList type 3. ClassifyEquip rebuilds all
		/// three, and cells and wear slots store their index in these lists as position.
		/// </summary>
		private List<EquipElement> ceList = new List<EquipElement> ();
		private List<EquipElement> deList = new List<EquipElement> ();
		/// <summary>
		/// The Init*List methods append each instantiated cell here.
		/// </summary>
		public List<GameObject> equipList = new List<GameObject> ();

		public GameObject scene;
		public GameObject dialogPanel;
		GameObject noticeDialog = null;
		GameObject alertDialog = null;

		public GameObject pic;

		public GameObject[] equipType = new GameObject[5];
		public GameObject[] equipAttribute = new GameObject[3];
		public GameObject[] equipAttributeLabel = new GameObject[3];
		/// <summary>
		/// One entry per element type 1 to 5; InitEquipAddCardNumbers fills each with the attack,
		/// defence and hp summed from the worn items of that type.
		/// </summary>
		public GameObject[] addNumbers = new GameObject[5];

		public GameObject weaponList;
		public GameObject clothList;
		public GameObject decorateList;

		public GameObject equipSelect;

		private GameObject currentEquip;
		private EquipElement currentElement;

		public GameObject smeltEquipPanel;
		public GameObject smeltEquipObj;
		public GameObject smeltWindow;
		private float swWidth;
		private float swHeight;

		public GameObject strenWindow;
		private float strenWidth;
		private float strenHeight;

		public GameObject resetWindow;
		private float resetWidth;
		private float resetHeight;


		public GameObject weaponWindowPanel;
		GameObject weaponWindow = null;

		GameObject alertWindow = null;

		private string eName;
		private int eLevel;
		public GameObject equipName;

		public GameObject weaponWear;
		public GameObject clothWear;
		public GameObject decorateWear;

		GameObject openwindow;
		/// <summary>
		/// Unlock price chosen in ShowOpenTag and charged after AskForExt succeeds.
		/// </summary>
		int costnow;

		/// <summary>
		/// True while CurrentEquip is non-null; AskForSetEquip checks it before opening the smelt,
		/// reset or strengthen window.
		/// </summary>
		private bool hasSelectEquip = false;

		public GameObject healthLabel;
		public GameObject goldLabel;
		public GameObject moneyLabel;
		public GameObject groupID;
		private int moneyNumber;
		private int goldNumber;

		public GameObject Panel_all;
		
		/// <summary>
		/// Original enabled flag of each scene collider that ForbidScene switched off, so
		/// EnableScene can restore it exactly.
		/// </summary>
		private Dictionary<BoxCollider,bool> bcDic = new Dictionary<BoxCollider, bool>();

		void OnEnable ()
		{
				equipData = EquipData.GetInstance ();
		
				setpic ();

				// The field is assigned directly, bypassing the CurrentGroupID setter, so the
				// label is written by hand below. GetEquips(true) then clears any selection and
				// rebuilds every list for this group.
				currentGroupID = equipData.CurrentGroupID;

				weList = new List<EquipElement> ();
				ceList = new List<EquipElement> ();
				deList = new List<EquipElement> ();

				groupID.GetComponent<UILabel> ().text = "" + currentGroupID;
				GetEquips (true);
		}
	
		void Start ()
		{
		}

		void Update ()
		{
		}

		void OnBack ()
		{
				GlobeScene.LoadName = GlobeScene.CardShow;
				Application.LoadLevel (GlobeScene.Loading);
		}

		//////////////////////////////   || FUNCTION ||   //////////////////////////////
		//
		// || pic()
		//
		//////////////////////////////////////////////////////////////////////////////////
		
		private void setpic ()
		{
				// The player's Face value picks the head sprite; for example, Face 3 gives
				// "head3".
				pic.GetComponent<UISprite> ().spriteName = "head" + Player.GetInstance ().Face;			
		}

		//////////////////////////////   || FUNCTION ||   //////////////////////////////
		//
		// || Smelt & Strength & Reset
		//
		//////////////////////////////////////////////////////////////////////////////////

		public void OnSmeltButton ()
		{
				// The current wear is saved first with opID 1. The smelt window opens only after
				// that request succeeds and an item is selected.
				preGroupID = CurrentGroupID;
				StartCoroutine (AskForSetEquip (false, 1));
		}

		/// <summary>
		/// Applies a smelt result. The material is removed from whichever type list holds it, and
		/// on success the target takes the new Element string. AllList is then regenerated from the
		/// three lists, and only the rows that lost the material are rebuilt. Finally the target's
		/// element icons are redrawn, the totals are refreshed, and EquipData is told which
		/// material was consumed.
		/// </summary>
		public void SmeltEquip (EquipElement e, EquipElement materia, bool success)
		{
				bool weu = UpdateSmeltEquip (weList, e, materia, success);
				bool ceu = UpdateSmeltEquip (ceList, e, materia, success);
				bool deu = UpdateSmeltEquip (deList, e, materia, success);

				UpdateAllList ();

				if (weu) {
						ClearEquipList (weaponList);
						InitWeaponList ();
				}

				if (ceu) {
						ClearEquipList (clothList);
						InitClothList ();
				}

				if (deu) {
						ClearEquipList (decorateList);
						InitDecorateList ();
				}

				if (success) {
						int[] t = CommonTools.String2IArray (e.Element);
						SetTypePicture (t);
				}

				InitNumbersLabel ();

				equipData.SmeltEquip (materia.Id);

		}

		/// <summary>
		/// Returns true as soon as materia is found and removed, which ends the scan. Before that
		/// point, an entry with e's Id receives e.Element when success is set. The copy therefore
		/// happens only if the target sits earlier in this list than the material, or the material
		/// is not in this list.
		/// </summary>
		private bool UpdateSmeltEquip (List<EquipElement> list, EquipElement e, EquipElement materia, bool success)
		{
				for (int i = 0; i < list.Count; i++) {
						if (list [i].Id == materia.Id) {
								list.RemoveAt (i);
								return true;
						} 
						if (list [i].Id == e.Id && success) {
								list [i].Element = e.Element;
						} 
				}

				return false;
		}

		public void OnResetButton ()
		{
				preGroupID = CurrentGroupID;
				// Same save-first flow as smelting, with opID 2 opening the reset window.
				StartCoroutine (AskForSetEquip (false, 2));
		}

		public void OnStrenButton ()
		{
				preGroupID = CurrentGroupID;
				// Same save-first flow with opID 3, which opens the strengthen window.
				StartCoroutine (AskForSetEquip (false, 3));
		}
		
		/// <summary>
		/// Fills the smelt window with candidate materials from AllList. A candidate is any other
		/// item whose element list has the same count but a different sorted set and a different
		/// raw string, and whose states is empty, meaning it is worn in no group. For example, with
		/// a target of elements {1,2}, an item with {2,3} is offered, but one with {2,1} is not,
		/// because both sort to "12".
		/// </summary>
		private void InitSmeltWindow ()
		{

				smeltWindow.GetComponent<UpdateSmeltWindow> ().ClearEquip ();
				smeltWindow.GetComponent<UpdateSmeltWindow> ().ui = gameObject;

				EquipElement targetInfo = smeltWindow.GetComponent<UpdateSmeltWindow> ().EquipInfo;

				for (int i = 0; i < equipData.AllList.Count; i++) {
						if (equipData.AllList [i].Id != targetInfo.Id) {
								
								int[] array1 = CommonTools.String2IArray (equipData.AllList [i].Element);
								int[] array2 = CommonTools.String2IArray (targetInfo.Element);

								// Sorting makes the concatenated strings compare as sets,
								// independent of the order written in Element.
								Array.Sort<int> (array1);
								Array.Sort<int> (array2);
				
								string stra = string.Empty;
								
								foreach (int a1 in array1) {
										stra += "" + a1 + "";
								}
				
								string strb = string.Empty;
								
								foreach (int a2 in array2) {
										strb += "" + a2 + "";
								}

								if (array1.Length == array2.Length && !stra.Equals (strb)
										&& !(equipData.AllList [i].Element.Equals (targetInfo.Element))
										&& (equipData.AllList [i].states.Equals (string.Empty))
									    && !Equals (array1, array2)) {
										smeltWindow.GetComponent<UpdateSmeltWindow> ().AddEquip (equipData.AllList [i]);
								}
						}
				}
		}
		
		private void ShowSmeltWindow ()
		{
				
				smeltWindow.SetActive (true);
				smeltEquipObj.SetActive (true);
				
				smeltEquipObj.GetComponent<CenterLocked> ().UpdateOffset ();

				for (int i = 0; i < smeltEquipObj.transform.childCount; i++) {

						if (smeltEquipObj.transform.GetChild (i) != null) {
								// Every child of smeltEquipObj needs a BoxCollider, since the
								// component is dereferenced without a null check.
								smeltEquipObj.transform.GetChild (i).gameObject.GetComponent<BoxCollider> ().enabled = true;
						}
				}

				ForbidScene();
		}
		
		private void HideSmeltWindow ()
		{
				smeltWindow.GetComponent<UpdateSmeltWindow> ().ClearEquipObject ();
			
				smeltEquipObj.SetActive (false);
				smeltWindow.SetActive (false);
				// Restores the colliders that ForbidScene switched off when the window opened.
				EnableScene();
		}
		
		private void ShowStrenWindow ()
		{
				
				strenWindow.SetActive (true);
				ForbidScene();
		}
		
		private void HideStrenWindow ()
		{
				strenWindow.SetActive (false);
				EnableScene();
		}
		
		private void ShowResetWindow ()
		{
				
				resetWindow.SetActive (true);
				ForbidScene();
		}
		
		private void HideResetWindow ()
		{
				resetWindow.SetActive (false);
				EnableScene();
		}

		//////////////////////////////   || FUNCTION ||   //////////////////////////////
		//
		// || weaponWindow
		//
		//////////////////////////////////////////////////////////////////////////////////

		private void ShowWeaponWindow ()
		{		
				// A fresh instance is created on each call; OnWeaponWindowOK destroys it through
				// Dialog.DestroyCommonDialog.
				var obj = Resources.Load ("Perfabs/WeaponWindow") as GameObject;

				weaponWindow = Instantiate (obj) as GameObject;

				weaponWindow.GetComponent<UpdateWeaponWindow> ().panelUi = gameObject;
				weaponWindow.GetComponent<UpdateWeaponWindow> ().OpPage = 2;
				// OriGroup tells the window which group was showing when it opened;
				// OnWeaponWindowOK reads the chosen CurrentGroup back.
				weaponWindow.GetComponent<UpdateWeaponWindow> ().OriGroup = currentGroupID;

				Dialog.ShowCommonDialog (weaponWindow, scene,weaponWindowPanel, gameObject, "OnWeaponWindowOK");
		}

		private void OnWeaponWindowOK ()
		{
				// The setter updates the label immediately. preGroupID keeps the old group so
				// AskForChangeGroup can revert it if the server refuses.
				preGroupID = CurrentGroupID;
				CurrentGroupID = weaponWindow.GetComponent<UpdateWeaponWindow> ().CurrentGroup;			
				Dialog.DestroyCommonDialog (weaponWindow);
				StartCoroutine (AskForChangeGroup ());
		}

		/// <summary>
		/// Posts the new group as equipgroup. When res is 0, it commits the group to EquipData,
		/// regenerates AllList from the current lists, and rebuilds them for the new group with the
		/// selection cleared. Any other res restores the previous group and shows an alert dialog.
		/// </summary>
		IEnumerator AskForChangeGroup ()
		{
				Dictionary<string,string> dic = new Dictionary<string, string> ();
				dic.Add 
						("equipgroup", "" + CurrentGroupID);
				
				yield return StartCoroutine (HttpRequest.POST (URL.URL_CARDSHOW_CHANGE_WG1, dic));
				
				// HttpRespone.respone is a shared static read right after the POST coroutine
				// finishes. The body must contain an integer res field, or int.Parse throws.
				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				int res = int.Parse (json ["body"] ["res"].ToString ());
				
				switch (res) {
				case 0:
						equipData.CurrentGroupID = CurrentGroupID;
						UpdateAllList ();
						GetEquips (true);
						break;
				default:
						CurrentGroupID = preGroupID;
						alertWindow = Dialog.ShowContinueDialog ("与服务器断开连接", scene, dialogPanel, true);
						break;
				}
		}


		/////////////////////////////   || FUNCTION ||   //////////////////////////////
		//
		// || Init List
		//
		////////////////////////////////////////////////////////////////////////////////

		private void OnSaveSet ()
		{
				// opID 0 with isQuit set saves the current wear into the current group and, on
				// success, leaves the scene.
				preGroupID = CurrentGroupID;
				StartCoroutine (AskForSetEquip (true, 0));
		}


		IEnumerator AskForSetEquip (bool isQuit, int opID)
		{
				// Holds the IDs of the worn items, each followed by a comma; -1 marks an empty
				// slot and is skipped. With weapon 12, no cloth and decorate 40, the field becomes
				// "12,40,".
				string wear = string.Empty;

				long wid = weaponWear.GetComponent<UpdateEquipWear> ().equip.Id;
				int wpos = weaponWear.GetComponent<UpdateEquipWear> ().position;

				long cid = clothWear.GetComponent<UpdateEquipWear> ().equip.Id;
				int cpos = clothWear.GetComponent<UpdateEquipWear> ().position;

				long did = decorateWear.GetComponent<UpdateEquipWear> ().equip.Id;
				int dpos = decorateWear.GetComponent<UpdateEquipWear> ().position;

				if (wid != -1) {
						wear = wear + wid + ",";
				}

				if (cid != -1) {
						wear = wear + cid + ",";
				}

				if (did != -1) {
						wear = wear + did + ",";
				}

				
				Dictionary<string,string> dic = new Dictionary<string, string> ();
				dic.Add 
						("battleequips", wear);
				dic.Add
						("equipgroup", "" + preGroupID);
				
				yield return StartCoroutine (HttpRequest.POST (URL.URL_EQUIP_SET1, dic));

				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				int res = int.Parse (json ["body"] ["res"].ToString ());

				// On success, each filled slot's item becomes the only member of its list tagged
				// with this group. AllList is then regenerated so later classification sees the
				// new states.
				if (res == 0) {
						if (wpos != -1) {
								SetEquipStates (weList, wpos, preGroupID);
						}

						if (cpos != -1) {
								SetEquipStates (ceList, cpos, preGroupID);
						}

						if (dpos != -1) {
								SetEquipStates (deList, dpos, preGroupID);
						}

						UpdateAllList ();
						
				} else {
						// Restores the group value and label. On this path, only opID 0 goes on to
						// refresh the lists.
						CurrentGroupID = preGroupID;
						alertDialog = Dialog.ShowContinueDialog ("与服务器断开连接", scene, dialogPanel, true);
				}

				// quit the scene
				if (isQuit && res == 0) {
						OnBack ();
				} else if (res == 0 || opID == 0) {
						// Reached after a success that does not quit, or for opID 0 even after a
						// failure. Callers pass isQuit false for cases 1 to 3, so GetEquips leaves
						// CurrentEquip alone and hasSelectEquip keeps its value for the check that
						// follows.
						switch (opID) {
						case 0:
								GetEquips (true);
								break;
						case 1:
								GetEquips (isQuit);

								if (hasSelectEquip) {
										InitSmeltWindow ();
										ShowSmeltWindow ();
								} else {
										Dialog.ShowContinueDialog ("请选择你将要熔炼的装备！", scene, dialogPanel);
								}

								break;
						case 2:
								GetEquips (isQuit);
								if (hasSelectEquip) {
										ShowResetWindow ();
								} else {
										Dialog.ShowContinueDialog ("请选择你将要洗练的装备！", scene, dialogPanel);
								}

								break;
						case 3:
								GetEquips (isQuit);
								if (hasSelectEquip) {
										ShowStrenWindow ();
								} else {
										Dialog.ShowContinueDialog ("请选择你将要强化的装备！", scene, dialogPanel);
								}
			
								break;
						}
				}
		}

		/// <summary>
		/// Regenerates EquipData.AllList as weapons, then cloth, then decorate, replacing the list
		/// object. Only items of types 1 to 3 that ClassifyEquip kept end up in it.
		/// </summary>
		private void UpdateAllList ()
		{
				List<EquipElement> tempList = new List<EquipElement> ();

				for (int i = 0; i < weList.Count; i++) {
						tempList.Add (weList [i]);
				}

				for (int i = 0; i < ceList.Count; i++) {
						tempList.Add (ceList [i]);
				}

				for (int i = 0; i < deList.Count; i++) {
						tempList.Add (deList [i]);
				}

				equipData.AllList = tempList;
		}

		/// <summary>
		/// Rebuilds the lists for the current group without resetting CurrentEquip, then shows e as
		/// the current element.
		/// </summary>
		public void RefreshList (EquipElement e)
		{
				ClassifyEquip (currentGroupID);
				CurrentElement = e;
				InitWeaponList ();
				InitClothList ();
				InitDecorateList ();

				InitNumbersLabel ();
		}

		/// <summary>
		/// Makes list[pos] the only item in this list assigned to preGroupID. The group number is
		/// stripped from every item's states and then appended to list[pos]. Example with
		/// preGroupID 2, states "1,2," at index 0 and "2," at index 1, and pos 1: the first becomes
		/// "1,", and the second becomes empty and then "2,". The item's Pathid and Id are then
		/// recorded at [group-1, type-1], so group and type are 1-based.
		/// </summary>
		private void SetEquipStates (List<EquipElement> list, int pos, int id)
		{
				for (int i = 0; i < list.Count; i++) {
						int[] index = CommonTools.String2IArray (list [i].states);

						for (int j = 0; j < index.Length; j++) {
								if (index [j] == preGroupID) {
										string str = string.Empty;
										for (int k = 0; k < index.Length; k++) {
												if (index [k] != preGroupID) {
														str += "" + index [k] + ",";
												}
										}

										list [i].states = str;
								}
						}
						
				}

				// States are re-parsed after the strip above, so the group is normally absent and
				// gets appended. An empty array needs its own check below, because the loop body
				// never runs for it.
				int[] states = CommonTools.String2IArray (list [pos].states);

				for (int i = 0; i < states.Length; i++) {
						if (states [i] == preGroupID)
								break;

						if (i == states.Length - 1) {
								list [pos].states += preGroupID + ",";
						}
				}

				if (states.Length == 0) {
						list [pos].states += preGroupID + ",";
				}

				equipData.EquipGroup [preGroupID - 1, list [pos].type - 1] = list [pos].Pathid; 
				equipData.EquipGroupWithID [preGroupID - 1, list [pos].type - 1] = list [pos].Id; 
		}

		/// <summary>
		/// Setting this property also rewrites the group label.
		/// </summary>
		public int CurrentGroupID { 

				get{ return currentGroupID;} 
				set { 
						currentGroupID = value; 
						groupID.GetComponent<UILabel> ().text = "" + currentGroupID;
				} 
	
		}
		
		/// <summary>
		/// Disables the BoxColliders on active objects under scene and records each one's original
		/// flag the first time it is seen. A collider already in bcDic is skipped, so repeated
		/// calls keep the first recorded state.
		/// </summary>
		public void ForbidScene ()
		{
				BoxCollider[] bcs = scene.GetComponentsInChildren<BoxCollider>();
				
				for(int i=0;i<bcs.Length;i++)
				{
						if(!bcDic.ContainsKey(bcs[i]))
						{
								bcDic.Add(bcs[i],bcs[i].enabled);
								bcs[i].enabled = false;
						}
				}
		}
		
		/// <summary>
		/// Puts back every recorded flag, skipping colliders destroyed in the meantime through
		/// Unity's null check. It then empties bcDic so the next ForbidScene records afresh.
		/// </summary>
		public void EnableScene ()
		{
				foreach(BoxCollider bc in bcDic.Keys)
				{
						if(bc != null)
						{
								bc.enabled = bcDic[bc];
						}
				}
				
				bcDic.Clear();
		}

		public GameObject CurrentEquip {

				get
				{ 
						return currentEquip;
				}

				// Moves the selection. The old object's frame is hidden, then the sprite, type and
				// position are read from the new object's UpdateEquipClick (a list cell) or
				// UpdateEquipWear (a wear slot); if both exist, the latter wins. Null clears the
				// selection and the windows' sprite names. The element is then taken from weList,
				// ceList or deList at that position, and type 0 yields a blank element.
				set {
						if (currentEquip != null) {
								if (currentEquip.GetComponent<UpdateEquipClick> () != null) {
										currentEquip.GetComponent<UpdateEquipClick> ().HideFrame ();
								}

								if (currentEquip.GetComponent<UpdateEquipWear> () != null) {
										currentEquip.GetComponent<UpdateEquipWear> ().HideFrame ();
								}
						}

						currentEquip = value;

						string mSpriteName = string.Empty;
						int mType = 0;
						int mPosition = -1;

						if (currentEquip == null) {
								hasSelectEquip = false;
								equipSelect.SetActive (false);
								smeltWindow.GetComponent<UpdateSmeltWindow>().EquipSpriteName = string.Empty;
								strenWindow.GetComponent<UpdateStrenWindow>().EquipSpriteName = string.Empty;
								resetWindow.GetComponent<UpdateResetWindow>().EquipSpriteName = string.Empty;
						} else {
								if (currentEquip.GetComponent<UpdateEquipClick> () != null) {
										mSpriteName = currentEquip.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().spriteName;
										mType = currentEquip.GetComponent<UpdateEquipClick> ().type;
										mPosition = currentEquip.GetComponent<UpdateEquipClick> ().position;
								}

								if (currentEquip.GetComponent<UpdateEquipWear> () != null) {
										mSpriteName = currentEquip.GetComponent<UISprite> ().spriteName;
										mType = currentEquip.GetComponent<UpdateEquipWear> ().type;
										mPosition = currentEquip.GetComponent<UpdateEquipWear> ().position;
								}

								hasSelectEquip = true;
								equipSelect.SetActive (true);
								equipSelect.GetComponent<UISprite> ().spriteName = mSpriteName;
								equipSelect.GetComponent<UISprite> ().MakePixelPerfect ();
								
								smeltWindow.GetComponent<UpdateSmeltWindow>().EquipSpriteName = mSpriteName;
								strenWindow.GetComponent<UpdateStrenWindow>().EquipSpriteName = mSpriteName;
								resetWindow.GetComponent<UpdateResetWindow>().EquipSpriteName = mSpriteName;
						}

						// With type 0 this element keeps an empty Element, so CurrentElement shows
						// every element icon in its plain form.
						EquipElement now = new EquipElement ();

						switch (mType) {
						case 1:
								now = weList [mPosition];
								break;
						case 2:
								now = ceList [mPosition];
								break;
						case 3:
								now = deList [mPosition];
								break;
						default:
								now.Element = string.Empty;
								break;
						}

						CurrentElement = now;

						PropBin bin = null;

						if (now.Pathid > 0) {
								bin = Player.GetInstance ().Bin_props [now.Pathid];
						}

						// The name label is filled only when a sprite was found and a prop entry
						// exists for a Pathid above 0; otherwise it is cleared.
						if (!mSpriteName.Equals (string.Empty)) {
								if (bin != null) {
										SetEquipName (bin.Name, now.level, bin);
								} else {
										SetEquipName (string.Empty);
								}
						} else {
								SetEquipName (string.Empty);
						}
				}
		}

		public EquipElement CurrentElement { 
				get {
						return currentElement;
				} 
				// Hands the element to all three windows and redraws the element icons. It then
				// shows up to three non-zero stats in the order hp, eatk, edef, ehp. Example: hp
				// 0, eatk 5, edef 0, ehp 3 gives display {5,3,0}. Slot 0 gets the icon for stat 1
				// and slot 1 the icon for stat 3, SetEquipAttribute hides slot 2, and label 2 is
				// left blank.
				set {
						currentElement = value;

						smeltWindow.GetComponent<UpdateSmeltWindow>().EquipInfo = currentElement;
						strenWindow.GetComponent<UpdateStrenWindow>().EquipInfo = currentElement;
						resetWindow.GetComponent<UpdateResetWindow>().EquipInfo = currentElement;

						int[] type = CommonTools.String2IArray (currentElement.Element);				
						SetTypePicture (type);

						int[] tE = {currentElement.hp, currentElement.eatk, currentElement.edef, currentElement.ehp};
						int[] display = new int[3];
						int index = 0;

						for (int i = 0; i < 4 && index < display.Length; i++) {
								if (tE [i] != 0) {
										display [index] = tE [i];
										SetEquipAttribute (i, index);
										index++;
								}
						}
			
						SetAttributeNumber (display);
				}
		}

		/// <summary>
		/// Lights the icon of each element type listed in t (values 1 to 5) and shows the plain
		/// icon for the rest. Icon i uses the number 2(i+1) when plain and 2(i+1)-1 when lit, after
		/// the prefix "u_label_20", so i 0 gives "u_label_202" or "u_label_201". For i 4, the plain
		/// name drops the 0 and becomes "u_label_210", while the lit name is "u_label_209".
		/// </summary>
		private void SetTypePicture (int[] t)
		{
				if (t.Length == 0) {
						for (int i = 0; i < 5; i++) {
								if (i == 4) {
										equipType [i].GetComponent<UISprite> ().spriteName = "u_label_2" + 2 * (i + 1);
										equipType [i].GetComponent<UISprite> ().MakePixelPerfect ();
								} else {
										equipType [i].GetComponent<UISprite> ().spriteName = "u_label_20" + 2 * (i + 1);
										equipType [i].GetComponent<UISprite> ().MakePixelPerfect ();
								}
						}
				}

				// For each icon, the inner loop writes the plain sprite for every non-matching
				// entry until a match writes the lit sprite and breaks, so a match anywhere in t
				// wins. An empty t skips this loop, which is why the block above handles that
				// case.
				for (int i = 0; i < 5; i++) {
						for (int j = 0; j<t.Length; j++) {
								if (i == t [j] - 1) {
										equipType [i].GetComponent<UISprite> ().spriteName = "u_label_20" + (2 * (i + 1) - 1);
										equipType [i].GetComponent<UISprite> ().MakePixelPerfect ();
										break;
								} else if (i == 4) {
										equipType [i].GetComponent<UISprite> ().spriteName = "u_label_2" + 2 * (i + 1);
										equipType [i].GetComponent<UISprite> ().MakePixelPerfect ();
								} else {
										equipType [i].GetComponent<UISprite> ().spriteName = "u_label_20" + 2 * (i + 1);
										equipType [i].GetComponent<UISprite> ().MakePixelPerfect ();
								}
						}
			
				}
		}
		
		/// <summary>
		/// Used when no prop entry is available; the label's grade colouring is left as it was.
		/// </summary>
		private void SetEquipName (string name)
		{
				eName = name;
				equipName.GetComponent<UILabel> ().text = name;
				smeltWindow.GetComponent<UpdateSmeltWindow>().EquipName = name;
				strenWindow.GetComponent<UpdateStrenWindow>().EquipName = name;
				resetWindow.GetComponent<UpdateResetWindow>().EquipName = name;
		}


		/// <summary>
		/// Level 1 shows the bare name, and each further level adds one; level 3 shows " +2" after
		/// the name. eName keeps the name without the suffix so AddEquipNameLevel can rebuild it.
		/// </summary>
		private void SetEquipName (string name,int level, PropBin bin)
		{
				eName = name;
				eLevel = level;

				if (level > 1) {
						name += " +" + (eLevel - 1);
				}

				equipName.GetComponent<UILabel> ().text = name;
				ITools.setLabelGrade (equipName.GetComponent<UILabel> (), bin.Grade);
				smeltWindow.GetComponent<UpdateSmeltWindow>().EquipName = name;
				strenWindow.GetComponent<UpdateStrenWindow>().EquipName = name;
				resetWindow.GetComponent<UpdateResetWindow>().EquipName = name;
		}

		/// <summary>
		/// Raises the cached level by one and rebuilds the label from eName, so level 2 becoming 3
		/// changes "+1" to "+2". The grade colour set earlier is not touched.
		/// </summary>
		public void AddEquipNameLevel ()
		{
				string name = eName;
				eLevel ++;

				if (eLevel > 1) {
						name += " +" + (eLevel - 1);
				}
				
				equipName.GetComponent<UILabel> ().text = name;
				smeltWindow.GetComponent<UpdateSmeltWindow>().EquipName = name;
				strenWindow.GetComponent<UpdateStrenWindow>().EquipName = name;
				resetWindow.GetComponent<UpdateResetWindow>().EquipName = name;
		}

		/// <summary>
		/// a is the stat index 0 to 3 (hp, eatk, edef, ehp) and picks the icon; index is the
		/// display slot. Slots after index are hidden, so the last call from CurrentElement decides
		/// which slots stay visible.
		/// </summary>
		private void SetEquipAttribute (int a, int index)
		{
				string[] targetStr = new string[] { "u_label_217", "u_label_218", "u_label_219", "u_label_220" };

				equipAttribute [index].SetActive (true);
				equipAttribute [index].GetComponent<UISprite> ().spriteName = targetStr [a];
				equipAttribute [index].GetComponent<UISprite> ().MakePixelPerfect ();

				if (index < 2) {
						for (int i = index + 1; i < 3; i++) {
								equipAttribute [i].SetActive (false);
						}
				}
		}

		/// <summary>
		/// Positive values get "+", negatives get "-" with the magnitude, and zero leaves the label
		/// empty. n must have at least three entries.
		/// </summary>
		private void SetAttributeNumber (int[] n)
		{
				for (int i = 0; i < 3; i++) {
						if (n [i] > 0) {
								equipAttributeLabel [i].GetComponent<UILabel> ().text = "+" + n[i];
						} else if (n [i] == 0) {
								equipAttributeLabel [i].GetComponent<UILabel> ().text = string.Empty;
						} else {
								equipAttributeLabel [i].GetComponent<UILabel> ().text = "-" + (-n[i]);
						}
				}
		}

		//////////////////////////////////////////////////////////////////////////////////
		//
		// || Init Components
		//
		//////////////////////////////////////////////////////////////////////////////////

		private void GetEquips (bool deselect)
		{
				// A true deselect resets CurrentEquip, which clears the selection frame, the name
				// and the windows before the lists are rebuilt.
				if (deselect) {
						CurrentEquip = null;
				}

				ClassifyEquip (currentGroupID);
						
				InitWeaponList ();
				InitClothList ();
				InitDecorateList ();

				InitNumbersLabel ();
		}

		/// <summary>
		/// Sorts AllList into the three type lists for group id and destroys all existing cells. An
		/// item gets state 0 when id appears among its states, and 1 otherwise: with states "1,3,",
		/// group 3 gives 0 and group 2 gives 1, and empty states always give 1. The items are the
		/// same objects as in AllList, so state is written there too.
		/// </summary>
		private void ClassifyEquip (int id)
		{
				weList.Clear ();
				ceList.Clear ();
				deList.Clear ();
			
				ClearEquipList (weaponList);
				ClearEquipList (clothList);
				ClearEquipList (decorateList);

				
				for (int i = 0; i < equipData.AllList.Count; i++) {

						EquipElement tEquip = new EquipElement ();
						tEquip = equipData.AllList [i];
						int[] states = CommonTools.String2IArray (tEquip.states);

						for (int j = 0; j < states.Length; j++) {
								if (states [j] == id) {
										tEquip.state = 0;
										break;
								}

								if (j == states.Length - 1) {
										tEquip.state = 1;
								}
						}

						if (states.Length == 0) {
								tEquip.state = 1;
						}

						switch (tEquip.type) {
						case 1:
								weList.Add (tEquip);
								break;
						case 2:
								ceList.Add (tEquip);
								break;
						case 3:
								deList.Add (tEquip);
								break;
						default:
								break;
						}
				}
		}

	
		/// <summary>
		/// Builds the weapon row. An item with state 0 goes into the weapon wear slot with its list
		/// index as position, and every other item gets a new EquipCell under weaponList tagged
		/// with type 1 and its index. If several items have state 0, the last one ends up in the
		/// slot. Positions are list indices, so the list must not be reordered until the row is
		/// rebuilt.
		/// </summary>
		private void InitWeaponList ()
		{
				GameObject equipCell = Resources.Load ("Perfabs/EquipCell") as GameObject;

		
				// The slot is reset before the loop, so it is left with no item when no weapon has
				// state 0.
				weaponWear.GetComponent<UpdateEquipWear> ().InitWear ();
		
				for (int i = 0; i < weList.Count; i++) {

						if (weList [i].state == 0) {
								weaponWear.GetComponent<UpdateEquipWear> ().SetWear ("prop" + CommonTools.GetPropResourceID (weList [i].Pathid));
								weaponWear.GetComponent<UpdateEquipWear> ().position = i;
								weaponWear.GetComponent<UpdateEquipWear> ().equip = weList [i];
						} else {
								GameObject temp = Instantiate (equipCell) as GameObject;
				
								temp.GetComponent<UpdateEquipClick> ().panel = gameObject;
								temp.GetComponent<UpdateEquipClick> ().position = i;
								temp.GetComponent<UpdateEquipClick> ().type = 1;
				
								temp.transform.parent = weaponList.transform;
								// Assigning the parent keeps the world transform, so local scale
								// and position are reset afterwards; Reposition below lays the
								// cells out.
								temp.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
								temp.transform.localPosition = new Vector3 (0, 0, 0);
								
								temp.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().spriteName = "prop" + CommonTools.GetPropResourceID (weList [i].Pathid);
								temp.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().MakePixelPerfect ();
				
								equipList.Add (temp);
						}
				}
		
				// Lays out the new cells, then tells CenterLocked the new cell count.
				weaponList.GetComponent<UIGrid> ().Reposition ();
				weaponList.GetComponent<CenterLocked> ().UpdateCellAmount ();
				weaponList.GetComponent<CenterLocked> ().CheckLRButton ();
		}

	
		/// <summary>
		/// Same as InitWeaponList, for cloth (type 2) under clothList and clothWear.
		/// </summary>
		private void InitClothList ()
		{
				GameObject equipCell = Resources.Load ("Perfabs/EquipCell") as GameObject;
		
		
				clothWear.GetComponent<UpdateEquipWear> ().InitWear ();
		
				for (int i = 0; i < ceList.Count; i++) {
						if (ceList [i].state == 0) {
								clothWear.GetComponent<UpdateEquipWear> ().SetWear ("prop" + CommonTools.GetPropResourceID (ceList [i].Pathid));
								clothWear.GetComponent<UpdateEquipWear> ().position = i;
								clothWear.GetComponent<UpdateEquipWear> ().equip = ceList [i];
						} else {
								GameObject temp = Instantiate (equipCell) as GameObject;
				
								temp.GetComponent<UpdateEquipClick> ().panel = gameObject;
								temp.GetComponent<UpdateEquipClick> ().position = i;
								temp.GetComponent<UpdateEquipClick> ().type = 2;
				
								temp.transform.parent = clothList.transform;
								temp.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
								temp.transform.localPosition = new Vector3 (0, 0, 0);
								
								temp.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().spriteName ="prop" + CommonTools.GetPropResourceID (ceList [i].Pathid);
								temp.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().MakePixelPerfect ();
				
								equipList.Add (temp);
						}
				}
		
				clothList.GetComponent<UIGrid> ().Reposition ();
				clothList.GetComponent<CenterLocked> ().UpdateCellAmount ();
				clothList.GetComponent<CenterLocked> ().UpdateCellAmount ();
		}

	
		/// <summary>
		/// Same as InitWeaponList, for decorate items (type 3) under decorateList and decorateWear.
		/// </summary>
		private void InitDecorateList ()
		{
				GameObject equipCell = Resources.Load ("Perfabs/EquipCell") as GameObject;
		
		
				decorateWear.GetComponent<UpdateEquipWear> ().InitWear ();
		
				for (int i = 0; i < deList.Count; i++) {
						if (deList [i].state == 0) {
								decorateWear.GetComponent<UpdateEquipWear> ().SetWear ("prop" + CommonTools.GetPropResourceID (deList [i].Pathid));
								decorateWear.GetComponent<UpdateEquipWear> ().position = i;
								decorateWear.GetComponent<UpdateEquipWear> ().equip = deList [i];
						} else {
								GameObject temp = Instantiate (equipCell) as GameObject;
				
								temp.GetComponent<UpdateEquipClick> ().panel = gameObject;
								temp.GetComponent<UpdateEquipClick> ().position = i;
								temp.GetComponent<UpdateEquipClick> ().type = 3;
				
								temp.transform.parent = decorateList.transform;
								temp.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
								temp.transform.localPosition = new Vector3 (0, 0, 0);
																
								temp.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().spriteName = "prop" + CommonTools.GetPropResourceID (deList [i].Pathid);
								temp.GetComponent<UpdateEquipClick> ().equip.GetComponent<UISprite> ().MakePixelPerfect ();
				
								equipList.Add (temp);
						}
				}
	
				decorateList.GetComponent<UIGrid> ().Reposition ();
				decorateList.GetComponent<CenterLocked> ().UpdateCellAmount ();
				decorateList.GetComponent<CenterLocked> ().UpdateCellAmount ();
		}

		/// <summary>
		/// Refreshes the per-type bonus rows and the health total from the worn slots, and both
		/// currency labels from Player.
		/// </summary>
		private void InitNumbersLabel ()
		{
				InitEquipAddCardNumbers ();
				InitEquipAddHealthNumber ();
				InitGoldNumber ();
				InitMoneyNumber ();
		}

		/// <summary>
		/// Rows are element types 1 to 5, and columns are attack, defence and hp. Each worn item
		/// adds its eatk, edef and ehp to the row of every element it lists. For example, a weapon
		/// with elements {1,3} and eatk 10 adds 10 attack to rows 0 and 2. Element values outside 1
		/// to 5 would index outside the table.
		/// </summary>
		private void InitEquipAddCardNumbers ()
		{
				int[,] number = new int[5, 3];

				for (int i = 0; i < 5; i++) {
						for (int j = 0; j < 3; j++) {
								number [i, j] = 0;
						}
				}

			
				EquipElement[] es = { weaponWear.GetComponent<UpdateEquipWear> ().equip,
						clothWear.GetComponent<UpdateEquipWear> ().equip,
						decorateWear.GetComponent<UpdateEquipWear> ().equip};

				for (int i = 0; i < 3; i++) {
						int[] types = CommonTools.String2IArray (es [i].Element);

						for (int j = 0; j < types.Length; j++) {
								number [types [j] - 1, 0] += es [i].eatk;
								number [types [j] - 1, 1] += es [i].edef;
								number [types [j] - 1, 2] += es [i].ehp;
						}
				}

				for (int i = 0; i < 5; i++) {
						addNumbers [i].GetComponent<UpdateEquipAddCardNumber> ().SetAddNumber (number [i, 0], number [i, 1], number [i, 2]);
				}
		}

		/// <summary>
		/// Sums the hp of the three worn slots; zero shows "-" rather than "+0".
		/// </summary>
		private void InitEquipAddHealthNumber ()
		{
				int hp = 0;

				EquipElement[] es = { weaponWear.GetComponent<UpdateEquipWear> ().equip,
						clothWear.GetComponent<UpdateEquipWear> ().equip,
						decorateWear.GetComponent<UpdateEquipWear> ().equip};

				for (int i = 0; i < 3; i++) {
						hp += es [i].hp;
				}

				if (hp > 0) {
						healthLabel.GetComponent<UILabel> ().text = "+" + hp;
				} else if (hp == 0) {
						healthLabel.GetComponent<UILabel> ().text = "-";
				} else {
						healthLabel.GetComponent<UILabel> ().text = "-" + (-hp);
				}
		}

		private void InitGoldNumber ()
		{
				// goldNumber caches Player.Vcoin cast to int, and ConsumeGold subtracts from this
				// cache.
				goldNumber = (int)Player.GetInstance ().Vcoin;
				goldLabel.GetComponent<UILabel> ().text = "" + goldNumber;
		}

		private void InitMoneyNumber ()
		{
				// moneyNumber caches Player.Gold for ConsumeMoney.
				moneyNumber = Player.GetInstance ().Gold;
				moneyLabel.GetComponent<UILabel> ().text = "" + moneyNumber;
		}

		public void RefreshMoneyLabel ()
		{
				InitGoldNumber ();
				InitMoneyNumber ();
		}

		//////////////////////////////////////////////////////////////////////////////////
		//
		// || Change equip wear
		//
		//////////////////////////////////////////////////////////////////////////////////

		public void WearEquip (int type, int wear)
		{
				// Flips the state of the item at index wear of the given type, then rebuilds that
				// row and the totals. Types outside 1 to 3 only refresh the totals.
				EquipElement wearEquip;

				switch (type) {
				case 1:
						wearEquip = weList [wear];
						ChangeEquipState (weList, wearEquip);
						ClearEquipList (weaponList);
						InitWeaponList ();
						break;
				case 2:
						wearEquip = ceList [wear];
						ChangeEquipState (ceList, wearEquip);
						ClearEquipList (clothList);
						InitClothList ();
						break;
				case 3:
						wearEquip = deList [wear];
						ChangeEquipState (deList, wearEquip);
						ClearEquipList (decorateList);
						InitDecorateList ();
						break;
				default:
						break;
				}

				InitNumbersLabel ();
		}

		/// <summary>
		/// te is the same object as e, so the state flips between 0 and 1 in place. Remove and Add
		/// move the item to the end of the list, which shifts the indices, so every caller rebuilds
		/// the row right after.
		/// </summary>
		private void ChangeEquipState (List<EquipElement> equipList, EquipElement e)
		{
				EquipElement te = e;
				te.state = (e.state + 1) % 2;

				equipList.Remove (e);
				equipList.Add (te);
		}

		/// <summary>
		/// Swaps the worn item. takeoff and wear are indices into the same type list, and both
		/// items are read before either one is moved; then both states flip.
		/// </summary>
		public void ChangeWear (int type, int takeoff, int wear)
		{
				EquipElement takeOffEquip;
				EquipElement wearEquip;
		
				switch (type) {
				case 1:
						takeOffEquip = weList [takeoff];
						wearEquip = weList [wear];
						ChangeEquipState (weList, takeOffEquip, wearEquip);
						ClearEquipList (weaponList);
						InitWeaponList ();
						break;
				case 2:
						takeOffEquip = ceList [takeoff];
						wearEquip = ceList [wear];
						ChangeEquipState (ceList, takeOffEquip, wearEquip);
						ClearEquipList (clothList);
						InitClothList ();
						break;
				case 3:
						takeOffEquip = deList [takeoff];
						wearEquip = deList [wear];
						ChangeEquipState (deList, takeOffEquip, wearEquip);
						ClearEquipList (decorateList);
						InitDecorateList ();
						break;
				default:
						break;
				}

				InitNumbersLabel ();
		}

		/// <summary>
		/// Children are collected first so destroying them does not disturb the index loop. Destroy
		/// is deferred to the end of the frame, so each child is also reparented to this object at
		/// once. That empties obj immediately and keeps UIGrid.Reposition from laying out the old
		/// cells.
		/// </summary>
		private void ClearEquipList (GameObject obj)
		{
				List<GameObject> goList = new List<GameObject> ();
				for (int i = 0; i < obj.transform.childCount; i++) {
						goList.Add (obj.transform.GetChild (i).gameObject);
				}

				for (int i = 0; i < goList.Count; i++) {
						Destroy (goList [i]);
		
						goList [i].transform.parent = transform;
				}
		}

		/// <summary>
		/// Works like the single-item overload, but both items are removed before either is
		/// re-added, so they end up last in the order takeoff, wear.
		/// </summary>
		private void ChangeEquipState (List<EquipElement> equipList, EquipElement e1, EquipElement e2)
		{
				//e1 takeoff , e2 wear ON
				EquipElement te1 = e1;			

				te1.state = (e1.state + 1) % 2;

				EquipElement te2 = e2;
				
				te2.state = (e2.state + 1) % 2;
				
				equipList.Remove (e1);
				equipList.Remove (e2);
				
				equipList.Add (te1);
				equipList.Add (te2);
		}

		/// <summary>
		/// Deducts n from the cached Vcoin value, updates goldLabel, and writes the result back to
		/// Player.
		/// </summary>
		public void ConsumeGold (int n)
		{
				goldNumber -= n;
				goldLabel.GetComponent<UILabel> ().text = "" + goldNumber;
				Player.GetInstance ().Vcoin = goldNumber;
		}

		/// <summary>
		/// Deducts n from the cached Gold value, updates moneyLabel, and writes the result back to
		/// Player.
		/// </summary>
		public void ConsumeMoney (int n)
		{
				moneyNumber -= n;
				moneyLabel.GetComponent<UILabel> ().text = "" + moneyNumber;
				Player.GetInstance ().Gold = moneyNumber;
		}

		/// <summary>
		/// Finds the item's type in AllList; if Ids repeat, the last match wins. It then removes
		/// the first match from that type list and rebuilds that row. An id not found in AllList
		/// leaves the type at 0, and nothing else happens.
		/// </summary>
		public void ConsumeProp (int id)
		{
				int type = 0;

				for (int i = 0; i < equipData.AllList.Count; i++) {
						if (equipData.AllList [i].Id == id) {
								type = equipData.AllList [i].type;
						}
				}

				switch (type) {
				case 1:
						for (int i = 0; i < weList.Count; i++) {
								if (weList [i].Id == id) {
										weList.RemoveAt (i);
										break;
								}
						}
			
						InitWeaponList ();
						break;
				case 2:
						for (int i = 0; i < ceList.Count; i++) {
								if (ceList [i].Id == id) {
										ceList.RemoveAt (i);
										break;
								}
				
						}
			
						InitClothList ();
						break;
				case 3:
						for (int i = 0; i < deList.Count; i++) {
								if (deList [i].Id == id) {
										deList.RemoveAt (i);
										break;
								}
				
						}
		
						InitDecorateList ();
						break;
				default:
						break;
				}
		}

		//////////////////////////////////////////////////////////////////////////////////
		//
		// || Optional Group
		//
		//////////////////////////////////////////////////////////////////////////////////

		public void ShowOpenTag ()
		{
				// Opens the unlock dialog under Panel_all with OnOpenSure as the confirm callback,
				// and shows the price of the next group.
				var obj = Resources.Load ("Perfabs/OpenTag") as GameObject;
				openwindow = Instantiate (obj) as GameObject;

				Dialog.ShowCommonDialog (openwindow, Panel_all,dialogPanel, gameObject, "OnOpenSure");
		
				openwindow.transform.localPosition = new Vector3 (0, 0, -15);

				// The price depends on how many groups are unlocked: 2 costs 5, 3 costs 25 and 4
				// costs 50. Any other count indexes outside the array.
				int[] money = new int[3]{5,25,50};
				costnow = money[EquipData.GetInstance().UnlockedAmount - 2];

				openwindow.GetComponent<ExtendInfoTag>().InitMoney(costnow, "开启额外一个装备组");


		}

		/// <summary>
		/// Closes the dialog, then checks Player.Vcoin against costnow locally before asking the
		/// server. The price is deducted only after AskForExt succeeds.
		/// </summary>
		private void OnOpenSure ()
		{
				if (Define.DEBUG_LOG) {
						Debug.Log ("愿意开");
				}

				Dialog.DestroyCommonDialog (openwindow);

				openwindow = null;

				if (Player.GetInstance ().Vcoin < costnow) {
						alertDialog = Dialog.ShowContinueDialog ("您的元宝不足…… ", scene, weaponWindowPanel);
				} else {
						StartCoroutine (AskForExt ());
				}
		}

		/// <summary>
		/// Posts an empty form. On res 0, the unlocked count grows by one, costnow is subtracted
		/// from Player.Vcoin, and the weapon window is told the new count, so this relies on the
		/// window created by ShowWeaponWindow still being open. Any other result shows an alert.
		/// </summary>
		IEnumerator AskForExt ()
		{
				Dictionary<string,string> dic = new Dictionary<string, string> ();

				yield return StartCoroutine (HttpRequest.POST (URL.URL_EQUIP_GROUP1, dic));

				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				int res = int.Parse (json ["body"] ["res"].ToString ());
			
				if (res == 0) {
						EquipData.GetInstance ().UnlockedAmount = EquipData.GetInstance ().UnlockedAmount + 1;
						Player.GetInstance ().Vcoin = Player.GetInstance ().Vcoin - costnow;
						weaponWindow.GetComponent<UpdateWeaponWindow> ().ChangeGroup (EquipData.GetInstance ().UnlockedAmount);
				} else {
						alertDialog = Dialog.ShowContinueDialog ("与服务器断开连接", scene, weaponWindowPanel, true);
				}
		}
}
