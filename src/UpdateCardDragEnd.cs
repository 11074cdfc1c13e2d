/*
 * Handles dragging, dropping and tapping of one card slot, and reports each outcome to the
 * UpdateCardConfigControl on controlPanel. Dragging spawns a small card ghost that follows the
 * pointer and stores the card and its source state on that control. Dropping onto a slot passes
 * this slot's index to DragEnd. A release outside every fight slot and every unlocked preparation
 * slot passes 0 instead. Tapping opens the card's detail panel.
 */
using UnityEngine;

public class UpdateCardDragEnd : MonoBehaviour
{
	public GameObject controlPanel;
	/// <summary>
	/// Slot number passed to DragEnd on a drop here; it also limits which slots may start a drag.
	/// </summary>
	public int index;
	GameObject dragElement;
	
	public GameObject ui;
	public MDataTmpCard mcard;

	/// <summary>
	/// Set during a release when the pointer is over an accepted slot, and reset to false at the
	/// end of each release.
	/// </summary>
	bool thiswindow;

	public Camera ca;
	public GameObject detailControl;
	public GameObject detailPanel;
	
	public GameObject confitPanel;
	public GameObject main_scene;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnRemove()
	{
		controlPanel.GetComponent<UpdateCardConfigControl>().DragEnd(controlPanel.GetComponent<UpdateCardConfigControl>().fromarea, 0, controlPanel.GetComponent<UpdateCardConfigControl>().tmpcard);
	}
	
	void OnPress (bool isPressed)
	{   
        if(isPressed)
        {
		}
        else
		{
			if(dragElement != null)
			{
				Destroy(dragElement);
				dragElement = null;
			}

            //检测位置
            for(int index = 0;index < controlPanel.GetComponent<UpdateCardConfigControl>().fightimages.Count;index++)
            {
                GameObject grid = controlPanel.GetComponent<UpdateCardConfigControl>().fightimages[index];
				
				Vector3 mousePos = Input.mousePosition;
				Vector3 gridPos = ca.WorldToScreenPoint(grid.transform.position);
				Vector3 scalee = AdaptiveTools.CalculateScale(new Vector3(47f,68f,1f));
				// Hit test in screen pixels. A slot accepts the pointer when it lies within half
				// the collider size, times the scale, of the slot's projected centre. For example,
				// a scale x of 1.2 and a collider width of 80 accept gridPos.x ± 48.
				if(mousePos.x>=gridPos.x - scalee.x*grid.GetComponent<BoxCollider>().size.x/2f)
				{
					if(mousePos.x<= gridPos.x + scalee.x*grid.GetComponent<BoxCollider>().size.x/2f)
					{
						if(mousePos.y>= gridPos.y -scalee.y*grid.GetComponent<BoxCollider>().size.y/2)
						{
							if(mousePos.y<= gridPos.y +scalee.y*grid.GetComponent<BoxCollider>().size.y/2)
							{
		             			thiswindow = true; 
							}
						}
					}
				}
			}
			
			
			for(int index = 0;index < controlPanel.GetComponent<UpdateCardConfigControl>().preimages.Count;index++)
			{
                GameObject grid = controlPanel.GetComponent<UpdateCardConfigControl>().preimages[index];
                Vector3 mousePos = Input.mousePosition;
				Vector3 gridPos = ca.WorldToScreenPoint(grid.transform.position);
				Vector3 scalee = AdaptiveTools.CalculateScale(new Vector3(47f,68f,1f));
				if(mousePos.x>=gridPos.x - scalee.x*grid.GetComponent<BoxCollider>().size.x/2f)
				{
					if(mousePos.x<= gridPos.x  + scalee.x*grid.GetComponent<BoxCollider>().size.x/2f)
					{
						if(mousePos.y>= gridPos.y -scalee.y*grid.GetComponent<BoxCollider>().size.y/2)
						{
							if(mousePos.y<= gridPos.y+ scalee.y*grid.GetComponent<BoxCollider>().size.y/2 )
							{
                                // A preparation slot counts only while its 1-based position is
                                // within Player.Pregr, so with Pregr 2 only the first two count.
                                if (index + 1 <= Player.GetInstance().Pregr)
                                {
                                    thiswindow = true;
                                }
							}
						}
					}
				}
			}
			
			//determine
			if(!thiswindow)
			{
			   OnRemove();	
			}
			thiswindow = false;
		}
	}
	
	void OnClick ()
	{
		if(mcard != null)
		{
			detailPanel.SetActive(true);
			detailControl.GetComponent<CardDataShow>().All_main = main_scene;
			// Fills the detail view with the card found by mcard.Id, then marks tab 4 through
			// OnlyFreshTabs, which does not run init_card a second time.
			detailControl.GetComponent<CardDataShow>().init_card(ITools.getCardByID(mcard.Id));
			
			//切换详细
			main_scene.GetComponent<UpdateConfigSceneControl>().OnlyFreshTabs(4);
			confitPanel.SetActive(false);
		}
	}
	
	void OnDrop()
	{
		controlPanel.GetComponent<UpdateCardConfigControl>().DragEnd(controlPanel.GetComponent<UpdateCardConfigControl>().fromarea, index, controlPanel.GetComponent<UpdateCardConfigControl>().tmpcard);
	}
	
	void OnDrag (Vector2 delta)
	{
		// Slots with index above Pregr + 5, or holding no card, cannot be dragged; with Pregr 2
		// the limit is index 7.
		if(index > Player.GetInstance().Pregr + 5 || mcard == null)
		{
			return;	
		}
		
		if(dragElement == null)
		{
			GameObject prefab = Resources.Load("Perfabs/CardWithInfo(Little)") as GameObject;
			dragElement = Instantiate(prefab) as GameObject ;
			dragElement.transform.parent = ui.transform;
			
			
			// The pointer is converted to window coordinates and shifted by half the window size,
			// so the position is measured from the window's centre.
			float locax = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x/2f;
			float locay = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y/2f;
			float locaz = -100f;
			dragElement.GetComponent<UpdateCardWithInfoLittle>().InitCard(mcard);
			dragElement.transform.localPosition = new Vector3(locax, locay, locaz);
			dragElement.transform.localScale = AdaptiveTools.CalculateScale(new Vector3(.9f,.9f,1f));
			
			// Stored before any drop, so DragEnd receives the dragged card and the state it came
			// from.
			controlPanel.GetComponent<UpdateCardConfigControl>().tmpcard = mcard;
			controlPanel.GetComponent<UpdateCardConfigControl>().fromarea = mcard.State;
		}
		
		

		if(dragElement != null)
		{
			float locax = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x/2f;
			float locay = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y/2f;
			float locaz = -100f;
			dragElement.transform.localPosition = new Vector3(locax, locay, locaz);
		}
		
	}
	
	
}
