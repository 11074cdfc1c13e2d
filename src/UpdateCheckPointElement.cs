/*
 * Represents one npc slot in the check point window. setLocked picks the frame sprite for states 1
 * to 3, and a click selects this slot in the window only while it is in state 2.
 */
using UnityEngine;
/// <summary>
/// check point element script,handle the event when click npc
/// </summary>
public class UpdateCheckPointElement : MonoBehaviour {

		public int id;
		public GameObject window;//the window gameObject
		public GameObject frame;
		public GameObject icon;
		public GameObject label;
		
		private string levelName;
		private bool isLocked=false;
		private bool isSelect=false;
		private int type;//判断是简单模式还是困难模式,1,简单已通关2,简单未通关,3,困难未解锁..4,选中
		private void Start ()
		{
		}
		private void Update ()
		{
		}
		private void OnClick()
		{
			if(enabled==false){return;}
			if(isLocked){
				return;
			}
			if(type==2){
				window.GetComponent<UpdateCheckPointWindow>().CurrentID = id;
			}
		}
		
		public string LevelName{
				get{
						return levelName;
				}
				set{
						levelName=value;
						label.GetComponent<UILabel>().text=value;
				}
		}
		
		public void setLocked(int type){
			this.type=type;
			switch(type){
				// Any other type value is stored but leaves the frame as it was.
				case 1:frame.GetComponent<UISprite>().spriteName="u_frame_70_01";break;
				case 2:frame.GetComponent<UISprite>().spriteName="u_frame_70_02";break;
				case 3:frame.GetComponent<UISprite>().spriteName="u_frame_70_04";break;
			}
		}
}
