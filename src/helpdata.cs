/*
 * Entry in the help screen's table of contents; clicking it asks the Mainhelp on trogectmain to
 * show the page for labid, and does nothing while trogectmain is unset.
 */
using UnityEngine;

/// <summary>
/// 类的描述：帮助界面左侧目录类工具类
/// </summary>
public class helpdata : MonoBehaviour
{
    public GameObject labdata;
    public GameObject labkuang;
    public GameObject trogectmain;
    public int labid;
    private void OnClick()
    {
        if (trogectmain != null)
        {
            trogectmain.GetComponent<Mainhelp>().upadtehelp(labid);
        }

    }
}
