/*
 * Runs the popup that buys one more backpack page. Init picks what the popup shows from the count
 * of unlocked pages, the requested page and the VIP level, and fills the price icon and label from
 * Player.Bin_prices. OpenPackage asks the server to unlock the page. On success it raises
 * PackageNum, takes the price off the matching currency and unlocks the page icon in PackageUi; on
 * failure it shows an error dialog. Init must run before OpenPackage, because both read the price
 * entry through haveUnlock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpenPack : MonoBehaviour
{
    public GameObject payType;
    public GameObject payNum;
    public GameObject info1;
    public GameObject info2;
    public GameObject butOk;
    public GameObject packageUi;
    public GameObject systemDialog;

    /// <summary>
    /// Unlocked page count copied from Package in Init; lowered by one for VIP 2 and above, so it
    /// works as a price-table offset.
    /// </summary>
    int haveUnlock;
    // Use this for initialization
    void Start() { }
    void Update() { }

    public void Init(int p)
    {
        haveUnlock = Package.GetInstance().PackageNum;
        // With seven pages open, a request for page 8 below VIP 2 shows the info2 text and hides
        // the OK button, so no price is set or paid.
        if (haveUnlock == 7 && p == 8 && Player.GetInstance().Vip_level < 2)
        {
            this.gameObject.SetActive(true);
            info1.SetActive(false);
            info2.SetActive(true);
            butOk.SetActive(false);
        }
        else if (haveUnlock >= 2 && p > haveUnlock && p <= 8)
        {
            // Reached only when at least two pages are unlocked and p lies beyond them, up to 8;
            // any other p leaves the popup as it was.
            this.gameObject.SetActive(true);
            if (Player.GetInstance().Vip_level >= 2)
            {
                // At VIP 2 and above the price index moves down by one. For example, PackageNum 3
                // normally reads Bin_prices[2], but at VIP 2 it reads Bin_prices[1].
                haveUnlock--;
            }
            int index = haveUnlock - 1;
            // Currency 1 shows the gold sprite; any other value shows the coin sprite.
            if (Player.GetInstance().Bin_prices[index].Currency == 1)
            {
                payType.GetComponent<UISprite>().spriteName = "gold";
                payNum.GetComponent<UILabel>().text = Player.GetInstance().Bin_prices[index].Price + "";
            }
            else
            {
                payType.GetComponent<UISprite>().spriteName = "coin";
                payNum.GetComponent<UILabel>().text = Player.GetInstance().Bin_prices[index].Price + "";
            }
            // Resizes the widget to the chosen sprite's own size.
            payType.GetComponent<UISprite>().MakePixelPerfect();

        }
    }

    /// <summary>
    /// Posts an empty form and reads the shared HttpRespone only after the request coroutine has
    /// finished.
    /// </summary>
    IEnumerator OpenPackage()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        yield return StartCoroutine(HttpRequest.POST(URL.URL_OPENPACKAGE1, dic));
        SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
        SimpleJSON.JSONNode result = json["body"]["res"];
        int r = result.AsInt;
        if (r == 0)
        {
            //构造数据
            Package.GetInstance().PackageNum++;
            // Uses the same haveUnlock that Init adjusted, so the amount charged matches the price
            // that was displayed.
            int temp = haveUnlock - 1;
            if (Player.GetInstance().Bin_prices[temp].Currency == 1) //金币
            {
                // The local balance is clamped at zero if the price is larger than the stored
                // amount.
                Player.GetInstance().Gold -= Player.GetInstance().Bin_prices[temp].Price;
                if (Player.GetInstance().Gold < 0)
                {
                    Player.GetInstance().Gold = 0;
                }
            }
            else //铜钱
            {
                Player.GetInstance().Vcoin -= Player.GetInstance().Bin_prices[temp].Price;
                if (Player.GetInstance().Vcoin < 0)
                {
                    Player.GetInstance().Vcoin = 0L;
                }
            }
            if (Player.GetInstance().Vip_level >= 2)
            {
                // Adds 2 rather than 1 because Init already lowered haveUnlock by one for these
                // players.
                packageUi.GetComponent<PackageUi>().unlockPageIcon(haveUnlock + 2);
            }
            else
            {
                packageUi.GetComponent<PackageUi>().unlockPageIcon(haveUnlock + 1);
            }
			// The popup closes and PackageUi touch is restored only on success; failures leave it
			// open behind the dialog.
			CancelOpen();
        }
        else
        {
            //显示错误对话框
            resolveWrongM(r);
        }
    }

    private void CancelOpen()
    {
        this.gameObject.SetActive(false);
        packageUi.GetComponent<PackageUi>().EnableTouch();
    }

    private void resolveWrongM(int r)
    {
        // The text comes from WrongMess for this request and the server code r.
        string m = WrongMess.Mess(WrongMess.URL.URL_OPENPACKAGE, r);
        if (r == 3)  //用户未登录或未注册，跳转到登录页
        {
            Dialog.ShowContinueDialog(m, this.gameObject,systemDialog, true);
        }
        else
        {
            Dialog.ShowContinueDialog(m, this.gameObject, systemDialog);
        }
    }
}
