/*
 * Runs the system mail panel, showing five mails per page from the shared MailData list. Paging
 * goes through setPage, which clamps the page and selected slot before updatePageMail fills the
 * icons and calls setSel. setSel shows the selected mail's details. The selected slot selId
 * indexes both the icons and pageMail. Collecting an attachment and deleting a mail each post to
 * the server. On success they update the player, the package or MailData, then refresh the view. A
 * failure code opens an error dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// 系统邮件控制
/// </summary>
public class MailUI : MonoBehaviour {
	public GameObject[] mailIcon=new GameObject[5];
	public GameObject menuCommon;
	public GameObject systemDialog;
	public GameObject mailFileInfo;
	public GameObject mailDelConfirm;
	public GameObject contactGm;
	public GameObject mailPageLabel;
	public GameObject mailInfoTitle;
	public GameObject mailInfoFrom;
	public GameObject mailInfoText;
	public GameObject mailFile;
	public GameObject mailFileProp;
	public GameObject mailButGet;
	
	/// <summary>
	/// This is 1-based once setPage has run; 0 only before the first page is set.
	/// </summary>
	private int page=0;
	/// <summary>
	/// Holds the selected slot within the current page, 0..4, or -1 when nothing is selected. It
	/// indexes mailIcon and pageMail.
	/// </summary>
	private int selId=-1;
	
	private List<Mail> pageMail=new List<Mail>();
	
	private Dictionary<BoxCollider,bool> bcDic=new Dictionary<BoxCollider,bool>();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Init(){
		// Outdated mails are removed before the first page is built.
		this.gameObject.SetActive(true);
		initVar();
		setPage(1);
	}
	
	public void setSel(int id){
		if(id<0){
			return;
		}
		// Clears the highlight on the previously selected slot, which may sit on a different page.
		if(selId>=0){
			mailIcon[selId].GetComponent<MailIcon>().setSel(false);
		}
		selId=id;
		mailIcon[selId].GetComponent<MailIcon>().setSel(true);
		updateMailInfo();
	}
	
	void Exit(){
		this.gameObject.SetActive(false);
		menuCommon.GetComponent<MenuCommon>().EnableTouch();
	}
	
	void OpenGm(){
		contactGm.GetComponent<ContactGm>().Init();
		DisableTouch();
	}
	
	void PageUp(){
		if(page<=1){
			return;
		}
		setPage(page-1);
	}
	
	void PageDown(){
		// This is the last page number: 12 mails give 11/5+1 = 3.
		if(page>=(MailData.getInstance().mails.Count-1)/5+1){
			return;
		}
		setPage(page+1);
	}
	
	void GetFile(){
		if(selId>=0&&selId<pageMail.Count&&pageMail[selId]!=null){
			StartCoroutine(ReqFile());
		}
	}
	
	void DelMail(){
		if(selId>=0&&selId<pageMail.Count&&pageMail[selId]!=null){
			// A positive Pid means the attachment is still unclaimed, so deletion needs
			// confirmation. The dialog calls DelMailOk by name.
			if(pageMail[selId].Pid>0){//未领取附件
				Dialog.ShowConfirmDialog("删除邮件","附件尚未收取,是否确定删除?",this.gameObject,"DelMailOk",this.gameObject,mailDelConfirm);
			}
			else{
				DelMailOk();
			}
		}
	}
	
	void DelMailOk(){
		StartCoroutine(ReqDel());
	}
	private IEnumerator ReqFile()//领取附件
	{
		Dictionary<String,String> dic=new Dictionary<String,String>();
		dic.Add("mid",pageMail[selId].Id.ToString());
		yield return StartCoroutine(HttpRequest.POST(URL.Url_GetMail,dic));
		SimpleJSON.JSONNode json=SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result=json["body"]["res"];
		int r=result.AsInt;
		if(r==0)
		{
			SimpleJSON.JSONNode mp=json["body"]["mp"];
			// When both currency amounts are zero, the reward is treated as a prop. Otherwise the
			// gold and coin amounts are added.
			int gold=int.Parse(mp["gold"].Value);
			int coin=int.Parse(mp["vcoin"].Value);
			if(gold==0&&coin==0){
				Prop p=JsonTools.InitProp(mp["prop"]);
				Package.GetInstance().AddProp(p);
				Dialog.ShowToastDialog("恭喜您获得"+p.Name+p.Amount+"个",systemDialog);
			}
			else{
				Player.GetInstance().Gold+=gold;
				Player.GetInstance().Vcoin+=coin;
				menuCommon.GetComponent<MenuCommon>().updateGold();
				// The toast names gold when gold is positive; otherwise it names the coin amount.
				Dialog.ShowToastDialog("恭喜您获得"+(gold>0?"金币"+gold:"元宝"+coin),systemDialog);
			}
			mailIcon[selId].GetComponent<MailIcon>().getFileUpdate();
			updateMailInfoGet();
		}
		else
		{
			resolveWrongM(r);
		}
	}
	
	private IEnumerator ReqDel()
	{
		Dictionary<String,String> dic=new Dictionary<String,String>();
		dic.Add("mid",pageMail[selId].Id.ToString());
		// Sends the action code "2" to the read/delete endpoint.
		dic.Add("act","2");
		yield return StartCoroutine(HttpRequest.POST(URL.Url_ReadDel,dic));
		SimpleJSON.JSONNode json=SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result=json["body"]["res"];
		int r=result.AsInt;
		if(r==0)
		{
			MailData.getInstance().mails.Remove(pageMail[selId]);
			// Keeps the same slot, so the next mail slides into the selection. If the deleted mail
			// was last on the page, setPage clamps the page and slot.
			setPage(page,selId);
		}
		else
		{
			resolveWrongM(r);
		}
	}
	public void resolveWrongM(int r){
		string s=WrongMess.Mess(WrongMess.URL.Url_GetMail,r);
		if(r==1)
		{
			Dialog.ShowContinueDialog(s,gameObject,systemDialog,true);
		}
		else
		{
			Dialog.ShowContinueDialog(s,gameObject,systemDialog);
		}
	}
	
	void initVar(){
		page=0;
		selId=-1;
		ITools.removeOutdateMail();
	}
	
	void setPage(int p){
		setPage(p,0);
	}
	
	void setPage(int p,int sel){
		// Integer division truncates toward zero, so an empty list gives (-1)/5+1 = 1 page.
		int maxPage=(MailData.getInstance().mails.Count-1)/5+1;
		if(p<=0||MailData.getInstance().mails.Count==0){
			p=1;
			sel=0;
		}
		else if(p>maxPage){
			p=maxPage;
			sel=(MailData.getInstance().mails.Count-1)%5;
		}
		else if(p==maxPage){
			int isel=(MailData.getInstance().mails.Count-1)%5;
			if(sel>isel){
				sel=isel;
			}
		}
		page=p;
		updatePageMail(sel);
		updatePageLabel();
	}
	
	void updatePageMail(int sel){
		pageMail.Clear();
		List<Mail> mails=MailData.getInstance().mails;
		int n1=(page-1)*5;
		// n2 is the end of this page's slice. Slots from n2 to n1+5 get their icons hidden.
		int n2=mails.Count>=page*5?page*5:mails.Count;
		for(int i=n1;i<n1+5;i++){
			if(i<n2){
				mailIcon[i%5].SetActive(true);
				mailIcon[i%5].GetComponent<MailIcon>().Init(mails[i]);
				pageMail.Add(mails[i]);
			}
			else{
				mailIcon[i%5].SetActive(false);
			}
		}
		// On an empty page the details are cleared instead of selected.
		if(pageMail.Count>sel){
			setSel(sel);
		}
		else{
			updateMailInfoNull();
		}
	}
	
	void updatePageLabel(){
		int maxPage=(MailData.getInstance().mails.Count-1)/5+1;
		updateLabel(mailPageLabel,page+"/"+maxPage);
	}
	
	void updateMailInfo(){
		// Requires pageMail to contain selId, which setSel guarantees through updatePageMail.
		Mail m=pageMail[selId];
		updateLabel(mailInfoTitle,m.Title);
		updateLabel(mailInfoFrom,m.SendName);
		updateLabel(mailInfoText,m.Context);
		if(m.Pid>0){
			mailFile.SetActive(true);
			mailButGet.SetActive(true);
			// Builds a display prop from the attachment's id, with the mail's attachment count as
			// its amount.
			PropBin bin=Player.GetInstance().Bin_props[pageMail[selId].Pid];
			Prop p=new Prop(bin);
			p.Amount=pageMail[selId].Pnum;
			mailFileProp.GetComponent<PackProp>().Init(p,mailFileInfo,Vector3.zero,true);
		}
		else{
			mailFile.SetActive(false);
			mailButGet.SetActive(false);
		}
	}
	
	void updateMailInfoNull(){
		updateLabel(mailInfoTitle,string.Empty);
		updateLabel(mailInfoFrom,string.Empty);
		updateLabel(mailInfoText,string.Empty);
		mailFile.SetActive(false);
		mailButGet.SetActive(false);
	}
	
	void updateMailInfoGet(){
		// Hides only the attachment widgets and leaves the title, sender and text visible.
		mailFile.SetActive(false);
		mailButGet.SetActive(false);
	}
	
	void updatePic(GameObject obj,string sName){
		obj.GetComponent<UISprite>().spriteName=sName;
	}
	
	void updateLabel(GameObject obj,string sText){
		obj.GetComponent<UILabel>().text=sText;
	}
	
	private void DisableTouch()
	{
		// Must alternate with EnableTouch; calling it twice in a row would add duplicate
		// dictionary keys and throw.
		BoxCollider[] bc=this.gameObject.GetComponentsInChildren<BoxCollider>();
		for(int i=0,j=bc.Length;i<j;i++)
		{
			bcDic.Add(bc[i],bc[i].enabled);
			bc[i].enabled=false;
		}
	}
	
	public void EnableTouch()
	{
		foreach(BoxCollider b in bcDic.Keys)
		{
			if(b!=null)
			{
				b.enabled=bcDic[b];
			}
		}
		bcDic.Clear();
	}
}
