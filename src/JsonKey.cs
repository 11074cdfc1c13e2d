/*
 * Holds the field names used in forms and JSON; playerid and sessionid are the two keys
 * HttpRequest adds to every request form.
 */
using UnityEngine;

public class JsonKey : MonoBehaviour {
	public static string name = "name";
	//明文密码
	public static string password = "password";
	public static string uid = "uid";
	//玩家ID
	public static string playerid = "playerId";
	//会话ID
	public static string sessionid = "sId";
	public static string uname = "name";
	public static string sex = "sex";
	//图片
	public static string pic = "pic";
	//卡牌结构
	public static string cardpackage = "item";
	//支付的方式
	public static string paytype = "paytype";
}
