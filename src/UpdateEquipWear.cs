/*
 * Drives one equipment slot icon. An item dropped onto it is worn or swapped through the
 * UpdateEquipUI on panel, and a click on a filled slot draws a highlight frame and makes this slot
 * the panel's CurrentEquip. position is -1 while the slot is empty: InitWear restores that state,
 * and SetWear only changes the picture.
 */
using UnityEngine;

public class UpdateEquipWear : MonoBehaviour {
	
	//标记是否是选中状态
	private bool isClick = false;
	//右侧UI界面
	public GameObject panel;
	//帧
	private GameObject clickFrame;
	//装备类型
	public int type;
	//装备位置
	public int position = -1;
	public EquipElement equip = new EquipElement();

	public GameObject bg;

	//装备icon的altas
	private UIAtlas atlas;

	//初始化
	void OnEnable()
	{
		// CreateFrame takes its board sprite from this atlas, so OnEnable has to run before a
		// frame can be drawn.
		atlas = Resources.Load("Atlas/props/props",typeof(UIAtlas)) as UIAtlas;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//在装备icon上拖动
	void OnDrop(GameObject obj)
	{
		//如果拖动的不是装备文件
		if(obj.GetComponent<UpdateEquipClick>() == null)
			return;
		
		//如果拖动的装备文件类型
		if(obj.GetComponent<UpdateEquipClick>().type != type)
			return;
		
		//如果是更换装备
		if(position != -1)
		{
			// A filled slot passes its old position and the dragged item's position so the panel
			// can swap them; an empty slot (-1) passes only the new one.
			panel.GetComponent<UpdateEquipUI>().ChangeWear(type, position, obj.GetComponent<UpdateEquipClick>().position);
		}
		
		//如果是第一次穿戴装备
		else
		{
			panel.GetComponent<UpdateEquipUI>().WearEquip(type, obj.GetComponent<UpdateEquipClick>().position);
		}
		
		//装备当前装备
		this.gameObject.GetComponent<UISprite>().spriteName = obj.GetComponent<UpdateEquipClick>().equip.GetComponent<UISprite>().spriteName;
		// Resizes the icon to the sprite copied from the dragged item's equip object.
		this.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		
		//记录当前装备
		panel.GetComponent<UpdateEquipUI>().CurrentEquip = null;
		
		bg.SetActive(true);
	}
	
	//初始化装备
	public void InitWear()
	{
		// 'prop0' is the empty-slot picture; with position back at -1, clicks are ignored and the
		// next drop wears instead of swapping.
		this.gameObject.GetComponent<UISprite>().spriteName = "prop0";
		this.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		position = -1;
		equip = new EquipElement();
		bg.SetActive(false);
	}
	
	//设置装备
	public void SetWear(string name)
	{
		this.gameObject.GetComponent<UISprite>().spriteName = name;
		this.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		bg.SetActive(true);
	}

	//响应点击事件
	void OnClick()
	{
		// isClick stays true until HideFrame clears it, so repeated clicks never stack a second
		// frame.
		if(!isClick)
		{
			ShowFrame();
		}
	}

	//显示装备帧
	void ShowFrame()
	{
		// An empty slot can't be selected, so no frame is drawn and CurrentEquip keeps its value.
		if(position == -1)
			return;
		
		CreateFrame();
		panel.GetComponent<UpdateEquipUI>().CurrentEquip = this.gameObject;
		isClick = true;
	}

	//创建装备帧
	void CreateFrame()
	{
		clickFrame = new GameObject();
		UISprite sprite = clickFrame.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = "board";
		sprite.name = "frame";
		// The frame is a sibling at the same local position and one depth above the icon, so it
		// draws over it.
		clickFrame.transform.parent = this.transform.parent;
		sprite.transform.localPosition = this.transform.localPosition;
		sprite.depth = 2;
		sprite.depth = this.gameObject.GetComponent<UISprite>().depth + 1;
		sprite.MakePixelPerfect();
	}

	//隐藏装备帧
	public void HideFrame()
	{
		if(clickFrame != null)
		{
			GameObject.Destroy(clickFrame);
		}
		isClick = false;
	}
}
