/*
 * Shows a target equipment in the smelting window and lets the player pick another item as
 * material to add an element to it. Setting EquipInfo draws the target's type icons and up to
 * three nonzero stats. EquipName reads equipInfo.quality, so it has to be set after EquipInfo. The
 * candidate materials live in equipList and are turned into grid cells by InitEquipList on every
 * enable and after each change. ResetEquipList picks them from EquipData. The smelt buttons check
 * the material and the currency, then open the attribute dialog, and SmeltEquip applies a result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpdateSmeltWindow : MonoBehaviour {

	public GameObject scene;
	public GameObject dialogPanel;
	public GameObject selectAttributeDialogPanel;
	public GameObject ui;
	private EquipElement			equipInfo;
	private string					equipSpriteName;
	private string					equipName;
	private string					equipType;
	private int 					attributeName;
	/// <summary>
	/// Stat values for the three number slots; a value of zero hides its slot.
	/// </summary>
	private int[]					attributeNumber 		= new int[3]; 
	public GameObject[]				equipTypeObj			= new GameObject[5];
	public GameObject[]				attributeNameObj		= new GameObject[3];
	public GameObject[]				attributeNumberObj		= new GameObject[3];
	public GameObject				equipMateria;
	public GameObject				equipEnd;
	public GameObject				equipEndBg;
	public GameObject				nameObj;
	public GameObject				dragPanel;
	public GameObject				dragObject;
	public GameObject				panel;
	public GameObject				equipSelect;
	public GameObject				information;
	/// <summary>
	/// Candidate material items. materias holds the cell objects built from them, one per entry and
	/// in the same order.
	/// </summary>
	private List<EquipElement>		equipList				= new List<EquipElement>();
	private List<GameObject>		materias				= new List<GameObject>();
	public GameObject[]				chanceLabel				= new GameObject[2];

	/// <summary>
	/// Rebuilds the cells each time the window is shown, so changes made to equipList while it was
	/// hidden appear on the next enable.
	/// </summary>
	void OnEnable() {
		
		InitEquipList();
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public EquipElement EquipInfo{
		get { 
			return equipInfo; 
		}
		set { 
			equipInfo = value;
			EquipType = equipInfo.Element;	
			
			
			// EquipType has already redrawn the five type icons from Element at this point.
			int[] att = new int[4]{ equipInfo.hp, equipInfo.eatk, equipInfo.edef, equipInfo.ehp};
			int[] nattr = new int[3]{0,0,0};
			int index=0;
			// Stats are scanned in the order hp, eatk, edef, ehp, and the first three nonzero ones
			// fill the slots in order. For example, hp 0, eatk 12, edef 0, ehp 5 gives values {12,
			// 5, 0}, name sprites u_label_218 and u_label_220 in slots 0 and 1, and slot 2 hidden.
			for(int i=0; i<4 && index<nattr.Length;i++){
				if(att[i]!=0){
					nattr[index]=att[i];
					AttributeName = i;
					SetEquipAttributeName(attributeName, index);
					index++;
				}
			}
			AttributeNumber = nattr;
			
			
		}
	}
	
	public String EquipSpriteName{
		get{ 
			return equipSpriteName; 
		}
		set { 
			equipSpriteName = value;
			// An empty name hides the result icon instead of assigning a blank sprite.
			if ( equipSpriteName.Equals( String.Empty ) ) {
				equipEnd.SetActive( false );
				return;
			}
			else {
				equipEnd.SetActive( true );
				equipEnd.GetComponent<UISprite>().spriteName = equipSpriteName;
				equipEnd.GetComponent<UISprite>().MakePixelPerfect();
			}
			
			
		}
	}
	
	public String EquipName{
		get { return equipName; }
		set { 
			equipName = value;
			SetEquipName(equipName);
			
			
		}
	}
	
	void SetEquipName(string name){
		nameObj.GetComponent<UILabel>().text = name;
		
		// The colour comes from equipInfo.quality, so EquipInfo has to be set before this runs.
		ITools.setLabelGrade(nameObj.GetComponent<UILabel>(), equipInfo.quality);
	}
	
	int AttributeName{
		get { return attributeName; }
		set { attributeName = value;  }
	}
	/// <summary>
	/// Maps stat index a (0 hp, 1 eatk, 2 edef, 3 ehp, in EquipInfo's order) to its label sprite in
	/// the given slot. It then hides every slot after that one, so the last call leaves only the
	/// filled slots visible.
	/// </summary>
	void SetEquipAttributeName(int a, int index){
		string[] attrname = new string[4]{ "u_label_217", "u_label_218", "u_label_219", "u_label_220"};
		attributeNameObj[index].SetActive(true);
		attributeNameObj[index].GetComponent<UISprite>().spriteName = attrname[a];
		attributeNameObj[index].GetComponent<UISprite>().MakePixelPerfect();
		if(index<2){
			for(int i=index+1;i<3;i++){
				attributeNameObj[i].SetActive(false);
			}
		}	
	}
	
	int[] AttributeNumber{
		get { return attributeNumber; }
		set { 
			for(int i=0;i<3;i++){
				attributeNumber = value;
			}
			SetAttributeNumber(AttributeNumber);
		}
	}
	
	/// <summary>
	/// Only positive values are shown, with a leading +. Zero and negative values hide the slot.
	/// </summary>
	void SetAttributeNumber(int[] n){
		for(int i=0; i<3;i++){
			if (n[i]>0){
				attributeNumberObj[i].SetActive(true);
				attributeNumberObj[i].GetComponent<UILabel>().text = "+"+n[i];
			}else{
				attributeNumberObj[i].SetActive(false);
			}
		}
	}
	
	string EquipType{ 
		get { return equipType; }
		set { 
			equipType = value;
			
			int[] type = CommonTools.String2IArray(equipType);
			SetTypePicture(type);
		}
	}
	
	/// <summary>
	/// Each of the five icons gets an odd sprite number when its type is listed and an even one
	/// otherwise. Icon i uses u_label_20 followed by 2(i+1)-1 or 2(i+1), and the fifth icon's off
	/// state is u_label_210. For example, t = {2, 5} gives 202, 203, 206, 208, 209.
	/// </summary>
	void SetTypePicture( int[] t ){
		// An empty list draws every icon in its off state.
		if(t.Length==0)
		{
			for(int i=0;i<5;i++)
			{
				if(i==4)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_2"+2*(i+1);
					equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
					continue;
				}
				
				equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20"+2*(i+1);
				equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
			}
			return;
		}
		
		for(int i=0; i<5;i++){

			// A match breaks out of the loop and leaves the odd sprite. A non-match writes the
			// even sprite, which a later matching entry overwrites. So the final sprite depends
			// only on whether any entry equals i+1.
			for(int j=0;j<t.Length;j++)
			{
				
				if(i==t[j]-1)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20"+(2*(i+1)-1);
					equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
					break;
				}
				
				if(i==4)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_2"+2*(i+1);
					equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
					continue;
				}
				
				equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20"+2*(i+1);
				equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
			}
		}
	}
	
	public void AddEquip(EquipElement e){
		
		equipList.Add(e);
	}
	
	public void RemoveEquip(EquipElement e){
		
		equipList.Remove(e);
	}
	
	public void ClearEquip(){
		
		equipList.Clear();
	}
	
	void InitEquipList(){
		GameObject obj = Resources.Load("Perfabs/EquipCell(Smelt)") as GameObject;
		// Old cells are moved under this window before Destroy because Unity removes destroyed
		// objects only at the end of the frame. If they stayed under dragObject, the cell count
		// and the grid layout below would still include them.
		for (int i = 0; i < materias.Count; i++) {
			if (materias[i] == null) continue;
			
			materias[i].transform.parent = transform;
			UnityEngine.GameObject.Destroy(materias[i]);
			materias[i] = null;
		}
		materias.Clear();
		for (int i = 0; i < equipList.Count; i++) {
			GameObject temp = UnityEngine.GameObject.Instantiate(obj) as GameObject;
			temp.transform.parent = dragObject.transform;
			temp.transform.localScale = new Vector3(1, 1, 1);
			temp.transform.localPosition = new Vector3(0,0,0);
			// The icon sprite is prop plus the resource id looked up from the item's Pathid.
			temp.GetComponent<UpdateEquipCellSmelt>().equip.GetComponent<UISprite>().spriteName = "prop" + CommonTools.GetPropResourceID(equipList[i].Pathid);
			temp.GetComponent<UpdateEquipCellSmelt>().equip.GetComponent<UISprite>().MakePixelPerfect();
			temp.GetComponent<UpdateEquipCellSmelt>().equipInfo = equipList[i];
			temp.GetComponent<UpdateEquipCellSmelt>().panel = panel;
			temp.GetComponent<UpdateEquipCellSmelt>().panelInfo = information;
			temp.GetComponent<UpdateEquipCellSmelt>().equipSelect = equipSelect;
			materias.Add(temp);
		}
		// This runs only after every cell exists, so the centring component and UIGrid see the new
		// count and layout.
		dragObject.GetComponent<CenterLocked>().UpdateCellAmount();
		dragObject.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// A candidate must be a different item, have as many parsed Element entries as the target,
	/// have a different Element string and have an empty states. For example, a target with two
	/// entries lists only other two-entry items whose Element text differs.
	/// </summary>
	void ResetEquipList(){
		ClearEquip();
		for(int i=0; i<EquipData.GetInstance().AllList.Count;i++){
			if((EquipData.GetInstance().AllList[i].Id!=equipInfo.Id)
			   && (CommonTools.String2IArray(EquipData.GetInstance().AllList[i].Element).Length==CommonTools.String2IArray(equipInfo.Element).Length)
			   && !(EquipData.GetInstance().AllList[i].Element.Equals(equipInfo.Element))
			   && (EquipData.GetInstance().AllList[i].states.Equals(String.Empty))){
				AddEquip(EquipData.GetInstance().AllList[i]);
			}
		}		
		InitEquipList();
	}
	
	/// <summary>
	/// An eoff Id of -1 means the slot held no material, so nothing goes back into the list. The
	/// chosen item always leaves the list, and the cells are rebuilt.
	/// </summary>
	public void ChangeMateria(EquipElement eoff, EquipElement eselect){
		if(eoff.Id != -1){
			AddEquip(eoff);
		}
		RemoveEquip(eselect);
		InitEquipList();
	}
	
	public void ClearEquipObject(){
		// Children are copied into a list first because reparenting each one changes dragObject's
		// childCount and child indexes during the loop.
		List<GameObject> temp = new List<GameObject>();
		for (int i = 0; i < dragObject.transform.childCount; i++) {
    		temp.Add(dragObject.transform.GetChild(i).gameObject);
		} 
		for(int i=0;i<temp.Count;i++){
			temp[i].transform.parent = dragPanel.transform;
			UnityEngine.Object.Destroy(temp[i]);
		}
	}
	
	void OnGoldSmeltButton(){
		// Vcoin payment needs a chosen material and at least 10 Vcoin. Each failed check shows a
		// notice and stops before the dialog opens.
		if(!equipMateria.GetComponent<UpdateEquipSelectSmelt>().hasEquip){
			Dialog.ShowContinueDialog("请选择用以熔炼的材料！", scene, dialogPanel);
			return;
		}

		if(Player.GetInstance().Vcoin < 10){
			Dialog.ShowContinueDialog("元宝不足！", scene, dialogPanel);
			return;
		}
		
		ShowSelectAttributeDialog(true);
	
	}
	
	/// <summary>
	/// Gold payment needs a chosen material and at least 2000 Gold.
	/// </summary>
	void OnMoneySmeltButton(){
		if(!equipMateria.GetComponent<UpdateEquipSelectSmelt>().hasEquip){
			Dialog.ShowContinueDialog("请选择用以熔炼的材料！", scene, dialogPanel);
			return;
		}
		
		if(Player.GetInstance().Gold < 2000){
			Dialog.ShowContinueDialog("金钱不足！", scene, dialogPanel);
			return;
		}
		ShowSelectAttributeDialog(false);
	}
	
	/// <summary>
	/// Gives the dialog the target as EquipToInfo, the material as EquipInfo, the material slot's
	/// sprite name as EquipName, and the pay type. The dialog's OnSelectOKButton is the confirm
	/// callback.
	/// </summary>
	void ShowSelectAttributeDialog(bool isGold){
		GameObject o = Resources.Load("Perfabs/SelectAttributeDialog") as GameObject;
		GameObject e = UnityEngine.GameObject.Instantiate(o) as GameObject;
		e.GetComponent<UpdateSelectAttributeDialog>().scene 			= scene;
		e.GetComponent<UpdateSelectAttributeDialog>().dialogPanel		= dialogPanel;
		e.GetComponent<UpdateSelectAttributeDialog>().smeltWindow		= gameObject;
		e.GetComponent<UpdateSelectAttributeDialog>().ui				= ui;
		e.GetComponent<UpdateSelectAttributeDialog>().EquipToInfo		= equipInfo;
		e.GetComponent<UpdateSelectAttributeDialog>().EquipInfo			= equipMateria.GetComponent<UpdateEquipSelectSmelt>().equipInfo;
		e.GetComponent<UpdateSelectAttributeDialog>().isGoldPay			= isGold;
		e.GetComponent<UpdateSelectAttributeDialog>().EquipName 		= equipMateria.GetComponent<UISprite>().spriteName;
		Dialog.ShowCommonDialog(e, scene, selectAttributeDialogPanel, e, "OnSelectOKButton");
	}
	
	/// <summary>
	/// On success, the element number and a comma are appended to Element, e.g. 4 turns "2," into
	/// "2,4,", and the icons are redrawn. In either case the result goes to UpdateEquipUI, the
	/// material slot is cleared and the candidate list is rebuilt, which then filters by the new
	/// entry count.
	/// </summary>
	public void SmeltEquip(int element, bool success){
		if(success){
			string ele = equipInfo.Element + element + ",";
			int[] type = CommonTools.String2IArray(ele);
			SetTypePicture(type);
			equipInfo.Element = ele;
		}
		
		ui.GetComponent<UpdateEquipUI>().SmeltEquip(equipInfo, equipMateria.GetComponent<UpdateEquipSelectSmelt>().equipInfo, success);
		equipMateria.GetComponent<UpdateEquipSelectSmelt>().equipInfo = null;
		equipMateria.GetComponent<UpdateEquipSelectSmelt>().ResetEquipSelect();
		ResetEquipList();
		ui.GetComponent<UpdateEquipUI>().ForbidScene();

	}
}
