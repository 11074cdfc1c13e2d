/*
 * Static helpers for a Unity card game, built around the Player, Package, MailData and
 * CheckPointData singletons. Most methods look up template rows in Player's Bin_* tables and copy
 * their fields into Card, Skill or Prop objects, or filter the player's owned cards and props.
 * Other methods turn SimpleJSON server replies into those objects, save login, progress and music
 * settings through PlayerPrefs, validate typed text, and compute equipment, experience, VIP and
 * event-time values. getPlayerData must run before saveAccountData for the device id to be stored,
 * because the static UID stays empty until getPlayerData sets it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using SimpleJSON;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Every member is static, so the only state kept here is in the two static fields: UID, which is
/// set by getPlayerData and written by saveAccountData, and cardNumPerAltas, which getCardAtlas
/// uses to pick an atlas.
/// </summary>
public class ITools {
		/// <summary>
		///设备唯一ID
		/// </summary>
		public static string UID = string.Empty;
		/// <summary>
		///卡牌图集中包含的卡牌张数
		/// </summary>
		public static int cardNumPerAltas = 40;
		/// <summary>
		///获取Mac地址
		/// </summary>
		public static string GetMacAddress ()
		{
				string result = string.Empty;
				NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces ();
				// Stops at the first interface that is either described as "en0" or has a
				// non-empty address string, so "en0" wins only if it comes before every other
				// interface with an address. If none qualifies, the result is the last interface's
				// address string, and an empty interface list gives an empty string.
				foreach (NetworkInterface ni in nis) {
						// Logs the description of each interface it checks, up to the one it stops
						// at.
						Debug.Log (ni.Description);
						if (ni.Description == "en0") {
								result = ni.GetPhysicalAddress ().ToString ();
								break;
						} else {
								result = ni.GetPhysicalAddress ().ToString ();
								if (result != string.Empty) {
										break;
								}
						}
				}
				return result;
		}
		/// <summary>
		/// Gets the card.
		/// </summary>
		/// <returns>The card.</returns>
		/// <param name="j">Identifier.</param>
		public static Card getCardByID (int j)
		{
				// Scans the player's owned cards in order and returns the first whose runtime Id
				// equals j; returns null when nothing matches.
				for (int i = 0; i < Player.GetInstance().cards.Count; i++) {
						if (Player.GetInstance().cards.ElementAt (i).Id == j) {
								return Player.GetInstance().cards.ElementAt (i);
						}
				}
				return null;
		}
		/// <summary>
		///根据id和skill填充技能
		/// </summary>
		/// <param name="id">技能的Id</param>
		/// <param name="skill">技能实例</param>
		public static void InitSkill (int id, Skill skill)
		{
				SkillBin sb = null;
				// An id of zero or below skips the lookup, so sb stays null and the skill is left
				// unchanged.
				if (id > 0) {
						sb = Player.GetInstance ().Bin_skills [id];
				}
				// Copies only the five display fields from the template; any other state in the
				// skill keeps its current value.
				if (sb != null) {
						skill.Name = sb.Name;
						skill.Level = sb.Level;
						skill.SkillIcon = sb.Skillicon;
						skill.Illustration = sb.Illustration;
						skill.Grade = sb.Grade;
				}
		}
		/// <summary>
		///根据id4excel和card填充卡牌
		/// </summary>
		/// <param name="id4excel">卡牌的id4excel</param>
		/// <param name="card">卡牌实例</param>
		public static void InitCard (int id4excel, Card card)
		{
				// Copies template data into an existing card and leaves its runtime fields (Id,
				// level, stats) alone; the template's Inbornsavvyfloor and Inbornsavvyfloortop
				// fill Bornsavvymin and Bornsavvymax.
				CardBin cb = Player.GetInstance ().Bin_cards [id4excel];
				if (cb != null) {
						card.Star = cb.Star;
						card.Name = cb.Name;
						card.Resource = cb.Resource;
						card.Element = cb.Element;
						card.Evolution = cb.Evolution;
						card.Evolutionlevel = cb.Evolutionlevel;
						card.Evolutiontarget = cb.Evolutiontarget;
						card.Bornsavvymin = cb.Inbornsavvyfloor;
						card.Bornsavvymax = cb.Inbornsavvyfloortop;
				}
		}
		/// <summary>
		/// Builds a fresh Card for catalogue display with only Id4excel and four display fields
		/// set, and returns null when the template lookup gives null. getEvolutionCard, by
		/// contrast, always returns a Card.
		/// </summary>
		public static Card InitCardBook (int id4excel)
		{
				Card card = null;
				CardBin cb = Player.GetInstance ().Bin_cards [id4excel];
				if (cb != null) {
						card = new Card ();
						card.Id4excel = id4excel;
						card.Star = cb.Star;
						card.Name = cb.Name;
						card.Resource = cb.Resource;
						card.Element = cb.Element;
				}
				return card;
		}
		/// <summary>
		///获得玩家数据
		/// </summary>
		public static void getPlayerData ()
		{
				// A missing "uname" or "upass" reads as an empty string, and a missing "copy" or
				// "music" falls back to 1.
				Player.GetInstance ().Account = PlayerPrefs.GetString ("uname");
				Player.GetInstance ().Pass = PlayerPrefs.GetString ("upass");
				Player.GetInstance ().Last_copyid = PlayerPrefs.GetInt ("copy", 1);
				Player.GetInstance ().Music = PlayerPrefs.GetInt ("music", 1);
				// getUID() runs on every call because arguments are evaluated first, but its value
				// is used only when no "uid" key is stored yet. A newly made UID stays in memory
				// until saveAccountData writes it.
				UID = PlayerPrefs.GetString ("uid", getUID ());

		}
		public static string getUID ()
		{ 
				string result = string.Empty;
				// Appends the decimal digits of the current tick count, so two calls in the same
				// tick produce the same string.
				result += System.DateTime.Now.Ticks;
				Debug.Log ("uid+time:" + result);
				return result;
		}
		/// <summary>
		///保存账户登录数据（用户名，密码，UID）
		/// </summary>
		public static void saveAccountData ()
		{
				PlayerPrefs.SetString ("uname", Player.GetInstance ().Account);
				PlayerPrefs.SetString ("upass", Player.GetInstance ().Pass);
				// While UID is still empty, for example before getPlayerData has run, the stored
				// "uid" is left as it is.
				if (!UID.Equals (string.Empty)) {
						PlayerPrefs.SetString ("uid", UID);
				}
		}
		/// <summary>
		///保存副本进度数据
		/// </summary>
		public static void saveCopyData ()
		{
				// Writes the same "copy" key that getPlayerData reads back with a default of 1.
				PlayerPrefs.SetInt ("copy", Player.GetInstance ().Last_copyid);
		}
		/// <summary>
		///保存音乐开关设置数据
		/// </summary>
		public static void saveMusicData ()
		{
				// Writes the same "music" key that getPlayerData reads and that setSelfVol tests
				// against 1.
				PlayerPrefs.SetInt ("music", Player.GetInstance ().Music);
		}
		/// <summary>
		///服务器返回json格式玩家卡牌数据转换成Card对象数组
		/// </summary>
		/// <param name="cards">玩家卡牌数据</param>
		public static Card[] json2FightCards (JSONNode cards)
		{
				// A null node gives null instead of an empty array; otherwise each element of the
				// node becomes one Card in the same order.
				if (cards != null) {
						int length = cards.Count;
						Card[] mCards = new Card[length];
						for (int i = 0; i < length; i++) {
								int id = cards [i] ["id"].AsInt;
								int lv = cards [i] ["cardlv"].AsInt;
								int att = cards [i] ["att"].AsInt;
								int def = cards [i] ["def"].AsInt;
								int hp = cards [i] ["hp"].AsInt;
								int exp = cards [i] ["expnow"].AsInt;
								// The four server skill ids fill slots 2 to 5 of the six-slot
								// array; slots 0 and 1 are always default Skills.
								int[] skillIds = new int[] {
										cards [i] ["skill3ID"].AsInt,
										cards [i] ["skill4ID"].AsInt,
										cards [i] ["skill5ID"].AsInt,
										cards [i] ["skill6ID"].AsInt
								};
								Skill[] skills = new Skill[6];
								for (int j=0; j<6; j++) {
										if (j < 2) {
												skills [j] = new Skill ();
										} else {
												// Slot j reads skillIds[j - 2], so j = 2 takes
												// skill3ID and j = 5 takes skill6ID. A missing or
												// non-numeric id reads as 0 through AsInt and
												// becomes an empty Skill.
												int id4Excel = skillIds [j - 2];
												if (id4Excel > 0) {
														SkillBin sb = Player.GetInstance ().Bin_skills [id4Excel];
														skills [j] = new Skill (sb.Name, sb.Skillicon, sb.Illustration, sb.Grade, sb.Level);
												} else {
														skills [j] = new Skill ();
												}
										}
								}
								int id4excel = cards [i] ["id4excel"].AsInt;
								// The template row supplies star, name, resource, element and the
								// evolution fields, while id, level, att, def, hp and exp come
								// from the server entry.
								CardBin cb = Player.GetInstance ().Bin_cards [id4excel];
								int star = cb.Star;
								string name = cb.Name;
								int resource = cb.Resource;
								int element = cb.Element;
								int evolution = cb.Evolution;
								int evolutionlevel = cb.Evolutionlevel;
								int evolutiontarget = cb.Evolutiontarget;
								mCards [i] = new Card (id, star, name, resource, element, evolution, evolutionlevel, evolutiontarget, att, def, hp, exp, skills, lv, id4excel);
						}
						return mCards;
				}
				return null;
		}
		/// <summary>
		///服务器返回json格式玩家装备数据转换成Prop对象数组
		/// </summary>
		/// <param name="equip">玩家装备数据</param>
		public static Prop[] json2FightEquip (JSONNode equip)
		{
				if (equip != null) {
						int length = equip.Count;
						Prop[] mProp = new Prop[length];
						for (int i = 0; i < length; i++) {
								int id = equip [i] ["id4prop"].AsInt;
								int level = equip [i] ["level"].AsInt;
								int att = equip [i] ["baseatt"].AsInt;
								int def = equip [i] ["basedef"].AsInt;
								int hp = equip [i] ["basehp"].AsInt;
								// The Prop's sixth constructor argument is filled from the
								// "herohp" field of the entry.
								int speed = equip [i] ["herohp"].AsInt;
								mProp [i] = new Prop (id, level, att, def, hp, speed);
						}
						return mProp;
				}
				return null;
		}
		/// <summary>
		///服务器返回json格式关卡数据保存至关卡数据工单类
		/// </summary>
		/// <param name="json">关卡数据</param>
		public static void json2CheckPointData (JSONNode json)
		{
				int activeId, startId, nextId;
				int[] Ids = new int[36];
				int[] stars = new int[36];
				int[] counts = new int[36];
				// Expects an "f" object holding a, s and n plus h1..h36, s1..s36 and c1..c36. A
				// missing or non-numeric value reaches int.Parse as text it cannot read and throws
				// FormatException.
				activeId = int.Parse (json ["f"] ["a"].Value);
				startId = int.Parse (json ["f"] ["s"].Value);
				nextId = int.Parse (json ["f"] ["n"].Value);
				for (int i = 0; i < 36; i++) {
						Ids [i] = int.Parse (json ["f"] ["h" + (i + 1)].Value);
						int sTmp = int.Parse (json ["f"] ["s" + (i + 1)].Value);
						// Clamps stars from above only: 7 becomes 5, 3 stays 3, and negative
						// values pass through unchanged.
						stars [i] = sTmp > 5 ? 5 : sTmp;
						counts [i] = int.Parse (json ["f"] ["c" + (i + 1)].Value);
				}
				CheckPointData.getInstance ().InitData (activeId, startId, nextId, Ids, stars, counts);
		}
		/// <summary>
		/// Parses the same "f" layout as json2CheckPointData(JSONNode) and passes identical
		/// arguments to InitData.
		/// </summary>
		public static void json2CheckPointDataJSN (JSONNode json)
		{
				int activeId, startId, nextId;
				int[] Ids = new int[36];
				int[] stars = new int[36];
				int[] counts = new int[36];
				activeId = int.Parse (json ["f"] ["a"].Value);
				startId = int.Parse (json ["f"] ["s"].Value);
				nextId = int.Parse (json ["f"] ["n"].Value);
				for (int i = 0; i < 36; i++) {
						Ids [i] = int.Parse (json ["f"] ["h" + (i + 1)].Value);
						int sTmp = int.Parse (json ["f"] ["s" + (i + 1)].Value);
						stars [i] = sTmp > 5 ? 5 : sTmp;
						counts [i] = int.Parse (json ["f"] ["c" + (i + 1)].Value);
				}
				CheckPointData.getInstance ().InitData (activeId, startId, nextId, Ids, stars, counts);
		}
		public static void json2CheckPointData ()
		{
				// The arrays are zero-filled by default, so this overload resets checkpoint data
				// to active, start and next id 1 with 36 empty entries.
				int[] Ids = new int[36];
				int[] stars = new int[36];
				int[] counts = new int[36];
				CheckPointData.getInstance ().InitData (1, 1, 1, Ids, stars, counts);

		}
		/// <summary>
		///字符串格式转换成整型数组
		/// </summary>
		/// <param name="str">交叉格式的L F C PL PF</param>
		public static int[] string2IntArr (string str)
		{
				// Makes two passes: the first counts non-empty pieces to size the array, the
				// second parses them. For example "3,,5," splits into "3", "", "5", "" and gives
				// [3, 5]. A piece that is not an integer makes int.Parse throw.
				string[] cards = str.Split (',');
				int count = 0;
				foreach (string card in cards) {
						if (card != null && !string.Empty.Equals (card)) {
								count++;
						}
				}
				int[] targets = new int[count];
				int j = 0;
				foreach (string card in cards) {
						if (card != null && !string.Empty.Equals (card)) {
								targets [j++] = int.Parse (card);
						}
				}
				return targets;
		}
		/// <summary>
		///字符串格式转换成整型List
		/// </summary>
		/// <param name="str">交叉格式的L F C PL PF</param>
		public static List<int> string2IntList (string str)
		{
				// Uses the same filtering as string2IntArr in one pass, since a List grows as
				// needed; "7,,8" gives [7, 8].
				List<int> list = new List<int> ();
				string[] cards = str.Split (',');
				foreach (string card in cards) {
						if (card != null && !string.Empty.Equals (card)) {
								list.Add (int.Parse (card));
						}
				}
				return list;
		}
		/// <summary>
		///返回卡牌某一个图集
		/// </summary>
		/// <param name="resource">卡牌资源索引</param>
		public static UIAtlas getCardAtlas (int resource)
		{
				// Maps resource to an atlas letter by adding 97 ('a') to the block index: resource
				// 1 and 40 give (0..39)/40 = 0, so "cardbody_a", and resource 41 gives 1, so
				// "cardbody_b".
				string cardatlas = "cardbody_" + (char)((resource - 1) / cardNumPerAltas + 97);
				// Resources.Load returns null when no asset has this path, and the as-cast also
				// gives null for an asset that is not a UIAtlas.
				UIAtlas atlas = Resources.Load ("Atlas/card/cardbody/" + cardatlas, typeof(UIAtlas)) as UIAtlas;
				return atlas;
		}
		public static int priceOfSellWeapon (Prop prop)
		{
				int level = prop.Level;
				int P = prop.Sellprice;
				int price = 0;
				// For levels 2 to 30 the price is P times the sum of 2..level, since
				// (2+level)(level-1)/2 equals that sum. At level 30 the sum is 464, which is why
				// the branch above 30 starts from 464 * P and adds P*i + P*(i-30)^2 for each level
				// from 31 to level.
				if (level > 30) {
						price = 464 * P;
						for (int i = 31; i <= level; i++) {
								price += P * i + P * (i - 30) * (i - 30);
						}
				} else if (level > 1) {
						price = P * (2 + level) * (level - 1) / 2;
				}
				// Worked values with P = 10: level 1 gives 0/5 + 10 = 10, level 3 gives 50/5 + 10
				// = 20, and level 32 gives (4640 + 320 + 360)/5 + 10 = 1074.
				return price / 5 + P;
		}
		public static int getPlayerNowLvExp ()
		{
				int num = 0;
				// Adds the Player column of the exp table for rows 1 through the current Level and
				// subtracts that total from Exp. With rows 10, 20, 30, Level 2 and Exp 45, the
				// result is 45 - 30 = 15.
				for (int i = 1; i <= Player.GetInstance().Level; i++) {
						num += Player.GetInstance().Bin_exps [i].Player;
				}
				return (int)Player.GetInstance().Exp - num;
		}
		public static bool setNowExpToLevel ()
		{
				int num = 0;
				// Adds up thresholds for keys 1 through Count-1 and stops at the first running
				// total above Exp, which puts Exp inside level i-1. With rows 10, 20, 30 and Exp
				// 25, i = 2 gives 30 > 25, so the candidate is 1. The level only goes up; returns
				// true only when Level was raised.
				for (int i = 1; i < Player.GetInstance().Bin_exps.Keys.Count; i++) {
						num += Player.GetInstance().Bin_exps [i].Player;
						if (num > Player.GetInstance().Exp) {
								if (i - 1 > Player.GetInstance().Level) {
										Player.GetInstance().Level = i - 1;
										return true;
								}
								break;
						}
				}
				return false;
		}
		public static int[] getWeaponAdd (Prop prop)
		{
				int[] warr = new int[4];
				// Integer scaling by (Level + 14)/15: Level 1 keeps the base value, and Level 16
				// with Att 30 gives 30 * 30 / 15 = 60. Elements are att, def, hp, speed in that
				// order.
				warr [0] = (prop.Level + 14) * prop.Att / 15;
				warr [1] = (prop.Level + 14) * prop.Def / 15;
				warr [2] = (prop.Level + 14) * prop.Hp / 15;
				warr [3] = (prop.Level + 14) * prop.Speed / 15;
				return warr;
		}
		/// <summary>
		///更新新消息邮件图标状态
		/// </summary>
		public static void updateMailState ()
		{
				int num = 0;
				// Counts mails whose State is 0.
				foreach (Mail mail in MailData.getInstance().mails) {
						if (mail.State == 0) {
								num++;
						}
				}
				// MailIconChg is raised only when the count has changed and is not cleared here,
				// so whoever reads the flag must reset it.
				if (Player.GetInstance().MailIconState != num) {
						Player.GetInstance().MailIconChg = true;
						Player.GetInstance().MailIconState = num;
				}
		}
		/// <summary>
		///移除过期邮件
		/// </summary>
		public static void removeOutdateMail ()
		{
				List<Mail> mails = MailData.getInstance ().mails;
				DateTime now = DateTime.Now;
				// The index moves on only when a mail is kept, because RemoveAt shifts the later
				// mails down into the current slot. EndTime is compared with local DateTime.Now.
				for (int i=0; i < mails.Count; ) {
						if (mails [i].EndTime < now) {
								mails.RemoveAt (i);
						} else {
								i++;
						}
				}
		}
		public static CopynpcBin getCheckPointNpc (int id)
		{
				return Player.GetInstance ().Bin_copynpcs [id];
		}
		/// <summary>
		/// GetComponentsInChildren without arguments includes obj itself but skips colliders on
		/// inactive objects, so those keep their current enabled state.
		/// </summary>
		public static void closeBoxCollider (GameObject obj)
		{
				BoxCollider[] tmps = obj.GetComponentsInChildren<BoxCollider> ();
				for (int i=0; i<tmps.Length; i++) {
						tmps [i].enabled = false;
				}
		}
		public static void openBoxCollider (string str)
		{
				// GameObject.Find returns null when no active object has this name, and the next
				// call then throws NullReferenceException.
				BoxCollider[] tmps = GameObject.Find (str).GetComponentsInChildren<BoxCollider> ();
				for (int i=0; i<tmps.Length; i++) {
						tmps [i].enabled = true;
				}
		}
		public static void openBoxCollider (GameObject obj)
		{
				BoxCollider[] tmps = obj.GetComponentsInChildren<BoxCollider> ();
				for (int i=0; i<tmps.Length; i++) {
						tmps [i].enabled = true;
				}
		}
		/// <summary>
		/// Builds a new list on every call, holding the prop_store items whose Type is 6, in store
		/// order.
		/// </summary>
		public static List<Prop> getAllPropSeal ()
		{
				List<Prop> props = new List<Prop> ();
				for (int i = 0; i < Package.GetInstance().prop_store.Count; i++) {
						if (Package.GetInstance().prop_store.ElementAt (i).Type == 6) {
								props.Add (Package.GetInstance().prop_store.ElementAt (i));
						}
				}
				return props;
		}
		/// <summary>
		/// Matches on the Prop's Id field and returns the first hit or null.
		/// </summary>
		public static Prop getPropByID4prop (int id)
		{
				for (int i = 0; i < Package.GetInstance().prop_store.Count; i++) {
						if (Package.GetInstance().prop_store.ElementAt (i).Id == id) {
								return Package.GetInstance().prop_store.ElementAt (i);
						}
				}
				return null;
		}
		/// <summary>
		/// Matches on Id4excel and returns the first owned prop with that template id, or null.
		/// </summary>
		public static Prop getPropByID (int id4excel)
		{
				for (int i = 0; i < Package.GetInstance().prop_store.Count; i++) {
						if (Package.GetInstance().prop_store.ElementAt (i).Id4excel == id4excel) {
								return Package.GetInstance().prop_store.ElementAt (i);
						}
				}
				return null;
		}
		/// <summary>
		/// Makes a new Prop from the template table instead of returning an item from the player's
		/// store.
		/// </summary>
		public static Prop getPropById4Excel (int id4excel)
		{
				PropBin pb = Player.GetInstance ().Bin_props [id4excel];
				if (pb != null) {
						return new Prop (pb);
				}
				return null;
		}
		/// <summary>
		/// Collects prop_store items whose Type is 5 into a new list.
		/// </summary>
		public static List<Prop> getAllPropBook ()
		{
				List<Prop> props = new List<Prop> ();
				for (int i = 0; i < Package.GetInstance().prop_store.Count; i++) {
						if (Package.GetInstance().prop_store.ElementAt (i).Type == 5) {
								props.Add (Package.GetInstance().prop_store.ElementAt (i));
						}
				}
				return props;
		}
		/// <summary>
		/// Like getAllPropSeal, but keeps only Type 6 props whose Unl is 0.
		/// </summary>
		public static List<Prop> getAllPropSealNOCao ()
		{
				List<Prop> props = new List<Prop> ();
				for (int i = 0; i < Package.GetInstance().prop_store.Count; i++) {
						if (Package.GetInstance().prop_store.ElementAt (i).Type == 6 && Package.GetInstance().prop_store.ElementAt (i).Unl == 0) {
								props.Add (Package.GetInstance().prop_store.ElementAt (i));
						}
				}
				return props;
		}
		/// <summary>
		/// Returns the owned cards whose Evolution flag equals 1.
		/// </summary>
		public static List<Card> getAllEvolutionCards ()
		{
				List<Card> cards = new List<Card> ();
				for (int i = 0; i < Player.GetInstance().cards.Count; i++) {
						if (Player.GetInstance().cards.ElementAt (i).Evolution == 1) {
								cards.Add (Player.GetInstance().cards.ElementAt (i));
						}
				}
				return cards;
		}

		public static int getHeroHealth ()
		{
				int resultHealth = Player.GetInstance ().Health;
				return resultHealth;
		}
		/// <summary>
		/// Always returns a non-null Card; when the template lookup gives null, the card keeps all
		/// default field values.
		/// </summary>
		public static Card getEvolutionCard (int id)
		{
				Card card = new Card ();
				CardBin cb = Player.GetInstance ().Bin_cards [id];
				if (cb != null) {
						card.Id4excel = id;
						card.Star = cb.Star;
						card.Name = cb.Name;
						card.Resource = cb.Resource;
						card.Element = cb.Element;
				}
				return card;
		}
		public static Prop getSealPropByID (int id)
		{
				// getAllPropSeal builds a new filtered list each time it is called, so i is a
				// position within the Type 6 subset and stays consistent only while prop_store is
				// not changed during the loop.
				for (int i = 0; i < getAllPropSeal().Count; i++) {
						if (getAllPropSeal ().ElementAt (i).Id == id) {
								return getAllPropSeal ().ElementAt (i);
						}
				}
				return null;
		}
		public static Prop getSealPropFromCao (int id)
		{
				// Returns the first Type 6 prop whose Unl equals id, so id 0 returns the first
				// such prop with Unl 0.
				for (int i = 0; i < getAllPropSeal().Count; i++) {
						if (getAllPropSeal ().ElementAt (i).Unl == id) {
								return getAllPropSeal ().ElementAt (i);
						}
				}
				return null;
		}
		public static string setText (string str, int width)
		{
				string curStr = string.Empty;
				int lineWidth = 0;
				int num = 0;
				// Runs length + length/width steps and spends one step on each inserted newline,
				// with num tracking how many were added so i - num indexes the source. "abcde" at
				// width 2 gives "ab\ncd\ne", and "abcdef" gives "ab\ncd\nef\n". A width of 0
				// throws DivideByZeroException.
				for (int i=0; i<str.Length+(str.Length/width); i++) {
						if (lineWidth == width) {
								num++;
								lineWidth = 0;
								curStr += "\n";
						} else {
								lineWidth++;
								curStr += str.ElementAt (i - num);
						}
				}
				return curStr;
		}
		public static int getNextExp (int explv)
		{
				ExpBin eb = Player.GetInstance ().Bin_exps [explv];
				int nextlvexp = 0;
				// Reads the Perception column of the exp row, not the Player column used by the
				// player-level methods.
				nextlvexp = eb.Perception;
				return nextlvexp;
		}
		public static TujianBin gettujianbyid4excel (int id4excel)
		{
				TujianBin tb = new TujianBin ();
				// The loop does not break, so if several rows share the Id the last one enumerated
				// wins. When none matches, a new empty TujianBin is returned, not null.
				foreach (TujianBin var in Player.GetInstance().Bin_tujians.Values) {
						if (id4excel == var.Id) {
								tb = var;
						}
				}
				return tb;
		}
		public static List<int> GetListCardID (int element)
		{
				List<int> mlist = new List<int> ();
				List<CardBin> mlistBoss = new List<CardBin> ();
				List<CardBin> mlistTuj = new List<CardBin> ();
				// An element of 6 skips the element filter; in both branches only cards that also
				// have a tujian row with the same Id are kept. A card is added once for every
				// matching tujian row, and the order follows the tables' enumeration.
				if (element == 6) {
						foreach (CardBin cb in Player.GetInstance().Bin_cards.Values) {
								foreach (TujianBin ti in Player.GetInstance().Bin_tujians.Values) {
										if (cb.Id == ti.Id) {
												mlistTuj.Add (cb);
										}
								}
						}
				} else {
						foreach (CardBin cb in Player.GetInstance().Bin_cards.Values) {
								if (cb.Element == element) {
										mlistBoss.Add (cb);
								}
						}
						foreach (CardBin cb in mlistBoss) {
								foreach (TujianBin ti in Player.GetInstance().Bin_tujians.Values) {
										if (cb.Id == ti.Id) {
												mlistTuj.Add (cb);
										}
								}
						}
				}
				foreach (CardBin cb in mlistTuj) {
						mlist.Add (cb.Id);
				}
				return mlist;
		}
		public static CardBin getCardModule (int id4excel)
		{
				CardBin cb = new CardBin ();
				// Same pattern as gettujianbyid4excel: the last matching row wins, and a new empty
				// CardBin is returned when nothing matches.
				foreach (CardBin var in Player.GetInstance().Bin_cards.Values) {
						if (var.Id == id4excel) {
								cb = var;
						}
				}
				return cb;
		}
		/// <summary>
		/// 把时间转换成xx:xx:xx格式
		/// </summary>
		/// <returns>The second to string.</returns>
		/// <param name="num">秒数</param>
		public static string second2String (int num)
		{
				string text = string.Empty;
				// 3725 seconds gives 1 hour ("01:"), then 125 % 3600 / 60 = 2 minutes ("02:"),
				// then 5 seconds ("05"), so "01:02:05". Hours above 99 print all their digits, for
				// example 360000 gives "100:00:00".
				int num2 = num / 3600;
				if (num2 > 9) {
						text += num2 + ":";
				} else {
						text += "0" + num2 + ":";
				}
				num %= 3600;
				int num3 = num / 60;
				if (num3 > 9) {
						text += num3 + ":";
				} else {
						text += "0" + num3 + ":";
				}
				num %= 60;
				if (num > 9) {
						text += num;
				} else {
						text += "0" + num;
				}
				return text;
		}
		/// <summary>
		/// 是否是数字字符串
		/// </summary>
		/// <returns>true or false</returns>
		/// <param name="str">字符串</param>
		public static bool IsNumeric (string str)
		{
				bool isNumber = false;
				bool isWord = false;
				if (str == null || str.Length == 0)	 //验证这个参数是否为空
						return false;							 //是，就返回False
				ASCIIEncoding ascii = new ASCIIEncoding ();//new ASCIIEncoding 的实例
				byte[] bytestr = ascii.GetBytes (str);	 //把string转化为byte[]
				// ASCIIEncoding turns each non-ASCII character into '?', which lies in the
				// rejected range, so any Chinese character makes the result false. The result is
				// true only when the text holds ASCII letters and digits and has at least one of
				// each: "abc123" is true, while "123" and "abc" are false.
				foreach (byte c in bytestr) 			 //遍历这个byte[]
				{
						if (c < 48 || (c > 57 && c < 65) || (c > 90 && c < 97) || c > 122) { 	//判断是否为字母或数字
								return false;
						}
						if (c >= 48 && c <= 57) {
								isNumber = true;
						}
						if ((c >= 65 && c <= 90) || (c >= 97 && c <= 122)) {
								isWord = true;
						}
				}
				if (isWord && isNumber)
						return true;
				else
						return false;
		}
		/// <summary>
		/// 是否不有中文字符串
		/// </summary>
		/// <returns>true or false</returns>
		/// <param name="str">字符串</param>
		public static bool NotChineseWord (string str)
		{
				if (str == null || str.Length == 0)	 //验证这个参数是否为空
						return false;							 //是，就返回False
				ASCIIEncoding ascii = new ASCIIEncoding ();//new ASCIIEncoding 的实例
				byte[] bytestr = ascii.GetBytes (str);	 //把string转化为byte[]
				foreach (byte c in bytestr) 			 //遍历这个byte[]
				{
						// Passes only strings made entirely of ASCII letters and digits, so spaces
						// and punctuation give false as well as non-ASCII characters.
						if (c < 48 || (c > 57 && c < 65) || (c > 90 && c < 97) || c > 122) { 	//判断是否为字母或数字
								return false;
						}
				}
		
				return true;			
		}
		//检查用户输入信息是否为脏字
		public static bool ChkBadWord (string badword)
		{
				string[] strbw = strbadword ();
				bool result = false;
				// Returns on the first listed fragment found anywhere in the input; a null input
				// throws at IndexOf.
				foreach (string str in strbw) {
						if (badword.IndexOf (str) > -1) {
								result = true;
								return result;
						}
				}
				return result;
		}
		public static string[] strbadword ()
		{
				string[] badword = new string[15];
				badword [0] = "'";
				badword [1] = "\"";
				badword [2] = ";";
				badword [3] = "--";
				badword [4] = ",";
				badword [5] = "!";
				badword [6] = "~";
				badword [7] = "@";
				badword [8] = "#";
				badword [9] = "$";
				badword [10] = "%";
				badword [11] = "^";
				badword [12] = "&";
				// Two spaces in a row match this entry, but a single space does not.
				badword [13] = "  ";
				badword [14] = "_";
				return badword;
		}
		public static bool checkZhEnOrNumber (string s)
		{
				string pattern = "^[a-zA-Z0-9\u4E00-\u9Fa5]+$";
				Regex rex = new Regex (pattern);
				Match mc = rex.Match (s);
				return mc.Success;
		}
		public static bool legal (string name)
		{ 
				// Null, empty and whitespace-only names are rejected before the ban list is
				// checked.
				if (name == null || name.Trim ().Equals (string.Empty)) {
						return false;
				}
				string lName = name.ToLowerInvariant (); 
				List<string> lst = Player.GetInstance ().Bannedlist;
				// Compares the lower-cased name with each banned entry as stored; the name is
				// rejected if it equals or merely contains any entry.
				foreach (string ln in lst) {
						if (ln.Equals (lName)) { 
								return false; 
						}
						if (lName.Contains (ln)) {
								return false;
						}
				} 
				return true; 
		}

		//检查用户输入信息是否合法
		public static bool isWriteString (string s)
		{ 
				// legal runs first and returns false for null, so thanks to the short-circuit the
				// regex check never receives null.
				if (legal (s) && checkZhEnOrNumber (s)) {
						return true; 
				}
				return false;
		}
		public static bool IsNumber (string strNumber)
		{  
				Regex notNumberRegex = new Regex ("[^0-9.-]");			 
				Regex twoDotRegex = new Regex ("[0-9]*[.][0-9]*[.][0-9]*"); 
				Regex twoMinusRegex = new Regex ("[0-9]*[-][0-9]*[-][0-9]*"); 
				string realNumStr1 = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";		
				string realNumStr2 = "^([-]|[0-9])[0-9]*$";							
				Regex numberRegex = new Regex ("(" + realNumStr1 + ")|(" + realNumStr2 + ")");			 
				// Accepts only the characters 0-9, '.' and '-', at most one dot and one minus, in
				// a shape matching one of the two patterns. "-1.5" and "42" pass; "1.2.3" fails
				// the two-dot test and "12a" fails the character test.
				return ((!notNumberRegex.IsMatch (strNumber)) && (!twoDotRegex.IsMatch (strNumber)) && (!twoMinusRegex.IsMatch (strNumber)) && numberRegex.IsMatch (strNumber)); 
		} 
		public static bool IsPositiveNumber (string strNumber)
		{  
				// Needs a leading digit from 1 to 9 followed by any digits, so "10" passes while
				// "0", "007" and "" fail.
				bool result = Regex.IsMatch (strNumber, "^[1-9]\\d*$"); 
				return result; 
		} 
		/// <summary>
		/// 计算文本对象的显示长度
		/// </summary>
		/// <returns>The text width.</returns>
		public static float calculateTextWidth (GameObject lable)
		{

				UIFont font = lable.GetComponent<UILabel> ().font;
				UIFont.SymbolStyle ss = UIFont.SymbolStyle.Uncolored;
				// Measures the label's text with its font; the label must have a UILabel
				// component, otherwise GetComponent returns null and this line throws.
				Vector2 text_size = font.CalculatePrintedSize (lable.GetComponent<UILabel> ().text, true, ss);
				// The measured width is multiplied by the object's local x scale, so the return
				// value includes the label's own scaling.
				float text_with = text_size.x * lable.transform.localScale.x;

				return text_with;
		}

		/// <summary>
		/// 设置label的颜色等级
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="grade">Grade.</param>
		public static void setLabelGrade (UILabel label, int grade)
		{

				// Colours are 0-255 channel values divided by 255f into Unity's 0-1 range. Grades
				// 2 to 5 each get their own colour, and every other grade, 1 included, gets white.
				switch (grade) {
				case 2:
						label.color = new Color (34 / 255f, 172 / 255f, 56 / 255f);
						break;
				case 3:
						label.color = new Color (0 / 255f, 161 / 255f, 233 / 255f);
						break;
				case 4:
						label.color = new Color (146 / 255f, 7 / 255f, 131 / 255f);
						break;
				case 5:
						label.color = new Color (1f, 100 / 255f, 0);
						break;
				default:
						label.color = new Color (1f, 1f, 1f);
						break;
				}
		}
		/// <summary>
		/// 引导关卡是否播放音效
		/// </summary>
		/// <returns>The self volume.</returns>
		public static float setSelfVol ()
		{
				// Only a stored Music value of exactly 1 gives full volume; any other value gives
				// 0.
				if (Player.GetInstance ().Music == 1) {
						return 1f;
				}
				return 0f;
		}
		public static int hasphoto (int id4excel)
		{
				int hasp = 0;
				List<CardPhoto> cs = Player.GetInstance ().cardphotos;
				// No break, so the last entry with this Index decides the state; 0 is returned
				// when the card has no entry.
				for (int i=0; i<cs.Count; i++) {
						if (id4excel == cs.ElementAt (i).Index) {
								hasp = cs.ElementAt (i).State;
						}
				}
				return hasp;
		}
		public static string Encrypt (string strPwd)
		{
				MD5 md5 = new MD5CryptoServiceProvider ();
				// Encoding.Default depends on the platform, so characters outside ASCII can hash
				// to different bytes on different systems.
				byte[] bytepwd = System.Text.Encoding.Default.GetBytes (strPwd); 
				byte[] encodedPasswordAsByteArray = md5.ComputeHash (bytepwd);
				md5.Clear ();
				string ret = string.Empty;
				// Each byte becomes lowercase hex padded to two digits, for example 10 gives "a"
				// and then "0a".
				for (int i = 0; i < encodedPasswordAsByteArray.Length - 1; i++)
						ret += encodedPasswordAsByteArray [i].ToString ("x").PadLeft (2, '0');
				return ret; 
		}
		/// <summary>
		/// 获得当前场景还未执行引导层的首个对话框id
		/// </summary>
		/// <returns>The first dialog now.</returns>
		public static DialogueBin getFirstDialogNow ()
		{
				int group = 0;
				// Only FreshLevel 1 (group 1) and 102 (group 2) lead to a lookup; any other value
				// returns null. The dialogue returned is the first of that group in enumeration
				// order, not the one with the lowest key.
				switch (Player.GetInstance().FreshLevel) {
				case 1:
						group = 1;
						break;
				case 102:
						group = 2;
						break;
				}
				if (group > 0) {
						foreach (DialogueBin db in Player.GetInstance().Bin_dialogues.Values) {
								if (db.Group == group) {
										return db;
								}
						}
				}
				return null;
		}
		/// <summary>
		/// 从指定组获得第一个引导层ＩＤ
		/// </summary>
		/// <returns>The fstdialog fromgroup.</returns>
		/// <param name="group">Group.</param>
		public static DialogueBin getfstDialogFromGroup (int group)
		{
				int fstId = 0;
				bool fstState = false;
				DialogueBin db = null;
				foreach (int key in Player.GetInstance().Bin_dialogues.Keys) {
						if (Player.GetInstance ().Bin_dialogues [key].Group == group) {
								// Keeps the smallest key seen in the group, with fstState marking
								// the first hit: keys 5, 3, 8 end at 3. It compares keys but
								// stores each row's Id, and the two agree when every Id equals its
								// key.
								if (!fstState || key < fstId) {
										fstId = Player.GetInstance ().Bin_dialogues [key].Id;
										fstState = true;
								}
						}
				}
				// If the group has no rows, fstId stays 0 and null is returned.
				if (fstId != 0) {
						db = Player.GetInstance ().Bin_dialogues [fstId];
				}
				return db;
		}
		/// <summary>
		/// 获得该对话框的下一个对话框所属于的组
		/// </summary>
		/// <returns>The now scene group.</returns>
		public static int getNowSceneGroup (int sceneID, int nowgroup)
		{
				int result = 0;
				int freshLv = Player.GetInstance().FreshLevel;
				// Only three pairs give a group: scene 1 with FreshLevel 0 gives 1, scene 1 with
				// FreshLevel 3 gives 3, and scene 2 with FreshLevel 0 gives 2. Every other
				// combination returns 0.
				switch (sceneID) {
				case 1:
						switch (freshLv) {
						case 0:
								result = 1;
								break;
						case 3:
								result = 3;
								break;
						}
						break;
				case 2:
						switch (freshLv) {
						case 0:
								result = 2;
								break;
						}	
						break;
				}
				return result;
		}
		/// <summary>
		/// 获得引导下一个场景shortname
		/// </summary>
		/// <returns>The fresh nxt scene.</returns>
		public static string getFreshNxtScene ()
		{
				string result = string.Empty;
				// The CardCon cases also set Define.tabID before returning, so the tab should be
				// read after this call. FreshLevel 1, 5 and any unlisted value lead to Menu, and
				// 2, 3, 6 and 7 lead to CheckPoint.
				switch (Player.GetInstance().FreshLevel) {
				case 1:
						result = GlobeScene.Menu;
						break;
				case 2:
						result = GlobeScene.CheckPoint;
						break;
				case 3:
						result = GlobeScene.CheckPoint;
						break;
				case 4:
						Define.tabID = 2;
						result = GlobeScene.CardCon;
						break;
				case 5:
						result = GlobeScene.Menu;
						break;
				case 6:
						result = GlobeScene.CheckPoint;
						break;
				case 7:
						result = GlobeScene.CheckPoint;
						break;
				case 8:
						Define.tabID = 3;
						result = GlobeScene.CardCon;
						break;
				case 9:
						Define.tabID = 3;
						result = GlobeScene.CardCon;
						break;
				case 10:
						Define.tabID = 4;
						result = GlobeScene.CardCon;
						break;
				case 11:
						Define.tabID = 1;
						result = GlobeScene.CardCon;
						break;
				case 12:
						result = GlobeScene.Market;
						break;
				default:
						result = GlobeScene.Menu;
						break;
				}
				return result;
		}
		/// <summary>
		/// 判断是否在特定的时刻充值(需在8,12,16,20点整的一小时内领取）
		/// </summary>
		/// <returns><c>true</c> if is now can rec fill the specified dt; otherwise, <c>false</c>.</returns>
		/// <param name="lastfill">Lastfill.</param>
		public static bool isNowCanRecFill (DateTime lastfill, DateTime dt)
		{
				bool result = false;
				if ((dt.Hour == 8 || dt.Hour == 12 || dt.Hour == 16 || dt.Hour == 20)) {
						// && binds tighter than ||, so this is true on a different day of the
						// year, or on the same day in a different hour. With dt at 12:30 and a
						// last claim at 08:10 the same day it is true; a last claim at 12:05 the
						// same day gives false. Only DayOfYear is compared, so the year is not
						// considered.
						if (dt.Hour != lastfill.Hour && dt.DayOfYear == lastfill.DayOfYear || dt.DayOfYear != lastfill.DayOfYear) {
								result = true;
						}
				}
				return result;
		}
		/// <summary>
		/// 获取本次或下次活动时间
		/// </summary>
		/// <returns>The nextF hour.</returns>
		/// <param name="dt">Dt.</param>
		public static string getnextFHour (DateTime dt, int actId)
		{
				string result = string.Empty;
				AnounceBin ab = Player.GetInstance ().Bin_anounce [actId];
				DateTime bAt1 = new DateTime ();
				DateTime bAt2 = new DateTime ();
				DateTime bAt3 = new DateTime ();
				DateTime bAt4 = new DateTime ();
				DateTime eAt1 = new DateTime ();
				DateTime eAt2 = new DateTime ();
				DateTime eAt3 = new DateTime ();
				DateTime eAt4 = new DateTime ();
				// A begin hour of -1 leaves that slot at the default DateTime, which every later
				// dt compares as greater, so the chain below passes over unset slots.
				if (ab.BTimeHourA != -1) {
						bAt1 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourA, ab.BTimeMinueA, 0);
						eAt1 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourA, ab.ETimeMinueA, 0);
				}
				if (ab.BTimeHourB != -1) {
						bAt2 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourB, ab.BTimeMinueB, 0);
						eAt2 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourB, ab.ETimeMinueB, 0);
				}
				if (ab.BTimeHourC != -1) {
						bAt3 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourC, ab.BTimeMinueC, 0);
						eAt3 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourC, ab.ETimeMinueC, 0);
				}
				if (ab.BTimeHourD != -1) {
						bAt4 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourD, ab.BTimeMinueD, 0);
						eAt4 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourD, ab.ETimeMinueD, 0);
				}
				// Shows the first slot, in A-to-D order, whose start is still ahead of dt, so the
				// slots need to be in time order. Minutes are padded to two digits and hours are
				// not, giving for example "9:05--10:30".
				if (dt.CompareTo (bAt1) < 0) {
						result += bAt1.Hour + ":" + (bAt1.Minute < 10 ? "0" + bAt1.Minute : "" + bAt1.Minute) + "--" + eAt1.Hour + ":" + (eAt1.Minute < 10 ? "0" + eAt1.Minute : "" + eAt1.Minute);
				} else if (dt.CompareTo (bAt2) < 0) {
						result += bAt2.Hour + ":" + (bAt2.Minute < 10 ? "0" + bAt2.Minute : "" + bAt2.Minute) + "--" + eAt2.Hour + ":" + (eAt2.Minute < 10 ? "0" + eAt2.Minute : "" + eAt2.Minute);
				} else if (dt.CompareTo (bAt3) < 0) {
						result += bAt3.Hour + ":" + (bAt3.Minute < 10 ? "0" + bAt3.Minute : "" + bAt3.Minute) + "--" + eAt3.Hour + ":" + (eAt3.Minute < 10 ? "0" + eAt3.Minute : "" + eAt3.Minute);
				} else if (dt.CompareTo (bAt4) < 0) {
						result += bAt4.Hour + ":" + (bAt4.Minute < 10 ? "0" + bAt4.Minute : "" + bAt4.Minute) + "--" + eAt4.Hour + ":" + (eAt4.Minute < 10 ? "0" + eAt4.Minute : "" + eAt4.Minute);
				} else {
						result = " 明日" + bAt1.Hour + ":" + (bAt1.Minute < 10 ? "0" + bAt1.Minute : "" + bAt1.Minute) + "--" + eAt1.Hour + ":" + (eAt1.Minute < 10 ? "0" + eAt1.Minute : "" + eAt1.Minute);
				}
				return result;
		}
		/// <summary>
		/// 判断活动赠送整点是否开始
		/// </summary>
		/// <returns><c>true</c> if is active API now the specified actID; otherwise, <c>false</c>.</returns>
		public static bool isActActive (DateTime dt, int actID)
		{
				bool result = false;
				DateTime lastF;
				lastF = new DateTime ();
				AnounceBin ab = Player.GetInstance ().Bin_anounce [actID];
				// Only actID 1, 3 and 5 take a last-claim time; for any other id lastF stays at
				// the default DateTime, which is earlier than every window start.
				switch (actID) {
				case 1:
						lastF = Player.GetInstance ().Lastfillvcoin;
						break;
				case 3:
						lastF = Player.GetInstance ().Lastfillmobi;
						break;
				case 5:
						lastF = Player.GetInstance ().Lastfillgold;
						break;
				}
				DateTime bT1 = new DateTime ();
				DateTime bT2 = new DateTime ();
				DateTime bT3 = new DateTime ();
				DateTime bT4 = new DateTime ();
				DateTime eT1 = new DateTime ();
				DateTime eT2 = new DateTime ();
				DateTime eT3 = new DateTime ();
				DateTime eT4 = new DateTime ();
				if (ab.BTimeHourA != -1) {
						bT1 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourA, ab.BTimeMinueA, 0);
						eT1 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourA, ab.ETimeMinueA, 0);
				}
				if (ab.BTimeHourB != -1) {
						bT2 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourB, ab.BTimeMinueB, 0);
						eT2 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourB, ab.ETimeMinueB, 0);
				}
				if (ab.BTimeHourC != -1) {
						bT3 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourC, ab.BTimeMinueC, 0);
						eT3 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourC, ab.ETimeMinueC, 0);
				}
				if (ab.BTimeHourD != -1) {
						bT4 = new DateTime (dt.Year, dt.Month, dt.Day, ab.BTimeHourD, ab.BTimeMinueD, 0);
						eT4 = new DateTime (dt.Year, dt.Month, dt.Day, ab.ETimeHourD, ab.ETimeMinueD, 0);
				}
				// True when dt lies strictly inside a configured window and the last claim came
				// before that window's start. For a 12:00–13:00 window and dt 12:30, a last claim
				// at 08:15 gives true and one at 12:10 gives false.
				if ((ab.BTimeHourA != -1 && dt.CompareTo (bT1) > 0 && dt.CompareTo (eT1) < 0
				    &&	lastF.CompareTo (bT1) < 0)
				    || (ab.BTimeHourB != -1 && dt.CompareTo (bT2) > 0 && dt.CompareTo (eT2) < 0 
				        &&	lastF.CompareTo (bT2) < 0)
				    || (ab.BTimeHourC != -1 && dt.CompareTo (bT3) > 0 && dt.CompareTo (eT3) < 0 
				        &&	lastF.CompareTo (bT3) < 0)
				    || (ab.BTimeHourD != -1 && dt.CompareTo (bT4) > 0 && dt.CompareTo (eT4) < 0 
				        &&	lastF.CompareTo (bT4) < 0)) {
						result = true;
				}
				return result;
		}
		/// <summary>
		/// 给玩家充值元宝，并判断vip等级，返回true表示vip提升
		/// </summary>
		/// <returns><c>true</c> if this instance add vcoin2 player the specified amount; otherwise, <c>false</c>.</returns>
		/// <param name="amount">Amount.</param>
		public static bool addvcoin2Player (int amount)
		{
				bool ifvipup = false;
				Player.GetInstance ().Vcoin += amount;
				// Charge points grow by amount / 10 in integer division, so 95 adds 9.
				Player.GetInstance ().ChargeNum += amount / 10;
				int currVip = Player.GetInstance ().Vip_level;
				// currVip is read before the loop, so every row that qualifies and is above it
				// sets Vip_level, and the last one enumerated is what remains.
				foreach (VipBin v in Player.GetInstance().Bin_vips.Values) {
						if (Player.GetInstance().ChargeNum >= v.Recharge) {
								if (v.Viplevel > currVip) {
										ifvipup = true;
										Player.GetInstance ().Vip_level = v.Viplevel;
								}
						}
				}
				return ifvipup;
		}
		/// <summary>
		/// 根据星级bool[6]获取相应星级卡牌
		/// </summary>
		/// <returns>The star cards list.</returns>
		/// <param name="stars">Stars.</param>
		/// <param name="cards">Cards.</param>
		public static List<MDataTmpCard> getStarCardsList (bool[] stars, List<MDataTmpCard> cards)
		{
				List<MDataTmpCard> mcards = new List<MDataTmpCard> ();
				foreach (MDataTmpCard card in cards) {
						// Star s is read from stars[s - 1], so a one-star card uses stars[0]; a
						// Star outside 1..stars.Length throws IndexOutOfRangeException.
						if (stars [card.Star - 1]) {
								mcards.Add (card);
						}
				}
				return mcards;
		}
		/// <summary>
		/// 获得VIP商店折扣
		/// </summary>
		/// <returns>The VIPS hop sale.</returns>
		/// <param name="vlevel">VIP等级</param>
		public static float getVIPShopSale (int vlevel)
		{
				float result = 1;
				// Returns a price multiplier: level 6 gives 0.75. Levels outside 1 to 9, including
				// 0, keep 1, which means no discount.
				switch (vlevel) {
				case 1:
						result = 0.95f;
						break;
				case 2:
						result = 0.90f;
						break;
				case 3:
						result = 0.85f;
						break;
				case 4:
						result = 0.80f;
						break;
				case 5:
						result = 0.80f;
						break;
				case 6:
						result = 0.75f;
						break;
				case 7:
						result = 0.75f;
						break;
				case 8:
						result = 0.70f;
						break;
				case 9:
						result = 0.70f;
						break;
				default:
						break;
				}
				return result;
		}
		/// <summary>
		/// 计算强化后装备属性
		/// </summary>
		/// <returns>The equip increase.</returns>
		/// <param name="eq">装备</param>
		public static int[] getEquipIncrease (MDataEquip eq)
		{
				int[] increase = new int[4];
				// Level 16 with Att 30 gives 15 * 30 / 15 + 30 = 60, and level 1 keeps the base
				// values. For non-negative values these are the same numbers as getWeaponAdd's
				// (Level + 14) * stat / 15.
				increase [0] = ((eq.Level - 1) * eq.Att) / 15 + eq.Att;
				increase [1] = ((eq.Level - 1) * eq.Def) / 15 + eq.Def;
				increase [2] = ((eq.Level - 1) * eq.Hp) / 15 + eq.Hp;
				increase [3] = ((eq.Level - 1) * eq.Speed) / 15 + eq.Speed;
				return increase;
		}

		/// <summary>
		/// Same formula as the overload above, with the caller's level in place of eq.Level, so a
		/// target level can be previewed.
		/// </summary>
		public static int[] getEquipIncrease (MDataEquip eq,int level)
		{
				int[] increase = new int[4];
				increase [0] = ((level - 1) * eq.Att) / 15 + eq.Att;
				increase [1] = ((level - 1) * eq.Def) / 15 + eq.Def;
				increase [2] = ((level - 1) * eq.Hp) / 15 + eq.Hp;
				increase [3] = ((level - 1) * eq.Speed) / 15 + eq.Speed;
				return increase;
		}
		/// <summary>
		/// 获得装备锻化石id4excel
		/// </summary>
		/// <returns>The equip str prop identifier4excel.</returns>
		/// <param name="eq">装备</param>
		public static int getEquipStrPropId4excel (MDataEquip eq)
		{
				int result = 0;
				// The grade term maps grades 1, 2, 3, 4, 5 to 0, 1, 2, 2, 3, and the body term
				// maps bodies 1, 2, 3, 4 to 0, 2, 1, 2, then multiplies by 4. Grade 4 with body 3
				// gives 36 + 2 + 4 = 42.
				result = 36 + (eq.Grade > 3 ? eq.Grade - 2 : eq.Grade - 1) + (eq.Body > 2 ? 
						eq.Body - 2 : eq.Body > 1 ? 
						eq.Body : eq.Body - 1) * 4;
				return result;
		}
		/// <summary>
		/// 获得强化所需铜钱数目、强化石数目
		/// </summary>
		/// <returns>The str money.</returns>
		/// <param name="eq">Eq.</param>
		/// <param name="type">1为铜钱、2为强化石</param>
		public static int getstrMoney (MDataEquip eq, int type)
		{
				int result = 0;
				// Cost for reaching level n = Level + 1: type 1 is 120n and type 2 is 3n, each
				// plus the same factor times (n - 30)^2 when n passes 30. At Level 31 (n = 32)
				// that is 3840 + 480 = 4320 coins or 96 + 12 = 108 stones. Any other type returns
				// 0.
				if (type == 1) {
						if (eq.Level + 1 <= 30) {
								result = 120 * (eq.Level + 1);
						} else {
								result = 120 * (eq.Level + 1) + 120 * (eq.Level + 1 - 30) * (eq.Level + 1 - 30);
						}
				} else if (type == 2) {
						if (eq.Level + 1 <= 30) {
								result = 3 * (eq.Level + 1);
						} else {
								result = 3 * (eq.Level + 1) + 3 * (eq.Level + 1 - 30) * (eq.Level + 1 - 30);
						}
				}
				return result;
		}
}
