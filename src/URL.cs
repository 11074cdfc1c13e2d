/*
 * Holds the server endpoint addresses the client requests. The login address is built once from a
 * fixed server root. Every other endpoint is a static property whose getter appends its own path,
 * such as "login.do" or "getMsg.do", to LOCAL_URL on each read. refreshLOCAL_URL sets LOCAL_URL,
 * so it has to be called before any of these getters is used. After a later call with a new host,
 * every getter returns addresses on that host with no other update.
 */
using UnityEngine;

public class URL{
    public static string LOCAL_URL;

    //login Server
    public static string GAME_LOGIN_SERVER = "http://203.0.113.10:8080/fantasyLoginServer/";
    /// <summary>
    /// Static initializers run in text order, so GAME_LOGIN_SERVER is already set here; this value
    /// is fixed at class initialization, and reassigning GAME_LOGIN_SERVER later leaves it
    /// unchanged.
    /// </summary>
    public static string GAME_LOGIN = GAME_LOGIN_SERVER + "gameLogin.do";


    public static void refreshLOCAL_URL(string ip)
    {
        URL.LOCAL_URL = "http://" + ip + "/fantasy/";
    
    }

	private static string LOAD_URL;
	public static string LOAD_URL1 {
		get { return  LOCAL_URL+"login.do"; }
		set { LOAD_URL = value; }
	}

	private static string BATTLE;
	/// <summary>
	/// Resolves to "battle4eve.do"; WrongMess.Mess has no table for WrongMess.URL.BATTLE, and its
	/// battle code table is keyed by URL_BATTLE_ALL instead.
	/// </summary>
	public static string BATTLE1 {
		get { return  LOCAL_URL+"battle4eve.do"; }
		set { BATTLE = value; }
	}

	private static string URL_REGIST;
	/// <summary>
	/// WrongMess.URL has no member for this registration path, so no result-code table exists for
	/// it there.
	/// </summary>
	public static string URL_REGIST1 {
		get { return  LOCAL_URL+"regist.do"; }
		set { URL_REGIST = value; }
	}

	private static string URL_RANK;
	public static string URL_RANK1 {
		get { return  LOCAL_URL+"pwinit.do"; }
		set { URL_RANK = value; }
	}

	private static string URL_RANK_BATT;
	public static string URL_RANK_BATT1 {
		get { return  LOCAL_URL+"pvppwbattle.do"; }
		set { URL_RANK_BATT = value; }
	}
	
    //排位挑战榜单第一名
    private static string url_Rank_Batt_Top;
    /// <summary>
    /// A separate path from URL_RANK_BATT1: "pvppwbattleNoOne.do" against "pvppwbattle.do".
    /// </summary>
    public static string Url_Rank_Batt_Top
    {
        get { return LOCAL_URL + "pvppwbattleNoOne.do"; }
        set { url_Rank_Batt_Top = value; }
    }

    private static string URL_RANK_GET;
	public static string URL_RANK_GET1 {
		get { return  LOCAL_URL+"pvppwGetjl.do"; }
		set { URL_RANK_GET = value; }
	}
		
	private static string URL_MATRIX;
	public static string URL_MATRIX1 {
		get { return  LOCAL_URL+"czinit.do"; }
		set { URL_MATRIX = value; }
	}
	
	private static string URL_MATRIX_BATT;
	public static string URL_MATRIX_BATT1 {
		get { return  LOCAL_URL+"pveczbattle.do"; }
		set { URL_MATRIX_BATT = value; }
	}
	
	private static string URL_MATRIX_CLEAR;
	public static string URL_MATRIX_CLEAR1 {
		get { return  LOCAL_URL+"czclear.do"; }
		set { URL_MATRIX_CLEAR = value; }
	}
	
	private static string URL_CREATEROLE;
	public static string URL_CREATEROLE1 {
		get { return  LOCAL_URL+"createrole.do"; }
		set { URL_CREATEROLE = value; }
	}
	
	private static string URL_BUYCARDS;
	public static string URL_BUYCARDS1 {
		get { return  LOCAL_URL+"buycards.do"; }
		set { URL_BUYCARDS = value; }
	}
	
	private static string URL_OPENPACKAGE;
	/// <summary>
	/// Resolves to "extendbag.do"; WrongMess.Mess has texts for codes 1, 3 and 4 under
	/// URL.URL_OPENPACKAGE.
	/// </summary>
	public static string URL_OPENPACKAGE1 {
		get { return  LOCAL_URL+"extendbag.do"; }
		set { URL_OPENPACKAGE = value; }
	}

	private static string URL_SELLPROP;
	public static string URL_SELLPROP1 {
		get { return  LOCAL_URL+"sellprop.do"; }
		set { URL_SELLPROP = value; }
	}

	private static string URL_USEPROP;
	public static string URL_USEPROP1 {
		get { return  LOCAL_URL+"useprop.do"; }
		set { URL_USEPROP = value; }
	}

    private static string URL_USEPEACH;
    /// <summary>
    /// Resolves to "recfill.do", a path that does not echo the property name, and has no
    /// WrongMess.URL counterpart.
    /// </summary>
    public static string URL_USEPEACH1
    {
        get { return LOCAL_URL + "recfill.do"; }
        set { URL_USEPEACH = value; }
    }
	
	private static string URL_CARD_ALL;
	public static string URL_CARD_ALL1 {
		get { return  LOCAL_URL+"getcards.do"; }
		set { URL_CARD_ALL = value; }
	}
	
	private static string URL_EQUIP_ALL;
	public static string URL_EQUIP_ALL1 {
		get { return  LOCAL_URL+"getequips.do"; }
		set { URL_EQUIP_ALL = value; }
	}
	
	private static string URL_EQUIP_SMELT;
	public static string URL_EQUIP_SMELT1 {
		get { return  LOCAL_URL+"meltequip.do"; }
		set { URL_EQUIP_SMELT = value; }
	}
	
	private static string URL_EQUIP_STRENGTH;
	public static string URL_EQUIP_STRENGTH1 {
		get { return  LOCAL_URL+"strengthenequip.do"; }
		set { URL_EQUIP_STRENGTH = value; }
	}
	
	private static string URL_EQUIP_RESET;
	public static string URL_EQUIP_RESET1 {
		get { return  LOCAL_URL+"changeequipelement.do"; }
		set { URL_EQUIP_RESET = value; }
	}
	
	private static string URL_CHECKPOINT_ALL;
	public static string URL_CHECKPOINT_ALL1 {
		get { return  LOCAL_URL+"fbinit.do"; }
		set { URL_CHECKPOINT_ALL = value; }
	}
	
	private static string URL_CHECKPOINT_RESULT;
	public static string URL_CHECKPOINT_RESULT1 {
		get { return  LOCAL_URL+"pvefbbattle.do"; }
		set { URL_CHECKPOINT_RESULT = value; }
	}
	
	private static string URL_CHECKPOINT_RESET;
	public static string URL_CHECKPOINT_RESET1 {
		get { return  LOCAL_URL+"fbclear.do"; }
		set { URL_CHECKPOINT_RESET = value; }
	}
	
	private static string URL_CARDSHOW_CHANGE_WG;
	public static string URL_CARDSHOW_CHANGE_WG1 {
		get { return  LOCAL_URL+"changeequipgroup.do"; }
		set { URL_CARDSHOW_CHANGE_WG = value; }
	}
	
	private static string URL_CARD_PHOTO;
	public static string URL_CARD_PHOTO1 {
		get { return  LOCAL_URL+"getphoto.do"; }
		set { URL_CARD_PHOTO = value; }
	}
	
	private static string URL_CARDSHOW_CHANGE_CG;
	public static string URL_CARDSHOW_CHANGE_CG1 {
		get { return  LOCAL_URL+"changegroup.do"; }
		set { URL_CARDSHOW_CHANGE_CG = value; }
	}
	
	private static string URL_EQUIP_SET;
	public static string URL_EQUIP_SET1 {
		get { return  LOCAL_URL+"setequip.do"; }
		set { URL_EQUIP_SET = value; }
	}
	
	private static string URL_CARD_SET;
	public static string URL_CARD_SET1 {
		get { return  LOCAL_URL+"setcard.do"; }
		set { URL_CARD_SET = value; }
	}
	
	private static string URL_CARD_PRE;
	public static string URL_CARD_PRE1 {
		get { return  LOCAL_URL+"unlockpre.do"; }
		set { URL_CARD_PRE = value; }
	}
	
	private static string URL_CDKEY;
	public static string URL_CDKEY1 {
		get { return  LOCAL_URL+"useCDKey.do"; }
		set { URL_CDKEY = value; }
	}
	
	private static string URL_CARD_GROUP;
	public static string URL_CARD_GROUP1 {
		get { return  LOCAL_URL+"unlockgroup.do"; }
		set { URL_CARD_GROUP = value; }
	}

	private static string URL_EQUIP_GROUP;
	public static string URL_EQUIP_GROUP1 {
		get { return  LOCAL_URL+"unlockequipgroup.do"; }
		set { URL_EQUIP_GROUP = value; }
	}

	private static string URL_MARKET_BUY;
	/// <summary>
	/// WrongMess.Mess gives texts only for codes 5 and 6 under URL.URL_MARKET_BUY; other codes fall
	/// back to its generic message.
	/// </summary>
	public static string URL_MARKET_BUY1 {
		get { return  LOCAL_URL+"shopbuy.do"; }
		set { URL_MARKET_BUY = value; }
	}

	private static string URL_MISSION_FINISH;
	public static string URL_MISSION_FINISH1 {
		get { return  LOCAL_URL+"achievetask.do"; }
		set { URL_MISSION_FINISH = value; }
	}

	private static string URL_MISSION_INFORMATION;
	public static string URL_MISSION_INFORMATION1 {
		get { return  LOCAL_URL+"detailtask.do"; }
		set { URL_MISSION_INFORMATION = value; }
	}

	private static string URL_BOOK_COMPOSE;
	public static string URL_BOOK_COMPOSE1 {
		get { return  LOCAL_URL+"mergestone.do"; }
		set { URL_BOOK_COMPOSE = value; }
	}
	
	private static string URL_BOOK_CONVERT;
	public static string URL_BOOK_CONVERT1 {
		get { return  LOCAL_URL+"changestone.do"; }
		set { URL_BOOK_CONVERT = value; }
	}

	private static string URL_MERGECARD;
	public static string URL_MERGECARD1 {
		get { return  LOCAL_URL+"mergecard.do"; }
		set { URL_MERGECARD = value; }
	}
	
	private static string URL_SETUNLOCK;
	public static string URL_SETUNLOCK1 {
		get { return  LOCAL_URL+"setunlock.do"; }
		set { URL_SETUNLOCK = value; }
	}
	
	private static string URL_VIEWVOCARD;
	public static string URL_VIEWVOCARD1 {
		get { return  LOCAL_URL+"viewevocard.do"; }
		set { URL_VIEWVOCARD = value; }
	}

	private static string URL_EVOLUTECARD;
	public static string URL_EVOLUTECARD1 {
		get { return  LOCAL_URL+"evolutecard.do"; }
		set { URL_EVOLUTECARD = value; }
	}

	private static string URL_UNLOCKCARD;
	public static string URL_UNLOCKCARD1 {
		get { return  LOCAL_URL+"unlockcard.do"; }
		set { URL_UNLOCKCARD = value; }
	}

	private static string URL_STOPSEAL;
	/// <summary>
	/// Resolves to "withdrawunlock.do", beside URL_SETUNLOCK1 ("setunlock.do") and URL_RECEUNLOCK1
	/// ("receiveunlock.do").
	/// </summary>
	public static string URL_STOPSEAL1 {
		get { return  LOCAL_URL+"withdrawunlock.do"; }
		set { URL_STOPSEAL = value; }
	}

	private static string URL_RECEUNLOCK;
	public static string URL_RECEUNLOCK1 {
		get { return  LOCAL_URL+"receiveunlock.do"; }
		set { URL_RECEUNLOCK = value; }
	}

	private static string URL_SAVVYCARD;
	public static string URL_SAVVYCARD1 {
		get { return  LOCAL_URL+"savvycard.do"; }
		set { URL_SAVVYCARD = value; }
	}

	private static string URL_STRENGTH;
	public static string URL_STRENGTH1 {
		get { return  LOCAL_URL+"strengthencard.do"; }
		set { URL_STRENGTH = value; }
	}

	private static string URL_CULTURE;
	public static string URL_CULTURE1 {
		get { return  LOCAL_URL+"culturecard.do"; }
		set { URL_CULTURE = value; }
	}

	private static string URL_RESETCULTURE;
	public static string URL_RESETCULTURE1 {
		get { return  LOCAL_URL+"resetculture.do"; }
		set { URL_RESETCULTURE = value; }
	}

	private static string URL_SKILLUPTURE;
	public static string URL_SKILLUPTURE1 {
		get { return  LOCAL_URL+"upgradecardskill.do"; }
		set { URL_SKILLUPTURE = value; }
	}

	private static string URL_SKILLLEARNTURE;
	public static string URL_SKILLLEARNTURE1 {
		get { return  LOCAL_URL+"learncard.do"; }
		set { URL_SKILLLEARNTURE = value; }
	}


	private static string URL_FREELOTT;
	/// <summary>
	/// The "moneylottery.do" draw is URL_TREELOTT1; WrongMess.Mess has result codes 3 to 6 only for
	/// URL.URL_FREELOTT.
	/// </summary>
	public static string URL_FREELOTT1 {
		get { return  LOCAL_URL+"freelottery.do"; }
		set { URL_FREELOTT = value; }
	}

	private static string URL_TREELOTT;
	public static string URL_TREELOTT1 {
		get { return  LOCAL_URL+"moneylottery.do"; }
		set { URL_TREELOTT = value; }
	}

	private static string URL_SAVEBATTLE;
	/// <summary>
	/// Unlike most paths here, this one and "getBattle.do" use mixed case, and the getters send the
	/// case exactly as written.
	/// </summary>
	public static string URL_SAVEBATTLE1 {
		get { return  LOCAL_URL+"saveBattle.do"; }
		set { URL_SAVEBATTLE = value; }
	}

	private static string URL_GETBATTLE;
	public static string URL_GETBATTLE1 {
		get { return  LOCAL_URL+"getBattle.do"; }
		set { URL_GETBATTLE = value; }
	}
	
	private static string url_GetMail;
	/// <summary>
	/// WrongMess.Mess shares one code table, codes 2 to 5, between URL.Url_GetMail and
	/// URL.Url_ReadDel.
	/// </summary>
	public static string Url_GetMail {
		get { return  LOCAL_URL+"getMailProp.do"; }
		set { url_GetMail = value; }
	}
	
	private static string url_ReadDel;
    public static string Url_ReadDel {
		get { return  LOCAL_URL+"readAndDelMail.do"; }
		set { url_ReadDel = value; }
	}
	
	private static string url_ContactGm;
    /// <summary>
    /// This endpoint and the two message endpoints after it have no WrongMess.URL member.
    /// </summary>
    public static string Url_ContactGm {
		get { return  LOCAL_URL+"mail2gm.do"; }
		set { url_ContactGm = value; }
	}
	
	private static string url_SendMsg;
    public static string Url_SendMsg {
		get { return  LOCAL_URL+"sendMsg.do"; }
		set { url_SendMsg = value; }
	}
	
	private static string url_GetMsg;
    public static string Url_GetMsg {
		get { return  LOCAL_URL+"getMsg.do"; }
		set { url_GetMsg = value; }
	}
}
