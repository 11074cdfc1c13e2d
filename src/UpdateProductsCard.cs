/*
 * Shows up to four egg products for one page. Each filled cell is set from its element, placed off
 * to one side at x -320, or 1280 when moving forward, and tweened over 0.15 seconds to its anchor
 * in vto. Cells beyond the given elements are hidden.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UpdateProductsCard : MonoBehaviour {

    public GameObject[] cells = new GameObject[4];
    public Transform[] vto = new Transform[4];

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


    IEnumerator FinishMove()
    {
        yield return new WaitForSeconds(0.15f);

    }

    public void InitCells(ProductElement[] es, bool forward)
    {
        // Elements past the fourth are ignored; vto must hold an anchor for each cell that is
        // shown.
        for (int i = 0; i < 4; i++)
        {
            if (i < es.Length)
            {
                cells[i].SetActive(true);
                cells[i].GetComponent<UpdateMarketCellCard>().InitCell(es[i]);

                Vector3 begin = new Vector3(-320f, vto[i].localPosition.y, vto[i].localPosition.z);

                if (forward)
                {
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
}
