/*
 * Fills one row of the ranked-fight record with a background sprite, two label colours and two
 * label texts. The three-argument Init builds the text from kind, name and rank. The two-number
 * Init shows a sparring count. The empty Init clears both texts.
 */
using UnityEngine;

public class SelectPlayRecord : MonoBehaviour {

		public GameObject fightRecordBg;
		public GameObject fightRecordText;
		public GameObject fightRecordUp;
		
		
		// Use this for initialization
		void Start () {
		}
	
		// Update is called once per frame
		void Update () {
		}
		
		public void Init(int kind, string name, int rank){
			string text = string.Empty;
			string upText = string.Empty;
		
			// kind 0 and 2 use the down sprite with white text, and kind 1 uses the up sprite with
			// yellow text. Any other kind leaves the sprite and colours as they were and writes
			// empty strings to both labels.
			if(kind == 0){
				text = "挑战" + name + "失败";
				upText = "排名保持不变";
				fightRecordBg.GetComponent<UISprite>().spriteName = "fight_rank_record_dw";
				fightRecordText.GetComponent<UILabel>().color = Color.white;
				fightRecordUp.GetComponent<UILabel>().color = Color.white;
			}else if(kind == 1){
				text = "挑战" + name + "成功";
				upText = "排名上升至" + rank;
				fightRecordBg.GetComponent<UISprite>().spriteName = "fight_rank_record_up";
				fightRecordText.GetComponent<UILabel>().color = Color.yellow;
				fightRecordUp.GetComponent<UILabel>().color = Color.yellow;
			}else if(kind == 2){
				text = name + "挑战你获胜";
				upText = "排名降低至" + rank;
				fightRecordBg.GetComponent<UISprite>().spriteName = "fight_rank_record_dw";
				fightRecordText.GetComponent<UILabel>().color = Color.white;
				fightRecordUp.GetComponent<UILabel>().color = Color.white;
			}
		
			fightRecordText.GetComponent<UILabel>().text = text;
			fightRecordUp.GetComponent<UILabel>().text = upText;
		}
		
		public void Init(int lastNum, int totNum) {
			fightRecordBg.GetComponent<UISprite>().spriteName = "fight_rank_record_up";
			fightRecordText.GetComponent<UILabel>().color = Color.yellow;
			fightRecordUp.GetComponent<UILabel>().color = Color.yellow;
			fightRecordText.GetComponent<UILabel>().text = "切磋前八排名不变";
			// For example, lastNum 3 and totNum 5 display as 3/5.
			fightRecordUp.GetComponent<UILabel>().text = "切磋次数" + lastNum + "/" + totNum;
		}
		
		/// <summary>
		/// Only the sprite and the texts are reset, and the label colours stay as the last Init
		/// left them.
		/// </summary>
		public void Init(){
			fightRecordBg.GetComponent<UISprite>().spriteName = "fight_rank_record_up";
			fightRecordText.GetComponent<UILabel>().text = string.Empty;
			fightRecordUp.GetComponent<UILabel>().text = string.Empty;
		}
		
}
