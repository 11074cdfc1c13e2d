/*
 * Turns horizontal swipes on the market into page turns. OnPress records where the touch starts,
 * and OnDrag moves productPanel by half the pointer's motion in window coordinates. On release, a
 * move of more than 50 screen pixels turns the page on UpdateMarketUI, and the panel snaps back to
 * the position saved in Start.
 */
using UnityEngine;

public class UpdatePageFling:MonoBehaviour {

    public GameObject panelUI;
    public GameObject productPanel;
    public GameObject cardPanel;
    private float beginx;
    private Vector3 vxOriginal;
    private float tmpx;

	// Use this for initialization
	void Start () {
        vxOriginal = productPanel.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnPress(bool isPressed)
    {
        //memory the touchBegin position
        if (isPressed)
        {
            beginx = Input.mousePosition.x;
            tmpx = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x;
        }
        else
        {
            float endx = Input.mousePosition.x;
            // The threshold uses raw screen pixels: a swipe from x 300 to 420 moves 120 to the
            // right and goes to the previous page. Moves of 50 pixels or less only snap back.
            if (endx - beginx > 50)
            {
                panelUI.GetComponent<UpdateMarketUI>().OnPageLeft();
            }
            else if (beginx - endx > 50)
            {
                panelUI.GetComponent<UpdateMarketUI>().OnPageRight();
            }

            productPanel.transform.localPosition = vxOriginal;

            beginx = 0;
            tmpx = 0;
        }
    }

    void OnDrag()
    {
        float variable = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - tmpx;
        // Halving the motion makes the panel trail the finger at half speed; y and z stay fixed at
        // their saved values.
        float tempTravel = variable/2;
        tmpx = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x;
        productPanel.transform.localPosition = new Vector3(productPanel.transform.localPosition.x + tempTravel, vxOriginal.y, vxOriginal.z);
    }
}
