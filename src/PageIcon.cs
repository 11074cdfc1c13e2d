/*
 * One page tab of the bag: Init marks it locked when its page number exceeds Package.PackageNum,
 * and a click asks PackageUi either to open the locked page or to switch to it.
 */
using UnityEngine;

public class PageIcon : MonoBehaviour {
	public GameObject packageUi;

	private int page;
	private bool locked;

	void Start () {
	
	}

	void Update () {
	
	}
	public void Init(int p){
		page = p;
		UISprite image = gameObject.GetComponent<UISprite> ();
		if (page <= Package.GetInstance().PackageNum) {
			locked = false;
			image.spriteName = "b_page_dw"+page;
		}else{
			locked = true;
			image.spriteName = "b_page_lock";
		}
		image.MakePixelPerfect ();
	}
	/// <summary>
	/// Selected and unselected sprite names are built from the page number, e.g. page 3 uses
	/// b_page_up3 or b_page_dw3.
	/// </summary>
	public void setSelect(bool flag){
		UISprite image = gameObject.GetComponent<UISprite> ();
		if (flag) {
			image.spriteName = "b_page_up"+page;
		}else{
			image.spriteName = "b_page_dw"+page;
		}
		image.MakePixelPerfect ();
	}
	private void OnClick(){
		if (locked) {
			packageUi.GetComponent<PackageUi>().openPack(page);
		}else{
			packageUi.GetComponent<PackageUi>().setPage(page);
		}
	}
}
