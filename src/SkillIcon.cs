/*
 * Drives one skill slot on a card screen. InitSkillIcon, InitKuangSkillIcon or InitIcon fill the
 * slot's name, level, icon and lock widgets from a Skill. A click on a slot that already holds a
 * skill opens the CardSkill panel. A click on an empty slot counts the owned skill books this slot
 * can take; if there are any, it opens a CardScrollView of them and wires that view's button to
 * skillleaning. skillleaning posts the chosen book to the server. On success it rewrites the
 * card's six local skills, uses up the book and refreshes the card view.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 类的描述：技能里单个技能的信息显示
/// </summary>
public class SkillIcon : MonoBehaviour
{
    public GameObject All_main;
    public GameObject name;
    public GameObject cd_main;
    public GameObject level;
    public GameObject sprite;
    public GameObject lockt;
    public GameObject locks;
    public Skill skill;
    public Card card;
    public int select;
    public GameObject cardskill;
    public GameObject fathermain;
    public GameObject MainFurnace;
    public GameObject SystemDialog;
    public GameObject ScrollView;
    public AudioClip soundS;
    public AudioClip soundE;
    public GameObject carddataupdate;

    /// <summary>
    /// Card level needed to unlock each slot, indexed by slot position minus 2, so positions 2 to 5
    /// need levels 0, 10, 25 and 40.
    /// </summary>
    private int[] locklevel = new int[] { 0, 10, 25, 40 };
    public void InitSkillIcon(Skill sk, int posi, int cardlv)
    {
        // Every widget is switched on first, so a reused slot drops whatever the previous skill
        // had hidden; the branches below then hide what the new state does not use.
        locks.SetActive(true);
        sprite.SetActive(true);
        level.SetActive(true);
        name.SetActive(true);
        lockt.SetActive(true);
        skill = sk;
        // A null skill leaves an empty slot, with every widget hidden and no lock text.
        if (skill == null)
        {
            locks.SetActive(false);
            sprite.SetActive(false);
            level.SetActive(false);
            name.SetActive(false);
            lockt.GetComponent<UILabel>().text = string.Empty;
            return;
        }
        // Example: with posi 4 and cardlv 20, locklevel[2] is 25 and 20 < 25, so the locked branch
        // runs and the lock text begins with 25.
        if (cardlv >= locklevel[posi - 2])
        {

            // Id 0 marks an unlocked but empty slot; only the lock label stays visible, showing a
            // prompt.
            if (skill.Id != 0)
            {
                switch (skill.Grade)
                {
                    case 2:
                        name.GetComponent<UILabel>().color = new Color(1.000f, 0.392f, 0.000f);
                        break;
                    default:
                        name.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                        break;
                }
                name.GetComponent<UILabel>().text = skill.Name;
                level.GetComponent<UILabel>().text = "Lv" + skill.Level;
                sprite.GetComponent<UISprite>().spriteName = "s" + skill.SkillIcon;
                locks.SetActive(false);
                lockt.SetActive(false);
            }
            else
            {
                locks.SetActive(false);
                sprite.SetActive(false);
                level.SetActive(false);
                name.SetActive(false);
                lockt.GetComponent<UILabel>().text = Strings.CardManager_SkillIcon1;
            }
        }
        else
        {
            // The slot is locked, so the lock icon stays visible and the lock label shows the
            // required level. A known skill is still drawn underneath it.
            lockt.GetComponent<UILabel>().text = locklevel[posi - 2] + Strings.CardManager_SkillIcon2;

            if (skill.Id != 0)
            {
                switch (skill.Grade)
                {
                    case 2:
                        name.GetComponent<UILabel>().color = new Color(1.000f, 0.392f, 0.000f);
                        break;
                    default:
                        name.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                        break;
                }
                name.GetComponent<UILabel>().text = skill.Name;
                level.GetComponent<UILabel>().text = "Lv" + skill.Level;
                sprite.GetComponent<UISprite>().spriteName = "s" + skill.SkillIcon;
            }
            else
            {
                sprite.SetActive(false);
                level.SetActive(false);
                name.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Fills a slot that is always shown as unlocked and filled; grade 2 names are orange, any
    /// other grade white.
    /// </summary>
    public void InitKuangSkillIcon(Skill sl)
    {
        switch (sl.Grade)
        {
            case 2:
                name.GetComponent<UILabel>().color = new Color(1.000f, 0.392f, 0.000f);
                break;
            default:
                name.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                break;
        }
        name.GetComponent<UILabel>().text = sl.Name;
        level.GetComponent<UILabel>().text = "Lv" + sl.Level;
        sprite.GetComponent<UISprite>().spriteName = "s" + sl.SkillIcon;
        locks.SetActive(false);
        lockt.SetActive(false);
    }

    /// <summary>
    /// Compact icon-only form: the name and level are always hidden. A closed skill (Closed == 1)
    /// also hides the lock icon. Otherwise the lock icon keeps whatever active state it already
    /// had.
    /// </summary>
    public void InitIcon(Skill sl)
    {
        if (sl.Closed == 1)
        {
            if (sl.Id != 0)
            {
                sprite.GetComponent<UISprite>().spriteName = "s" + sl.SkillIcon;
                level.SetActive(false);
                name.SetActive(false);
                locks.SetActive(false);
                lockt.SetActive(false);
            }
            else
            {
                locks.SetActive(false);
                lockt.SetActive(false);
                sprite.SetActive(false);
                level.SetActive(false);
                name.SetActive(false);
            }
        }
        else
        {

            if (sl.Id != 0)
            {
                sprite.GetComponent<UISprite>().spriteName = "s" + sl.SkillIcon;
                level.SetActive(false);
                name.SetActive(false);
                lockt.SetActive(false);
            }
            else
            {                
                lockt.SetActive(false);
                sprite.SetActive(false);
                level.SetActive(false);
                name.SetActive(false);
            }
        }
        // Both sprites are placed at world position (0, 0, -5), drawn at depth 4 and scaled to 55
        // by 55, whichever branch ran.
        sprite.GetComponent<UISprite>().transform.position = new Vector3(0, 0, -5);
        sprite.GetComponent<UISprite>().depth = 4;
        sprite.GetComponent<UISprite>().transform.localScale = new Vector3(55, 55, 1);
        locks.GetComponent<UISprite>().transform.position = new Vector3(0, 0, -5);
        locks.GetComponent<UISprite>().depth = 4;
        locks.GetComponent<UISprite>().transform.localScale = new Vector3(55, 55, 1);

    }



    void OnClick()
    {
        // Nothing happens until a real card (non-zero Id) is assigned.
        if (card == null || card.Id == 0)
            return;
        // Reads the skill of the first SkillIcon found on this object or its children; a non-zero
        // Id means the slot is filled, so the CardSkill panel opens in learn type 0 while
        // fathermain's colliders are off.
        if (base.gameObject.GetComponentInChildren<SkillIcon>().skill.Id != 0)
        {
            ITools.closeBoxCollider(fathermain);
            cardskill.SetActive(true);
            cardskill.GetComponentInChildren<CardSkill>().fathermain = fathermain;
            cardskill.GetComponentInChildren<CardSkill>().All_main = All_main;
            cardskill.GetComponentInChildren<CardSkill>().learntype = 0;
            cardskill.GetComponentInChildren<CardSkill>().init_cardSkill(skill, card, select);
        }
        else
        {

            // Counts the owned skill books this slot could accept; if the count is zero, no list
            // is opened.
            List<Prop> skillprops = ITools.getAllPropBook();
            //读取道具，以判断是否拥有技能
            bool isHasShulMatte = false;

            int skillsum = 0;
            for (int i = 0; i < skillprops.Count; i++)
            {
                SkillBin sb = Player.GetInstance().Bin_skills[skillprops.ElementAt(i).Somedata];
                // A book fits if its element matches the card's element or is 0, which acts as any
                // element.
                if (card.Element == sb.Element || sb.Element==0)
                {
                    // Because && binds before ||, slots 3 to 5 accept grade 1 books and slot 6
                    // accepts grade 2 books; slots 1, 2 and any other value accept none.
                    if (select>2&&select<6&&sb.Grade==1 || select==6&&sb.Grade==2 )
                    {   
                        isHasShulMatte = true;


                        // Id minus Level plus 1 gives the same number for every level of one
                        // skill, so a book is dropped when the card already knows any level of
                        // that skill. Example: book Id 105 Level 3 gives 103, and card skill Id
                        // 104 Level 2 also gives 103, so the book is not counted.
                        for (int j = 0; j < card.skills.Count; j++)
                        {
                            //同一个卡牌的公式最终为相等的
                            if (sb.Id - sb.Level + 1 == card.skills[j].Id - card.skills[j].Level+1)
                            {
                                isHasShulMatte = false;
                                break;
                            }
                        }


                        if (isHasShulMatte)
                        {
                            skillsum += 1;
                        }

                    }
                }
            }
            Debug.Log(skillsum);

            if (skillsum <= 0)
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Skill10, MainFurnace, SystemDialog);
            }
            else
            {
                // Configures the book list for slot learning (type 11) with this card, slot and
                // skill; StartOk is called before initListNode builds the entries.
                ScrollView.SetActive(true);

                ScrollView.GetComponentInChildren<CardScrollView>().type = 11;
                ScrollView.GetComponentInChildren<CardScrollView>().isStart = true;
                ScrollView.GetComponentInChildren<CardScrollView>().togter_main = cd_main;
                

                ScrollView.GetComponentInChildren<CardScrollView>().select = select;
                ScrollView.GetComponentInChildren<CardScrollView>().card = card;
                ScrollView.GetComponentInChildren<CardScrollView>().skill = skill;

                ScrollView.GetComponentInChildren<CardScrollView>().All_main = All_main;
                ScrollView.GetComponentInChildren<CardScrollView>().fathermain = cd_main;
                ScrollView.GetComponentInChildren<CardScrollView>().StartOk();
                ScrollView.GetComponentInChildren<CardScrollView>().initListNode();

                // The list's confirm button calls skillleaning on this object by name, so renaming
                // that method breaks the link.
                ScrollView.GetComponentInChildren<CardScrollView>().button.GetComponentInChildren<UIButtonMessage>().target = base.gameObject;
                ScrollView.GetComponentInChildren<CardScrollView>().button.GetComponentInChildren<UIButtonMessage>().functionName = "skillleaning";


                // Input to the card panels stays off while the list is open; every branch of
                // skillleaning turns it back on.
                ITools.closeBoxCollider(cd_main);
                ITools.closeBoxCollider(All_main);
            }
        }
    }
    /// <summary>
    /// Coroutine run by the list's confirm button. It sends card id, slot number and chosen prop
    /// id, then acts on body.res from the reply.
    /// </summary>
    private IEnumerator skillleaning()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id4card", string.Empty + card.Id);
        dic.Add("skill", string.Empty + select);
        string id4prop = getSkillSource();

        dic.Add("id4prop", id4prop);

        // An empty id means no book in the list is selected, so no request is sent.
        if (id4prop.Equals(string.Empty))
        {
            ITools.openBoxCollider(cd_main);
            ITools.openBoxCollider(All_main);
            Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace, SystemDialog);
            ScrollView.SetActive(false);
        }
        else
        {
            // The request is awaited through HttpRequest.POST; its reply is read afterwards from
            // HttpRespone.respone.
            ITools.openBoxCollider(MainFurnace);
            yield return StartCoroutine(HttpRequest.POST(URL.URL_SKILLLEARNTURE1, dic));
            var data = JSONNode.Parse(HttpRespone.respone.text);

            // res "0" is success; the reply's skill1ID to skill6ID are copied into the local
            // card's skills 0 to 5, and an id of 0 or below leaves that slot as it was.
            if (data["body"]["res"].Value.Equals("0"))
            {
                //修改本地卡牌技能
                GetSkill(card.Id, 0, int.Parse(data["body"]["card"]["skill1ID"].Value));
                GetSkill(card.Id, 1, int.Parse(data["body"]["card"]["skill2ID"].Value));
                GetSkill(card.Id, 2, int.Parse(data["body"]["card"]["skill3ID"].Value));
                GetSkill(card.Id, 3, int.Parse(data["body"]["card"]["skill4ID"].Value));
                GetSkill(card.Id, 4, int.Parse(data["body"]["card"]["skill5ID"].Value));
                GetSkill(card.Id, 5, int.Parse(data["body"]["card"]["skill6ID"].Value));

                // Local state is brought in line with the server: the book is used up, a sound
                // plays and the card details panel is redrawn before the list closes.
                Dialog.ShowContinueDialog(Strings.CardManager_SkillIcon3, MainFurnace, SystemDialog);
                DseSkillList();
                NGUITools.PlaySound(soundS, ITools.setSelfVol());
                carddataupdate.GetComponent<CardDataShow>().init_card(card);
                ITools.openBoxCollider(cd_main);
                ITools.openBoxCollider(All_main);
                ScrollView.SetActive(false);
            }
            else if (data["body"]["res"].Value.Equals("5"))
            {
                // res "5", res "3" and any other value each show their own message and close the
                // list without changing local data.
                ITools.openBoxCollider(cd_main);
                ITools.openBoxCollider(All_main);
                Dialog.ShowContinueDialog(Strings.CardManager_Skill11, MainFurnace, SystemDialog);
                ScrollView.SetActive(false);
            }
            else if (data["body"]["res"].Value.Equals("3"))
            {
                ITools.openBoxCollider(cd_main);
                ITools.openBoxCollider(All_main);
                Dialog.ShowContinueDialog(Strings.CardManager_Att2, MainFurnace, SystemDialog, true);
                ScrollView.SetActive(false);
            }
            else
            {
                ITools.openBoxCollider(cd_main);
                ITools.openBoxCollider(All_main);
                Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace, SystemDialog);
                ScrollView.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Removes one of the first selected prop from the package; at most one prop is removed per
    /// call.
    /// </summary>
    private void DseSkillList()
    {
        for (int i = 0; i < ScrollView.GetComponentInChildren<CardScrollView>().cards.Count; i++)
        {
            if (ScrollView.GetComponentInChildren<CardScrollView>().cards[i].GetComponent<PropSkill>().isSelect)
            {
                Package.GetInstance().SubProp(ScrollView.GetComponentInChildren<CardScrollView>().cards[i].GetComponent<PropSkill>().prop, 1);
                break;
            }
        }
    }
    /// <summary>
    /// Returns the prop Id of the selected card as a string, or an empty string if none is
    /// selected. If several were selected, the last one in list order wins.
    /// </summary>
    public string getSkillSource()
    {
        string id = string.Empty;
        foreach (GameObject go in ScrollView.GetComponentInChildren<CardScrollView>().cards)
        {
            if (go.GetComponent<PropSkill>().isSelect)
            {
                id = string.Empty + go.GetComponent<PropSkill>().prop.Id;
            }
        }
        return id;
    }

    /// <summary>
    /// Overwrites the card's skill at the given index field by field from the skill table entry; a
    /// tableid of 0 or below, or a missing entry, leaves the skill untouched.
    /// </summary>
    private void GetSkill(int cardid, int index, int tableid)
    {
        if (tableid > 0)
        {
            SkillBin bin = Player.GetInstance().Bin_skills[tableid];
            if (bin != null)
            {
                // Each field copy looks the card up again by id, so the write lands on the card
                // held by ITools rather than on this icon's card reference.
                ITools.getCardByID(cardid).skills.ElementAt(index).Effect = bin.Effect;
                ITools.getCardByID(cardid).skills.ElementAt(index).Exchance = bin.Exchance;
                ITools.getCardByID(cardid).skills.ElementAt(index).Exchange = bin.Exchange;
                ITools.getCardByID(cardid).skills.ElementAt(index).Exelement = bin.Exelement;
                ITools.getCardByID(cardid).skills.ElementAt(index).Extime = bin.Extime;
                ITools.getCardByID(cardid).skills.ElementAt(index).Id = bin.Id;
                ITools.getCardByID(cardid).skills.ElementAt(index).Illustration = bin.Illustration;
                ITools.getCardByID(cardid).skills.ElementAt(index).Level = bin.Level;
                ITools.getCardByID(cardid).skills.ElementAt(index).Maeffect = bin.Maeffect;
                ITools.getCardByID(cardid).skills.ElementAt(index).Name = bin.Name;
                ITools.getCardByID(cardid).skills.ElementAt(index).Range = bin.Range;
                ITools.getCardByID(cardid).skills.ElementAt(index).SkillIcon = bin.Skillicon;
                ITools.getCardByID(cardid).skills.ElementAt(index).Target = bin.Target;
                ITools.getCardByID(cardid).skills.ElementAt(index).Type = bin.Type;
            }
        }
    }
}
