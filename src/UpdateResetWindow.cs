/*
 * Runs the attribute reset window for one equipment item. Callers assign EquipInfo, which fills
 * the type row and up to three stat labels, and then EquipName, whose label grade reads
 * equipInfo.quality. The player picks one of five slots through OnAttribute1 to OnAttribute5, and
 * only slots listed in the item's element string can be picked. OnResetButton checks the choice
 * and the payment before starting AskForReset. payType, set in OnEnable, tells the server to take
 * a stone or 20 coins and decides the local deduction after success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateResetWindow : MonoBehaviour {
	
	//游戏主界面
	public GameObject scene;
	//提示框界面
	public GameObject dialogPanel;
	//背包UI界面
	public GameObject uiPanel;
	//提示框
	public GameObject dialog;
	//装备
	private EquipElement equipInfo;
	private string equipSpriteName;
	private string equipName;
	private string equipType;
	//装备的属性名称
	private int attributeName;
	
	//装备信息
	public GameObject equipEnd;
	public GameObject equipEndBg;
	public GameObject nameObj;
	
	public GameObject[] attriButton = new GameObject[5];
	public GameObject[] attriFrame = new GameObject[5];
	public int currentAttribute = -1;
	private int[] attributeNumber = new int[3];
	public GameObject[] equipTypeObj = new GameObject[5];
	public GameObject[] attributeNameObj = new GameObject[3];
	public GameObject[] attributeNumberObj = new GameObject[3];
	
	//是否是金币重置
	private int payType;
	//金币重置按钮
	public GameObject moneyResetLayer;
	public GameObject propResetLayer;

	// Use this for initialization
	void OnEnable () {
		// Hides all five selection frames each time the window opens.
		ChangeAttribute(-1);
		
		List<Prop> propList = Package.GetInstance().prop_store;
		int amount = 0;
		for(int i = 0;i < propList.Count;i++)
		{
			// Only the first stored prop with Id4excel 104 is counted. Any in stock selects
			// payType 1; otherwise payType 2.
			if(propList[i].Id4excel == 104)
			{
				amount = propList[i].Amount;
				break;
			}
		}
		
		if(amount > 0)
		{
			propResetLayer.SetActive(true);
			moneyResetLayer.SetActive(false);
			payType = 1;
		}
		else
		{
			propResetLayer.SetActive(false);
			moneyResetLayer.SetActive(true);
			payType = 2;
		}
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//点击属性1
	void OnAttribute1()
	{
		ChangeAttribute(1);
	}
	//点击属性2
	void OnAttribute2()
	{
		ChangeAttribute(2);
	}
	//点击属性3
	void OnAttribute3()
	{
		ChangeAttribute(3);
	}
	//点击属性4
	void OnAttribute4()
	{
		ChangeAttribute(4);
	}
	//点击属性5
	void OnAttribute5()
	{
		ChangeAttribute(5);
	}
	
	//改变装备属性属性属性
    void ChangeAttribute(int i)
    {
		// Out-of-range values such as -1 clear every frame. A slot whose frame is already shown
		// returns here, so a second click never reaches SelectAttribute.
		if(i < 1 || i > 5)
		{
			for(int m = 0;m < 5;m++)
			{
				attriFrame[m].SetActive(false);
			}
		}
		else if(attriFrame[i-1].activeInHierarchy)
			return;
		
		// i goes on only if it appears in the equipType list; with an empty list the loop never
		// runs and any i reaches SelectAttribute. Example: a list of {1,3} lets 3 through and
		// stops 2 at the last index.
		int[] t = CommonTools.String2IArray(equipType);
		//装备的类型不可洗练
		for(int m = 0;m < t.Length;m++)
		{
			if(i == t[m])
			{
				break;
			}
			else if(m == t.Length - 1)
			{
				return;
			}
		}
        SelectAttribute(i);
    }
	
	//选中某个属性
	void SelectAttribute(int i)
	{
		// Works as a toggle. A new i moves the highlight (current 2, i 4 hides frame 2 and shows
		// frame 4); the same i, or an out-of-range i, leaves currentAttribute at -1.
		if(i != currentAttribute)
		{
			if(currentAttribute != -1)
				attriFrame[currentAttribute - 1].SetActive(false);
			//如果i不正确
			if(i > 5 || i < 1)
			{
				currentAttribute = -1;
			}
			//如果i正确
			else
			{
				attriFrame[i - 1].SetActive(true);
				currentAttribute = i;
			}
		}
		//如果是已经选中的状态再次选择
		else
		{
			if(currentAttribute != -1)
			{
				attriFrame[currentAttribute - 1].SetActive(false);
				currentAttribute = -1;
			}
		}
	}
	
	//装备的某个属性可选
    void SelectAttributeOld(int i)
    {
        // Builds sprite names from a prefix and a number: slot i gets 2i-1 for normal and hover
        // and 2i for pressed. Example i 2: 'u_label_203' and 'u_label_204'; i 5 gives
        // 'u_label_209' and 'u_label_210'.
        string grayName = string.Empty;
        string lightName = string.Empty;
        if (i < 5)
        {
            grayName = "u_label_20";
            lightName = "u_label_20";
        }
        if (i == 5)
        {
            grayName = "u_label_20";
            lightName = "u_label_2";
        }
        if (i > 5)
        {
            grayName = "u_label_2";
            lightName = "u_label_2";
        }
        attriButton[i - 1].GetComponent<UISprite>().spriteName = grayName + (i * 2 - 1);
        attriButton[i - 1].GetComponent<UIImageButton>().normalSprite = grayName + (i * 2 - 1);
        attriButton[i - 1].GetComponent<UIImageButton>().hoverSprite = grayName + (i * 2 - 1);
        attriButton[i - 1].GetComponent<UIImageButton>().pressedSprite = lightName + i * 2;
        NGUITools.SetActive(attriFrame[i - 1], true);
    }
	
	//装备的某个属性可选
    void DisselectAttributeOld(int i)
    {
        // The reverse of SelectAttributeOld: 2i becomes the normal sprite, 2i-1 the pressed one,
        // and the frame is hidden. Example i 5: 'u_label_210' normal, 'u_label_209' pressed.
        string grayName = string.Empty;
        string lightName = string.Empty;
        if (i < 5)
        {
            grayName = "u_label_20";
            lightName = "u_label_20";
        }
        if (i == 5)
        {
            grayName = "u_label_2";
            lightName = "u_label_20";
        }
        if (i > 5)
        {
            grayName = "u_label_2";
            lightName = "u_label_2";
        }
        attriButton[i - 1].GetComponent<UISprite>().spriteName = grayName + i * 2;
        attriButton[i - 1].GetComponent<UIImageButton>().normalSprite = grayName + i * 2;
        attriButton[i - 1].GetComponent<UIImageButton>().hoverSprite = grayName + i * 2;
        attriButton[i - 1].GetComponent<UIImageButton>().pressedSprite = lightName + (i * 2 - 1);
        NGUITools.SetActive(attriFrame[i - 1], false);
    }
	
	//装备信息
	public EquipElement EquipInfo
	{
		get { return equipInfo; }
		set 
		{ 
			equipInfo = value;  
			// Setting EquipType first redraws the five type pictures from the element string.
			EquipType = equipInfo.Element;
			// Index order hp, eatk, edef, ehp matches sprites u_label_217 to 220. Non-zero values
			// are packed into three slots. Example: 0, 5, 0, 8 gives slot 0 eatk "+5", slot 1 ehp
			// "+8", slot 2 hidden. A fourth non-zero value is left out.
			int[] p = new int[]{equipInfo.hp,equipInfo.eatk,equipInfo.edef,equipInfo.ehp};
			int[] attributeNumberTemp = new int[3];
			int k = 0;
			for(int i = 0;i < 4 && k < attributeNumberTemp.Length;i++)
			{
				// A negative value still gets its name sprite here, but SetAttributeNumber hides
				// its number because only values above zero are shown.
				if(p[i] != 0)
				{
					attributeNumberTemp[k] = p[i];
					AttributeName = i;
					SetEquipAttributeName(attributeName, k);
					k++;
				}
			}
			AttributeNumber = attributeNumberTemp;
		}
	}
	
	//装备图片
	public string EquipSpriteName
	{
		get { return equipSpriteName; }
		set 
		{
			equipSpriteName = value;
			// An empty name hides the equipment picture rather than showing a blank sprite.
			if(equipSpriteName.Equals(string.Empty))
			{
				equipEnd.SetActive(false);
			}
			else
			{
				equipEnd.SetActive(true);
				equipEnd.GetComponent<UISprite>().spriteName = equipSpriteName;
			}
		}
	}
	
	//装备名称
	public string EquipName
	{
		get { return equipName; }
		set 
		{
			equipName = value;
			SetEquipName(equipName);
		}
	}
	void SetEquipName(string name)
	{
		nameObj.GetComponent<UILabel>().text = name;
		// Reads equipInfo.quality, so EquipInfo must be assigned before EquipName.
		ITools.setLabelGrade(nameObj.GetComponent<UILabel>(),equipInfo.quality);
	}
	int AttributeName
	{
		get { return attributeName; }
		set { attributeName = value; }
	}
	void SetEquipAttributeName(int a,int index)
	{
		string[] spriteName = new string[]{"u_label_217","u_label_218","u_label_219","u_label_220"};
		attributeNameObj[index].SetActive(true);
		attributeNameObj[index].GetComponent<UISprite>().spriteName = spriteName[a];
		attributeNameObj[index].GetComponent<UISprite>().MakePixelPerfect();
		// Each placed name hides every slot after it, so only the filled slots stay visible.
		// Example: a single non-zero stat leaves slots 1 and 2 hidden.
		if(index < 2)
		{
			for(int i = index + 1;i < 3;i++)
			{
				attributeNameObj[i].SetActive(false);
			}
		}
	}
	int[] AttributeNumber
	{
		get {return attributeNumber;}
		set 
		{
			for(int i = 0;i < 3;i++)
			{
				attributeNumber = value;
			}
			// Stores the array itself and redraws the three number labels from it.
			SetAttributeNumber(AttributeNumber);
		}
	}
	void SetAttributeNumber(int[] n)
	{
		for(int i = 0;i < 3;i++)
		{
			if(n[i] > 0)
			{
				attributeNumberObj[i].SetActive(true);
				attributeNumberObj[i].GetComponent<UILabel>().text = "+" + n[i];
			}
			else
			{
				attributeNumberObj[i].SetActive(false);
			}
		}
	}
	string EquipType
	{
		get {return equipType;}
		set
		{
			equipType = value;
			int[] t =CommonTools.String2IArray(equipType);
			SetTypePicture(t);
		}
	}
	void SetTypePicture(int[] t)
	{
		// With an empty list every slot gets its unselected picture here, since the inner loop
		// below never runs.
		if(t.Length == 0)
		{
			for(int i = 0;i < 5;i++)
			{
				if(i == 4)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_2" + 2 * (i + 1);
				}
				else
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20" + 2 * (i + 1);
				}
			}
		}
		// For slot i, a listed number i+1 gives the odd sprite 2(i+1)-1; otherwise the slot gets
		// the even one, and slot 4 uses the 'u_label_2' prefix. Example t {2}: slot 0
		// 'u_label_202', slot 1 'u_label_203', slot 4 'u_label_210'.
		for(int i = 0;i < 5;i++)
		{
			for(int n = 0; n < t.Length;n++)
			{
				if(i == t[n] - 1)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20" + (2 * (i + 1) - 1);
					break;
				}
				else if(i == 4)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_2" + 2 * (i + 1);
				}
				else 
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20" + 2 * (i + 1);
				}
			}
		}
		
	}
	
	//确认按钮
	void OnResetButton()
	{
		int[] t = CommonTools.String2IArray(EquipType);
		// Five listed attributes leave nothing to reset. The 20-coin balance check applies only
		// when payType is 2.
		if(t.Length == 5)
		{
			dialog = Dialog.ShowContinueDialog("该装备属性已满，无法洗练！",scene, dialogPanel);
		}
		else if(currentAttribute < 1 || currentAttribute > 5)
		{
			dialog = Dialog.ShowContinueDialog("请选择你想要重置的属性！",scene, dialogPanel);
		}
		else if(payType == 2 && Player.GetInstance().Vcoin < 20)
		{
			dialog = Dialog.ShowContinueDialog("元宝不足",scene,dialogPanel);
			return;
		}
		else
		{
			StartCoroutine(AskForReset());
		}
	}
	
	IEnumerator AskForReset()
	{
		Dictionary<string,string> dic = new Dictionary<string, string>();
		// Posts the item id, the chosen slot number and payType.
		dic.Add("id",string.Empty + equipInfo.Id);
		dic.Add("element",string.Empty + currentAttribute);
		dic.Add("pay",string.Empty + payType);

		yield return StartCoroutine(HttpRequest.POST(URL.URL_EQUIP_RESET1, dic));
		// The reply is read from HttpRespone.respone once the POST coroutine has finished.
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);

		int res = int.Parse(json["body"]["res"].ToString());

		if(res == 0)
		{
			// The server's new element string replaces equipType, which redraws the type row, and
			// is stored in EquipData before the list is refreshed.
			EquipType = json["body"]["element"].ToString();
			EquipData.GetInstance().ResetEquip(equipInfo.Id,EquipType);
			uiPanel.GetComponent<UpdateEquipUI>().RefreshList(equipInfo);
			
			uiPanel.GetComponent<UpdateEquipUI>().ForbidScene();
			
			// Clears the highlight and currentAttribute, so the next reset needs a new choice.
			SelectAttribute(-1);
			// On success the coins or one stone are deducted locally.
			if(payType == 2)
				uiPanel.GetComponent<UpdateEquipUI>().ConsumeGold(20);
			else
				Package.GetInstance().SubProp(Package.GetInstance().GetProp(104), 1);
		}
		else
		{
			// Any non-zero res is reported as a lost connection, and nothing is deducted.
			Dialog.ShowContinueDialog("与服务器断开连接", scene, dialogPanel, true);
		}
	}
}
