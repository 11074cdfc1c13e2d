/*
 * Shows the prop received from using a bag item: an icon, the name colored by grade, and the
 * amount. Back closes the dialog, gives touch back to PackageUi and adds that prop to the package.
 */
using UnityEngine;

public class PropUse : MonoBehaviour {
	public GameObject packageUi;
	public GameObject propPos;
	public GameObject propName;
	public GameObject propNum;
	
	private GameObject pObj;
	private Prop p;

	void Start () {
	
	}

	void Update () {
	
	}
	public void Init(Prop p){
		this.p = p;
		gameObject.SetActive (true);
		InitProp ();
		InitUi ();
	}

	private void InitProp(){
		pObj = InitPerfab.Initprefab (propPos, "menu/packprop");
		pObj.GetComponent<PackProp> ().Init (p);
	}
	private void InitUi(){
		UILabel namelabel = propName.GetComponent<UILabel> ();
		// Same grade colors as the sell dialog: grades 2 to 5 are colored, and any other grade is
		// white.
		switch (p.Grade) {
		case 2:
			namelabel.color = new Color (34 / 255.0f, 172 / 255.0f, 56 / 255.0f);
			break;
		case 3:
			namelabel.color = new Color (0.0f, 161 / 255.0f, 233 / 255.0f);
			break;
		case 4:
			namelabel.color = new Color (146 / 255.0f, 7 / 255.0f, 131 / 255.0f);
			break;
		case 5:
			namelabel.color = new Color (1.0f, 100 / 255.0f, 0.0f);
			break;
		default:
			namelabel.color = Color.white;
			break;
		}
		namelabel.text = string.Empty+p.Name;
		propNum.GetComponent<UILabel> ().text = "X"+p.Amount;
	}

	/// <summary>
	/// The received prop enters the package only when the dialog is dismissed, after touch is
	/// restored; AddPropUi then rebuilds the current page.
	/// </summary>
	private void Back(){
		gameObject.SetActive (false);
		Destroy (pObj);
		packageUi.GetComponent<PackageUi> ().EnableTouch ();
		GetProp ();
	}
	private void GetProp(){
		packageUi.GetComponent<PackageUi> ().AddPropUi (p);
	}
}
