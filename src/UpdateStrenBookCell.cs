/*
 * Marks one book cell as chosen. Choosing it draws a board frame sprite at the cell's position
 * under parent and sets UpdateStrenWindow.CurrentBook to id. Clearing it removes the frame and
 * sets CurrentBook back to 0.
 */
using UnityEngine;

public class UpdateStrenBookCell : MonoBehaviour {
	
	public int 				id				= 0;
	UIAtlas					atlas;
	private 	bool 		isClick			= false;
	private		GameObject	frame			= null;
	public		GameObject	parent;
	
	/// <summary>
	/// Each time the cell is shown it loads the props atlas and clears its selection, which also
	/// resets the window's CurrentBook to 0.
	/// </summary>
	void OnEnable(){
		atlas = Resources.Load("Atlas/props/props", typeof(UIAtlas)) as UIAtlas;
		IsClick = false;
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A chosen cell ignores further clicks. It is cleared only when another cell is chosen or when
	/// the cell is enabled again.
	/// </summary>
	void OnClick(){
		if(isClick)
		{
			return;
		}
		IsClick = !isClick;
	}

	public bool IsClick{
		get{ return isClick; }
		set{
			isClick = value;
			if(isClick){
				UISprite u = NGUITools.AddSprite(parent,atlas,"board");
				frame = u.gameObject;
				u.depth = 20;
				u.MakePixelPerfect();
				frame.transform.localPosition = gameObject.transform.localPosition;
				parent.GetComponent<UpdateStrenWindow>().CurrentBook = id;
			}else{
				if(frame != null){
					Destroy(frame);
				}
				parent.GetComponent<UpdateStrenWindow>().CurrentBook = 0;
			}
		}
	}
}
