/*
 * VIP and profile panel. Init fills in the player's picture, name, level, derived speed, health
 * and clamped experience bar. It then shows charge progress toward the next VIP level and the
 * description of the current one. PageUp and PageDown move nowVip through the VIP table; each move
 * refreshes the description, and the charge widgets only for levels above the player's own.
 */
using UnityEngine; 
public class VIPShow : MonoBehaviour {
	public GameObject menuCommon;
	public GameObject systemDialog;
	public GameObject playPic;
	public GameObject playName;
	public GameObject playLevel;
	public GameObject playSpeed;
	public GameObject playHp;
	public GameObject playExp;
	public GameObject playVipPic;
	public GameObject sliderExp;
	public GameObject vipNum;
	public GameObject vipInfo;
	public GameObject nextVip;
	public GameObject nextVipText;
	public GameObject sliderVip;
	
	private int playerVip;
	private int nowVip;
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	public void Init ()
	{
		playerVip = Player.GetInstance().Vip_level;
		nowVip = playerVip;
		int playerExp = ITools.getPlayerNowLvExp();
		// The bar's maximum comes from the experience table entry for the next level, and the
		// current value is clamped into 0 to that maximum.
		int playerExpMax = Player.GetInstance().Bin_exps[Player.GetInstance().Level+1].Player;
		if(playerExp < 0 )
			playerExp = 0;
		if(playerExp > playerExpMax)
			playerExp = playerExpMax;
		
		updatePic(playPic,"head"+Player.GetInstance().Face);
		updateText(playName,Player.GetInstance().Name);
		updateText(playLevel,Player.GetInstance().Level.ToString());
		// Speed is Level*5+95, so level 3 shows 110.
		updateText(playSpeed,(Player.GetInstance().Level*5+95)+string.Empty);
		updateText(playHp,Player.GetInstance().Health.ToString());
		updateText(playExp,playerExp+"/"+playerExpMax);
		
		playVipPic.GetComponent<NumberPic>().setNum(nowVip);
		sliderExp.GetComponent<Blood>().setTotalBlood(playerExpMax,playerExp,1.0f);
		
		// Charge progress targets the level after the player's. nowVip is then raised from 0 to 1,
		// because description pages start at 1 and PageUp stops there.
		updateVipCharge(nowVip+1);
		nowVip = (nowVip==0)?1:nowVip;
		updateVipInfo(nowVip);
		
		gameObject.SetActive(true);
	}
	
	private void updatePic (GameObject obj,string name)
	{
		obj.GetComponent<UISprite>().spriteName = name;
	}
	
	private void updateText (GameObject obj,string text)
	{
		obj.GetComponent<UILabel>().text = text;
	}
	
	private void updateVipInfo (int level)
	{
		updateText(vipNum,level.ToString());
		updateText(vipInfo,Player.GetInstance().Bin_vips[level].Instruction);
	}
	
	private void updateVipCharge (int level)
	{
		// Levels at or below the player's own leave the charge widgets as they were.
		if(level > playerVip)
		{
			if(level < Player.GetInstance().Bin_vips.Count)
			{
				VipBin vipbin = Player.GetInstance().Bin_vips[level];
				int need = vipbin.Recharge - Player.GetInstance().ChargeNum;
				// Amounts are shown times 10: Recharge 50 with ChargeNum 20 shows "200/500" and a
				// shortfall of 300.
				if(need<0) need = 0;
				updateText(nextVipText,"升级至VIP"+level+"还需充值"+need*10+"元宝");
				updateText(nextVip,""+(Player.GetInstance().ChargeNum*10)+"/"+(vipbin.Recharge*10));
				sliderVip.GetComponent<Blood>().setTotalBlood(vipbin.Recharge,Player.GetInstance().ChargeNum,1.0f);
			}
			else{
				// Past the end of the table, the next-level text is hidden, progress is shown
				// against the last level's Recharge, and the bar is filled by passing ChargeNum as
				// both total and current.
				nextVipText.SetActive(false);
				updateText(nextVip,""+(Player.GetInstance().ChargeNum*10)+"/"+(Player.GetInstance().Bin_vips[Player.GetInstance().Bin_vips.Count-1].Recharge*10));
				sliderVip.GetComponent<Blood>().setTotalBlood(Player.GetInstance().ChargeNum,Player.GetInstance().ChargeNum,1.0f);
			
			}
		}
	}
	
	private void PageUp ()
	{
		if(nowVip > 1)
		{
			nowVip--;
			updateVipInfo(nowVip);
			updateVipCharge(nowVip);
		}
	}
	
	private void PageDown ()
	{
		if(nowVip < Player.GetInstance().Bin_vips.Count-1)
		{
			nowVip++;
			updateVipInfo(nowVip);
			updateVipCharge(nowVip);
		}
	}
	
	private void Recharge ()
	{
		Dialog.ShowContinueDialog("内测阶段,暂不支持充值,可以领取登录奖励升级VIP", gameObject, systemDialog);
	}
	
	private void Exit()
	{
		menuCommon.GetComponent<MenuCommon>().EnableTouch();
		gameObject.SetActive(false);
	}
}
