/*
 * Handles one equipment slot. A click puts a "board" frame on it and registers the slot as
 * CurrentEquip on the panel's UpdateEquipUI. Dragging shows a copy of its sprite that follows the
 * pointer until release.
 */
using UnityEngine;


public class UpdateEquipClick : MonoBehaviour {
    public GameObject panel;
    public int type;
    public int position = -1;
    public GameObject equip;
    public GameObject bg;
    private bool isClick = false;
    private GameObject clickFrame;
    private UIAtlas atlas;
    private GameObject dragEquip;

    void OnEnable()
    {
        // Sizes the collider to the equipment sprite's scale so the clickable area matches the
        // icon.
        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(equip.transform.localScale.x, equip.transform.localScale.y, 1);
        atlas = Resources.Load("Atlas/props/props", typeof(UIAtlas)) as UIAtlas;
    }

    void Start()
    {
    }

    void Update()
    {
        // Each frame restores the props atlas on equip or bg if their sprite has none.
        if (equip != null)
        {
            if (equip.GetComponent<UISprite>().atlas == null)
            {
                equip.GetComponent<UISprite>().atlas = atlas;
            }
        }
        if (bg != null)
        {
            if (bg.GetComponent<UISprite>().atlas == null)
            {
                bg.GetComponent<UISprite>().atlas = atlas;
            }
        }
    }

    void OnClick()
    {
        // A framed slot ignores clicks, so frames are not stacked; HideFrame must clear isClick
        // before the next one.
        if (!isClick)
        {
            ShowFrame();
        }
    }

    /// <summary>
    /// Every drag event sets the copy to the absolute pointer position relative to the window
    /// centre, so it tracks the pointer rather than summing deltas.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (dragEquip == null)
        {
            dragEquip = new GameObject();
            dragEquip.AddComponent<UISprite>();
            dragEquip.GetComponent<UISprite>().spriteName = equip.GetComponent<UISprite>().spriteName;
            dragEquip.GetComponent<UISprite>().atlas = atlas;
            dragEquip.transform.parent = panel.transform;
            float o_x = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x / 2;
            float o_y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y / 2;
            float o_z = -100f;
            dragEquip.transform.localPosition = new Vector3(o_x, o_y, o_z);
            dragEquip.transform.localScale = AdaptiveTools.CalculateScale(AdaptiveTools.ScreenXYZ2Window(new Vector3(94, 94, 1)));
            dragEquip.GetComponent<UISprite>().depth = 60;
        }
        if (dragEquip != null)
        {
            float w_x = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x / 2;
            float w_y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y / 2;
            float w_z = -100f;
            dragEquip.transform.localPosition = new Vector3(w_x, w_y, w_z);
        }
    }

    void OnPress(bool isPressed)
    {
        // Only release removes the drag copy; a new press changes nothing.
        if (!isPressed && dragEquip != null)
        {
            Destroy(dragEquip);
            dragEquip = null;
        }
    }

    private void ShowFrame()
    {
        CreateFrame();
        panel.GetComponent<UpdateEquipUI>().CurrentEquip = this.gameObject;
        isClick = true;
    }

    private void CreateFrame()
    {
        clickFrame = new GameObject();
        UISprite sp = clickFrame.AddComponent<UISprite>();
        sp.atlas = atlas;
        sp.spriteName = "board";
        sp.name = "frame";
        clickFrame.transform.parent = this.transform;
        sp.transform.localPosition = new Vector3(0, 0, 0);
        sp.depth = 2;
        sp.MakePixelPerfect();
    }

    /// <summary>
    /// The icon's sprite name, which is also copied into the drag copy.
    /// </summary>
    public string EquipSpriteName
    {
        get { return equip.GetComponent<UISprite>().spriteName; }
        set { equip.GetComponent<UISprite>().spriteName = value; }
    }

    public void HideFrame()
    {
        if (clickFrame != null)
        {
            Destroy(clickFrame);
        }
        isClick = false;
    }
}
