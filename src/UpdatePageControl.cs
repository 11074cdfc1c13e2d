using System.Security.Cryptography;
using UnityEngine;

public class UpdatePageControl : MonoBehaviour {
	public int OpID;
	public GameObject Controler;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		// OpID 1 means previous page and 2 means next, as read by receivePageChange.
		Controler.GetComponent<UpdateCardShow>().receivePageChange(OpID);
	}
}
