/*
 * Shows one row of the mail list for a Mail set by Init. A click forwards this row's id to
 * MailUI.setSel. setSel(true) highlights the background and, for an unread mail, starts
 * ReqTouchMail. A server answer of 0 marks the mail read and refreshes the icon and the global
 * mail state; any other code goes to MailUI.resolveWrongM. Mail is a reference type, so state
 * changes made here are seen by every other holder of the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class MailIcon : MonoBehaviour {

	public GameObject mailBg;
	public GameObject mailIcon;
	public GameObject mailName;
	public GameObject mailTime;
	public GameObject mailUI;
	public int id;

	private Mail mm;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(Mail m){
        mm = m;
        // Init always starts unhighlighted; highlighting is applied later through setSel.
        updateBg(false);
        updateMailIcon();
        updateLabel(mailName, mm.Title);
        updateLabel(mailTime, changeTime(mm.EndTime));
    }

    public void setSel(bool flag)
    {
        if (flag)
        {
            updateBg(true);
            touchMailIcon();
        }
        else
        {
            updateBg(false);
        }
    }

	//更新领奖图标
	public void getFileUpdate(){
        // Clearing Pid switches a read mail from the b_mail4 icon to b_mail3 on the refresh below.
        mm.Pid = 0;
		updateMailIcon();
	}

    #region UI事件

    void OnClick()
    {
        mailUI.GetComponent<MailUI>().setSel(id);
    }
    #endregion

    #region 更新UI
    private void updatePic(GameObject obj, string sName)
    {
        obj.GetComponent<UISprite>().spriteName = sName;
    }

    private void updateLabel(GameObject obj, string sText)
    {
        obj.GetComponent<UILabel>().text = sText;
    }

    private void updateLabelColor(GameObject obj, Color c)
    {
        obj.GetComponent<UILabel>().color = c;
    }
    #endregion



	#region 更新系统图片

    /// <summary>
    /// Shows only the largest non-zero unit of the time left: 2 days 5 hours gives the day count,
    /// and 3 hours 40 minutes gives the hour count. An end time already passed, or less than a
    /// minute away, keeps the zero-minute default.
    /// </summary>
    private string changeTime(System.DateTime dtEnd)
    {
        System.DateTime dt1 = Player.GetInstance().Dt;
        string tString = "0分钟";
        if (dtEnd >= dt1)
        {
            System.TimeSpan ts2 = dtEnd.Subtract(dt1);
            if (ts2.Days > 0)
            {
                tString = ts2.Days + "天";
            }
            else if (ts2.Hours > 0)
            {
                tString = ts2.Hours + "小时";
            }
            else if (ts2.Minutes > 0)
            {
                tString = ts2.Minutes + "分钟";
            }
        }
        return "保存时间" + tString;
    }


	private void updateBg(bool flag){
		if(flag){
			updatePic(mailBg,"mail_bg2");
		}else{
			updatePic(mailBg,"mail_bg1");
		}
	}

	private void updateMailIcon(){
        if (mm.State == 0)
        {
			updatePic(mailIcon,"b_mail2");
			updateLabelColor(mailName,Color.yellow);
			updateLabelColor(mailTime,Color.yellow);
		}else{
			if(mm.Pid>0){
				updatePic(mailIcon,"b_mail4");
			}else{
				updatePic(mailIcon,"b_mail3");
			}
			updateLabelColor(mailName,Color.white);
			updateLabelColor(mailTime,Color.white);
		}
	}
    #endregion

    #region 已读网络请求

    private void touchMailIcon()
    {
		// Mails that are already read send nothing, so reselecting them makes no request.
		if (mm.State == 0)
        {
            StartCoroutine(ReqTouchMail());
        }
	}

    IEnumerator ReqTouchMail()
    {
		Dictionary<string, string> dic=new Dictionary<string, string>();
        dic.Add("mid", mm.Id.ToString());
        dic.Add("act", "1");
        yield return StartCoroutine(HttpRequest.POST(URL.Url_ReadDel, dic));
        JSONNode json = JSON.Parse(HttpRespone.respone.text);
        JSONNode result = json["body"]["res"];
        int r = result.AsInt;
        if (r == 0)
        {
            mm.State = 1;
            updateMailIcon();
            ITools.updateMailState();
        }
        else
        {
            mailUI.GetComponent<MailUI>().resolveWrongM(r);
        }
	}
	#endregion
}
