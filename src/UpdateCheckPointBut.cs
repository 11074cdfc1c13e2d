/*
 * Configures one place button from its area and place: sprites come from the area atlas, the icon
 * is either normal or dimmed, the stars follow the hard mode rate, and the position is read from
 * Bin_copy4uis. A click forwards the stored id to CheckPointUI.OnCheckPointPop.
 */
using UnityEngine;
/// <summary>
/// 关卡按钮
/// </summary>
public class UpdateCheckPointBut : MonoBehaviour {
		
		public GameObject butIcon;//按钮背景图片
		public GameObject butAll;//整个按钮对象
		public GameObject butName;//按钮上的文字图片
		public GameObject starPos;//用于显示英雄级别的坐标实例中心点
		public GameObject copyUi;
		
		public int id;//关卡id
		
		public GameObject[] star = new GameObject[5];
		
		private int area;
		private int place;
		
		private void Start () {
		}
		private void Update () {
		}
		/// <summary>
		/// 初始化具体关卡按钮
		/// </summary>
		public void Init(int areaId,int placeId,UIAtlas atlas){
				area=areaId;
				place=placeId;
				updateIcon(butIcon,atlas);
				updateName(butName,atlas);
				updateStar(star);
				
				//根据data的坐标位置初始化按钮在3d场景里的位置
				int _id=(area-1)*6+place;
				this.gameObject.transform.localPosition=new Vector3(Player.GetInstance().Bin_copy4uis[_id].X,-Player.GetInstance().Bin_copy4uis[_id].Y,1);
				// The name sprite sits left of the icon by half the icon's width plus 20, and the
				// stars start 25 to the right of the name.
				butName.transform.localPosition=new Vector3(-(butIcon.transform.localScale.x/2+20),0,0);
				starPos.transform.localPosition=new Vector3(butName.transform.localPosition.x+25,0,0);
		}		
		/// <summary>
		/// 根据配置更新副本按钮的显示及是否激活碰撞体
		/// </summary>
		/// <param name='icon'>
		/// Icon.
		/// </param>
		/// <param name='atlas'>
		/// Atlas.
		/// </param>
		private void updateIcon(GameObject icon,UIAtlas atlas){
				UISprite _icon=icon.GetComponent<UISprite>();
				_icon.atlas=atlas;
				if(area*6+place<=CheckPointData.getInstance().GetCurrentPlaceRate()){			
						// Passed or current places get an enabled collider and the normal icon,
						// and later places get the dimmed one.
						this.butAll.GetComponent<BoxCollider>().enabled=true;
						_icon.spriteName="copy_icon"+place;
				}else{
						this.butAll.GetComponent<BoxCollider>().enabled=false;
						_icon.spriteName="copy_icond"+place;
				}
				_icon.MakePixelPerfect();
				this.butAll.GetComponent<BoxCollider>().size=_icon.transform.localScale;
		}
		
		/// <summary>
		/// 更新按钮的名字
		/// </summary>
		/// <param name='name'>
		/// Name.
		/// </param>
		/// <param name='atlas'>
		/// Atlas.
		/// </param>
		private void updateName(GameObject name,UIAtlas atlas){
				UISprite _icon=name.GetComponent<UISprite>();
				_icon.atlas=atlas;
				 _icon.spriteName="copy_name"+place;
				_icon.MakePixelPerfect();
		}
		/// <summary>
		/// 更新按钮所代表的难度星级
		/// </summary>
		/// <param name='obj'>
		/// 星级对象数组
		/// </param>
		private void updateStar(GameObject[] obj){
			// A hard mode rate of 3 shows the first two stars, and a rate of 1 or less shows none.
			int _num= CheckPointData.getInstance().GetHardModeRate(area,place)-1;
			for(int i=0,_len=obj.Length;i<_len;i++){
				if(i<_num){
					obj[i].SetActive(true);
				}else{
					obj[i].SetActive(false);
				}
			}
		}
		
		
		public void resetStar(){
			for(int i=0,_len=star.Length;i<_len;i++){
					star[i].SetActive(false);
			}
		}
		
		/// <summary>
		/// 关卡按钮点击事件
		/// </summary>
		private void clickBut(){
			// Nothing happens while this component is disabled.
			if(enabled==false){return;}
			copyUi.GetComponent<CheckPointUI>().OnCheckPointPop(id);
		}
}
