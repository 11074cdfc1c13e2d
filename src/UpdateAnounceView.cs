/*
 * Announcement window. Init fetches the AnounceData singleton, styles the draw button, shows the
 * window and creates one row per announcement, sorted by Id, then selects the first row. popLott
 * and popCDkey hide the window and hand over to the draw or CD-key panel. Exit destroys the
 * created rows and re-enables menu touches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpdateAnounceView : MonoBehaviour
{

    public GameObject anounceGrid;
    public GameObject desCripLabel;
    public UIPanel labelPanel;
    public GameObject menuCommon;
    public GameObject panelLott;
    public GameObject panelCDkey;
    public GameObject lottBut;

    private AnounceData adata;
    /// <summary>
    /// 1 when free draws remain, 2 otherwise; popLott passes it to Lottery.Init.
    /// </summary>
    private int type;

    private List<GameObject> anounceList=new List<GameObject>();

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Init()
    {
        adata = AnounceData.GetInstance();
        InitBut();
        gameObject.SetActive(true);
        UpdateViewItems();
    }

    public void InitBut()
    {
        if (Player.GetInstance().FreeLott > 0)
        {
            type = 1;
            setImageButton(lottBut, "b_lottery");
        }
        else
        {
            type = 2;
            setImageButton(lottBut, "b_tree");
        }
    }


    private void UpdateViewItems()
    {
        // This only drops references; rows are destroyed in Exit, so calling Init twice without
        // Exit leaves the earlier rows under the grid.
        anounceList.Clear();

        // Sorts the shared singleton list in place, so it stays in Id order for later readers.
        adata.AllAnounce.Sort(new SortProduct());

        for (int i = 0; i < adata.AllAnounce.Count; i++)
        {

            GameObject create = Resources.Load("Perfabs/anounceItem") as GameObject;
            GameObject cinstance = Instantiate(create) as GameObject;
            cinstance.transform.parent = anounceGrid.transform;
            cinstance.GetComponent<UpdateAnounceDragItems>().desCripLabel = desCripLabel;
            cinstance.GetComponent<UpdateAnounceDragItems>().Aele = adata.AllAnounce[i];
            cinstance.GetComponent<UpdateAnounceDragItems>().labelPanel = labelPanel;
            cinstance.GetComponent<UpdateAnounceDragItems>().actpanel = gameObject;
            cinstance.transform.localScale = new Vector3(1.2f, 1.1f, 1.0f);
            cinstance.transform.localPosition = new Vector3(0.0f,0.0f, 0.0f);
            anounceGrid.GetComponent<UIGrid>().repositionNow = true;
            anounceList.Add(cinstance);
            // Runs on the last pass, once all rows exist, so the first row's Init can reset every
            // row before highlighting itself; with no announcements the loop never runs and
            // nothing is selected.
            if ((i == adata.AllAnounce.Count - 1) && (adata.AllAnounce.Count > 0))
            {
                anounceList[0].GetComponent<UpdateAnounceDragItems>().Init();
            }
        }
    }

    private class SortProduct : IComparer<AnounceElement>
    {
        public int Compare(AnounceElement x, AnounceElement y)
        {
            // Ascending by Id; List.Sort is unstable, so entries with equal Ids keep no fixed
            // order.
            if (x.Id > y.Id)
            {
                return 1;
            }
            else if (x.Id < y.Id)
            {
                return -1;
            }
            return 0;
        }
    }

    private void popLott()
    {
        // For type 2, popLott passes an extra argument 1 to Lottery.Init; for type 1 it calls the
        // one-argument overload.
        if (type == 2)
        {
            panelLott.GetComponent<Lottery>().Init(type,1);
        }
        else
        {
            panelLott.GetComponent<Lottery>().Init(type);
        }
		gameObject.SetActive(false);
    }

    private void popCDkey()
    {
        gameObject.SetActive(false);
        panelCDkey.GetComponent<UpdateCDkeyInput>().menucommon = menuCommon;
        panelCDkey.SetActive(true);
    }

    private void Exit()
    {
        gameObject.SetActive(false);
        foreach (GameObject list in anounceList)
        {
            Destroy(list);
        }
        menuCommon.GetComponent<MenuCommon>().EnableTouch();
    }

    private  void setImageButton(GameObject obj, string namePre)
    {
        // Each sprite name is namePre plus a digit: "b_lottery" gives "b_lottery1" for normal and
        // hover and "b_lottery2" for pressed.
        obj.GetComponent<UIImageButton>().target.spriteName = namePre + 1;
        obj.GetComponent<UIImageButton>().normalSprite = namePre + 1;
        obj.GetComponent<UIImageButton>().hoverSprite = namePre + 1;
        obj.GetComponent<UIImageButton>().pressedSprite = namePre + 2;
    }


    public void ResetallSel()
    {
        foreach (GameObject ob in anounceList)
        {
            ob.GetComponent<UpdateAnounceDragItems>().ResetSelect();
        }
    }
}
