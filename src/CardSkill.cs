/*
 * Drives a card's skill panel. init_cardSkill shows the chosen skill, its next-level text and the
 * upgrade-book requirement, then blocks touches on All_main. skilllvup posts a book upgrade (type
 * 1). When no book is held, or the server answers "5", it offers a paid upgrade through a confirm
 * dialog that names moneyskilllvup, which posts type 2. learnnewskill counts the eligible skill
 * books and opens the shared scroll view, with its button aimed at skillleaning, which posts the
 * chosen book. Each successful reply rewrites the card's six skill slots through GetSkill;
 * showcard, showskill and select carry the context between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using DG.Tweening;
using System.Linq;
using System;

public class CardSkill : MonoBehaviour {
	public GameObject All_main;
	public GameObject jn_main;
	public GameObject jn_main_back;
	/// <summary>
	/// Card and skill on display; init_cardSkill sets them, and every request and refresh below
	/// reuses them.
	/// </summary>
	public Card showcard;
	public Skill showskill;
	public GameObject fathermain;
	public GameObject skillicon;
	public GameObject skilltext;
	public GameObject nextskilltext; 
    public GameObject Tiaojiantext;
    public GameObject skillkuang;
    public GameObject MainFurnace;
	public GameObject SystemDialog;
    private GameObject ronghe;
	private GameObject LiZiOpen;
	public AudioClip soundS;
	public AudioClip soundE;
	private JSONNode bornsavvyData;
	public GameObject ScrollView;
	public GameObject carddataupdate;
	/// <summary>
	/// 1-based slot of the shown skill on showcard. It is sent as "skill" in requests, read back as
	/// ElementAt(select - 1), and tested against 3 to 6 in learnnewskill.
	/// </summary>
	private int select;
	public GameObject effectfont;

    /// <summary>
    /// When this is 1, skillleaning reopens MainFurnace's colliders before posting; closeskill sets
    /// it back to 1.
    /// </summary>
    public int learntype = 1;

    void Start()
    {
    }

    /// <summary> 初始化技能信息界面</summary>
    public void init_cardSkill(Skill skill, Card card, int select) {
		Debug.Log(123123);
		showcard = card;
		showskill = skill;
		this.select = select;
		// A null skill skips all drawing, but the colliders under All_main are still closed at the
		// end.
		if (skill != null) {
            //有技能，显示技能信息
            //销毁之前技能图标
            if (skillicon != null) {
                // The previous icon is destroyed so that repeated calls keep a single icon under
                // jn_main.
                Destroy(skillicon);
            }
            //生成技能图标
            GameObject a = Resources.Load("Perfabs/skillIcon") as GameObject;
            skillicon = Instantiate(a) as GameObject;
            //设置参数
            skillicon.GetComponent<SkillIcon>().InitKuangSkillIcon(skill);
            skillicon.name = "skicon";
            skillicon.transform.parent = jn_main.transform;
            skillicon.transform.localPosition = new Vector3(-235f, 60f, -10f);
            skillicon.transform.localScale = new Vector3(1, 1, -1);

            //显示技能说明
            skilltext.GetComponent<UILabel>().text = skill.Illustration;
            //显示技能下一级效果
            SkillBin ss = Player.GetInstance().Bin_skills[skill.Id + 1];
            nextskilltext.GetComponent<UILabel>().text = ss.Illustration;
            //获取技能等级
            int num = skill.Level;
            //若技能为最高级，提示满级
            if (num > 4) {
                Tiaojiantext.GetComponent<UILabel>().text = Strings.CardManager_Skill1;
                nextskilltext.GetComponent<UILabel>().text = Strings.CardManager_Skill2;
            }
            else {
                //判断当前技能等级，若未满级，显示下一级所需的卡本等级，和需要的技能书id
                int cardID = 0;
                // Levels 1 to 4 pick upgrade books JNUP1 to JNUP4; for example, Level 2 gives case
                // 1 and JNUP2. Any other level leaves cardID at 0.
                switch (skill.Level - 1) {
                    case 0:
                        cardID = Package.GetInstance().GetProp4excelId(Define.JNUP1);
                        break;
                    case 1:
                        cardID = Package.GetInstance().GetProp4excelId(Define.JNUP2);
                        break;
                    case 2:
                        cardID = Package.GetInstance().GetProp4excelId(Define.JNUP3);
                        break;
                    case 3:
                        cardID = Package.GetInstance().GetProp4excelId(Define.JNUP4);
                        break;
                }
                
                // Shows a required count of 1, then the value from GetProp4excelId in parentheses,
                // then the current level.
                Tiaojiantext.GetComponent<UILabel>().text = Strings.CardManager_Skill3 + "1(" + cardID + ")" + Strings.CardManager_Evolution8 + num + Strings.CardManager_Skill4;
            }
        }
        // Blocks input on the panel behind; closeskill reopens All_main and fathermain.
        ITools.closeBoxCollider(this.All_main);
	}

	/// <summary>
	/// Hides the panel and undoes init_cardSkill's collider block, also reopening fathermain and
	/// resetting learntype.
	/// </summary>
	private void closeskill()
	{
		this.learntype = 1;
		ITools.openBoxCollider (this.fathermain);
		ITools.openBoxCollider (this.All_main);
		this.jn_main.SetActive (false);
		
	}

	//技能升级
	private IEnumerator skilllvup()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
        //当前技能等级，若大于4则已满级
        if (showcard.skills.ElementAt(select - 1).Level > 4) {
            Dialog.ShowContinueDialog(Strings.CardManager_Skill5, MainFurnace, SystemDialog);
        }
        //如果有需要的技能书，使用技能书升级
        else if (isSkillItem(showskill)) {
            dic.Add("id4card", string.Empty + showcard.Id);
            dic.Add("skill", string.Empty + select);
            dic.Add("type", string.Empty + 1);
            yield return StartCoroutine(HttpRequest.POST(URL.URL_SKILLUPTURE1, dic));
            // The reply is read from HttpRespone.respone once the POST coroutine has finished;
            // "res" selects the outcome.
            JSONNode data = JSONNode.Parse(HttpRespone.respone.text);
			if (data ["body"] ["res"].Value.Equals ("0")) {
				// The book is picked from the level before GetSkill rewrites the card's skills,
				// which matches the book init_cardSkill showed; one copy is removed locally.
				switch (this.showskill.Level - 1) {
					case 0:
						Package.GetInstance().SubProp(Package.GetInstance().GetProp(Define.JNUP1), 1);
						break;
					case 1:
						Package.GetInstance().SubProp(Package.GetInstance().GetProp(Define.JNUP2), 1);
						break;
					case 2:
						Package.GetInstance().SubProp(Package.GetInstance().GetProp(Define.JNUP3), 1);
						break;
					case 3:
						Package.GetInstance().SubProp(Package.GetInstance().GetProp(Define.JNUP4), 1);
						break;
				}
				// Each skillNID in the reply goes to slot N - 1; an id of 0 leaves that slot as it
				// was (see GetSkill).
				this.GetSkill(this.showcard.Id, 0, int.Parse(data["body"]["card"]["skill1ID"].Value));
				this.GetSkill(this.showcard.Id, 1, int.Parse(data["body"]["card"]["skill2ID"].Value));
				this.GetSkill(this.showcard.Id, 2, int.Parse(data["body"]["card"]["skill3ID"].Value));
				this.GetSkill(this.showcard.Id, 3, int.Parse(data["body"]["card"]["skill4ID"].Value));
				this.GetSkill(this.showcard.Id, 4, int.Parse(data["body"]["card"]["skill5ID"].Value));
				this.GetSkill(this.showcard.Id, 5, int.Parse(data["body"]["card"]["skill6ID"].Value));
				// Redraws the panel for the stored skill and slot, then plays the effect and sound
				// and refreshes the card data view.
				this.init_cardSkill(this.showskill, this.showcard, this.select);
				this.effectfont.SetActive(true);
                this.effectfont.GetComponent<effectfont>().init_effectfont(11);
                NGUITools.PlaySound(soundS, ITools.setSelfVol());//播放+1音效

                this.carddataupdate.GetComponent<CardDataShow>().init_card(this.showcard);
			} else if (data ["body"] ["res"].Value.Equals ("5")) {
				// Levels 1 to 4 quote Bin_prices 70 to 73. The dialog receives this game object
				// and the name moneyskilllvup.
				switch (this.showskill.Level) {
					case 1:
						Dialog.ShowConfirmDialog 
		                (
							Strings.CardManager_Evolution9, 
							Strings.CardManager_Skill7 + Player.GetInstance ().Bin_prices [70].Price, 
							base.gameObject, 
							"moneyskilllvup", 
							this.jn_main_back,
							SystemDialog
		                );
						break;
					case 2:
						Dialog.ShowConfirmDialog (Strings.CardManager_Evolution9, Strings.CardManager_Skill7 + Player.GetInstance().Bin_prices[71].Price, base.gameObject, "moneyskilllvup", this.jn_main_back,SystemDialog);
						break;
					case 3:
						Dialog.ShowConfirmDialog (Strings.CardManager_Evolution9, Strings.CardManager_Skill7 + Player.GetInstance().Bin_prices[72].Price, base.gameObject, "moneyskilllvup", this.jn_main_back,SystemDialog);
						break;
					case 4:
						Dialog.ShowConfirmDialog (Strings.CardManager_Evolution9, Strings.CardManager_Skill7 + Player.GetInstance().Bin_prices[73].Price, base.gameObject, "moneyskilllvup", this.jn_main_back,SystemDialog);
						break;
				}
			} else if (data ["body"] ["res"].Value.Equals ("6")) {
				Dialog.ShowContinueDialog (Strings.CardManager_Skill8, this.MainFurnace,SystemDialog);
			} else if (data ["body"] ["res"].Value.Equals ("3")) {
				// Reply "3" passes an extra true to the dialog; any other code gets the generic
				// message.
				Dialog.ShowContinueDialog (Strings.CardManager_Att2, MainFurnace, SystemDialog, true);
			} else {
				Dialog.ShowContinueDialog (Strings.CardManager_Att3, MainFurnace,SystemDialog);
			}
		} else {
			// With no book held, the paid offer is shown at once without any request; levels
			// outside 1 to 4 show nothing.
			switch (this.showskill.Level) {
				case 1:
					Dialog.ShowConfirmDialog 
	                (
						Strings.CardManager_Evolution9, 
						Strings.CardManager_Skill7 + Player.GetInstance ().Bin_prices [70].Price, 
						base.gameObject, 
						"moneyskilllvup", 
						this.jn_main_back,
						SystemDialog
	                );
					break;
				case 2:
					Dialog.ShowConfirmDialog (Strings.CardManager_Evolution9, Strings.CardManager_Skill7 + Player.GetInstance().Bin_prices[71].Price, base.gameObject, "moneyskilllvup", this.jn_main_back,SystemDialog);
					break;
				case 3:
					Dialog.ShowConfirmDialog (Strings.CardManager_Evolution9, Strings.CardManager_Skill7 + Player.GetInstance().Bin_prices[72].Price, base.gameObject, "moneyskilllvup", this.jn_main_back,SystemDialog);
					break;
				case 4:
					Dialog.ShowConfirmDialog (Strings.CardManager_Evolution9, Strings.CardManager_Skill7 + Player.GetInstance().Bin_prices[73].Price, base.gameObject, "moneyskilllvup", this.jn_main_back,SystemDialog);
					break;
			}
        }
	}

	//技能保底升级
	private IEnumerator moneyskilllvup()
	{
		// Same request as skilllvup for the stored card and slot, but with type 2.
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("id4card", string.Empty + this.showcard.Id);
		dic.Add("skill", string.Empty + this.select);
        dic.Add("type", string.Empty + 2);
        yield return StartCoroutine (HttpRequest.POST (URL.URL_SKILLUPTURE1, dic));
		JSONNode data = JSONNode.Parse (HttpRespone.respone.text);
		// On success the slots are refreshed before the local balance is charged, so the price is
		// looked up from the level after the upgrade.
		if (data ["body"] ["res"].Value.Equals ("0")) {
			int money = 0;
			int moneytype = 0;
			this.GetSkill (this.showcard.Id, 0, int.Parse (data ["body"] ["card"] ["skill1ID"].Value));
			this.GetSkill (this.showcard.Id, 1, int.Parse (data ["body"] ["card"] ["skill2ID"].Value));
			this.GetSkill (this.showcard.Id, 2, int.Parse (data ["body"] ["card"] ["skill3ID"].Value));
			this.GetSkill (this.showcard.Id, 3, int.Parse (data ["body"] ["card"] ["skill4ID"].Value));
			this.GetSkill (this.showcard.Id, 4, int.Parse (data ["body"] ["card"] ["skill5ID"].Value));
			this.GetSkill (this.showcard.Id, 5, int.Parse (data ["body"] ["card"] ["skill6ID"].Value));
			this.init_cardSkill (this.showskill, this.showcard, this.select);
			// Level - 1 gives the level before the upgrade once showskill carries the raised
			// level. For example, going from 2 to 3 hits case 2 and charges Bin_prices[71], the
			// price quoted for level 2. Case 0 or any other value leaves money at 0, and nothing
			// is charged.
			switch (this.showskill.Level - 1) {
			case 1:
				money = Player.GetInstance ().Bin_prices [70].Price;
				moneytype = Player.GetInstance ().Bin_prices [70].Currency;
				break;
			case 2:
				money = Player.GetInstance ().Bin_prices [71].Price;
				moneytype = Player.GetInstance ().Bin_prices [71].Currency;
				break;
			case 3:
				money = Player.GetInstance ().Bin_prices [72].Price;
				moneytype = Player.GetInstance ().Bin_prices [72].Currency;
				break;
			case 4:
				money = Player.GetInstance ().Bin_prices [73].Price;
				moneytype = Player.GetInstance ().Bin_prices [73].Currency;
				break;
			}
			// Currency 1 charges Gold and 2 charges Vcoin. A price above the balance sets that
			// balance to 0 rather than negative, and any other currency leaves both untouched.
			if (money != 0 && moneytype != 0) {
				if (moneytype == 1) {
					if (money <= Player.GetInstance ().Gold) {
						Player.GetInstance ().Gold -= money;
					} else {
						Player.GetInstance ().Gold = 0;
					}
				} else if (moneytype == 2) {
					if (money <= Player.GetInstance ().Vcoin) {
						Player.GetInstance ().Vcoin -= money;
					} else {
						Player.GetInstance ().Vcoin = 0;
					}
				}
			}
			this.effectfont.SetActive(true);
            this.effectfont.GetComponent<effectfont>().init_effectfont(11);
			NGUITools.PlaySound (soundS, ITools.setSelfVol ());

			this.carddataupdate.GetComponent<CardDataShow> ().init_card (this.showcard);
		} else if (data ["body"] ["res"].Value.Equals ("5")) {
			// Here reply "5" shows its own message instead of a further offer.
			Dialog.ShowContinueDialog (Strings.CardManager_Skill9, MainFurnace,SystemDialog);
		} else if (data ["body"] ["res"].Value.Equals ("6")) {
			Dialog.ShowContinueDialog (Strings.CardManager_Skill8, MainFurnace,SystemDialog);
		} else if (data ["body"] ["res"].Value.Equals ("3")) {
			Dialog.ShowContinueDialog (Strings.CardManager_Att2, MainFurnace, SystemDialog, true);
		} else {
			Dialog.ShowContinueDialog (Strings.CardManager_Att3, MainFurnace,SystemDialog);
		}
	}

	//刷新卡牌技能数据
	private void GetSkill(int cardid, int index, int tableid) {
        // Copies every field of Bin_skills[tableid] onto slot index of the card found by cardid.
        // An id of 0 or less, or a null entry, leaves the slot unchanged.
        if (tableid > 0) {
            SkillBin b = Player.GetInstance().Bin_skills[tableid];
            if (b != null) {
                // The card is looked up again on each line; index here is 0-based, unlike select.
                ITools.getCardByID(cardid).skills.ElementAt(index).Effect = b.Effect;
                ITools.getCardByID(cardid).skills.ElementAt(index).Exchance = b.Exchance;
                ITools.getCardByID(cardid).skills.ElementAt(index).Exchange = b.Exchange;
                ITools.getCardByID(cardid).skills.ElementAt(index).Exelement = b.Exelement;
                ITools.getCardByID(cardid).skills.ElementAt(index).Extime = b.Extime;
                ITools.getCardByID(cardid).skills.ElementAt(index).Id = b.Id;
                ITools.getCardByID(cardid).skills.ElementAt(index).Illustration = b.Illustration;
                ITools.getCardByID(cardid).skills.ElementAt(index).Level = b.Level;
                ITools.getCardByID(cardid).skills.ElementAt(index).Maeffect = b.Maeffect;
                ITools.getCardByID(cardid).skills.ElementAt(index).Name = b.Name;
                ITools.getCardByID(cardid).skills.ElementAt(index).Range = b.Range;
                ITools.getCardByID(cardid).skills.ElementAt(index).SkillIcon = b.Skillicon;
                ITools.getCardByID(cardid).skills.ElementAt(index).Target = b.Target;
                ITools.getCardByID(cardid).skills.ElementAt(index).Type = b.Type;
            }
        }

	}
	/// <summary>是否有技能来源 </summary>
	private bool isSkillItem(Skill skill) {
        //根据技能id+1获得下一级技能数据
        SkillBin skillBin = Player.GetInstance().Bin_skills[skill.Id + 1];
        //当前技能等级
        int num = skill.Level;
        // Stays 0 for levels outside 1 to 4, so a maxed skill never reports a book.
        int num2 = 0;
        //获得需要的技能书数量
        if (num < 5) {
            // Level N checks book JNUPN, so Level 3 checks JNUP3; any positive value returns true.
            switch (num) {
                case 1:
                    num2 = Package.GetInstance().GetProp4excelId(Define.JNUP1);
                    break;
                case 2:
                    num2 = Package.GetInstance().GetProp4excelId(Define.JNUP2);
                    break;
                case 3:
                    num2 = Package.GetInstance().GetProp4excelId(Define.JNUP3);
                    break;
                case 4:
                    num2 = Package.GetInstance().GetProp4excelId(Define.JNUP4);
                    break;
            }
        }
        if (num2 > 0) {
            return true;
        }
        return false;
	}

	/// <summary>卡牌技能学习</summary>
	public void learnnewskill() {
        //获得现有技能书
        List<Prop> temp = ITools.getAllPropBook();

        bool check = false;

        int current = select;
        int count = 0;
        for (int i = 0; i < temp.Count; i++) {
            Prop prop = temp.ElementAt(i);
            SkillBin sskillBin = Player.GetInstance().Bin_skills[prop.Somedata];
			// A book fits when its element matches the card's or is 0.
			if(showcard.Element == sskillBin.Element || sskillBin.Element == 0)
			{
	            //技能信息和下一级要求相同
	            if (((current > 2 && current < 6 && sskillBin.Grade == 1) || (current == 6 && sskillBin.Grade == 2))) {
	                // Slots 3 to 5 take grade 1 books and slot 6 takes grade 2. Slots 1 and 2
	                // never qualify, so learning there always ends in the no-book message.
	                check = true;
	                for (int j = 0; j < showcard.skills.Count; j++) {
	                    // Id - Level + 1 gives the level-1 id of a skill line; for example, id
	                    // 1003 at level 3 gives 1001. A book whose line the card already has in
	                    // any slot is not counted.
	                    if ((sskillBin.Id - sskillBin.Level + 1) == (showcard.skills[j].Id - showcard.skills[j].Level + 1)) {
	                        check = false;
	                        break;
	                    }
	                }
	                if (check) {
	                    count++;
	                }
	            }
			}
		}
        Debug.Log(count);
        if (count <= 0) {
            //没有需要的技能书
            Dialog.ShowContinueDialog(Strings.CardManager_Skill10, MainFurnace,SystemDialog);
        }
        else {
            this.ScrollView.SetActive(true);
            // Hands the scroll view this slot's context with type 11, then builds its list with
            // StartOk and initListNode. Its button is aimed at skillleaning on this object.
            this.ScrollView.GetComponentInChildren<CardScrollView>().type = 11;
            this.ScrollView.GetComponentInChildren<CardScrollView>().isStart = true;
            this.ScrollView.GetComponentInChildren<CardScrollView>().togter_main = jn_main;
            this.ScrollView.GetComponentInChildren<CardScrollView>().select = this.select;
            this.ScrollView.GetComponentInChildren<CardScrollView>().card = this.showcard;
            this.ScrollView.GetComponentInChildren<CardScrollView>().skill = this.showskill;
            this.ScrollView.GetComponentInChildren<CardScrollView>().All_main = this.All_main;
            this.ScrollView.GetComponentInChildren<CardScrollView>().fathermain = this.jn_main;
            this.ScrollView.GetComponentInChildren<CardScrollView>().StartOk();
            this.ScrollView.GetComponentInChildren<CardScrollView>().initListNode();
            this.ScrollView.GetComponentInChildren<CardScrollView>().button.GetComponentInChildren<UIButtonMessage>().target = base.gameObject;
            this.ScrollView.GetComponentInChildren<CardScrollView>().button.GetComponentInChildren<UIButtonMessage>().functionName = "skillleaning";
            // jn_main stays blocked until skillleaning reopens it.
            ITools.closeBoxCollider(this.jn_main);
        }
    }

	/// <summary>卡牌技能学习 </summary>
	private IEnumerator skillleaning() {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id4card", string.Empty + this.showcard.Id);
        dic.Add("skill", string.Empty + this.select);
        // Empty when no list entry is selected; in that case no request is sent.
        string id4prop = getSkillSource();
        dic.Add("id4prop", id4prop);

        if (id4prop.Equals(string.Empty)) {
            //显示提示信息
            Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace,SystemDialog);
        }
        else {
            // With learntype 1, MainFurnace's colliders are reopened before the request.
            if (this.learntype == 1)
                ITools.openBoxCollider(this.MainFurnace);
            yield return StartCoroutine (HttpRequest.POST (URL.URL_SKILLLEARNTURE1, dic));
            JSONNode data = JSONNode.Parse (HttpRespone.respone.text);
            if (data ["body"] ["res"].Value.Equals ("0")) {
                //刷新技能数据
                this.GetSkill (this.showcard.Id, 0, int.Parse (data ["body"] ["card"] ["skill1ID"].Value));
                this.GetSkill (this.showcard.Id, 1, int.Parse (data ["body"] ["card"] ["skill2ID"].Value));
                this.GetSkill (this.showcard.Id, 2, int.Parse (data ["body"] ["card"] ["skill3ID"].Value));
                this.GetSkill (this.showcard.Id, 3, int.Parse (data ["body"] ["card"] ["skill4ID"].Value));
                this.GetSkill (this.showcard.Id, 4, int.Parse (data ["body"] ["card"] ["skill5ID"].Value));
				this.GetSkill (this.showcard.Id, 5, int.Parse (data ["body"] ["card"] ["skill6ID"].Value));
                this.effectfont.SetActive(true);
                this.effectfont.GetComponent<effectfont>().init_effectfont(2);
                // Removes one copy of the selected book locally while the scroll view still holds
                // the selection, before it is hidden below.
                DseSkillList();
                //技能升级音效
                NGUITools.PlaySound(soundS, ITools.setSelfVol());

                this.init_cardSkill (this.showskill, this.showcard, this.select);
                this.carddataupdate.GetComponent<CardDataShow> ().init_card (this.showcard);
			} else if (data ["body"] ["res"].Value.Equals ("5")) {
				Dialog.ShowContinueDialog (Strings.CardManager_Skill11, this.MainFurnace,SystemDialog);
			} else if (data ["body"] ["res"].Value.Equals ("3")) {
				Dialog.ShowContinueDialog (Strings.CardManager_Att2,this.MainFurnace, SystemDialog, true);
			} else {
				Dialog.ShowContinueDialog (Strings.CardManager_Att3, this.MainFurnace,SystemDialog);
			}
		}
		// Runs after every branch, including an empty selection: it hides the list and undoes
		// learnnewskill's block on jn_main.
		this.ScrollView.SetActive (false);
		ITools.openBoxCollider (jn_main);
	}

    /// <summary>扣除选中的技能书</summary>
    private void DseSkillList() {
        // Subtracts one copy of the first selected book and stops, so a single learn removes one
        // book.
        CardScrollView scroll = this.ScrollView.GetComponentInChildren<CardScrollView>();
        for (int i = 0; i < scroll.cards.Count; i++) {
            PropSkill propSkill = scroll.cards[i].GetComponent<PropSkill>();
            if (propSkill.isSelect) {
                Package.GetInstance().SubProp(propSkill.prop, 1);
                return;
            }
        }
    }

    /// <summary> 获得选择好的技能来源</summary>
    public string getSkillSource()
	{
		string id4prop = string.Empty;
		//判断那个书被选择
		foreach (var item in this.ScrollView.GetComponentInChildren<CardScrollView>().cards) {
			if (item.GetComponent<PropSkill> ().isSelect) {
                id4prop = string.Empty + item.GetComponent<PropSkill>().prop.Id;
            }
		}
		return id4prop;
	}
}
