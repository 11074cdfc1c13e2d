///<summary>
///此页面用来显示较小的卡牌组集合,用在PK阵中！
///</summary>
using UnityEngine;

public class UpdateCardWithInfoLittle : MonoBehaviour {
		private int pathid=0;
		private int quality=0;
		private int level=0;
		private int state=0;						//0代表不可操作，1代表可操作（用在伙伴这一块）
		
		public GameObject card;                   //精灵
		public GameObject levelLabel;				//派遣人数
		public GameObject levelpic;				//派遣卡牌
		public GameObject Controler;				//控制器
		
		public MDataTmpCard mcard;                  //包含各项数据的卡，用在卡池……
		
		public GameObject[] star=new GameObject[5];
		
		private Card card_temp;
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		/// <summary>
		/// Goes through the properties, so each value also updates its sprite, stars or label.
		/// </summary>
		public void InitCard(int pathid, int quality, int level){
			Pathid = pathid;
			Quality = quality;
			Level = level;
		}
		
		public void InitCard(MDataTmpCard c){
			mcard = c;
			
			// Id4excel serves as the path id.
			InitCard(c.Id4excel, c.Star, c.Level);
		}
		
		///<summary>
		///enablebox代表bohx是否启动
		///</summary>
		public void InitCard(int pathid, int quality, int level, bool enablebox, GameObject controler,int state){
			Pathid = pathid;
			Quality = quality;
			Level = level;	
			Controler = controler;
			this.state = state;
			// The collider is switched on so that OnClick can reach the controller with this
			// state.
			this.gameObject.GetComponent<BoxCollider>().enabled=true;//临时处理
		}
		
	
		
		public int Pathid{
			get{
				return pathid;
			}
			set{
				pathid = value;
				card.GetComponent<UISprite>().spriteName = "c_lbody_" + pathid;
			}
		} 
		
		public int Quality{
			get{
				return quality;
			}
			set{
				quality = value;
				// Walks all five star slots; e.g. quality 2 shows stars 0 and 1 and hides 2–4.
				for(int m = 0; m < 5; ++m){
					if(m < quality) star[m].SetActive(true);
					else star[m].SetActive(false);
				}
			}
		}
		
		public int Level{
			get{
				return level;
			}
			set{
				level = value;
				// Level 0 hides both the label and the picture; other values only set the label
				// text.
				if(level == 0){
					levelLabel.SetActive(false);
					levelpic.SetActive(false);
				} 
				else{ 
					levelLabel.GetComponent<UILabel>().text = string.Empty+level;
				}
			}
		}
		
		private void OnClick(){
			// Sends the path id and state to the controller's UpdateCardBookWindow; with no
			// controller the click is ignored.
			if(Controler!=null)
				Controler.GetComponent<UpdateCardBookWindow>().initEvoShow(pathid,state);
		}
}
