/*
 * Builds the help screen: a column of caption rows from Player's Bin_help table and a text panel
 * showing one entry's content. init_help runs on Start, replaces any old rows and selects entry 1.
 * upadtehelp(i) moves the highlight to the row whose labid is i and shows Bin_help[i]. Each row's
 * helpdata gets this object as trogectmain, and closehelpmain hides the screen and re-enables
 * touch on MenuCommon.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

//帮助界面
public class Mainhelp : MonoBehaviour {
    public GameObject menuCommon;
    public GameObject mainhelp;//分帮助的背景
	public GameObject trogectmain;//主要的的节点
	public List<GameObject> helps;
	public GameObject tablogic;
	public GameObject labdata;
	public GameObject lablogic;
	// Use this for initialization
	void Start () {
		init_help ();
	}
    /** 关闭帮助界面 */
    private void closehelpmain() {
        mainhelp.SetActive(false);
        menuCommon.GetComponent<MenuCommon>().EnableTouch();
    }
    /** 初始化帮助界面 */
    public void init_help() {
        // Literal backslash-n sequences in the stored text become real line breaks; entry 1 is
        // shown first.
        string con = Player.GetInstance().Bin_help[1].Content.Replace("\\n", "\n");
        labdata.GetComponent<UILabel>().text = con;
        if (helps == null) {
            helps = new List<GameObject>();
        }
        foreach (GameObject item in helps) {
            if (item != null) {
                // Old rows are destroyed before new ones are built, so a repeated call does not
                // duplicate the list.
                item.transform.parent = trogectmain.transform;
                Destroy(item);
            }
        }
        helps.Clear();
        //生成列表
        for (int i = 1; i <= Player.GetInstance().Bin_help.Count; i++) {
            GameObject a = Resources.Load("Perfabs/helpdata") as GameObject;
            GameObject help = Instantiate(a) as GameObject;
            help.transform.parent = trogectmain.transform;
            help.transform.localScale = new Vector3(1.2f, 1.1f, 1);
            // Rows step down 45 units from y 150, so row 1 sits at 105 and row 2 at 60.
            help.transform.localPosition = new Vector3(-215, -(i * 45) + 150, 0);
            help.SetActive(true);
            help.GetComponent<helpdata>().labdata.GetComponent<UILabel>().text = Player.GetInstance().Bin_help[i].Caption;
            help.GetComponent<helpdata>().labkuang.GetComponent<UISprite>().spriteName = "menu_lott_t1";
            help.GetComponent<helpdata>().trogectmain = this.gameObject;
            help.GetComponent<helpdata>().labdata.GetComponent<UILabel>().transform.localScale = new Vector3(22, 22, 1);
            // Row 1 starts highlighted, matching the content shown above.
            if (i == 1) {
                help.GetComponent<helpdata>().labkuang.GetComponent<UISprite>().spriteName = "menu_lott_t2";
                help.GetComponent<helpdata>().labdata.GetComponent<UILabel>().transform.localScale = new Vector3(25, 25, 1);
            }
            // labid is what upadtehelp compares against, and it then uses labid as the Bin_help
            // key.
            help.GetComponent<helpdata>().labid = Player.GetInstance().Bin_help[i].Id;
            helps.Add(help);
        }
    }

    public void upadtehelp(int i) {
        if (helps != null) {
            foreach (GameObject item in helps) {
                if (item != null) {
                    if (item.GetComponent<helpdata>().labid != i) {
                        item.GetComponent<helpdata>().labkuang.GetComponent<UISprite>().spriteName = "menu_lott_t1";
                        item.GetComponent<helpdata>().labdata.GetComponent<UILabel>().transform.localScale = new Vector3(22, 22, 1);
                    }
                    else {
                        item.GetComponent<helpdata>().labkuang.GetComponent<UISprite>().spriteName = "menu_lott_t2";
                        item.GetComponent<helpdata>().labdata.GetComponent<UILabel>().transform.localScale = new Vector3(25, 25, 1);
                        string con = Player.GetInstance().Bin_help[i].Content.Replace("\\n", "\n");

                        labdata.GetComponent<UILabel>().text = con;
                        // Scrolls the text panel back to its start for the new content.
                        lablogic.GetComponent<UIDraggablePanel>().ResetPosition();
                    }
                }
            }
        }
    }
}
