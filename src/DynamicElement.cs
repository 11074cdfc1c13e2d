using UnityEngine;

public class DynamicElement : MonoBehaviour {
	
	public DynamicList list;
	
	private int id;
	public int Id
	{
		// list must be set first. With cellWidth 100, id 3 sits at x 200, y 0.
		set
		{
			id = value;
			list.RefreshElement(gameObject, id);
			float width = list.cellWidth;
			Vector3 pos = transform.localPosition;
			pos.x = width * (id - 1);
			pos.y = 0;
			transform.localPosition = pos;
		}
		get
		{
			return id;				
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
