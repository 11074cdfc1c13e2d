/*
 * Drives a card fostering panel with three server-backed actions: resetting the card's remaining
 * savvy, rolling its inborn savvy, and feeding selected seal props into its extra savvy level.
 * init_card fills the labels, the bar marker and the price text from the card and the price table.
 * On success, each action copies the returned values onto the card looked up by id, charges Vcoin,
 * Gold or a WXD prop, and refreshes the CardDataShow panel. A roll keeps its response in
 * bornsavvyData while a chain of tweens sweeps the huangsetiao bar, and bornsavvys reads that
 * response only when the chain ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class CardFoster : MonoBehaviour
{
	public GameObject All_main;

	public GameObject py_main;

	public GameObject py_main_back;

	public GameObject smallcard;

	public GameObject fathermain;

	public GameObject ql;

	public GameObject xtql;

	public GameObject htql;

	public GameObject minql;

	public GameObject maxql;

	public GameObject itemnum;

	public GameObject jindu;

	public GameObject jindunum;

	public GameObject money;

	public Card cardshow;

	public bool isselect;

	public GameObject ScrollView;

	public GameObject huangsetiao;

	public GameObject huangsetiao2;

	public GameObject MainFurnace;

	public GameObject SystemDialog;

	private GameObject ronghe;

	private GameObject LiZiOpen;

	public AudioClip soundS;

	public AudioClip soundE;

	/// <summary>
	/// Server response of the latest roll, written by bornsavvy and read by bornsavvys once the bar
	/// animation has finished.
	/// </summary>
	private JSONNode bornsavvyData;

	/// <summary>
	/// Rolled value from the response's result field; the sixth tween step uses it to place the
	/// bar.
	/// </summary>
	private int huangsetiaonum;

	/// <summary>
	/// Number of tween steps finished in the current roll animation; bornsavvy resets it to 0 and
	/// ActionJumpFight advances it.
	/// </summary>
	private int bornsavvytime;

	public GameObject carddataupdate;

	public GameObject effectfont;

	private void Start()
	{
	}

	/// <summary>
	/// Price index 20 is the reset price and index 21 is the roll price charged when no WXD prop is
	/// owned.
	/// </summary>
	public void init_card(Card card)
	{
		cardshow = null;
		base.gameObject.SetActive(true);
		cardshow = card;
		smallcard.GetComponent<SmallCard>().InitCard(cardshow);
		money.GetComponent<UILabel>().text = string.Empty + Player.GetInstance().Bin_prices[20].Price;
		xtql.GetComponent<UILabel>().text = string.Empty + cardshow.Inbornsavvy;
		// Shows Allsavvyremain out of the sum of the extra level and the inborn savvy.
		ql.GetComponent<UILabel>().text = string.Concat(cardshow.Allsavvyremain, "/", cardshow.Extrasavvylv + cardshow.Inbornsavvy);
		minql.GetComponent<UILabel>().text = string.Empty + cardshow.Bornsavvymin;
		maxql.GetComponent<UILabel>().text = string.Empty + cardshow.Bornsavvymax;
		if (ITools.getPropByID(Define.WXD) != null)
		{
			itemnum.GetComponent<UILabel>().text = Strings.CardManager_Foster1;
		}
		else
		{
			itemnum.GetComponent<UILabel>().text = Strings.CardManager_Foster2 + Player.GetInstance().Bin_prices[21].Price;
		}
		// Maps inborn savvy from 0..Bornsavvymax onto an x of -138..138; for example 30 of 60
		// gives 0.5 * 276 - 138 = 0, the bar centre. A Bornsavvymax of 0 gives a non-finite float
		// rather than an exception.
		float num = (float)card.Inbornsavvy / (float)card.Bornsavvymax * 276f - 138f;
		float y = huangsetiao2.transform.localPosition.y;
		float z = huangsetiao2.transform.localPosition.z;
		// Both bar objects get the same x and keep huangsetiao2's y and z, so a later roll starts
		// its sweep from the current value.
		huangsetiao.transform.localPosition = new Vector3(num, y, z);
		huangsetiao2.transform.localPosition = new Vector3(num, y, z);
		updateht();
	}

	/// <summary>
	/// Extrasavvyexp is cumulative, and level i costs i * 30. The loop subtracts every completed
	/// level to get progress within the current level. For example, level 2 with exp 100 leaves 100
	/// - 30 - 60 = 10 toward the next cost of (2 + 1) * 30 = 90.
	/// </summary>
	private void updateht()
	{
		htql.GetComponent<UILabel>().text = string.Empty + cardshow.Extrasavvylv;
		int num = cardshow.Extrasavvyexp;
		for (int i = 1; i <= cardshow.Extrasavvylv; i++)
		{
			num -= i * 30;
		}
		jindunum.GetComponent<UILabel>().text = num + "/" + (cardshow.Extrasavvylv + 1) * 30;
		// Integer division happens before the float cast, so 10 of 90 becomes 1000 / 90 = 11,
		// giving 0.11; the slider moves in hundredths.
		jindu.GetComponent<UISlider>().sliderValue = (float)(num * 100 / ((cardshow.Extrasavvylv + 1) * 30)) / 100f;
	}

	/// <summary>
	/// Returns input to the parent panels and hides the fostering panel.
	/// </summary>
	private void closeFoster()
	{
		ITools.openBoxCollider(fathermain);
		ITools.openBoxCollider(All_main);
		py_main.SetActive(value: false);
	}

	/// <summary>
	/// Asks for confirmation and names updateChongZhi as the method the dialog reaches on this
	/// object.
	/// </summary>
	private void ChongZhi()
	{
		Dialog.ShowConfirmDialog(Strings.CardManager_Evolution9, Strings.CardManager_Foster3 + Player.GetInstance().Bin_prices[20].Price, base.gameObject, "updateChongZhi", py_main, SystemDialog);
	}

	/// <summary>
	/// Posts a reset for the card. On result "0" it copies attack, hp, defence and remaining savvy
	/// onto the card found by id, then takes the reset price from Vcoin. The detail panel is
	/// refreshed on every result.
	/// </summary>
	private IEnumerator updateChongZhi()
	{
		int cardid = this.cardshow.Id;
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("id4card", string.Empty + cardid);
		yield return StartCoroutine(HttpRequest.POST(URL.URL_RESETCULTURE1, dic));
		JSONNode data = JSON.Parse(HttpRespone.respone.text);
		if (data["body"]["res"].Value.Equals("0"))
		{
			ITools.getCardByID(cardid).Attack = int.Parse(data["body"]["card"]["attack"].Value);
			ITools.getCardByID(cardid).Health = int.Parse(data["body"]["card"]["hp"].Value);
			ITools.getCardByID(cardid).Defense = int.Parse(data["body"]["card"]["defence"].Value);
			ITools.getCardByID(cardid).Allsavvyremain = int.Parse(data["body"]["card"]["allsavvyremain"].Value);
			ql.GetComponent<UILabel>().text = string.Concat(ITools.getCardByID(cardid).Allsavvyremain, "/", ITools.getCardByID(cardid).Extrasavvylv + ITools.getCardByID(cardid).Inbornsavvy);
			PriceBin priceBin = Player.GetInstance().Bin_prices[20];
			// Vcoin is lowered by the price but never goes below zero; a shortfall sets it to 0.
			if (priceBin.Price <= Player.GetInstance().Vcoin)
			{
				Player.GetInstance().Vcoin -= priceBin.Price;
			}
			else
			{
				Player.GetInstance().Vcoin = 0L;
			}
			Dialog.ShowContinueDialog(Strings.CardManager_Foster4, MainFurnace, SystemDialog);
			NGUITools.PlaySound(soundS, ITools.setSelfVol());
		}
		else if (data["body"]["res"].Value.Equals("5"))
		{
			Dialog.ShowContinueDialog(Strings.CardManager_Foster5, MainFurnace, SystemDialog);
		}
		else
		{
			Dialog.ShowContinueDialog(Strings.CardManager_Att2, MainFurnace, SystemDialog, isUnlogin: true);
		}
		carddataupdate.GetComponent<CardDataShow>().init_card(cardshow);
	}

	/// <summary>
	/// Sends type "1" when a WXD prop is held and "2" otherwise; isWxd2 later decides whether the
	/// prop or Vcoin is charged. A card already at Bornsavvymax gets a dialog and no request.
	/// </summary>
	private IEnumerator bornsavvy()
	{
		bool isWxd2 = false;
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("id4card", string.Empty + cardshow.Id);
		if (ITools.getPropByID(Define.WXD) != null)
		{
			isWxd2 = true;
			dic.Add("type", "1");
		}
		else
		{
			isWxd2 = false;
			dic.Add("type", "2");
		}
		if (cardshow != null && cardshow.Inbornsavvy == cardshow.Bornsavvymax)
		{
			ITools.openBoxCollider(base.gameObject);
			Dialog.ShowContinueDialog(Strings.CardManager_Foster6, MainFurnace, SystemDialog);
			yield break;
		}
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CULTURE1, dic));
		ITools.closeBoxCollider(base.gameObject);
		bornsavvyData = JSON.Parse(HttpRespone.respone.text);
		// The result field is parsed before the result code is checked, so it must be a number in
		// every response.
		huangsetiaonum = int.Parse(bornsavvyData["body"]["result"].Value);
		if (bornsavvyData["body"]["res"].Value.Equals("0"))
		{
			huangsetiao.SetActive(value: true);
			huangsetiao.transform.localPosition = huangsetiao2.transform.localPosition;
			// Result "0" starts the sweep at -190..190 and also copies the new inborn and
			// remaining savvy onto the card. Either way, ActionJumpFight continues the chain.
			TweenPosition begin = UITweener.Begin<TweenPosition>(huangsetiao, 0.3f);
			begin.onFinished = ActionJumpFight;
			begin.method = UITweener.Method.EaseOut;
			begin.style = UITweener.Style.Once;
			begin.from = new Vector3(-190f, -74f, 0f);
			begin.to = new Vector3(190f, -74f, 0f);
			bornsavvytime = 0;
			ITools.getCardByID(cardshow.Id).Inbornsavvy = int.Parse(bornsavvyData["body"]["cardafter"]["inbornsavvy"].Value);
			ITools.getCardByID(cardshow.Id).Allsavvyremain = int.Parse(bornsavvyData["body"]["cardafter"]["allsavvyremain"].Value);
			cardshow.Allsavvyremain = int.Parse(bornsavvyData["body"]["cardafter"]["allsavvyremain"].Value);
			PriceBin priceBin = Player.GetInstance().Bin_prices[21];
			if (!isWxd2)
			{
				if (priceBin.Price <= Player.GetInstance().Vcoin)
				{
					Player.GetInstance().Vcoin -= priceBin.Price;
				}
				else
				{
					Player.GetInstance().Vcoin = 0L;
				}
			}
			else
			{
				Package.GetInstance().SubProp(ITools.getPropByID(Define.WXD), 1);
			}
			// Keeps the panel blocked until the animation ends; bornsavvys reopens it.
			ITools.closeBoxCollider(py_main);
		}
		else if (bornsavvyData["body"]["res"].Value.Equals("1"))
		{
			huangsetiao.SetActive(value: true);
			huangsetiao.transform.localPosition = huangsetiao2.transform.localPosition;
			TweenPosition begin = UITweener.Begin<TweenPosition>(huangsetiao, 0.3f);
			begin.onFinished = ActionJumpFight;
			begin.method = UITweener.Method.EaseOut;
			begin.style = UITweener.Style.Once;
			begin.from = new Vector3(-128f, -74f, 0f);
			begin.to = new Vector3(138f, -74f, 0f);
			bornsavvytime = 0;
			PriceBin priceBin = Player.GetInstance().Bin_prices[21];
			if (!isWxd2)
			{
				if (priceBin.Price <= Player.GetInstance().Vcoin)
				{
					Player.GetInstance().Vcoin -= priceBin.Price;
				}
				else
				{
					Player.GetInstance().Vcoin = 0L;
				}
			}
			else
			{
				Package.GetInstance().SubProp(ITools.getPropByID(Define.WXD), 1);
			}
			ITools.closeBoxCollider(py_main);
		}
		else if (bornsavvyData["body"]["res"].Value.Equals("5"))
		{
			ITools.openBoxCollider(base.gameObject);
			Dialog.ShowContinueDialog(Strings.CardManager_Foster7, MainFurnace, SystemDialog);
		}
		else if (bornsavvyData["body"]["res"].Value.Equals("6"))
		{
			ITools.openBoxCollider(base.gameObject);
			Dialog.ShowContinueDialog(Strings.CardManager_Foster6, MainFurnace, SystemDialog);
		}
		else if (bornsavvyData["body"]["res"].Value.Equals("3"))
		{
			Dialog.ShowContinueDialog(Strings.CardManager_Att2, MainFurnace, SystemDialog, isUnlogin: true);
		}
		else
		{
			ITools.openBoxCollider(base.gameObject);
			Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace, SystemDialog);
		}
	}

	/// <summary>
	/// Runs once at the end of the animation. It reopens input, then shows effect 3 and redraws the
	/// card for result "0", or effect 4 and the soundE clip for result "1". The item label is
	/// refreshed because the roll may have used up the last WXD prop.
	/// </summary>
	private void bornsavvys()
	{
		ITools.openBoxCollider(base.gameObject);
		if (bornsavvyData != null)
		{
			if (bornsavvyData["body"]["res"].Value.Equals("0"))
			{
				effectfont.SetActive(value: true);
				effectfont.GetComponent<effectfont>().init_effectfont(3);
				init_card(cardshow);
				NGUITools.PlaySound(soundS, ITools.setSelfVol());
			}
			if (bornsavvyData["body"]["res"].Value.Equals("1"))
			{
				NGUITools.PlaySound(soundE, ITools.setSelfVol());
				effectfont.SetActive(value: true);
				effectfont.GetComponent<effectfont>().init_effectfont(4);
			}
			if (ITools.getPropByID(Define.WXD) != null)
			{
				itemnum.GetComponent<UILabel>().text = Strings.CardManager_Foster1;
			}
			else
			{
				itemnum.GetComponent<UILabel>().text = Strings.CardManager_Foster2 + Player.GetInstance().Bin_prices[21].Price;
			}
			carddataupdate.GetComponent<CardDataShow>().init_card(cardshow);
		}
		ITools.openBoxCollider(py_main);
	}

	/// <summary>
	/// Called on each tween finish. Steps 1-5 bounce the bar between -128 and 138, slowing from
	/// 0.3s to 0.5s and 0.8s. Step 6 lands on huangsetiaonum's x over 1.2s, using the same mapping
	/// as init_card. The seventh call hides the bar, clears onFinished so the chain stops, and
	/// hands off to bornsavvys.
	/// </summary>
	private void ActionJumpFight(UITweener uiTween)
	{
		bornsavvytime++;
		TweenPosition begin = UITweener.Begin<TweenPosition>(huangsetiao, 0.3f);
		begin.onFinished = ActionJumpFight;
		begin.method = UITweener.Method.EaseOut;
		begin.style = UITweener.Style.Once;
		switch (bornsavvytime)
		{
		case 1:
			begin.to = new Vector3(-128f, -74f, 0f);
			begin.from = new Vector3(138f, -74f, 0f);
			break;
		case 2:
			begin.from = new Vector3(-128f, -74f, 0f);
			begin.to = new Vector3(138f, -74f, 0f);
			break;
		case 3:
			begin.to = new Vector3(-128f, -74f, 0f);
			begin.from = new Vector3(138f, -74f, 0f);
			break;
		case 4:
			begin.from = new Vector3(-128f, -74f, 0f);
			begin.to = new Vector3(138f, -74f, 0f);
			begin.duration = 0.5f;
			break;
		case 5:
			begin.to = new Vector3(-128f, -74f, 0f);
			begin.from = new Vector3(138f, -74f, 0f);
			begin.duration = 0.8f;
			break;
		case 6:
			begin.from = new Vector3(-128f, -74f, 0f);
			begin.to = new Vector3((float)huangsetiaonum / (float)cardshow.Bornsavvymax * 276f - 138f, -74f, 0f);
			begin.duration = 1.2f;
			break;
		default:
			begin.from = new Vector3((float)cardshow.Inbornsavvy / (float)cardshow.Bornsavvymax * 276f - 138f, -74f, 0f);
			begin.to = new Vector3((float)cardshow.Inbornsavvy / (float)cardshow.Bornsavvymax * 276f - 138f, -74f, 0f);
			huangsetiao.SetActive(value: false);
			begin.onFinished = null;
			bornsavvys();
			break;
		}
	}

	/// <summary>
	/// Opens the scroll view in mode 10 with this panel as its parent, and points its button's
	/// message at htfoster on this object.
	/// </summary>
	private void htFoster()
	{
		ScrollView.SetActive(value: true);
		ScrollView.GetComponentInChildren<CardScrollView>().type = 10;
		ScrollView.GetComponentInChildren<CardScrollView>().isStart = true;
		ScrollView.GetComponentInChildren<CardScrollView>().togter_main = py_main;
		ScrollView.GetComponentInChildren<CardScrollView>().fathermain = py_main;
		ScrollView.GetComponentInChildren<CardScrollView>().StartOk();
		ScrollView.GetComponentInChildren<CardScrollView>().initListNode();
		ScrollView.GetComponentInChildren<CardScrollView>().button.GetComponentInChildren<UIButtonMessage>().target = base.gameObject;
		ScrollView.GetComponentInChildren<CardScrollView>().button.GetComponentInChildren<UIButtonMessage>().functionName = "htfoster";
		ITools.closeBoxCollider(py_main);
	}

	/// <summary>
	/// With no seal selected, no request is made, but the scroll view is still reset and closed.
	/// </summary>
	private IEnumerator htfoster()
	{
		string sealSource = getSealSource();
		if (sealSource != string.Empty)
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("id4card", string.Empty + cardshow.Id);
			dic.Add("source", sealSource);
			yield return StartCoroutine(HttpRequest.POST(URL.URL_SAVVYCARD1, dic));
			JSONNode data = JSON.Parse(HttpRespone.respone.text);
			if (data["body"]["res"].Value.Equals("0"))
			{
				// The effect plays only when the returned floor is above the card's current extra
				// level.
				if (ITools.getCardByID(cardshow.Id).Extrasavvylv < int.Parse(data["body"]["cardafter"]["extrasavvyfloor"].Value))
				{
					effectfont.SetActive(value: true);
					effectfont.GetComponent<effectfont>().init_effectfont(3);
				}
				ITools.getCardByID(cardshow.Id).Extrasavvylv = int.Parse(data["body"]["cardafter"]["extrasavvyfloor"].Value);
				ITools.getCardByID(cardshow.Id).Allsavvyremain = int.Parse(data["body"]["cardafter"]["allsavvyremain"].Value);
				ITools.getCardByID(cardshow.Id).Extrasavvyexp = int.Parse(data["body"]["cardafter"]["savvyexp"].Value);
				// Gold is charged the scroll view's moneysum, clamped at zero like Vcoin.
				if (ScrollView.GetComponentInChildren<CardScrollView>().moneysum <= Player.GetInstance().Gold)
				{
					Player.GetInstance().Gold -= ScrollView.GetComponentInChildren<CardScrollView>().moneysum;
				}
				else
				{
					Player.GetInstance().Gold = 0;
				}
				NGUITools.PlaySound(soundS, ITools.setSelfVol());
				DseSealList();
				init_card(cardshow);
			}
			else if (data["body"]["res"].Value.Equals("1"))
			{
				effectfont.SetActive(value: true);
				effectfont.GetComponent<effectfont>().init_effectfont(4);
				NGUITools.PlaySound(soundE, ITools.setSelfVol());
			}
			else if (data["body"]["res"].Value.Equals("5"))
			{
				Dialog.ShowContinueDialog(Strings.CardManager_Foster8, MainFurnace, SystemDialog);
			}
			else if (data["body"]["res"].Value.Equals("6"))
			{
				Dialog.ShowContinueDialog(Strings.CardManager_Foster9, MainFurnace, SystemDialog);
			}
			else if (data["body"]["res"].Value.Equals("3"))
			{
				Dialog.ShowContinueDialog(Strings.CardManager_Att2, MainFurnace, SystemDialog, isUnlogin: true);
			}
			else
			{
				Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace, SystemDialog);
			}
		}
		// Resizes the centring helper to one more cell than the card list holds, then forces the
		// grid to lay out again before hiding it.
		ScrollView.GetComponentInChildren<CenterLocked>().UpdateCellAmount(ScrollView.GetComponentInChildren<CardScrollView>().cards.Count + 1);
		ScrollView.GetComponentInChildren<CenterLocked>().UpdateOffset();
		ScrollView.GetComponentInChildren<UIGrid>().repositionNow = true;
		ScrollView.SetActive(value: false);
		ITools.openBoxCollider(py_main);
		updateht();
		carddataupdate.GetComponent<CardDataShow>().init_card(cardshow);
	}

	/// <summary>
	/// Builds a comma-separated list of the selected props' ids with a trailing comma, such as
	/// "12,15,"; it is empty when nothing is selected.
	/// </summary>
	private string getSealSource()
	{
		string text = string.Empty;
		foreach (GameObject card in ScrollView.GetComponentInChildren<CardScrollView>().cards)
		{
			if (card.GetComponent<PropSeal>().isSelect)
			{
				text = text + card.GetComponent<PropSeal>().prop.Id + ",";
			}
		}
		return text;
	}

	/// <summary>
	/// Takes one of each selected prop from the package and deselects it. Stepping i back makes the
	/// loop check the same index again, which then reads as unselected unless the list has changed.
	/// </summary>
	private void DseSealList()
	{
		for (int i = 0; i < ScrollView.GetComponentInChildren<CardScrollView>().cards.Count; i++)
		{
			if (ScrollView.GetComponentInChildren<CardScrollView>().cards[i].GetComponent<PropSeal>().isSelect)
			{
				if (ScrollView.GetComponentInChildren<CardScrollView>().cards[i] != null)
				{
					Package.GetInstance().SubProp(ScrollView.GetComponentInChildren<CardScrollView>().cards[i].GetComponent<PropSeal>().prop, 1);
					ScrollView.GetComponentInChildren<CardScrollView>().cards[i].GetComponent<PropSeal>().isSelect = false;
				}
				i--;
			}
		}
	}
}
