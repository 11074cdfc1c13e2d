/*
 * Drives one announcement row. Setting Aele shows the title. A click writes the body into the
 * shared description label, scrolls that panel back to where Start recorded it, has
 * UpdateAnounceView clear every row's highlight, then enlarges this title and swaps its background
 * to mark it selected.
 */
using UnityEngine;

public class UpdateAnounceDragItems : MonoBehaviour
{
    public GameObject desCripLabel;
    private AnounceElement aele;
    public GameObject titlelabel;
    public UIPanel labelPanel;
    public GameObject di;
    public GameObject actpanel;
    private Vector3 lpos;
    private Vector4 lclip;



    public AnounceElement Aele
    {
        get { return aele; }
        // Writes the name into titlelabel at once, so titlelabel must already be assigned.
        set
        {
            aele = value;
            titlelabel.GetComponent<UILabel>().text = aele.Name;
        }
    }

	// Use this for initialization
	void Start () {
        lpos = labelPanel.transform.localPosition;
        lclip = labelPanel.clipRange;
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void ResetSelect()
    {
        di.GetComponent<UISprite>().spriteName = "menu_lott_t1";
        titlelabel.transform.localScale = new Vector3(20.0f, 20.0f, 1.0f);
    }

    void OnClick()
    {

        desCripLabel.GetComponent<UILabel>().text = aele.Illustration;
        labelPanel.transform.localPosition = lpos;
        labelPanel.clipRange = lclip;
        // The order matters: ResetallSel scales every row, this one included, back to 20, so the
        // enlargement to 25 has to come after it.
        actpanel.GetComponent<UpdateAnounceView>().ResetallSel();
        titlelabel.transform.localScale = new Vector3(25.0f, 25.0f, 1.0f);
        di.GetComponent<UISprite>().spriteName = "menu_lott_t2";
    }

    /// <summary>
    /// Like OnClick but without restoring lpos and lclip. UpdateViewItems calls it in the same pass
    /// that creates the rows, before Start has recorded those values.
    /// </summary>
    public void Init()
    {
        desCripLabel.GetComponent<UILabel>().text = aele.Illustration;
        actpanel.GetComponent<UpdateAnounceView>().ResetallSel();
        titlelabel.transform.localScale = new Vector3(25.0f, 25.0f, 1.0f);
        di.GetComponent<UISprite>().spriteName = "menu_lott_t2";
    }
}
