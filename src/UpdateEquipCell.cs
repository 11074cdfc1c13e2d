/*
 * Drives one equipment slot in a grid. InitEquip fills the icon and the selection frame, and its
 * three-argument form also fills the name, level and grade colour. The click handlers pass the
 * slot's index and equipment to the UpdateEquipSceneControl found on controler.
 */
using UnityEngine;

public class UpdateEquipCell : MonoBehaviour {

	public GameObject selected;
	public GameObject prop;
	public GameObject controler;
	public GameObject name;
	public GameObject level;
	public UILabel namelabel;
	public GameObject empty;
	public int index;
	public MDataEquip mequip;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A null eq hides the icon and shows the empty placeholder. Otherwise the icon sprite becomes
	/// "prop" plus Resource, e.g. Resource 12 gives prop12.
	/// </summary>
	public void InitEquip(MDataEquip eq, bool sel){
		mequip = eq;
		if(eq == null){
			prop.SetActive(false);
			empty.SetActive(true);
			if(sel){
				selected.SetActive(true);
			}else{
				selected.SetActive(false);
			}

		}else{
			prop.SetActive(true);
			empty.SetActive(false);
			prop.GetComponent<UISprite>().spriteName = "prop"+eq.Resource;
			if(sel){
				selected.SetActive(true);
			}else{
				selected.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Unlike the two-argument form, this one never touches empty, and it updates controler, the
	/// name and the level only when eq is not null.
	/// </summary>
	public void InitEquip(MDataEquip eq, bool sel, GameObject ctrl){
		mequip = eq;
		if(eq == null){
			prop.SetActive(false);
			if(sel){
				selected.SetActive(true);
			}else{
				selected.SetActive(false);
			}
		}else{
			prop.SetActive(true);
			prop.GetComponent<UISprite>().spriteName = "prop"+eq.Resource;
			namelabel.text = eq.Name;
			// Level 1 shows nothing and Level 3 shows +2.
			level.GetComponent<UILabel>().text = eq.Level>1?"+"+(eq.Level-1):"";
			controler = ctrl;
			ITools.setLabelGrade(namelabel, eq.Grade);
			if(sel){
				selected.SetActive(true);
			}else{
				selected.SetActive(false);
			}
		}
	}

	public void UpdateSelected(bool isselected){
		if(isselected){
			selected.SetActive(true);
		}else{
			selected.SetActive(false);
		}
	}

	/// <summary>
	/// controler must be assigned beforehand, either in the inspector or through the three-argument
	/// InitEquip. An empty slot (null mequip) is reported and then also triggers OnChangeClick.
	/// </summary>
	void CellClick(){
		controler.GetComponent<UpdateEquipSceneControl>().OnEquipSelected(index, mequip);
		if(mequip == null){
			controler.GetComponent<UpdateEquipSceneControl>().OnChangeClick();
		}
	}

	/// <summary>
	/// Reports mequip, which may be null, as the chosen available equipment.
	/// </summary>
	void SelectClick(){
		controler.GetComponent<UpdateEquipSceneControl>().OnAvaliableEquipSelected(mequip);
	}
}
