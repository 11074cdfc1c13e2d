/*
 * Five-group card picker. OnEnable marks the groups past CardData's UnlockedAmount as locked and
 * gives the first UnlockedPrepareAmount card backgrounds u_frame_1. The OnGroup handlers and the
 * OriGroup setter all go through ChangeGroup, which swaps button sprites and redraws the ten card
 * slots from CardData.CardGroup. currentGroup is the only selection state and starts at 1.
 */
using UnityEngine;

public class UpdateCardWindow : MonoBehaviour {
		
		public GameObject panelUi;
		private int currentGroup=1;			//代表选择的获取某组的数据
		private int oriGroup=1;				//代表进入该界面默认获取的数据
		public GameObject[] cardBg=new GameObject[5];		//卡背景
		/// <summary>
		/// Ten slots: indices 0–4 mirror row 0 of the chosen group, and 5–9 mirror row 1.
		/// </summary>
		public GameObject[] card=new GameObject[10];       //卡牌         //动态生成出卡牌……
		public GameObject[] groupButton=new GameObject[5];
		
		public int OpPage=0;
	
		// Use this for initialization
		void Start () {
			
		}
		
		void OnEnable(){
			LockGroup();						//第一次进入该界面派遣组数目
			UnlockedPrepareAmount=CardData.GetInstance().UnlockedPrepareAmount;					
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		private void OnGroup1(){
			ChangeGroup(1);
		}
		private void OnGroup2(){
			ChangeGroup(2);
		}
		private void OnGroup3(){
			ChangeGroup(3);
		}
		private void OnGroup4(){
			ChangeGroup(4);
		}
		private void OnGroup5(){
			ChangeGroup(5);
		}
		
		/// <summary>
		/// a must be 1–5. A locked group only opens the price prompt of the panel OpPage names
		/// (1 CardShow, 2 CardConfig). Group n uses u_button_(2n-1) when idle and u_button_2n when
		/// chosen; group 3 uses 5 and 6. The old group is reset first, so choosing the current group
		/// again still ends up selected.
		/// </summary>
		public void ChangeGroup(int a){
			// Example: with UnlockedAmount 3, a = 4 or 5 only shows the prompt and leaves
			// currentGroup and the cards untouched.
			if(a > CardData.GetInstance().UnlockedAmount && a <= 5){
				if(OpPage == 1){
					panelUi.GetComponent<UpdateCardShowUI>().ShowOpenTag();
				}
				else if(OpPage == 2){
					panelUi.GetComponent<UpdateCardConfigUI>().ShowOpenTag();
				}
				return;
			}
			
			groupButton[currentGroup-1].GetComponent<UISprite>().spriteName="u_button_"+(2*currentGroup-1);   
			groupButton[currentGroup-1].GetComponent<UIImageButton>().normalSprite="u_button_"+(2*currentGroup-1);
			groupButton[currentGroup-1].GetComponent<UIImageButton>().hoverSprite="u_button_"+(2*currentGroup-1);
			groupButton[currentGroup-1].GetComponent<UIImageButton>().pressedSprite="u_button_"+(2*currentGroup);
			
			groupButton[a-1].GetComponent<UISprite>().spriteName="u_button_"+(2*a);
			groupButton[a-1].GetComponent<UIImageButton>().normalSprite="u_button_"+(2*a);
			groupButton[a-1].GetComponent<UIImageButton>().hoverSprite="u_button_"+(2*a);
			groupButton[a-1].GetComponent<UIImageButton>().pressedSprite="u_button_"+(2*a);
			
			// Both buttons changed sprite, so each is resized to its new sprite's pixel size.
			groupButton[a-1].GetComponent<UISprite>().MakePixelPerfect();
			groupButton[currentGroup-1].GetComponent<UISprite>().MakePixelPerfect();
			
			currentGroup = a;
			
			// The cards are redrawn even when a equals the old group.
			InitCardGroup(a);
		}
		
		private void InitCardGroup(int a){
			int[] groupCardPathId = new int[10];
			
			for(int i=0;i<5;i++){
				groupCardPathId[i] = CardData.GetInstance().CardGroup[a-1,0,i].Pathid;
			}
			for(int i=5;i<10;i++){
				groupCardPathId[i] = CardData.GetInstance().CardGroup[a-1,1,i-5].Pathid;
			}
			
			for(int i=0;i<10;i++){
				// A Pathid of -1 marks an empty slot and hides that card; any other value selects
				// the c_lbody_ sprite for it.
				if(groupCardPathId[i] == -1){
					card[i].SetActive(false);
				}
				else{
					card[i].GetComponent<UISprite>().spriteName = "c_lbody_" + groupCardPathId[i];
					card[i].SetActive(true);
				}
			}
		}
		
		private void LockGroup(){
			// Starts at the unlocked count, so with UnlockedAmount 2 the buttons at indices 2–4
			// get the lock icon in every state; an amount of 5 or more locks none.
			for(int i=CardData.GetInstance().UnlockedAmount;i<5;i++){
				groupButton[i].GetComponent<UISprite>().spriteName="u_icon_4";
				groupButton[i].GetComponent<UIImageButton>().normalSprite="u_icon_4";
				groupButton[i].GetComponent<UIImageButton>().hoverSprite="u_icon_4";
				groupButton[i].GetComponent<UIImageButton>().pressedSprite="u_icon_4";
			}
		}
		
		/// <summary>
		/// Write-only: assigning it selects that group at once through ChangeGroup.
		/// </summary>
		public int OriGroup{
			set{
				oriGroup = value;
				ChangeGroup(oriGroup);
			}
		}
		
		public int CurrentGroup{
			get{
				return currentGroup;
			}
		}
		
		private int UnlockedPrepareAmount{
			set{
				for(int i=0;i<5;i++){
					// Example: value 2 gives u_frame_1 to backgrounds 0 and 1 and u_frame_2 to
					// 2–4.
					if(i<value){
						cardBg[i].GetComponent<UISprite>().spriteName = "u_frame_1";
					}
					else{
						cardBg[i].GetComponent<UISprite>().spriteName = "u_frame_2";
					}
				}
			}
		}
}
