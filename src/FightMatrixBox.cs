/*
 * Shows the fight window for one area of a formation. It opens with a scale tween and shows the
 * area's five NPCs, with frames that mark which are done, current or ahead. It also spawns the
 * area's drop props. The fight buttons post to the server and hand the reply to Battle, taking a
 * ticket through FightMatrix. Closing runs the reverse tween. Its finish callback hides the
 * window, destroys the spawned props and re-enables touch on the formation screen. showFlag tells
 * the shared callback whether the window is opening or closing.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 斗阵小怪界面
/// </summary>
public class FightMatrixBox : MonoBehaviour
{
	public GameObject bgPanel;//背景面板
	public GameObject fightWindow;//战斗窗口
	public GameObject propAttach;
	public GameObject[] matrixMonsPic=new GameObject[5];
	public GameObject[] matrixMonsNm=new GameObject[5];
	public GameObject matrixMonsSeld;
	public GameObject[] matrixMonsLk=new GameObject[5];
	public GameObject[] matrixPrize=new GameObject[3];
	public GameObject messWarn;
	public GameObject systemDialog;
	/// <summary>
	/// Read by ActionHand to decide whether a finished tween was a close.
	/// </summary>
	private bool showFlag=false;
	/// <summary>
	/// Spawned prize objects are kept here so destroyProp can remove them when the window closes.
	/// </summary>
	private List<GameObject> propsObj=new List<GameObject>();
	private List<Prop> props=new List<Prop>();
	private int nowPage;
	private int nowArea;

	private static float TIME_SHOW_PANEL=0.15f;
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
	}
	
	private void closeFight()
	{
		showFlag = false;
		ActionScale(fightWindow, TIME_SHOW_PANEL, 1, 1, 0.5f, 0.5f);
	}
	
	public void showFight(int page,int areaN)
	{
		// Sets the flag before the tween starts, so the tween's finish callback leaves the window
		// open.
		showFlag = true;
		nowPage=page;
		nowArea=areaN;
		fightWindow.SetActive(true);
		ActionScale(fightWindow, TIME_SHOW_PANEL, 0.5f, 0.5f, 1, 1);
		initPanel();
	}
	
	private void initPanel()
	{
		// Page p holds p areas of 5 NPCs each, so NPCs before this area number 5 × (p(p-1)/2 +
		// area-1). For example, page 3, area 2 gives 361 + (3+1)×5 = 381, and the NPCs are
		// 381..385.
		int cpnpc=361+((nowPage*(nowPage-1)/2)+nowArea-1)*5;
		for(int i=0;i<5;i++)
		{
			int imgInt=ITools.getCheckPointNpc(cpnpc+i).Uiresource;
			string nm=ITools.getCheckPointNpc(cpnpc+i).Name;
			matrixMonsPic[i].GetComponent<UISprite>().atlas=ITools.getCardAtlas(imgInt);	
			matrixMonsPic[i].GetComponent<UISprite>().spriteName="c_body_"+imgInt;
			matrixMonsNm[i].GetComponent<UILabel>().text=nm;
		}
		// A replay record takes priority over the frontier when choosing frames.
		if(MatrixData.getInstance().reRecord[nowPage-1]>0)
		{
			int recordArea=MatrixData.getInstance().getRecordArea(nowPage);
			int recordNpc=MatrixData.getInstance().getRecordNpc(nowPage);
			// Areas before the recorded one are shown entirely with the _01 frame, and areas after
			// it entirely with _04.
			if(nowArea<recordArea)
			{
				matrixMonsSeld.SetActive(false);
				for(int i=0;i<5;i++)
				{
					matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_01";
				}
			}
			else if(nowArea>recordArea)
			{
				matrixMonsSeld.SetActive(false);
				for(int i=0;i<5;i++)
				{
					matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_04";
				}
			}
			else
			{
				for(int i=0;i<5;i++)
				{
					// Within the recorded area, NPCs before the recorded one get _01, later ones
					// get _04, and the recorded NPC gets _02 with the selection marker.
					if(i<recordNpc-1)
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_01";
					}
					else if(i>recordNpc-1)
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_04";
					}
					else
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_02";
						matrixMonsSeld.SetActive(true);
						matrixMonsSeld.transform.localPosition=matrixMonsLk[i].transform.parent.localPosition;
					}
				}
			}
		}
		else
		{
			int matrixNum=MatrixData.getInstance().matrixNum;
			int areaNum=MatrixData.getInstance().areaNum;
			// Without a record, only the frontier area shows per-NPC progress, using npcNum.
			if(nowPage==matrixNum && nowArea==areaNum)
			{
				int npcNum=MatrixData.getInstance().npcNum;
				for(int i=0;i<5;i++)
				{
					if(i<npcNum-1)
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_01";
					}
					else if(i>npcNum-1)
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_04";
					}
					else
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_02";
						matrixMonsSeld.SetActive(true);
						matrixMonsSeld.transform.localPosition=matrixMonsLk[i].transform.parent.localPosition;
					}
				}
			}
			else
			{
				matrixMonsSeld.SetActive(false);
				// Compares (page, area) pairs in order: earlier ones get all _01 frames, later
				// ones all _04.
				if(nowPage<matrixNum || (nowPage==matrixNum &&nowArea<areaNum))
				{
					for(int i=0;i<5;i++)
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_01";
					}
				}
				else if(nowPage>matrixNum || (nowPage==matrixNum &&nowArea>areaNum))
				{
					for(int i=0;i<5;i++)
					{
						matrixMonsLk[i].GetComponent<UISprite>().spriteName="u_frame_70_04";
					}
				}
			}
		}
		// This is the 1-based position of the area across all pages. For example, page 3, area 2
		// gives 3 + 2 = 5. It indexes the drop table.
		int chuangzhenNumber=nowPage*(nowPage-1)/2+nowArea;
		int []propsid={Player.GetInstance().Bin_czdrops[chuangzhenNumber].Drop1,Player.GetInstance().Bin_czdrops[chuangzhenNumber].Drop2,Player.GetInstance().Bin_czdrops[chuangzhenNumber].Drop3};
		for(int i=0;i<3;i++)
		{
			int id=propsid[i];
			// Drop ids of zero or below mean there is no drop in that slot.
			if(id>0)
			{
				Prop p=ITools.getPropById4Excel(id);
				if(p!=null)
				{
					GameObject g=InitPerfab.Initprefab(matrixPrize[i],"menu/packprop");
					// The info popup is placed 170 units above the prize slot.
					g.GetComponent<PackProp>().Init(p,propAttach,matrixPrize[i].transform.localPosition+new Vector3(0,170,0));
					propsObj.Add(g);
					props.Add(p);
				}
			}
		}
	}
	
	private void GoFight()
	{
		int leftnum=Package.GetInstance().getPackageNumLast();
		// With 3 or fewer free bag slots, a warning is shown only when this area can actually be
		// fought. If it cannot, nothing happens at all.
		if(leftnum<=3)
		{//背包空余三个，提示用户
			if((nowPage==MatrixData.getInstance().matrixNum&&nowArea==MatrixData.getInstance().areaNum) || MatrixData.getInstance().reRecord[nowPage-1]>0)
			{//只有在可以打的时候才会提示
				// The dialog calls GoFightNow by name on confirm.
				Dialog.ShowConfirmDialog("消息提示", "您的背包快满了,继续战斗可能无法获得战利品!",gameObject,"GoFightNow",fightWindow,messWarn);
			}
		}
		else
		{
			GoFightNow();
		}
	}
	private void GoFightNow()
	{
		// The frontier area fights its current npcNum. A page with a replay record fights the
		// recorded NPC. Any other area sends no request.
		if(nowPage==MatrixData.getInstance().matrixNum&&nowArea==MatrixData.getInstance().areaNum)
		{
			StartCoroutine(MatrixFight(MatrixData.getInstance().npcNum));
		}
		else if(MatrixData.getInstance().reRecord[nowPage-1]>0)
		{
			StartCoroutine(MatrixFight(MatrixData.getInstance().getRecordNpc(nowPage)));
		}
	}
	
	private IEnumerator MatrixFight(int npcNum)
	{
		if(Define.DEBUG_LOG){
			Debug.Log("MatrixFight ------------------------------ matrix:"+nowPage+" area:"+nowArea+" npc:"+npcNum);
		}
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",nowPage+"");
		dic.Add("s",nowArea+"");
		dic.Add("n",npcNum+"");
		yield return StartCoroutine(HttpRequest.POST(URL.URL_MATRIX_BATT1,dic));
		SimpleJSON.JSONNode json=SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result=json["body"]["e"];
		int r=result.AsInt;
		if(r==0)
		{
			// The ticket is deducted locally only after the server accepts the fight. It is found
			// through the object named Panel.
			GameObject.Find("Panel").GetComponent<FightMatrix>().takeTicket(1);
			Battle.getInstance().setFight(json,Battle.FightMode.ChuangZhen,nowPage,nowArea,npcNum);
		}
		else
		{
			resolveWrongM(r);
		}
	}
	private void resolveWrongM(int r)
	{
		string s=WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL,r);
		if(r==1)
		{
			Dialog.ShowContinueDialog(s,fightWindow,messWarn,true);
		}
		else
		{
			Dialog.ShowContinueDialog(s,fightWindow,messWarn);
		}
	}
	
	#region acitons 
   	void ActionScale(GameObject obj, float time, float fromX, float fromY, float toX, float toY) 
   	{
		TweenScale scale = UITweener.Begin<TweenScale>(obj, time);
		scale.from = new Vector3(fromX, fromY, 1);
		scale.to = new Vector3(toX, toY, 1);
		// Every open and close tween shares this callback, so it must check showFlag.
		scale.onFinished = ActionHand;
	}
	
   	void ActionHand(UITweener uiTween) 
   	{
   		// Acts only after a close tween, which ends the DisableTouch period started by
   		// FightMatrix.NpcBox.
   		if(!showFlag){
   			fightWindow.SetActive(showFlag);
   			destroyProp();
   			bgPanel.GetComponent<FightMatrix>().EnableTouch();
   		}
	}
	
	private void destroyProp()
	{
		// Clears both lists, so the next initPanel starts empty and no prize objects pile up.
		props.Clear();
		foreach(GameObject o in propsObj)
		{
			if(o!=null)
			{
				UnityEngine.Object.Destroy(o);
			}
		}
		propsObj.Clear();
	}
	#endregion
}
