/*
 * Close button shared by the alert, confirm and continue dialogs. OnClick checks which dialog
 * component the parent carries and passes the parent to the matching Dialog destroy helper.
 */
using UnityEngine;

public class UpdateDialogButton : MonoBehaviour {

	public GameObject parent;
	public GameObject qh_logic;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	private void OnClick(){
		// Disabled instances ignore clicks, since click messages still arrive while the component
		// is disabled.
		if(!enabled)
			return;
		
		if(parent.GetComponent<UpdateAlertDialog>() != null){
			Dialog.DestroyAlertDialog(parent);
		}
		else if(parent.GetComponent<UpdateConfirmDialog>() != null){
			Dialog.DestroyConfirmDialog(parent);
		}
		else if(parent.GetComponent<UpdateContinueDialog>() != null){
			// The flag is cleared before Application.LoadLevel, and the dialog is still destroyed
			// afterwards.
			if(parent.GetComponent<UpdateContinueDialog>().isUnlogin){
				InitVar();
				parent.GetComponent<UpdateContinueDialog>().isUnlogin = false;
				GlobeScene.LoadName = "load";
				Application.LoadLevel(GlobeScene.Load);
			}
			Dialog.DestroyContinueDialog(parent);
		}
	}
	
	private void InitVar(){ //该插件的代码放在这里后期要修改的真实麻烦。。。
		Player.GetInstance().NowCopyId = 0;
		CheckPointData.getInstance().InitPopState();
				
		if(Package.GetInstance().prop_store != null){
			Package.GetInstance().prop_store.Clear();
		}
		
		HttpRequest.connect = false;
	}
}
