/*
 * Fills an equipment detail popup from an EquipElement. Assigning EquipInfo runs InitEquipInfo,
 * which looks up the item's PropBin by Pathid on the Player singleton. It then sets the name,
 * upgrade level, attribute rows and five element icons in turn. The label and sprite GameObjects
 * must be wired before EquipInfo is assigned.
 */
using UnityEngine;


public class UpdateEquipAttributeIntroduce : MonoBehaviour {
    private EquipElement equipInfo;
    public GameObject equipName;
    public GameObject equipLevel;
    public GameObject equipMinLevel;
	public GameObject[] attributeTitle = new GameObject[3];
	/// <summary>
	/// Indexed by attribute number minus one, in the order hp, eatk, edef, ehp used below.
	/// </summary>
	private string[] titles = new string[]{"" + "[角色生命值]" , "[卡牌攻击力]" , "[卡牌防御力]" , "[卡牌生命值]"};
    public GameObject[] attributeData = new GameObject[3];
    public GameObject[] equipType = new GameObject[5];

    void Start()
    {
    }

    void Update()
    {
    }

    private void InitEquipInfo(EquipElement e)
    {
        PropBin p = Player.GetInstance().Bin_props[e.Pathid];
        SetName(p);
        SetLevel(e.level);
        SetAttributeTitle(e);
        SetAttributeNumber(e);
        SetType(e);
    }

	private void SetName(PropBin p ){
		equipName.GetComponent<UILabel>().text = p.Name;
		// Grades 2 to 5 get green, blue, purple and orange; any other grade, including 1, shows
		// white.
		switch (p.Grade) {
		case 2:
			equipName.GetComponent<UILabel>().color = 
				new Color(34/255f,172/255f,56/255f);
			break;
		case 3:
			equipName.GetComponent<UILabel>().color = 
				new Color(0,161/255f,233/255f);
			break;
		case 4:
			equipName.GetComponent<UILabel>().color = 
				new Color(146/255f,7/255f,131/255f);
			break;
		case 5:
			equipName.GetComponent<UILabel>().color = 
				new Color(255/255f,100/255f,0/255f);
			break;
		default:
			equipName.GetComponent<UILabel>().color = 
				new Color(255/255f,255/255f,255/255f);
			break;
		}
	}

	private void SetLevel(int level){
        // Level 1 is the base item, so level 3 shows "+2"; at level 1 or below the label is
        // hidden.
        equipLevel.GetComponent<UILabel>().text = "+" + (level - 1);
		if (level > 1){
            equipLevel.SetActive(true);
        }else{
            equipLevel.SetActive(false);
        }
    }
	
	/// <summary>
	/// Titles fill the first free slots in attribute order, skipping zero attributes. With only
	/// three slots, a fourth non-zero attribute is dropped by the index check.
	/// </summary>
	private void SetAttributeTitle(EquipElement e){
		int index = 0;
		for (int i = 0; i < 3; i ++) {
			attributeTitle[i].SetActive(false);
		}
		if(e.hp != 0){
			SetAttributeTitle(1,index ++);
		}
		if(e.eatk != 0){
			SetAttributeTitle(2,index ++);
		}
		if(e.edef != 0){
			SetAttributeTitle(3,index ++);
		}
		if(e.ehp != 0){
			SetAttributeTitle(4,index ++);
		}
	}

	private void SetAttributeTitle(int a, int index){
		if (index >= attributeTitle.Length){
			return;
		}
		attributeTitle[index].SetActive(true);
		attributeTitle [index].GetComponent<UILabel>().text = titles [a - 1];
	}

	/// <summary>
	/// Compacts the non-zero attributes in the same order as the titles, so value slot i lines up
	/// with title slot i; e.g. hp 0, eatk 5, edef 3 gives {5, 3}.
	/// </summary>
	private void SetAttributeNumber(EquipElement e){
		int[] c = {e.hp,e.eatk,e.edef,e.ehp};
		int cNumber = 0;
		for(int i = 0; i < c.Length; i ++){
			if(c[i] != 0){
				cNumber ++;
			}
		}
		int[] n = new int[cNumber];
		int index = 0;
		for(int i = 0; i < c.Length; i ++){
			if(c[i] != 0){
				n[index ++] = c[i];
			}
		}
		SetAttributeNumber(n);
    }

    private void SetAttributeNumber(int[] n)
    {
        for (int i = 0; i < 3; i ++)
        {
			// Only positive values are shown, as "+n". A slot past the list or holding a negative
			// value is hidden.
			if (i <= n.Length - 1 && n[i] > 0){
				attributeData [i].SetActive (true);
				attributeData [i].GetComponent<UILabel> ().text = "+" + n [i];
			}else{
				attributeData [i].SetActive(false);
			}
        }
    }

    private void SetType(EquipElement e)
    {
        int[] type = CommonTools.String2IArray(e.Element);
        SetType(type);
    }

    /// <summary>
    /// Icon i is lit when i + 1 appears in t. Lit icons use the odd number 2(i+1)-1 and unlit ones
    /// the even number 2(i+1), so the third icon is "u_label_205" or "u_label_206".
    /// </summary>
    private void SetType(int[] t)
    {
        if (t.Length == 0)
        {
            for (int i = 0; i < 5; i++ )
            {
                if (i == 4)
                {
                    // For the fifth icon the number reaches two digits, so the prefix drops its
                    // zero and the unlit sprite is "u_label_210".
                    equipType[i].GetComponent<UISprite>().spriteName = "u_label_2" + (2 * (i + 1));
                    equipType[i].GetComponent<UISprite>().MakePixelPerfect();
                }
                else
                {
                    equipType[i].GetComponent<UISprite>().spriteName = "u_label_20" + (2 * (i + 1));
                    equipType[i].GetComponent<UISprite>().MakePixelPerfect();
                }
            }
        }
        for (int i = 0; i < 5; i++)
        {
            // Each non-matching entry writes the unlit sprite, and a match overwrites it and
            // breaks, so an icon ends lit whenever any entry matches.
            for (int j = 0; j < t.Length; j++)
            {
                if (i == t[j] - 1)
                {
                    equipType[i].GetComponent<UISprite>().spriteName = "u_label_20" + (2 * (i + 1) - 1);
                    equipType[i].GetComponent<UISprite>().MakePixelPerfect();
                    break;
                }
                else
                {
                    if (i == 4)
                    {
                        equipType[i].GetComponent<UISprite>().spriteName = "u_label_2" + (2 * (i + 1));
                        equipType[i].GetComponent<UISprite>().MakePixelPerfect();
                    }
                    else
                    {
                        equipType[i].GetComponent<UISprite>().spriteName = "u_label_20" + (2 * (i + 1));
                        equipType[i].GetComponent<UISprite>().MakePixelPerfect();
                    }
                }
            }
        }
    }

    public EquipElement EquipInfo
    {
        get { return equipInfo; }
        set
        {
            equipInfo = value;
            InitEquipInfo(equipInfo);
        }
    }
}
