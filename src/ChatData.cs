/*
 * Keeps a single shared list of chat messages capped at CHAT_NUM and formats it for an NGUI label.
 * addChat drops the oldest entry when the cap is reached and raises revMess. getAllMsg and getMsg
 * build the coloured text. updateLines wraps each chat once, caches the result in Chat.Lines, and
 * totals the wrapped lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chat
{
		//部分屬性为JSON解析变量
		private long id;//聊天记录ID
		private long id4player;//發布聊天玩家ID
		private string msg;//信息內容
		private string[] lines;//插入换行符的聊天談信息
		private string name;//發布者姓名
		private int type;

		public long Id {
				get {
						return id;
				}
				set {
						id = value;
				}
		}
	
		public long Id4player {
				get {
						return id4player;
				}
				set {
						id4player = value;
				}
		}
		public string Msg {
				get {
						return msg;
				}
				set {
						msg = value;
				}
		}

		public string[] Lines {
				get {
						return lines;
				}
				set {
						lines = value;
				}
		}

		public string Name {
				get {
						return name;
				}
				set {
						name = value;
				}
		}

		public int Type {
				get {
						return type;
				}
				set {
						type = value;
				}
		}
}


///<summary>
///聊天室数据管理类
///</summary>
public class ChatData
{

		private ChatData ()
		{
		}
	
		private static ChatData chatData = new ChatData ();
		private List<Chat> chats = new List<Chat> ();
		public static int CHAT_NUM = 30;
		public bool revMess = false;
		private int lineCount = 0;//行计数
	
		public static ChatData getInstance ()
		{
				return chatData;
		}
	
		public void addChat (Chat c)
		{
				// With CHAT_NUM at 30, the 31st message removes index 0 first, so the list never
				// holds more than 30 entries.
				if (chats.Count >= CHAT_NUM) {
						chats.RemoveAt (0);
				}
				chats.Add (c);
				// revMess is only set in this class and never cleared here.
				revMess = true;
		}
	
		public string getAllMsg ()
		{
				string txt = string.Empty;
				foreach (Chat c in chats) {	
						// Every message, including the last one, ends with a newline.
						txt += getMsg (c) + "\n";
				}
				return txt;
		}
	
		public int updateLines (UILabel label)
		{
				lineCount = 0;
				foreach (Chat c in chats) {	
						if (c.Lines == null) {
								// Lines is filled only while null, so each chat is wrapped once.
								// The wrap width is 312 divided by the label's y scale.
								c.Lines = label.font.WrapText (getMsg (c), 312 / label.transform.localScale.y, label.maxLineCount, label.supportEncoding, label.symbolStyle).Split ('\n');
						}
						lineCount += c.Lines.Length;
				}
				return lineCount;
		}
	
		public string getLastMess ()
		{
				string txt = string.Empty;
				if (chats.Count > 0) {
						// Unlike getMsg, this adds no colour markup around the name.
						txt = "[" + chats [chats.Count - 1].Name + "]:" + chats [chats.Count - 1].Msg;
				}
				return txt;
		}
	
		private string getMsg (Chat c)
		{	
				// The NGUI colour tag [00ffff] starts the name colour and [-] ends it.
				return "[00ffff]" + "[" + c.Name + "][-]" + ":" + c.Msg;
		}

}
