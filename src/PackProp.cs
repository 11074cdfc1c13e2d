/*
 * Drives one item slot, either in the backpack grid or shown elsewhere, such as mission rewards.
 * Each Init overload sets a kind. P_Package stores the grid position and the PackageUi owner,
 * P_Other stores a fixed panel offset, and P_NONE marks an empty slot. Show, Disapper and setSel
 * open or remove an info panel held in propInfo, and they guard it so that only one exists at a
 * time. Package slots hand selection to PackageUi instead of opening the panel themselves.
 */
using UnityEngine;

public class PackProp : MonoBehaviour {
    public enum PropKind
    {
        P_NONE = 0,
        P_Package = 1,
        P_Other = 2
    }
    public GameObject propPic;
    public GameObject propNum;
    private GameObject dealObj;
    private GameObject showObj;
    private Vector3 vec;
	private GameObject propInfo;
    /// <summary>
    /// Decides how Show behaves and where PropInfoShow places the panel.
    /// </summary>
    private PropKind kind;
    private Prop prop;
    /// <summary>
    /// Index in the backpack grid, four slots per row; PropInfoShow reads it as column and row.
    /// </summary>
    private int pos;
	
	void Start() {
	
	}

    void Update()
    {

    }

    /************************/
    /***  包裹里的物品初始化   ***/
    /************************/
    public void Init(Prop p, int position, GameObject dealobj, GameObject showobj)
    {
        kind = PropKind.P_Package;
        prop = p;
        pos = position;
        dealObj = dealobj;
        showObj = showobj;
        propPic.GetComponent<UISprite>().spriteName = propPicName();
        propNum.GetComponent<UILabel>().text = ""+prop.Amount;
    }

    /**********************/
    /***  包裹外物品的初始化  ***/
    /**********************/
    public void Init(Prop p, GameObject showobj, Vector3 v)
    {
        kind = PropKind.P_Other;
        prop = p;
        showObj = showobj;
        vec = v;
        propPic.GetComponent<UISprite>().spriteName = propPicName();
        // Slots outside the backpack show only the picture, without a count.
        propNum.SetActive(false);
    }

    /**********************/
    /***  带数量的物品初始化  ***/
    /**********************/
    public void Init(Prop p, GameObject showobj, Vector3 v, bool showNum)
    {
        // Same as the previous overload, except the count label is filled in rather than hidden.
        kind = PropKind.P_Other;
        prop = p;
        showObj = showobj;
        vec = v;
        propPic.GetComponent<UISprite>().spriteName = propPicName();
        propNum.GetComponent<UILabel>().text = "" + prop.Amount;
    }


    /**********************/
    /***    空格初始化    ***/
    /**********************/
    public void Init(Prop p)
    {
        kind = PropKind.P_NONE;
        prop = p;
        propPic.GetComponent<UISprite>().spriteName = propPicName();
        propNum.GetComponent<UILabel>().text = "";
        // Turns this component off for empty slots.
        this.enabled = false;
    }

    public void setSel(bool flag)
    {
        // Opens the panel only if none is open and closes it only if one exists, so repeated calls
        // are harmless.
        if (flag && propInfo == null)
            showInfo();
        else if (!flag && propInfo != null)
            Destroy(propInfo);
    }

    private void Show() 
    {
        // Empty slots ignore touches, and an already open panel is not opened again.
        if (kind == PropKind.P_NONE)
            return;
        if (propInfo != null)
            return;
        if (kind == PropKind.P_Package)
        {
            // Package slots pass their position to the owning PackageUi instead of opening the
            // panel directly.
            dealObj.GetComponent<PackageUi>().touchSelect(pos);
        }
        else
        {
            showInfo();

        }

    }

    private void Disapper() {
        if (kind == PropKind.P_NONE)
            return;
        if (propInfo != null)
            Destroy(propInfo);
    }

    private void showInfo() {
        // The panel is created under showObj; its position is set afterwards in PropInfoShow.
        propInfo = InitPerfab.Initprefab(showObj, "menu/packpropinfo");
        propInfo.GetComponent<PackPropInfo>().Init(prop, kind);
        PropInfoShow();
    }

    private void PropInfoShow()
    {
        if (kind == PropKind.P_Package)
        {
            int posX = 0;
            int posY = 0;
            // The column is pos % 4, and the row is pos / 4 with rows 0 to 2. For example, pos 6
            // gives column 2, so x is -345 and the panel opens to the left; it gives row 1, so y
            // is 20. Positions from 12 upward keep y at 0.
            switch (pos % 4)
            {
                case 0:
                case 1:
                    posX = 345;
                    break;
                case 2:
                case 3:
                    posX = -345;
                    break;
            }
            switch (pos / 4)
            {
                case 0:
                    posY = 145;
                    break;
                case 1:
                    posY = 20;
                    break;
                case 2:
                    posY = -105;
                    break;
            }
            propInfo.transform.localPosition = new Vector3(posX, posY, 0);
        }
        else if (kind == PropKind.P_Other)
        {
            propInfo.transform.localPosition = vec;
        }
    }

    private string propPicName()
    {
        // Ids 1000 and 1001 use fixed sprite names. Every other item uses "prop" followed by its
        // Resource, so Resource 12 gives "prop12".
        if (prop.Id4excel == 1000)
        {
            return "prop_m";
        }
        
        if (prop.Id4excel == 1001)
        {
            return "prop_c";
        }

        return "prop"+prop.Resource;
    }
}
