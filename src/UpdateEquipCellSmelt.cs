/*
 * Drives one equipment cell on the smelting screen. A press held longer than SHOW_FRAME_DELTA
 * while the panel is not dragging shows a selection frame and an attribute popup, and dragging
 * spawns a floating copy of the equipment sprite instead. Update polls the press through
 * CountPress, and release tears down the frame, popup and copy. The dragMode of the
 * DragPanelContents on the same object decides both paths.
 */
using UnityEngine;


public class UpdateEquipCellSmelt : MonoBehaviour {

    public GameObject panel;
    public GameObject panelInfo;
    public GameObject equip;
    public EquipElement equipInfo;
    public GameObject equipSelect;
    
    private UIAtlas atlas;
    private GameObject clickFrame;
    private GameObject dragEquip;
    private GameObject equipIntroduce;


    private GameObject equipAttributeIntroduce;
    private float SHOW_FRAME_DELTA = 0.1f;
    private float pressTime;
    private int pressState;//0表示没有任何状态，1表示初步按下状态，2表示显示选框状态


    void OnEnable()
    {
        atlas = Resources.Load("Atlas/props/props", typeof(UIAtlas)) as UIAtlas;
		// Resets the press state so a re-enabled cell does not resume a stale timer.
		CancelPress();
    }

    void Start()
    {
    }

    void Update()
    {
        CountPress();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed){
			SetPress();
			return;
		}
		
        HideFrame();
		CancelPress();
		if (dragEquip != null)
		{
            Destroy(dragEquip);
            dragEquip = null;
        }
    }



    void OnDrag(Vector2 delta)
    {
        HideFrame();
        if (dragEquip == null)
        {
            dragEquip = new GameObject();
            dragEquip.AddComponent<UISprite>();
            dragEquip.GetComponent<UISprite>().spriteName = equip.GetComponent<UISprite>().spriteName;
            dragEquip.GetComponent<UISprite>().atlas = atlas;
            dragEquip.GetComponent<UISprite>().MakePixelPerfect();
            dragEquip.transform.parent = panel.transform;
            // Places the copy at the pointer, measured from the window centre because it is
            // parented under panel, in front at z -100 with depth 60.
            float o_x = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x / 2;
            float o_y = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y / 2;
            float o_z = -100f;
            dragEquip.transform.localPosition = new Vector3(o_x, o_y, o_z);
            dragEquip.transform.localScale = AdaptiveTools.CalculateScale(AdaptiveTools.ScreenXY2Window(new Vector3(94, 94, 1)));
            dragEquip.GetComponent<UISprite>().depth = 60;
        }
        // Later drag events move the copy by the converted drag delta instead of re-reading the
        // pointer.
        dragEquip.transform.localPosition += AdaptiveTools.ScreenXYZ2Window(new Vector3(delta.x, delta.y, 0));
		int dragMode = this.transform.GetComponent<DragPanelContents>().dragMode;
		// dragMode -1 shows the copy and tells the UpdateEquipSelectSmelt on equipSelect that an
		// equipment drag is in progress. Other modes hide the copy and clear that flag.
		if(dragMode == -1){
			dragEquip.SetActive(true);
			equipSelect.GetComponent<UpdateEquipSelectSmelt>().DragEquip = true;
		}else{
			dragEquip.SetActive(false);
			equipSelect.GetComponent<UpdateEquipSelectSmelt>().DragEquip = false;
		}
    }

    public void ShowFrame()
    {
        if (clickFrame == null)
        {
            clickFrame = new GameObject();
            UISprite sp = clickFrame.AddComponent<UISprite>();
            sp.atlas = atlas;
            sp.spriteName = "board";
            sp.name = "frame";
            clickFrame.transform.parent = this.transform;
            sp.transform.localPosition = new Vector3(0, 0, 0);
            sp.depth = 1;
            sp.MakePixelPerfect();
        }
		ShowIntroduction();
    }
	
	public void ShowIntroduction(){
		if(equipAttributeIntroduce == null){
			GameObject obj = Resources.Load("Perfabs/EquipAttributeIntroduce") as GameObject;
            equipAttributeIntroduce = Instantiate(obj) as GameObject;
            // EquipInfo is assigned before parenting, so the popup fills its labels as soon as it
            // is created.
            equipAttributeIntroduce.GetComponent<UpdateEquipAttributeIntroduce>().EquipInfo = equipInfo;
			equipAttributeIntroduce.transform.parent = this.panelInfo.transform;
			equipAttributeIntroduce.transform.localPosition = new Vector3(150,50,-1);
			equipAttributeIntroduce.transform.localScale = new Vector3(1,1,1);
		}
	}

	public void HideIntroduce(){
		if (equipIntroduce != null){
            Destroy(equipIntroduce);
            equipIntroduce = null;
        }
		if (equipAttributeIntroduce != null){
            Destroy(equipAttributeIntroduce);
            equipAttributeIntroduce = null;
        }
	}

    private void SetPress(){
        pressState = 1;
        pressTime = 0;
    }

    private void CountPress(){
        if(pressState == 1){
            pressTime += Time.deltaTime;
            // Needs both 0.1 s and dragMode 0, so a press that becomes a panel drag stays in state
            // 1 and never shows the frame.
            if(pressTime > SHOW_FRAME_DELTA){
				if(transform.GetComponent<DragPanelContents>().dragMode == 0){
					pressState = 2;
				}
            }
        }
        if(pressState == 2){
			// Runs every frame in state 2, and the null checks keep it to one frame and one popup.
			// Once dragMode leaves 0 the state drops to 0, but the frame stays until release or a
			// drag.
			ShowFrame();
			if(transform.GetComponent<DragPanelContents>().dragMode != 0){
				pressState = 0;
			}
        }
    }

    private void CancelPress(){
        pressState = 0;
        pressTime = 0;
    }
    
    public void HideFrame()
    {
        if (clickFrame != null)
        {
            Destroy(clickFrame);
            clickFrame = null;
        }
		HideIntroduce();
    }
}
