/*
 * Help button handler: a click calls init_help on the CardDataShow attached to cd_main, and does
 * nothing while cd_main is unset.
 */
using UnityEngine;

/// <summary>
/// 类的描述：帮助界面分页导航工具
/// </summary>
public class helpdialog : MonoBehaviour
{
    public GameObject help;
    public GameObject cd_main;
    public GameObject jf_main;
    void OnClick()
    {
        if (cd_main != null)
        {
            cd_main.GetComponent<CardDataShow>().init_help();
           
        }
    }
}
