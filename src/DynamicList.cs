/*
 * Recycles a small pool of element objects along a horizontal strip. An element's Id sets its x to
 * cellWidth*(Id-1), and setting the Id calls RefreshElement, which passes the element to
 * initElement to refill it. Each frame Update works out the first visible id from the panel's
 * position. When the pool holds exactly showAmount+2 elements, it moves one element from one end
 * to the other. Settings are read from a CenterLocked component in OnEnable; without one, this
 * component switches itself off.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicList : MonoBehaviour {
	
	/// <summary>
	/// Callback that fills an element for a given id; when it is null, RefreshElement does nothing.
	/// </summary>
	public delegate void InitElement(GameObject obj, int id);
	public InitElement initElement;
	
	public float cellWidth;
	public float cellHeight;
	
	
	private int totalAmount;
	private int showAmount;
	
	private GameObject panel;
	
	private List<GameObject> elementList;
	public List<GameObject> ElementList
	{
		set
		{
			elementList = value;
		}
		get
		{
			if (elementList == null)
			{
				elementList = new List<GameObject>();
			}
			return elementList;
		}
	}
	 
	private float offsetX;
	
	private CenterLocked centerLocked;
	
	private float panelX;
	
	private void OnEnable()
	{
		if (gameObject.GetComponent<CenterLocked>() == null)
		{
			enabled = false;
			return;
		}
		centerLocked = gameObject.GetComponent<CenterLocked>();
		panel = centerLocked.panel;
		totalAmount = centerLocked.cellAmount;
		showAmount = centerLocked.showAmount;
		offsetX = centerLocked.offsetX;

		// Panel x at which the first visible id is 1; e.g. cellWidth 200 and showAmount 3 give
		// -200.
		panelX = -cellWidth * (showAmount - 1) / 2;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		totalAmount = centerLocked.cellAmount;
		// The panel position is converted with a fixed 960x640 reference size before it is
		// compared.
		float x = AdaptiveTools.WindowXYZ2Canvas(panel.transform.localPosition, new Vector2(960f, 640f)).x;
		// This local hides the field of the same name.
		float offsetX = x - panelX;
		int id = 1;
		// With cellWidth 200 and panelX -200: x -650 gives offset -450, so id = 1+2 = 3; x -150
		// gives offset 50, so id = 1-0 = 1.
		if (offsetX > 0)
		{
			id = 1 - Mathf.FloorToInt(offsetX / cellWidth);
		}
		else
		{
			id = 1 + Mathf.FloorToInt(-offsetX / cellWidth);
		}
		
		if (elementList == null)
		{
			elementList = new List<GameObject>();
		}
		if (elementList.Count < 1){
			return;
		}
		
		// At most one element moves per frame, so a large jump catches up over several frames.
		if (elementList[0].GetComponent<DynamicElement>().Id < id)
		{
			if (elementList.Count == showAmount + 2)
			{
				InvertList();
			}	
		}
		
		if (elementList[0].GetComponent<DynamicElement>().Id > id)
		{
			if (elementList.Count == showAmount + 2)
			{
				CounterList();
			}
		}
	}
	
	void InvertList(){
		if (elementList.Count < 1){
			return;
		}
		GameObject obj = elementList[0];
		// Stops at the end of the data; e.g. with Count 5 and totalAmount 10, front Id 5 becomes
		// 10, while front Id 6 would reach 11 and is left in place.
		if (obj.GetComponent<DynamicElement>().Id +  elementList.Count > totalAmount)
		{
			return;
		}
		elementList.RemoveAt(0);
		elementList.Add(obj);
		// The Id setter refills and repositions the moved element.
		obj.GetComponent<DynamicElement>().Id = obj.GetComponent<DynamicElement>().Id + elementList.Count;
	}
	
	void InvertList(int time){
		if (elementList.Count < 1){
			return;
		}
		for(int i = 0; i < time; i++)
		{
			GameObject obj = elementList[0];
			if (obj.GetComponent<DynamicElement>().Id +  elementList.Count > totalAmount)
			{
				return;
			}
			elementList.RemoveAt(0);
			elementList.Add(obj);
			obj.GetComponent<DynamicElement>().Id = obj.GetComponent<DynamicElement>().Id + elementList.Count;
		}
	}
	
	void CounterList(){
		if (elementList.Count < 1){
			return;
		}
		GameObject obj = elementList[elementList.Count - 1];
		// Stops below id 1; e.g. with Count 5, last Id 6 becomes 1, while last Id 5 stays.
		if (obj.GetComponent<DynamicElement>().Id - elementList.Count < 1)
		{
			return;
		}
		elementList.RemoveAt(elementList.Count - 1);
		elementList.Insert(0, obj);
		obj.GetComponent<DynamicElement>().Id = obj.GetComponent<DynamicElement>().Id - elementList.Count;
	}
	
	void CounterList(int time){
		if (elementList.Count < 1){
			return;
		}
		for (int i = 0; i < time; i++)
		{
			GameObject obj = elementList[elementList.Count - 1];
			if (obj.GetComponent<DynamicElement>().Id - elementList.Count < 1)
			{
				return;
			}
			elementList.RemoveAt(elementList.Count - 1);
			elementList.Insert(0, obj);
			obj.GetComponent<DynamicElement>().Id = obj.GetComponent<DynamicElement>().Id - elementList.Count;
		}
	}
	
	public void RefreshElement(GameObject obj, int id)
	{
		if (initElement == null)
		{
			return;
		}
		initElement(obj, id);
	}
	
	public void AddObject(GameObject obj)
	{
		// Uses the field directly, so elementList must already exist, either through the
		// ElementList getter or through Update having run.
		if (elementList.Count < 1)
		{
			// Id is set before the element joins the list.
			obj.GetComponent<DynamicElement>().Id = 1;
		}
		else
		{
			obj.GetComponent<DynamicElement>().Id = elementList[elementList.Count - 1].GetComponent<DynamicElement>().Id + 1;
		}
		elementList.Add(obj);
	}
	
	public bool FullUse()
	{
		if (elementList.Count < 1)
		{
			return true;
		}
		// Reports true when the list is empty or when the last element's x scale is above 0.1.
		if (elementList[elementList.Count - 1].transform.localScale.x > 0.1)
		{
			return true;
		}
		return false;
	}
	
	public int LastID()
	{
		if (elementList.Count > 0)
		{
			return elementList[elementList.Count - 1].GetComponent<DynamicElement>().Id;
		}
		else
		{
			// 0 means the list is empty, since real ids start at 1.
			return 0;
		}
	}
}
