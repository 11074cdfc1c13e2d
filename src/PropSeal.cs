/*
 * Shows one prop slot: a name label coloured by grade, plus either a prop sprite or a card body
 * sprite, depending on whether othersprite is assigned. Start and the two Init methods fill the
 * slot from prop and Bin_props, and DesPropSeal resets it to empty. Clicking an object tagged
 * "card" toggles its selection and adds or removes a fixed cost in the parent CardScrollView's
 * moneysum and moneylab.
 */
using UnityEngine;
using DG.Tweening;

public class PropSeal : MonoBehaviour
{
    public GameObject name;
    public GameObject sprite;
    public GameObject othersprite;
    public GameObject otherspritekang;
    public GameObject jtz;
    public GameObject jty;
    public GameObject kuang;
    public Prop prop;
    public bool isSelect;
    public GameObject scrollview;
    void Start()
    {
        if (prop != null)
        {
            PropBin propexgoods = Player.GetInstance().Bin_props[prop.Id4excel];
            // The first four characters of the stored name are dropped; a name shorter than four
            // characters makes Substring throw.
            SetName(propexgoods.Name.Substring(4), propexgoods.Grade);
            // An assigned othersprite switches the slot to card display: the body sprite named
            // from Somedata and its frame replace the prop sprite.
            if (othersprite != null)
            {
                othersprite.SetActive(true);
                sprite.SetActive(false);
                otherspritekang.SetActive(true);
                othersprite.GetComponent<UISprite>().spriteName = "c_lbody_" + prop.Somedata;
            }
            else
            {
                sprite.SetActive(true);
                //prop资源 例：prop8410271
                sprite.GetComponent<UISprite>().spriteName = "prop" + prop.Resource;
            }
        }
    }
    public void InitPropSeal()
    {
        if (prop != null)
        {
            PropBin propexgoods = Player.GetInstance().Bin_props[prop.Id4excel];
            SetName(propexgoods.Name.Substring(4), propexgoods.Grade);
            // Sets only the prop sprite and leaves unchanged which sprites are active.
            sprite.GetComponent<UISprite>().spriteName = "prop" + prop.Resource;
        }
    }

    public void InitPropSealCard()
    {
        if (prop != null)
        {
            PropBin propexgoods = Player.GetInstance().Bin_props[prop.Id4excel];
            SetName(propexgoods.Name.Substring(4), propexgoods.Grade);
			// othersprite and otherspritekang are used here without the null check that Start
			// makes.
			othersprite.SetActive(true);
			otherspritekang.SetActive(true);
			sprite.SetActive(false);
			othersprite.GetComponent<UISprite>().spriteName = "c_lbody_" + prop.Somedata;
		}
    }
    /**
     * name根据品质改变
     */
    private void SetName(string names, int Grade)
    {
        UILabel mylab = this.name.GetComponent<UILabel>();
        // Grades 2 to 5 each get their own colour; 1 and any other value fall back to white.
        switch (Grade)
        {
            case 2: //绿
                mylab.color = new Color(0.133f, 0.675f, 0.22f);
                break;
            case 3: //天
                mylab.color = new Color(0f, 0.631f, 0.914f);
                break;
            case 4: //紫
                mylab.color = new Color(0.573f, 0.027f, 0.514f);
                break;
            case 5: //橙
                mylab.color = new Color(1f, 0.392f, 0f);
                break;
            default: //白
                mylab.color = new Color(1f, 1f, 1f);
                break;
        }

        mylab.text = names;
    }
    public void DesPropSeal()
    {
        if (othersprite != null) {
            otherspritekang.SetActive(false);
            othersprite.SetActive(false);
        }
        sprite.SetActive(true);
        prop = null;
        this.name.GetComponent<UILabel>().text = string.Empty;
        // The emptied slot shows the taiji sprite with its name and selection cleared, and the
        // object named kuang_prop_select is looked up scene-wide and destroyed.
        this.sprite.GetComponent<UISprite>().spriteName = "taiji";
        isSelect = false;
        Destroy(GameObject.Find("kuang_prop_select"));
    }

    void OnClick()
    {
        // 转职专用
        if (gameObject.tag.Equals("card") && prop != null)
        {
            // Grades 1 to 5 all cost 120; a grade outside that range adds and removes 0.
            int value = 0;
            switch (prop.Grade)
            { 
                case 1:
                    value = 120;
                    break;
                case 2:
                    value = 120;
                    break;
                case 3:
                    value = 120;
                    break;
                case 4:
                    value = 120;
                    break;
                case 5:
                    value = 120;
                    break;
            }
            if (this.isSelect)
            {
                // Nothing changes unless the scroll view has a moneylab. For example, selecting
                // two cards shows 240, and deselecting both brings moneysum back to 0.
                if (this.scrollview.GetComponent<CardScrollView>().moneylab != null)
                {
                    this.kuang.SetActive(false);
                    this.jtz.SetActive(false);
                    this.jty.SetActive(false);
                    isSelect = false;
                    this.scrollview.GetComponent<CardScrollView>().moneysum -= value;
                    // A sum of 0 or less shows an empty label instead of a number.
                    if (this.scrollview.GetComponent<CardScrollView>().moneysum > 0)
                    {
                        this.scrollview.GetComponent<CardScrollView>().moneylab.GetComponent<UILabel>().text = string.Empty + scrollview.GetComponent<CardScrollView>().moneysum;
                    }
                    else
                    {
                        this.scrollview.GetComponent<CardScrollView>().moneylab.GetComponent<UILabel>().text = string.Empty;
                    }
                }
            }
            else
            {
                if (this.scrollview.GetComponent<CardScrollView>().moneylab != null)
                {
                    this.kuang.SetActive(true);
                    this.jtz.SetActive(true);
                    this.jty.SetActive(true);
                    this.scrollview.GetComponent<CardScrollView>().moneysum += value;
                    this.scrollview.GetComponent<CardScrollView>().moneylab.GetComponent<UILabel>().text = string.Empty + scrollview.GetComponent<CardScrollView>().moneysum;
                    this.isSelect = true;
                }
            }
        }
    }
}
