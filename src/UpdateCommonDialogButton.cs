/*
 * Default close handler for UpdateCommonDialog. It restores each live collider in the dialog's
 * bcDic to its recorded state and reopens the compose window's MainFurnace colliders when present.
 * Then it destroys the dialog.
 */
using UnityEngine;

public class UpdateCommonDialogButton : MonoBehaviour {

	public GameObject dialog;
	public GameObject MainFurnace;

	void Start () {
		
	}
	
	void Update () {
		
	}
	
	private void OnClick(){
		// Click messages still reach disabled behaviours, so this check is what makes disabling
		// the component take effect.
		if(!enabled)
			return;
		var common = dialog != null ? dialog.GetComponent<UpdateCommonDialog>() : null;
		var d = common != null ? common.bcDic : null;
		if(d != null){
			foreach(var key in d.Keys){
				if(key == null)
					continue;
				key.enabled = d[key];
			}
		}
		
		if(dialog != null && dialog.GetComponent<UpdateBookComposeWindow>() != null && dialog.GetComponent<UpdateBookComposeWindow>().MainFurnace != null){
			ITools.openBoxCollider(dialog.GetComponent<UpdateBookComposeWindow>().MainFurnace);
		}
		
		Destroy(dialog);
	}
}
