using UnityEngine;

public class UpdateMarketPageCell : MonoBehaviour {
	public GameObject pageselected;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only the current page's cell shows its selected marker.
	/// </summary>
	public void InitCell (bool isClicked)
	{
		if (isClicked) {
			pageselected.SetActive (true);
		} else {
			pageselected.SetActive (false);	
		}
	}
}
