/*
 * Switches between five equipment groups. The group buttons swap sprites to mark the chosen one,
 * and the three weapon slots show that group's entries from EquipData's EquipGroup table. Groups
 * beyond UnlockedAmount get a lock icon on enable. Choosing one only shows an unlock prompt on
 * panelUi, picked by OpPage.
 */
using UnityEngine;


public class UpdateWeaponWindow : MonoBehaviour {
    private int currentGroup = 1;
    private int oriGroup = 1;
    private EquipData data;
    public GameObject panelUi;
    public int OpPage;
    public GameObject[] gButtons = new GameObject[5];
    public GameObject[] weapons = new GameObject[3];

    void OnEnable()
    {
        data = EquipData.GetInstance();
        LockGroup();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnGroup1()
    {
        ChangeGroup(1);
    }
    void OnGroup2()
    {
        ChangeGroup(2);
    }
    void OnGroup3()
    {
        ChangeGroup(3);
    }
    void OnGroup4()
    {
        ChangeGroup(4);
    }
    void OnGroup5()
    {
        ChangeGroup(5);
    }
	public void ChangeGroup(int a){
        // a must be 1 to 5 because it indexes gButtons[a - 1]. A locked group leaves currentGroup
        // and the slots unchanged.
        if (a > EquipData.GetInstance().UnlockedAmount && a <= 5)
        {
            if (OpPage == 1)
            {
                panelUi.GetComponent<UpdateCardShowUI>().ShowOpenTag4Weapon();
            }
            else if (OpPage == 2)
            {
                panelUi.GetComponent<UpdateEquipUI>().ShowOpenTag();
            }
            return;
        }

        // The old button gets its normal pair back, e.g. group 2 returns to "u_button_3" pressed
        // "u_button_4". The new one shows its even sprite in every state, so it stays highlighted.
        gButtons[currentGroup - 1].GetComponent<UISprite>().spriteName = "u_button_" + (2 * currentGroup - 1);
		gButtons[currentGroup - 1].GetComponent<UIImageButton>().normalSprite = "u_button_" + (2 * currentGroup - 1);
		gButtons[currentGroup - 1].GetComponent<UIImageButton>().hoverSprite = "u_button_" + (2 * currentGroup - 1);
		gButtons[currentGroup - 1].GetComponent<UIImageButton>().pressedSprite = "u_button_" + 2 * currentGroup;
		gButtons [a - 1].GetComponent<UISprite>().spriteName = "u_button_" + 2 * a;
		gButtons [a - 1].GetComponent<UIImageButton>().normalSprite = "u_button_" + 2 * a;
		gButtons [a - 1].GetComponent<UIImageButton>().hoverSprite = "u_button_" + 2 * a;
		gButtons [a - 1].GetComponent<UIImageButton>().pressedSprite = "u_button_" + 2 * a;

		gButtons[a - 1].GetComponent<UISprite>().MakePixelPerfect();
		gButtons[currentGroup - 1].GetComponent<UISprite>().MakePixelPerfect();
		currentGroup = a;
		for (int i = 0; i < 3; i ++) {
			// -1 marks an empty slot, which is hidden; other slots show "prop" plus the item's
			// resource id.
			if(data.EquipGroup[a-1,i] != -1){
				weapons[i].SetActive(true);
                weapons[i].GetComponent<UISprite>().spriteName = "prop" + CommonTools.GetPropResourceID( data.EquipGroup[a - 1,i]);
                weapons[i].GetComponent<UISprite>().MakePixelPerfect();
			}else{
				weapons[i].SetActive(false);
			}
		}
	}

    /// <summary>
    /// Setting OriGroup applies the group at once through ChangeGroup, including the lock check.
    /// </summary>
    public int OriGroup
    {
        set
        {
            oriGroup = value;
            ChangeGroup(oriGroup);
        }
    }

    public int CurrentGroup
    {
        get { return currentGroup; }
    }

	private void LockGroup(){
		for (int i = EquipData.GetInstance().UnlockedAmount; i < 5; i ++) {
			gButtons[i].GetComponent<UISprite>().spriteName = "u_icon_4";
			gButtons[i].GetComponent<UIImageButton>().normalSprite = "u_icon_4";
			gButtons[i].GetComponent<UIImageButton>().hoverSprite = "u_icon_4";
			gButtons[i].GetComponent<UIImageButton>().pressedSprite = "u_icon_4";
		}
	}
}
