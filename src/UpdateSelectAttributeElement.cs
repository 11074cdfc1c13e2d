using UnityEngine;

public class UpdateSelectAttributeElement : MonoBehaviour {
	//洗练界面
	public GameObject dialog;
	//属性id
	public int id;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//某项属性被点击
	void OnClick()
	{
		// id is the 1-based attribute slot, 1 to 5, passed unchanged.
		dialog.GetComponent<UpdateSelectAttributeDialog>().ChangeAttribute(id);
	}
}
