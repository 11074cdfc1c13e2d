/*
 * Shows one row of the currently viewed card group as a scrollable grid of card prefabs. OnEnable
 * builds the front row from the CardData singleton, and initCardGroup(false) shows the back row
 * instead. Each rebuild or removal updates the count label and the CenterLocked cell count, so
 * centering matches the cards shown.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 设置卡组卡牌队伍显示类
/// </summary>
public class UpdateCardShowCard : MonoBehaviour
{
	private CardData 						cardData;						//单例
	public GameObject						caObj;							//显示的卡组文字

    public GameObject 						panel; 							//卡牌队伍的"子"面板Object
    public GameObject 						window; 						//ui最顶端Object
    public GameObject 						scene; 							//地图Object
	
	private int 							cardAmount;						//卡组中实际上阵的卡牌
	private List<GameObject> 				cardList = new List<GameObject>();//实际生成Object的容器
	private List<Card> 						cList = new List<Card>();		//保存客户端局部缓存的容器
	
	private UIAtlas 						atlas; 							//保存图集
	
	//-----------------------------分割线-----------------------------
	

    void OnEnable()
    {
        cardData = CardData.GetInstance();
		initCardGroup(true);
	}
	
	void Start () {

    }
	
	void Update () 	{

    }

	/// <summary>
	/// 根据下标删除队伍中的卡牌
	/// </summary>
	/// <param name='i'>
	/// 卡牌的下标
	/// </param>
	public void removeCard (int i)
	{
		if (i < cardList.Count) {
			// Precondition: i must not be negative. An index past the end only logs, and only when
			// debug logging is on.
			Destroy(cardList[i]);
			cardList.Remove(cardList[i]);
			gameObject.GetComponent<CenterLocked>().cellAmount = cardList.Count;
			cardAmount = cardList.Count;
			string s = "("+cardAmount+"/10)";
			caObj.GetComponent<UILabel>().text = s; //显示卡牌队伍
		} else if (Define.DEBUG_LOG) {
			Debug.Log("NULL REFERENCE"+"\t"); 
		}
	}
	/// <summary>
	/// 移除队伍中的卡牌
	/// </summary>
	/// <param name='obj'>
	/// 卡牌所在的GameObject对象
	/// </param>
	public void removeCard (GameObject obj)
	{
		try {
			Destroy(obj);
			// If the object is not in the list, the list is unchanged, but the object is still
			// destroyed.
			cardList.Remove(obj);
			gameObject.GetComponent<CenterLocked>().cellAmount = cardList.Count;
			cardAmount = cardList.Count;
			string s = "("+cardAmount+"/5)";
			caObj.GetComponent<UILabel>().text = s;
		} catch (System.Exception e) {
			if(Define.DEBUG_LOG){
				Debug.LogException(e);
			}
		}
	}
	
	/// <summary>
	/// 初始化在卡牌编队界面的卡组数据，前排后排
	/// </summary>
	/// <param name='b'>
	/// true 卡牌前排 ， false 卡牌后排
	/// </param>
	public void initCardGroup(bool b)
	{
        ClearCard();
        // The prefab must carry UpdateCardWithInfo, and this object must carry UIGrid and
        // CenterLocked, or the GetComponent calls below fail.
        GameObject item = Resources.Load("Perfabs/CardWithInfo") as GameObject;

		for(int i=0; i<5; i++) {
			CardElement cardElement;
			if(b)  {
				cardElement = cardData.groupElement[cardData.CurrentGroupID-1,0, i];
            }else {
				cardElement = cardData.groupElement[cardData.CurrentGroupID-1,1, i];
            }
			
			// Empty slots (Id -1) produce no object, so the grid holds only the placed cards, for
			// example 3 of 5.
			if(cardElement.Id != -1)
			{
				GameObject obj = Object.Instantiate(item) as GameObject;
				obj.name = "card"+(i+1);
				obj.GetComponent<UpdateCardWithInfo>().window = window;
				obj.GetComponent<UpdateCardWithInfo>().scene = scene;
				UIDragPanelContents comp = obj.AddComponent<UIDragPanelContents>();
		        comp.draggablePanel = panel.GetComponent<UIDraggablePanel>();
				obj.transform.parent = gameObject.transform;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
				// Back-row cards hide the fight marker and show the prepare marker.
				if(!b)
				{
					obj.GetComponent<UpdateCardWithInfo>().fight.SetActive(false);
					obj.GetComponent<UpdateCardWithInfo>().prepare.SetActive(true);
				}
				obj.GetComponent<UpdateCardWithInfo>().InitCard(cardElement);
				cardList.Add(obj);
			}
		}
		//重构UIGrid
		gameObject.GetComponent<UIGrid>().Reposition();
		//更新队伍显示文本
		cardAmount = cardList.Count;
		string s = "("+cardAmount+"/5)";
		caObj.GetComponent<UILabel>().text = s; //显示卡牌队伍
		gameObject.GetComponent<CenterLocked>().UpdateCellAmount();
	}
	
	/// <summary>
	/// 清除卡牌在当前Panel队伍中的所有卡牌
	/// </summary>
	private void ClearCard ()
	{
		List<GameObject> tmp = new List<GameObject>();
		for(int i=0; i<gameObject.transform.childCount; i++)
		{
			// Children are collected first because the reparenting below changes childCount during
			// the loop.
			tmp.Add(gameObject.transform.GetChild(i).gameObject);
		}
		//销毁
		for(int i=0; i< tmp.Count; i++)
		{
			// Destroy takes effect only at the end of the frame. Moving each child out first keeps
			// it out of the grid's Reposition in the same frame.
			tmp[i].transform.parent = panel.transform;
			Destroy(tmp[i]);
		}
		//清空缓存列表
		cardList.Clear();
	}

}
