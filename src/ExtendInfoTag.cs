using System.Security.Cryptography;
using UnityEngine;

public class ExtendInfoTag : MonoBehaviour {

	// Use this for initialization
	public int extendmoney;
	public GameObject moneylable;
	public UILabel  item;
	void Start () {
		extendmoney = 0;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// m is shown through string concatenation. extendmoney is not used here.
	/// </summary>
	public void InitMoney(int m, string labeltext){
		moneylable.GetComponent<UILabel>().text =string.Empty +m;
		item.GetComponent<UILabel>().text = labeltext;
	}
}
