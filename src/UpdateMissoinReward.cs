/*
 * Fills the reward part of the mission window. It shows the finished marker or the go-to button
 * depending on state 3, sets the money and experience labels, and shows up to two reward items.
 * Those items use PackProp in P_Other mode, so their info panels open under propAtt at fixed
 * offsets.
 */
using UnityEngine;

public class UpdateMissoinReward : MonoBehaviour
{
    public UILabel money;
    public UILabel exp;
	public GameObject finish;
	public GameObject gotobutton;
    public GameObject propAtt;
    public GameObject[] prop = new GameObject[2];
    public UILabel[] amount = new UILabel[2];

    void OnEnable()
    {
    }

    public void InitMission(MissionElement m)
    {
		if (m.state == 3) {
			finish.SetActive(true);
			gotobutton.SetActive(false);
		} else {
			finish.SetActive(false);
			gotobutton.SetActive(true);
		}
		
        money.text = "" + m.money;
        exp.text = "" + m.exp;
        // A reward id of zero or less hides the slot and clears its amount.
        if (m.prop1 > 0)
        {
            prop[0].SetActive(true);
            // The offsets 15 and 112 place each info panel beside its own slot.
            prop[0].GetComponent<PackProp>().Init(ITools.getPropById4Excel(m.prop1), propAtt, new Vector3(15, 0, 0));
            amount[0].text = "" + m.amount1;
        }
        else
        {
            prop[0].SetActive(false);
            amount[0].text = "";
        }
        if (m.prop2 > 0)
        {
            prop[1].SetActive(true);
            prop[1].GetComponent<PackProp>().Init(ITools.getPropById4Excel(m.prop2), propAtt, new Vector3(112, 0, 0));
            amount[1].text = "" + m.amount2;
        }
        else
        {
            prop[1].SetActive(false);
            amount[1].text = "";
        }
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
