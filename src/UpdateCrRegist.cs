/*
 * Runs the registration panel and returns to the login panel afterward. SureRegist checks the
 * three labels in order and, when they pass, calls send.postReg. On code 10012 it shows the
 * returned message, disables every child BoxCollider and sets redirect. Update then waits two
 * seconds before Redirect fills LoginRole's labels, swaps the panels back and restores the
 * colliders. CancelRegist returns at once, and Regist posts to URL_REGIST1 and switches on result
 * 0. logopar and dilogo come from LoginPanelChange.LoadRegisiter.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateCrRegist : MonoBehaviour{
    
    //账号输入
    public GameObject accout_input;
    //密码输入
    public GameObject pwd_input;
    //再次输入密码
    public GameObject pwd_sure_input;
    
    public GameObject controler;
	
	public GameObject sysalert;
	
	public GameObject logopar;
	public GameObject dilogo;

	private float ts;
	private bool redirect;
	private string acount;
	private string pwd;
	
	/// <summary>
	/// Maps each collider to the enabled state it had before ForbidScene, so that EnableScene can
	/// put it back exactly as it was.
	/// </summary>
	private Dictionary<BoxCollider,bool> bcDic=new Dictionary<BoxCollider, bool>();
	
    void Start(){
		
    }
    
    void Update(){   
		// ts only grows while redirect is set and goes back to 0 after Redirect, so each
		// successful registration gets a full two-second delay.
		if(redirect){
			ts+=Time.deltaTime;
			if(ts>=2){
				redirect=false;
				Redirect(acount,pwd);
				ts=0;
			}
		}
    }   
    
    private void CancelRegist()
    {
		clear ();
        controler.GetComponent<LoginPanelChange>().regist.SetActive(false);
        controler.GetComponent<LoginPanelChange>().firsttimelogin.SetActive(true);
		
		dilogo.SetActive(true);
		logopar.SetActive(true);
    }
    
    private void Redirect(string account,string pass)
    {	
		
        // This path reaches LoginRole's public name and password objects through the controller's
        // firsttimelogin panel.
        controler.GetComponent<LoginPanelChange>().firsttimelogin.GetComponent<LoginRole>().name.GetComponent<UILabel>().text = account;
        controler.GetComponent<LoginPanelChange>().firsttimelogin.GetComponent<LoginRole>().password.GetComponent<UILabel>().text = pass;
        controler.GetComponent<LoginPanelChange>().regist.SetActive(false);
        controler.GetComponent<LoginPanelChange>().firsttimelogin.SetActive(true);
        EnableScene();
		dilogo.SetActive(true);
		logopar.SetActive(true);
		
		clear ();
    }
	
	private void ForbidScene(){
		BoxCollider[] bcs=gameObject.GetComponentsInChildren<BoxCollider>();
		for(int i=0;i<bcs.Length;i++){
			// The ContainsKey guard keeps a second ForbidScene call from recording the already
			// disabled state. Without it, EnableScene would restore those colliders as false.
			if(!bcDic.ContainsKey(bcs[i])){
				bcDic.Add(bcs[i],bcs[i].enabled);
				bcs[i].enabled=false;
			}
		}
	}
	
	public void EnableScene(){
		foreach(BoxCollider bc in bcDic.Keys){
			// A collider destroyed since it was recorded is skipped.
			if(bc!=null){
				bc.enabled=bcDic[bc];
			}
		}
		
		// Clearing lets the next ForbidScene record fresh original states.
		bcDic.Clear();
	}
    private IEnumerator SureRegist(){   	
    	 acount = accout_input.GetComponent<UILabel>().text;
	     pwd =pwd_input.GetComponent<UILabel>().text;
		 string pwd_sure =pwd_sure_input.GetComponent<UILabel>().text;
		 string email =string.Empty;
         // The checks run in order, and only the first failure shows its toast. For example,
         // "abc12" passes the empty and match checks but fails the 6–15 length check, and only the
         // account field is cleared.
         if (acount.Length == 0 || pwd .Length== 0 || pwd_sure .Length== 0 || acount.Equals(string.Empty) || pwd.Equals(string.Empty) || pwd_sure.Equals(string.Empty)) {
        	Dialog.ShowToastDialog("账号或密码不能为空",sysalert);
        }
        else if (!pwd.Equals(pwd_sure)) {
        	Dialog.ShowToastDialog("两次输入密码不一样", sysalert);
          	pwd_input.GetComponent<UILabel>().text = string.Empty;
	     	pwd_sure_input.GetComponent<UILabel>().text = string.Empty;
        }
        else if (acount.Length > 15 || acount.Length < 6|| !ITools.NotChineseWord(acount)) { 
        	Dialog.ShowToastDialog("账号只能为6-15位数字、字母组合", sysalert);
            accout_input.GetComponent<UILabel>().text = string.Empty;
        }
        else if (pwd.Length < 6 || pwd.Length > 15 ||!ITools.NotChineseWord(pwd)) {
        	Dialog.ShowToastDialog("密码只能为6-15位数字、字母组合", sysalert);
           pwd_input.GetComponent<UILabel>().text = string.Empty;
	     pwd_sure_input.GetComponent<UILabel>().text = string.Empty;
        }
		else if(ITools.ChkBadWord (acount)){
			Dialog.ShowToastDialog("账号包含特殊字符",sysalert);
		}else {
			string imei = string.Empty;
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				imei = ITools.UID;
			} else {
				imei = SystemInfo.deviceUniqueIdentifier;
			}
			// Waits for postReg to finish. A code other than 10012, 10011 or -1 shows nothing and
			// leaves the panel as it is.
			yield return StartCoroutine (send.postReg (acount, pwd, imei));
			int res = int.Parse (send.regCode);
			if (res == 10012) {
				Dialog.ShowToastDialog(send.regString ,sysalert);
				redirect=true;
				// Blocks taps on the panel's colliders during the two-second wait before Redirect.
				ForbidScene();
			}else if(res==10011){
				Dialog.ShowToastDialog(send.regString ,sysalert);
			}else if (res==-1){
				Dialog.ShowToastDialog(send.regString,sysalert);
			}
        }
    }
    void clear () {
        accout_input.GetComponent<UILabel>().text = string.Empty;
        pwd_input.GetComponent<UILabel>().text =string.Empty;
	    pwd_sure_input.GetComponent<UILabel>().text = string.Empty;
	}
	
	
	
	//账号注册
    private IEnumerator Regist() 
	{ 	
        string acount=accout_input.GetComponent<UILabel>().text;
	    string pwd =pwd_input.GetComponent<UILabel>().text;
		string pwd_sure =pwd_sure_input.GetComponent<UILabel>().text;	
	   
		Dictionary<string,string> dic = new Dictionary<string,string> ();
		dic.Add("name",acount);
		dic.Add ("pwd", pwd);
	    // Uses the shared HttpRequest.POST and reads HttpRespone.respone only after it has
	    // finished.
	    yield return StartCoroutine(HttpRequest.POST(URL.URL_REGIST1,dic));
	    JSONNode jsonData2 = JSONNode.Parse (HttpRespone.respone.text);
	    // Result 0 switches panels at once without the two-second wait, and 1 and 2 each show
	    // their own toast. ForbidScene is never called on this path, so there are no colliders to
	    // restore.
	    int result = int.Parse (jsonData2 ["body"] ["res"].Value);
	  	if(result==0){
	  		Dialog.ShowToastDialog("注册成功："+acount+"即将为您跳转",sysalert);
	  		  controler.GetComponent<LoginPanelChange>().firsttimelogin.GetComponent<LoginRole>().name.GetComponent<UILabel>().text = acount;
        controler.GetComponent<LoginPanelChange>().firsttimelogin.GetComponent<LoginRole>().password.GetComponent<UILabel>().text =pwd;
        controler.GetComponent<LoginPanelChange>().regist.SetActive(false);
        controler.GetComponent<LoginPanelChange>().firsttimelogin.SetActive(true);
				
			dilogo.SetActive(true);
			logopar.SetActive(true);
	  		
	  		clear ();

	  }else if(result==1){
	  		Dialog.ShowToastDialog("账户名已存在",sysalert);
	  }else if(result==2){
	  		Dialog.ShowToastDialog("参数有误", sysalert);  
	  }
	     
    }
    
}
