/*
 * Shows a dialog for choosing which of five attributes to smelt from the item in EquipInfo onto
 * the item in EquipToInfo. Setting EquipInfo marks the attributes that item lists as selectable,
 * and clicks reach ChangeAttribute through UpdateSelectAttributeElement. OnSelectOKButton sends
 * AskForSmelt only when the chosen attribute is not already on the target. The reply goes to
 * UpdateSmeltWindow.SmeltEquip, and the dialog is then closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateSelectAttributeDialog : MonoBehaviour {
	
	//游戏主界面
	public GameObject scene;
	//提示框界面
	public GameObject dialogPanel;
	//熔炼界面
	public GameObject smeltWindow;
	//升级界面
	public GameObject ui;
	//提示框
	private GameObject noticeDialog;
	private GameObject alertDialog;
	//装备选择框
	public GameObject equipSelect;
	//确认按钮
	public GameObject okButton;
	//被熔炼的装备
	private EquipElement equipToInfo;
	//使用玉玺
	private EquipElement equipInfo;
	private string equipName;
	//装备属性选择
	public GameObject[] equipAttributeArray = new GameObject[5];
	public GameObject[] equipAttributeArrayBg = new GameObject[5];
	//是否可选中
	bool[] isAttributeActive = new bool[5];
	//现在选中
	public int currentSelectID;
	//判断是否金币支付
	public bool isGoldPay;
	
	// Use this for initialization
	void OnEnable () {
		currentSelectID = -1;
		okButton.GetComponent<UpdateCommonDialogButton>().enabled = false;
		// OnEnable clears every selectable flag, so EquipInfo must be assigned after the dialog is
		// enabled for any attribute to be selectable.
		for(int i = 0;i < 5;i++)
		{
			isAttributeActive[i] = false;
		}
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//获得熔炼装备
	public EquipElement EquipToInfo
	{
		get { return equipToInfo; }
		set 
		{ 
			equipToInfo = value;
		}
	}
	
	//获得玉玺装备
	public EquipElement EquipInfo
	{
		get { return equipInfo; }
		set 
		{ 
			equipInfo = value;  
			// Besides redrawing, this marks each listed attribute as selectable; flags are only
			// ever set to true here.
			SetEquipAttribute(equipInfo.Element);
		}
	}
	
	//获得装备图片
	public string EquipName
	{
		get { return equipName; }
		set 
		{
			equipName = value;
			equipSelect.GetComponent<UISprite>().spriteName = value;
		}
	}
	
	//设置装备属性
	public void SetEquipAttribute(string element)
	{
		int[] attri = CommonTools.String2IArray(element);
		SetAttributePicture(attri);
	}
	
	
	
	void SetAttributePicture(int[] t)
	{
		if(t.Length == 0)
		{
			for(int i = 0;i < 5;i++)
			{
				if(i == 4)
				{
					equipAttributeArray[i].GetComponent<UISprite>().spriteName = "u_label_2" + 2 * (i + 1);
				}
				else
				{
					equipAttributeArray[i].GetComponent<UISprite>().spriteName = "u_label_20" + 2 * (i + 1);
				}
			}
		}
		for(int i = 0;i < 5;i++)
		{
			for(int n = 0; n < t.Length;n++)
			{
				// Same picture rules as the reset window, and a listed number also sets its flag.
				// Example element {1,4}: slots 0 and 3 become selectable, while the rest keep even
				// sprites and stay false.
				if(i == t[n] - 1)
				{
					equipAttributeArray[i].GetComponent<UISprite>().spriteName = "u_label_20" + (2 * (i + 1) - 1);
					isAttributeActive[i] = true;
					break;
				}
				else if(i == 4)
				{
					equipAttributeArray[i].GetComponent<UISprite>().spriteName = "u_label_2" + 2 * (i + 1);
				}
				else 
				{
					equipAttributeArray[i].GetComponent<UISprite>().spriteName = "u_label_20" + 2 * (i + 1);
				}
			}
		}
		
	}
	
	//改变选择属性
	public void ChangeAttribute(int id)
	{
		//如果是已经选中的属性再次选中
		if(id == currentSelectID)
		{
			// The selected attribute clicked again is deselected, and the OK button is turned off.
			DisselectAttribute(id);
			okButton.GetComponent<UpdateCommonDialogButton>().enabled = false;
		}
		//如果是装备可拥有的属性
		else if(isAttributeActive[id - 1])
		{
			//如果之前没有选中
			if(currentSelectID == -1)
			{
				SelectAttribute(id);
			}
			//如果之前已经选中另一个属性
			else
			{
				// Switching hides the old highlight before showing the new one. Ids not marked
				// selectable skip both branches and keep the current choice.
				DisselectAttribute(currentSelectID);
				SelectAttribute(id);
			}
		}
		int[] currentEquipAttri = CommonTools.String2IArray(equipToInfo.Element);
		// An empty target list counts as not holding the attribute, as in OnSelectOKButton.
		if(currentEquipAttri.Length == 0)
		{
			okButton.GetComponent<UpdateCommonDialogButton>().enabled = false;
		}
		for(int i = 0;i < currentEquipAttri.Length;i++)
		{
			if(currentEquipAttri[i] == currentSelectID)
			{
				okButton.GetComponent<UpdateCommonDialogButton>().enabled = false;
				break;
			}
			else if(i == currentEquipAttri.Length - 1)
			{
				okButton.GetComponent<UpdateCommonDialogButton>().enabled = false;
			}
		}
	}
	
	//选中
	void SelectAttribute(int id)
	{

		// Selecting is the step that turns the OK button on.
		okButton.GetComponent<UpdateCommonDialogButton>().enabled = true;
		equipAttributeArrayBg[id - 1].SetActive(true);
		currentSelectID = id;
	}
	
	//取消选中
	void DisselectAttribute(int id)
	{
		equipAttributeArrayBg[id - 1].SetActive(false);
		currentSelectID = -1;
	}
	
	
	
	//确认洗练按钮
	void OnSelectOKButton()
	{
		if(currentSelectID == -1)
		{
			Dialog.ShowContinueDialog("请选择你想要熔炼的属性！", scene, dialogPanel);
		}
		else 
		{
			int[] currentEquipAttri = CommonTools.String2IArray(equipToInfo.Element);
			// The request is sent only when the chosen attribute is not already on equipToInfo. An
			// empty target list sends it directly.
			if(currentEquipAttri.Length == 0)
			{
				StartCoroutine(AskForSmelt());
			}
			for(int i = 0;i < currentEquipAttri.Length;i++)
			{
				// A match shows a notice and stops; reaching the last element without one sends
				// the request.
				if(currentEquipAttri[i] == currentSelectID)
				{
					Dialog.ShowContinueDialog("装备已拥有该属性，请重新选择！", scene, dialogPanel);
					break;
				}
				else if(i == currentEquipAttri.Length - 1)
				{
					StartCoroutine(AskForSmelt());
				}
			}
		}
	}
	
	IEnumerator AskForSmelt()
	{
		Dictionary<string,string> dic = new Dictionary<string, string>();
		dic.Add("id",string.Empty + equipToInfo.Id);
		dic.Add("iduseequip",string.Empty + equipInfo.Id);
		// pay is 2 for gold and 1 otherwise.
		if(isGoldPay)
		{
			dic.Add("pay",string.Empty+2);
		}
		else
		{
			dic.Add("pay",string.Empty+1);
		}
		dic.Add("element",string.Empty + currentSelectID);

		yield return StartCoroutine(HttpRequest.POST(URL.URL_EQUIP_SMELT1, dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		
		// The cost of 10 gold or 2000 money is taken locally before res is read, so it applies to
		// every reply.
		if(isGoldPay)
		{
			ui.GetComponent<UpdateEquipUI>().ConsumeGold(10);
		}
		else
		{
			ui.GetComponent<UpdateEquipUI>().ConsumeMoney(2000);
		}
		int res = int.Parse(json["body"]["res"].ToString());
		//0是熔炼成功,1或7是熔炼失败
		if(res == 0)
		{
			// res 0 is success, and 1 or 7 is a failure with a notice; any other value is treated
			// as a lost connection. Every branch closes this dialog.
			smeltWindow.GetComponent<UpdateSmeltWindow>().SmeltEquip(currentSelectID, true);
			Dialog.DestroyCommonDialog(this.gameObject);
		}
		else if(res == 1 || res ==7)
		{
			smeltWindow.GetComponent<UpdateSmeltWindow>().SmeltEquip(currentSelectID, false);
			Dialog.DestroyCommonDialog(this.gameObject);
			alertDialog = Dialog.ShowContinueDialog("熔炼失败！", scene, dialogPanel);
		}
		else
		{
			smeltWindow.GetComponent<UpdateSmeltWindow>().SmeltEquip(currentSelectID, false);
			Dialog.DestroyCommonDialog(this.gameObject);
			alertDialog = Dialog.ShowContinueDialog("与服务断开连接", scene, dialogPanel, true);
		}
	}
	
	void OnFailedAlertOK()
	{
		// Closes both the failure alert and this dialog.
		Dialog.DestroyAlertDialog(alertDialog);
		Dialog.DestroyCommonDialog(this.gameObject);
	}
}
