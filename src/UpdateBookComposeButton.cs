/*
 * Drives one kind button of the compose window, whose 1-based id picks its row of sprite suffixes
 * in buttonName.
 */
using UnityEngine;

public class UpdateBookComposeButton : MonoBehaviour {

	public int id;

	public UpdateBookComposeWindow window;

	private bool isClick;

	private string buttonPreName="u_button_03_";
	private int[,] buttonName = new int[,]{{4,3},{2,1},{8,7}};

	// Use this for initialization
	void OnEnable () {
	}
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPress(bool isPressed){
		if(isPressed){
			// Pressing shows the column-1 sprite, and release restores column 0 unless isClick is
			// set.
			GetComponent<UISprite>().spriteName=buttonPreName+buttonName[id-1,1];
			isClick=false;
		}else{
			if(isClick){
				return;
			}
			GetComponent<UISprite>().spriteName=buttonPreName+buttonName[id-1,0];
		}
	}
	void OnClick(){
		// Setting CurrentKind makes the window repaint all three buttons, with only this one in
		// column 1.
		window.CurrentKind = id;
		isClick=true;
	}

}
