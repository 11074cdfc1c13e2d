/*
 * Drives a smelting slot that accepts one equipment item dragged from an UpdateEquipCellSmelt
 * cell. A drop counts only when the source has that component and the DragEquip flag was set true
 * beforehand. An accepted drop copies the cell's sprite, tells the smelt window about the old and
 * new equipment, writes the success chance and clears the flag. Holding a press on a filled slot
 * loads an attribute popup from Resources under the information object, and releasing destroys it.
 * Each OnEnable resets the slot to empty.
 */
using UnityEngine;

public class UpdateEquipSelectSmelt : MonoBehaviour {

    public GameObject equipBg;
	public EquipElement equipInfo; // 此Item的装备信息
	public GameObject smeltWindow; //指向主 装备强化窗体
        
    private UIAtlas atlas;
    private bool isDragEquip;
    GameObject equipIntroduce;
    GameObject equipAttributeIntroduce;
    public GameObject information;
    public bool hasEquip;    
    
    void OnEnable()
    {
        ResetEquipSelect();
    }

	void Start () {
        
	}	
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// 重置装备选择
    /// </summary>
    public void ResetEquipSelect()
    {
        // Shows the empty "prop0" sprite and hides the background. Clearing hasEquip makes
        // ShowInfo do nothing until a new drop succeeds.
        this.gameObject.GetComponent<UISprite>().spriteName = "prop0";
        this.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        equipBg.SetActive(false);
        equipInfo = new EquipElement();
        hasEquip = false;
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            ShowInfo();
        }
        else
        {            
            HideInfo();
        }
    }

    void OnDrop(GameObject obj)
	{
		//拖拽装备
		
        //判断 拖拽数据类型
        if( obj.GetComponent<UpdateEquipCellSmelt>() == null){
            return;
        }

        if( !isDragEquip ){
            return;
        }
        
        //显示refine equip的spirit为drop的spirit
        this.gameObject.GetComponent<UISprite>().spriteName = obj.GetComponent<UpdateEquipCellSmelt>().equip.GetComponent<UISprite>().spriteName;
		this.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        //显示refine equip 的背景
        equipBg.SetActive(true);
		//smelt材质
		smeltWindow.GetComponent<UpdateSmeltWindow>().ChangeMateria(equipInfo, obj.GetComponent<UpdateEquipCellSmelt>().equipInfo); //ChangeMateria 换强化旧材质
		//设定数据
		equipInfo = obj.GetComponent<UpdateEquipCellSmelt>().equipInfo;
		
		for (int i=0; i<2; i++) {
			// The chance is 40 plus 15 per quality step above 1: quality 1 gives "40%" and quality
			// 3 gives "70%". The first two chanceLabel entries get the same text.
			smeltWindow.GetComponent<UpdateSmeltWindow>().chanceLabel[i].GetComponent<UILabel>().text=""+(40+15*(equipInfo.quality-1)) + "%";
		}
		
		hasEquip = true;
		// Clearing the flag means another drop is ignored until DragEquip is set true again.
		isDragEquip = false; 
	}
    /// <summary>
    /// 显示装备所包含物品信息
    /// </summary>
    public void ShowInfo()
    {
        if( !hasEquip ){
            return;
        }
                
        // The popup is built only when none exists, so repeated presses do not stack copies. Its
        // EquipInfo is the item held at creation time.
        if(equipAttributeIntroduce == null){
            GameObject itr = Resources.Load( "Perfabs/EquipAttributeIntroduce" ) as GameObject;
            equipAttributeIntroduce = UnityEngine.Object.Instantiate( itr ) as GameObject; 
            equipAttributeIntroduce.GetComponent<UpdateEquipAttributeIntroduce>().EquipInfo = equipInfo;

            equipAttributeIntroduce.transform.parent = information.transform;
            equipAttributeIntroduce.transform.localPosition = new Vector3(50,50,0);
            equipAttributeIntroduce.transform.localScale = new Vector3( 1,1,1 );
        }
    }
    /// <summary>
    /// 隐藏装备所包含物品信息
    /// </summary>
    public void HideInfo()
    {
        // Fields are set to null after Destroy so that the next ShowInfo null check builds a fresh
        // popup.
        if(equipIntroduce != null){
            UnityEngine.Object.Destroy( equipIntroduce );
            equipIntroduce = null;
        }
        if(equipAttributeIntroduce != null){
            UnityEngine.Object.Destroy( equipAttributeIntroduce );
            equipAttributeIntroduce = null;
        }
    }

    //计算位置
    private Vector3 CalculatePosition(Vector3 v)
    {
        // Converts against a 960 by 640 reference screen. At 1920 by 1280 both factors are 0.5, so
        // (100, 100, z) becomes (50, 50, z).
        float xF = 960.0f / Screen.width;
        float yF = 640.0f / Screen.height;
        return new Vector3( v.x * xF,v.y * yF,v.z);
    }
    //计算缩放
    private Vector3 CalculateScale(Vector3 v)
    {
        // The same factors as CalculatePosition, but dividing, so at 1920 by 1280 a scale of (1,
        // 1, z) becomes (2, 2, z).
        float xF = 960.0f/Screen.width;
        float yF = 640.0f/Screen.height;
        return new Vector3( v.x / xF,v.y / yF,v.z);
    }

    /// <summary>
    /// OnDrop returns without effect unless this has been set true before the drop arrives.
    /// </summary>
    public bool DragEquip{
        get{
            return isDragEquip;
        }set{
            isDragEquip = value;
        }
    }
}
