/*
 * Rebuilds the page indicator dots under a UIGrid on each InitPages call. Old dots are destroyed,
 * the row shifts left by 5 units per extra page, and one marketpage prefab is spawned per page
 * with only the current page marked. curpage counts from 1, so a value outside 1 to totalpage
 * marks none, and a totalpage of 0 leaves the row empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateMarketPages : MonoBehaviour {
	public List<GameObject> pages;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitPages (int curpage, int totalpage)
	{
		if (pages == null) {
			pages = new List<GameObject> ();	
		}
		
		if (pages.Count > 0) {
			foreach (GameObject go in pages) {
				Destroy (go);	
			}
			pages.Clear ();
		}
		
		Vector3 v = gameObject.transform.localPosition;
		// For example, 4 pages place the row at x -15.
		v.x = -5 * (totalpage - 1);
		gameObject.transform.localPosition = v;
		
		for (int i = 0; i < totalpage; i++) {
			Object prefab = Resources.Load ("Perfabs/marketpage") as GameObject;
			GameObject go = Instantiate (prefab) as GameObject;
			pages.Add (go);
			// Parenting comes before the local position and scale so that both apply relative to
			// this grid; repositionNow asks UIGrid to lay the children out again.
			go.transform.parent = gameObject.transform;
			go.transform.localPosition = new Vector3 (0, 0, 0);
			go.transform.localScale = new Vector3 (1, 1, 1);
			go.GetComponent<UpdateMarketPageCell> ().InitCell (i+1==curpage?true:false);
			gameObject.GetComponent<UIGrid> ().repositionNow = true;
		}
	}
}
