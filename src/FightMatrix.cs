/*
 * Drives the paged screen of ten formations. Progress comes from the shared MatrixData singleton.
 * Only one formation page is active at a time: switchPage(false) hides the old page, the page
 * number changes, and switchPage(true) shows and initialises the new one. Clicking an area button
 * calls NpcBox, which disables touch here and opens FightMatrixBox. That box calls EnableTouch
 * when it closes and takeTicket after a fight is started. A reset is confirmed in a dialog, sent
 * to the server, and on success updates MatrixData, the coin balance and the page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 斗阵数据,UI显示
/// </summary>
public class FightMatrix : MonoBehaviour
{
	/// <summary>
	/// Indexed by page-1, so page numbers must stay in the range 1..10.
	/// </summary>
	public GameObject[] matrix=new GameObject[10];
	public GameObject fightMatrixBox;
	public GameObject matrixName;
	public GameObject matrixInfo;
	public GameObject nowPage;
	public GameObject nowTicket;
	public GameObject matrixCover;
	public GameObject matrixButLight;
	public GameObject butPageUp;
	public GameObject butPageDw;
	public GameObject butPageRe;
	public GameObject messWarn;
	private int page=1;
	
	/// <summary>
	/// Saves each child collider's enabled state from DisableTouch so that EnableTouch can restore
	/// it exactly.
	/// </summary>
	private Dictionary<BoxCollider,bool> bcDic=new Dictionary<BoxCollider,bool>();
	private static string[] matrixInfoText={
			"无中生有,万物初始,是为太极",
			"轻升浊降,阴阳二气,是为两仪",
			"一生二,二生三,三生万物,三才之始",
			"东西南北,四方神兽,是为四象",
			"天有五行,水火金木土,分时化育,以成万物",
			"地之所载,六合之间,四海之内",
			"北斗天罡,璇玑玉衡,共成七星",
			"乾坤离坎,兑震巽艮,入此阵中,生死由天",
			"二四为肩,六八为足,左三右七,戴九履一,五居中央",
			"天绝地灭,生灵万物,尽皆灭绝"};

	private void Start ()
	{
		Init();
	}
	
	private void Update ()
	{
	}
	
	private void Init()
	{
		// Opens on the player's current frontier formation, clamped so a value past the last
		// formation still shows page 10.
		page=MatrixData.getInstance().nextMatrixNum;
		if(page>MatrixData.MaxMatrixNum)
		{
			page=MatrixData.MaxMatrixNum;
		}
		switchPage(true);
		updateUIInfo();
		updateTicket();
		resetVar();
	}
	
	private void PageUp()
	{
		switchPage(false);
		// Steps back one page with wrap-around: page 1 gives 9%10+1 = 10, and page 5 gives 13%10+1
		// = 4.
		page=(page+8)%10+1;
		switchPage(true);
		updateUIInfo();
	}
	
	private void PageDw()
	{
		switchPage(false);
		// Steps forward one page with wrap-around: page 10 gives 0+1 = 1.
		page=page%10+1;;
		switchPage(true);
		updateUIInfo();
	}

	private void Reset()
	{
		// Only formations the player has reached can be reset; on pages beyond matrixNum this does
		// nothing.
		if(page<=MatrixData.getInstance().matrixNum)
		{
			// The dialog calls GoResetMatrix by name on confirm, so renaming that method breaks
			// the reset.
			Dialog.ShowConfirmDialog("消费提示","是否花费"+Player.GetInstance().Bin_prices[page+8].Price+"元宝重置该阵法?",gameObject,"GoResetMatrix",gameObject,messWarn);
		}
	}
	
	private void GoResetMatrix()
	{
		StartCoroutine(ResetMatrix());
	}
	
	private IEnumerator ResetMatrix()
	{
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",page+"");
		// Waits for the POST to finish before reading the shared HttpRespone.respone, which holds
		// the latest response.
		yield return StartCoroutine(HttpRequest.POST(URL.URL_MATRIX_CLEAR1,dic));
		SimpleJSON.JSONNode json=SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result=json["body"]["e"];
		int r=result.AsInt;
		// Zero means success: the local record is reset and the price is deducted locally to match
		// the server.
		if(r==0)
		{
			MatrixData.getInstance().resetRecord(page);
			Player.GetInstance().Vcoin-=Player.GetInstance().Bin_prices[page+8].Price;
			refreshPage();
		}
		else
		{
			resolveWrongM(r);
		}
	}
	private void resolveWrongM(int r)
	{
		string s=WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL,r);
		// A result of 1 passes the extra true flag to the dialog; every other code uses the
		// default form.
		if(r==1)
		{
			Dialog.ShowContinueDialog(s,gameObject,messWarn,true);
		}
		else
		{
			Dialog.ShowContinueDialog(s,gameObject,messWarn);
		}
	}

	private void Back()
	{
		// The target scene name is stored first, and then the loading scene is opened.
		GlobeScene.LoadName=GlobeScene.Menu;
		Application.LoadLevel(GlobeScene.Loading);
	}
	
	public void NpcBox(int areaN)
	{
		// Touch stays disabled until FightMatrixBox finishes its closing tween and calls
		// EnableTouch.
		DisableTouch();
		fightMatrixBox.GetComponent<FightMatrixBox>().showFight(page,areaN);
	}
	
	private void switchPage(bool flag)
	{
		if(page<1||page>10)
		{
			return;
		}
		matrix[page-1].SetActive(flag);
		if(flag)
		{
			matrix[page-1].GetComponent<Matrix>().Init(page);
			// The highlight goes on the frontier area when this page is the current formation.
			// Otherwise, if the page has a replay record, it goes on the recorded area. If neither
			// applies, it is hidden.
			if(page==MatrixData.getInstance().matrixNum)
			{
				matrixButLight.SetActive(true);
				matrixButLight.transform.localPosition=matrix[page-1].GetComponent<Matrix>().matrixBut[MatrixData.getInstance().areaNum-1].transform.localPosition;
			}
			else if(MatrixData.getInstance().reRecord[page-1]>0)
			{
				matrixButLight.SetActive(true);
				matrixButLight.transform.localPosition=matrix[page-1].GetComponent<Matrix>().matrixBut[MatrixData.getInstance().getRecordArea(page)-1].transform.localPosition;
			}
			else
			{
				matrixButLight.SetActive(false);
			}
			// The cover hides formations the player has not reached yet.
			if(page>MatrixData.getInstance().matrixNum)
			{
				matrixCover.SetActive(true);
			}
			else
			{
				matrixCover.SetActive(false);
			}
		}
	}
	private void refreshPage()
	{
		// After a reset the first area is current again, so the highlight moves to button 0 and
		// the cover is removed.
		matrix[page-1].GetComponent<Matrix>().Init(page);
		matrixButLight.SetActive(true);
		matrixButLight.transform.localPosition=matrix[page-1].GetComponent<Matrix>().matrixBut[0].transform.localPosition;
		matrixCover.SetActive(false);
	}
	
	private void updateUIInfo()
	{
		if(page<1||page>10)
		{
			return;
		}
		nowPage.GetComponent<UILabel>().text=page+"";
		matrixName.GetComponent<UISprite>().spriteName="matrix_t"+page;
		matrixInfo.GetComponent<UILabel>().text=matrixInfoText[page-1];
	}
	
	private void updateTicket()
	{
		// Passing 0 only refreshes the label and deducts nothing.
		takeTicket(0);
	}
	
	private void resetVar()
	{
		if(Player.GetInstance().ReachLevel10){
			Player.GetInstance().ReachLevel10=false;
		}
	}
	
	/// <summary>
	/// Deducts num from the prop with id 1, clamps the amount at zero and shows the result. Nothing
	/// happens if the player has no such prop.
	/// </summary>
	public void takeTicket(int num)
	{
		Prop p=ITools.getPropByID(1);
		if(p!=null)
		{
			if(num>0)
			{
				p.Amount-=num;
			}
			if(p.Amount<0)
			{
				p.Amount=0;;
			}
			nowTicket.GetComponent<UILabel>().text=p.Amount+"";
		}
	}

	public void DisableTouch()
	{
		// Must be paired with EnableTouch: a second call before EnableTouch would add duplicate
		// keys to bcDic and throw.
		BoxCollider[] bc=gameObject.GetComponentsInChildren<BoxCollider>();
		for(int i=0,j=bc.Length;i<j;i++)
		{
			bcDic.Add(bc[i],bc[i].enabled);
			bc[i].enabled=false;
		}
	}
	
	public void EnableTouch()
	{
		foreach(BoxCollider b in bcDic.Keys)
		{
			// Colliders destroyed while touch was disabled are skipped.
			if(b!=null)
			{
				b.enabled=bcDic[b];
			}
		}
		bcDic.Clear();
	}
	
}
