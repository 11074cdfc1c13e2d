/*
 * Collects free text for a message to the game staff and posts it to the server. inputString keeps
 * the latest input with NGUI symbols stripped, and ButOk starts ReqSendGm only when that text is
 * not blank. ReqSendGm reads the shared HttpRespone result after the POST coroutine finishes and
 * shows a success or failure toast. In both cases it then calls ButCancel, which clears the label,
 * hides this panel and re-enables touch on MailUI.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class ContactGm : MonoBehaviour
{
    public GameObject mailUi;
    public GameObject sendTip;
    public GameObject infoText;
    private string info = string.Empty;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init()
    {
        gameObject.SetActive(true);
    }

    void ButOk()
    {
        // Whitespace-only input such as "   " trims to empty, so no request is sent.
        if (!string.Empty.Equals(info.Trim()))
        {
            StartCoroutine(ReqSendGm());
        }
    }

    void ButCancel()
    {
        infoText.GetComponent<UILabel>().text = string.Empty;
        gameObject.SetActive(false);
        mailUi.GetComponent<MailUI>().EnableTouch();

    }

    IEnumerator ReqSendGm()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("title", "z");
        dic.Add("context", info);
        yield return StartCoroutine(HttpRequest.POST(URL.Url_ContactGm, dic));
        JSONNode json = JSON.Parse(HttpRespone.respone.text);
        JSONNode result = json["body"]["res"];
        int r = result.AsInt;
        if (r == 0)
        {
            Dialog.ShowToastDialog("发送成功,谢谢您的建议", sendTip);
        }
        else
        {
            Dialog.ShowToastDialog("发送失败", sendTip);
        }
        ButCancel();
    }

    void inputString(string text)
    {
        info = NGUITools.StripSymbols(text);
    }

}
