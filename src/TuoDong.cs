/*
 * Turns horizontal mouse or touch drags into page turns for a card browser. While the button is
 * held, mains follows the pointer, clamped to 500 units either side of where it started. On
 * release, a drag of more than 200 pixels calls CardSeal's left or right page method, and mains
 * always snaps back to its start. CardSeal's isbuttondown flag reports whether the press was a
 * plain click without movement.
 */
using UnityEngine;

/// <summary>
/// 类的描述：图鉴滑动控制
/// </summary>
public class TuoDong : MonoBehaviour
{

    public GameObject mains;
    public GameObject mainLogic;
    private float beginx = 0;
    private float endx = 0;
    private float movex = 0;
    private float mainx = 0;

    void Update()
    {
        // Input is ignored while this object's own BoxCollider is disabled, which is how other
        // panels block page turns.
        if (!GetComponent<BoxCollider>().enabled)
            return;
        // The press frame records the pointer x and the content x; the held branch later in the
        // same frame then sees zero movement.
        if (Input.GetMouseButtonDown(0))
        {
            beginx = Input.mousePosition.x;
            mainx = mains.transform.localPosition.x;

        }
        if (Input.GetMouseButtonUp(0))
        {
            endx = Input.mousePosition.x;
            // Example: pressing at x 100 and releasing at 350 moves 250 pixels to the right, which
            // is over 200, so buttonlift runs; releasing at 250 turns no page.
            if (Mathf.Abs(endx - beginx) > 200f)
            {
                if (endx > beginx)
                {

                    mainLogic.GetComponent<CardSeal>().buttonlift();
                }
                else
                {

                    mainLogic.GetComponent<CardSeal>().buttonright();
                }
            }
            // The content always returns to the x it had on press; any new page position comes
            // from CardSeal, not from this drag.
            mains.transform.localPosition = new Vector3(mainx, mains.transform.localPosition.y,
                mains.transform.localPosition.z);
            // Set on release, so a press that never moved still counts as a click; any movement
            // while held cleared it first.
            mainLogic.GetComponent<CardSeal>().isbuttondown = true;
        }

        if (Input.GetMouseButton(0))
        {
            movex = Input.mousePosition.x;
            if (movex != beginx)
            {
                mainLogic.GetComponent<CardSeal>().isbuttondown = false;
            }

            // Example: a 300-pixel drag moves mains to mainx + 300, while a 700-pixel drag stops
            // at mainx + 500.
            if (Mathf.Abs(movex - beginx) > 500f)
            {
                if (movex > beginx)
                {
                    mains.transform.localPosition = new Vector3(mainx + 500f, mains.transform.localPosition.y,
                        mains.transform.localPosition.z);

                }
                else
                {
                    mains.transform.localPosition = new Vector3(mainx -500f, mains.transform.localPosition.y,
                        mains.transform.localPosition.z);

                }
            }
            else
            {
                mains.transform.localPosition = new Vector3(mainx + (movex - beginx), mains.transform.localPosition.y,
                   mains.transform.localPosition.z);
            }
        }
       

    }
}
