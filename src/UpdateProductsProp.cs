/*
 * Shows up to six non-egg products for one page. Each filled cell is set from its element, placed
 * off to one side at x -320, or 1280 when moving forward, and tweened over 0.15 seconds to its
 * anchor in vto. Cells beyond the given elements are hidden.
 */
using UnityEngine;

public class UpdateProductsProp : MonoBehaviour {

    public GameObject[] cells = new GameObject[6];
    public Transform[] vto = new Transform[6];
        
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    #region UpdateLogic Methods********************************************************

    public void InitCells(ProductElement[] es, bool forward)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < es.Length)
            {
                cells[i].SetActive(true);
                cells[i].GetComponent<UpdateMarketCellProp>().InitCell(es[i]);

                // Only x differs from the anchor, so the cell slides straight across into place;
                // elements past the sixth are ignored.
                Vector3 begin = new Vector3(-320f, vto[i].localPosition.y, vto[i].localPosition.z);

                if(forward){
                    begin.x = 1280;
                }

                cells[i].transform.localPosition = begin;

                TweenPosition TP = TweenPosition.Begin(cells[i], 0.15f, vto[i].localPosition);

            }
            else
            {
                cells[i].SetActive(false);
            }
        }
    }

    #endregion

}
