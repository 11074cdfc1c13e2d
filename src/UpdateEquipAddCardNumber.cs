/*
 * Shows three signed stat changes on the attack, defence and HP labels.
 */
using UnityEngine;


public class UpdateEquipAddCardNumber : MonoBehaviour {
    public GameObject atkNumber;
    public GameObject defNumber;
    public GameObject hpNumber;

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetAddNumber(int atk, int def, int hp)
    {
        SetNumberLabel(atkNumber, atk);
        SetNumberLabel(defNumber, def);
        SetNumberLabel(hpNumber, hp);
    }

    /// <summary>
    /// Positive values get a "+" (5 becomes "+5"), zero shows "-", and negatives keep their own
    /// minus sign (-3 stays "-3").
    /// </summary>
    private void SetNumberLabel(GameObject obj, int n)
    {
        if (n > 0)
        {
            obj.GetComponent<UILabel>().text = "+" + n;
        }
        else if (n == 0)
        {
            obj.GetComponent<UILabel>().text = "-";
        }
        else
        {
            obj.GetComponent<UILabel>().text = "" + n;
        }
    }
}
