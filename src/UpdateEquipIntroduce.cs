/*
 * Fills the name, description and optional price labels of an item tooltip from a ProductElement
 * and plain strings. The name label takes product.name and is tinted by the grade found in the
 * player's Bin_props entry under product.Pathid. One InitIntroduce overload hides the price
 * section and the other fills and shows it.
 */
using UnityEngine;

public class UpdateEquipIntroduce : MonoBehaviour {

    public GameObject equipName;
    public GameObject equipIntroduce;
    public GameObject equipPrice;
    public GameObject pricePart;
    private GameObject bg;

    Vector4[] nameColor = new Vector4[0];
    Vector4[] introColor = new Vector4[0];

    void Start () {        
	}	
	void Update () {
	
	}

    /// <summary>
    /// 初始化道具简介的名字与其简介
    /// </summary>
    public void InitIntroduce(string name, string introduce, ProductElement product)
    {
        SetName( product );
        SetIntroduce(introduce);
        // This overload has no price, so the price section is switched off instead of showing a
        // stale value.
        pricePart.SetActive(false);
    }

    public void InitIntroduce(string name, string introduce, string p,ProductElement product)
    {
        SetName(product);
        SetIntroduce(introduce);
        SetPrice(p);
        pricePart.SetActive(true);
    }
    
    void SetName(ProductElement product){
        string name = product.name;
        UILabel tl = equipName.GetComponent<UILabel>();
        // Grades 2 to 5 each get their own tint, for example grade 3 gives (0, 0.631, 0.914);
        // grade 1 and any other value fall back to white.
        switch(Player.GetInstance().Bin_props[product.Pathid].Grade)
        {
            case  2:
                tl.color = new Color(0.133f,0.675f,0.220f);
                break;
            case 3:
                tl.color = new Color(0.000f,0.631f,0.914f);
                break;
            case 4:
                tl.color = new Color(0.573f,0.027f,0.514f);
                break;
            case 5:
                tl.color = new Color(1.000f,0.392f,0.000f);
                break;
            default:
                tl.color = new Color(1.000f,1.000f,1.000f);
                break;
        }
        tl.text = name;
    }
    void SetIntroduce(string istr)
    {
        equipIntroduce.GetComponent<UILabel>().text = istr;
    }

    void SetPrice(string p)
    {
        equipPrice.GetComponent<UILabel>().text =p;
    }

     void SetPrice(int p)
    {
        // Concatenating with an empty string turns the integer into its decimal text, so 250 shows
        // as "250".
        equipPrice.GetComponent<UILabel>().text = string.Empty + p;
    }
    void SetNameColor()
    {
    }

    void SetIntroduceColor()
    {
    }
}
