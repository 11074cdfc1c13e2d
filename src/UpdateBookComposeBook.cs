/*
 * Makes one selectable book slot of the compose window, whose 1-based id matches books[id-1].
 */
using UnityEngine;

public class UpdateBookComposeBook : MonoBehaviour {
	
	public int id;
	
	private bool isClick;

	public GameObject frame;

	private UIAtlas atlas;

	public UpdateBookComposeWindow window;

	void OnEnable(){
		if(atlas==null){
			atlas = Resources.Load("Atlas/props/props", typeof(UIAtlas)) as UIAtlas;
		}
	}
	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool IsClick{
		get{
			return isClick;
		}
		set{
			isClick = value;
			if(isClick){
				for(int i=0;i<4;i++){
					if(id!=i+1){
						// The other books are cleared through the field rather than the property,
						// so no setter chain runs and only the chosen book updates the window.
						window.books[i].GetComponent<UpdateBookComposeBook>().isClick=false;
					}
				}
				window.CurrentBook=id;
			}else{

			}
		}
	}

	void OnClick(){
		if(isClick){
			return;
		}
		IsClick=!isClick;
	}



}
