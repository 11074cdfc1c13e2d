/*
 * Fills and shows an enlarged card view, then blocks input on another scene until the view is
 * clicked away. Each public ShowCard variant sets weaponAdd first, fills the UI from the Card,
 * then stores and disables every BoxCollider under the given object. Some variants also point this
 * object's UIButtonMessage at a target method. A click on the view restores the saved collider
 * states and destroys the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowCardLarge : MonoBehaviour
{
    public GameObject cardBg;
    public GameObject cardKuang;
    public GameObject cardPic;
    public GameObject cardName;
    public GameObject cardLv;
    public GameObject cardFive;
    public GameObject cardAtt;
    public GameObject cardDef;
    public GameObject cardHp;
    public GameObject cardAttAdd;
    public GameObject cardDefAdd;
    public GameObject cardHpAdd;
    public GameObject[] cardStar = new GameObject[5];
    public GameObject[] cardSkillName = new GameObject[4];
    public GameObject[] cardSkill = new GameObject[4];
    public GameObject[] cardSkillPic = new GameObject[4];
    public GameObject[] cardSkillLock = new GameObject[4];
    /// <summary>
    /// Holds each collider's enabled state from before DisableTouch, so EnableTouch restores that
    /// exact state rather than enabling everything.
    /// </summary>
    private Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
    /// <summary>
    /// 0 shows raw stats, 1 splits out Player equipment bonuses and 2 splits out Enemy equipment
    /// bonuses.
    /// </summary>
    private int weaponAdd = 0;

    /// <summary>
    /// Entry k is the card level needed for the skill in UI slot k, which holds c.skills[k + 2].
    /// </summary>
    private int[] unlockLevel = new int[] { 0, 10, 25, 40 };//解锁等级

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowCard(Card c, GameObject disableObj)
    {
        weaponAdd = 0;
        ShowCard(c);
        DisableTouch(disableObj);
    }
    public void ShowCard(Card c, GameObject disableObj, GameObject dealObj, string funcName)
    {
        weaponAdd = 0;
        ShowCard(c);
        DisableTouch(disableObj);
        setCallBack(dealObj, funcName);
    }

    /// <summary>
    /// 战斗中也可以
    /// </summary>
    /// <param name="c">C.</param>
    /// <param name="disableObj">Disable object.</param>
    /// <param name="dealObj">Deal object.</param>
    /// <param name="funcName">Func name.</param>
    public void ShowCardInBatt(int mode, Card c, GameObject disableObj, GameObject dealObj, string funcName)
    {
        weaponAdd = mode;
        // Only the battle view enlarges the background; the other variants leave its scale
        // unchanged.
        cardBg.transform.localScale = new Vector3(1.13f, 1.13f, 1f);
        ShowCard(c);
        DisableTouch(disableObj);
        setCallBack(dealObj, funcName);
    }

    private void setCallBack(GameObject dealObj, string funcName)
    {
        // NGUI's UIButtonMessage on this object then sends funcName to dealObj on click;
        // ItemOnClick uses this to call setGameContinue on the game root.
        gameObject.GetComponent<UIButtonMessage>().target = dealObj;
        gameObject.GetComponent<UIButtonMessage>().functionName = funcName;
    }


    void OnClick()
    {
        // Touch is restored before Destroy so the blocked scene is usable again once the view is
        // gone.
        EnableTouch();
        Destroy(gameObject);
    }

    private void DisableTouch(GameObject scene)
    {
        BoxCollider[] bc = scene.GetComponentsInChildren<BoxCollider>();
        for (int i = 0, length = bc.Length; i < length; i++)
        {
            // Dictionary.Add throws on a collider that is already stored, so each DisableTouch
            // must be followed by EnableTouch before the next one on the same view.
            bcDic.Add(bc[i], bc[i].enabled);
            bc[i].enabled = false;
        }
    }

    private void EnableTouch()
    {
        if (bcDic == null || bcDic.Count == 0)
        {
            return;
        }
        foreach (BoxCollider i in bcDic.Keys)
        {
            // Colliders destroyed while the view was open compare equal to null and are skipped.
            if (i != null)
            {
                i.enabled = bcDic[i];
            }
        }
        bcDic.Clear();
    }

    private void ShowCard(Card c)
    {
        if (c != null)
        {
            cardKuang.GetComponent<UISprite>().spriteName = "card_lg_bg" + c.Element;
            cardPic.GetComponent<UISprite>().atlas=ITools.getCardAtlas(c.Resource);;
            cardPic.GetComponent<UISprite>().spriteName = "c_body_" + c.Resource;
            cardName.GetComponent<UILabel>().text = c.Name;
            cardLv.GetComponent<UILabel>().text = "" + c.Level;
            cardFive.GetComponent<UISprite>().spriteName = "card_lg_five" + c.Element;
            for (int i = 0; i < 5; i++)
            {
                if (i < c.Star)
                {
                    cardStar[i].SetActive(true);
                }
                else
                {
                    cardStar[i].SetActive(false);
                }
            }

            int weaponAttack = 0;
            int weaponDefence = 0;
            int weaponHealth = 0;
            if (weaponAdd == 1)
            {
                weaponAttack = Player.GetInstance().EquipAtt;
                weaponDefence = Player.GetInstance().EquipDef;
                weaponHealth = Player.GetInstance().EquipHp;
            }
            else if (weaponAdd == 2)
            {
                weaponAttack = Enemy.GetInstance().EquipAtt;
                weaponDefence = Enemy.GetInstance().EquipDef;
                weaponHealth = Enemy.GetInstance().EquipHp;
            }
            // Stats shown are the card's totals minus the chosen equipment bonus, which initAdd
            // shows separately: Attack 120 with EquipAtt 20 shows 100 and +20.
            cardAtt.GetComponent<UILabel>().text = "" + (c.Attack - weaponAttack);
            cardDef.GetComponent<UILabel>().text = "" + (c.Defense - weaponDefence);
            cardHp.GetComponent<UILabel>().text = "" + (c.Health - weaponHealth);
            initAdd(weaponAttack, weaponDefence, weaponHealth);

            string sName = string.Empty;
            string sIntro = string.Empty;
            // Only skills 2 to 5 are shown, in UI slots 0 to 3. A card at level 20 shows
            // descriptions for slots 0 and 1, while slot 2 shows its unlock-level text and keeps
            // its lock icon visible.
            for (int j = 2; j < 6; j++)
            {
                // A null skill leaves that slot's labels and icons as they were.
                if (c.skills[j] != null)
                {
                    sName = string.Empty;
                    sIntro = string.Empty;
                    if (c.skills[j].Name != null && c.skills[j].Illustration != null)
                    {
                        int ll = unlockLevel[j - 2];//需求等级
                        sName = c.skills[j].Name + " lv" + c.skills[j].Level;
                        cardSkillPic[j - 2].GetComponent<UISprite>().spriteName = "s" + c.skills[j].SkillIcon;
                        if (c.Level >= ll)
                        {
                            sIntro = c.skills[j].Illustration;
                            cardSkillLock[j - 2].SetActive(false);
                        }
                        else
                        {
                            sIntro = ll + "级解锁";
                        }

                    }
                    else
                    {
                        // A skill without a name or illustration hides its icon and lock and gets
                        // empty labels.
                        cardSkillPic[j - 2].SetActive(false);
                        cardSkillLock[j - 2].SetActive(false);
                    }
                    UILabel skillLabel = cardSkillName[j - 2].GetComponent<UILabel>();
                    skillLabel.text = sName;
                    setNameColor(skillLabel, c.skills[j].Grade);
                    cardSkill[j - 2].GetComponent<UILabel>().text = sIntro;
                }
            }
            gameObject.SetActive(true);
        }
    }

    private void initAdd(int att, int def, int hp)
    {
        // Bonus labels appear only for positive values; zero, including the raw-stats mode, hides
        // them.
        if (att > 0)
        {
            cardAttAdd.GetComponent<UILabel>().text = "+" + att;
            cardAttAdd.SetActive(true);
        }
        else
        {
            cardAttAdd.SetActive(false);
        }
        if (def > 0)
        {
            cardDefAdd.GetComponent<UILabel>().text = "+" + def;
            cardDefAdd.SetActive(true);
        }
        else
        {
            cardDefAdd.SetActive(false);
        }
        if (hp > 0)
        {
            cardHpAdd.GetComponent<UILabel>().text = "+" + hp;
            cardHpAdd.SetActive(true);
        }
        else
        {
            cardHpAdd.SetActive(false);
        }
    }

    private void setNameColor(UILabel label, int grade)
    {
        // Grade 2 names are orange; every other grade is white.
        if (grade == 2)
        {
            label.color = new Color(1f, 0.392f, 0f);
        }
        else
        {
            label.color = Color.white;
        }
    }
}
