/*
 * Builds CardPhoto, Card and Prop objects from SimpleJSON nodes and fills the rest from static
 * game tables. Each builder has two forms: the plain one parses every field with int.Parse and
 * throws on a missing or non-numeric value, while the 1 form mostly uses AsInt, which yields 0
 * instead. Card fields are completed by ITools.InitCard and each skill by ITools.InitSkill; Prop
 * fields are copied from Player's Bin_props entry for the prop's Id4excel.
 */
using UnityEngine;
using SimpleJSON;

public class JsonTools
{
	public static CardPhoto InitCardPhoto(JSONNode data){
		CardPhoto cardPhoto = new CardPhoto ();
		cardPhoto.Index = int.Parse (data["i"].Value);
		cardPhoto.State = int.Parse (data["s"].Value);
		return cardPhoto;
	}
	
	public static CardPhoto InitCardPhoto1(JSONNode data){
		CardPhoto cardPhoto = new CardPhoto ();
		// AsInt turns a missing key into 0 here, where InitCardPhoto would throw.
		cardPhoto.Index = data["i"].AsInt;
		cardPhoto.State = data["s"].AsInt;
		return cardPhoto;
	}

	public static Card InitCard(JSONNode data){
		Card card = new Card ();
		card.Id = int.Parse(data["id"].Value);
        //Id4excel卡牌ID表示脚本中的Id  Id卡牌ID表示数据库中的Id
		card.Id4excel = int.Parse(data["id4ex"].Value);
		card.Exp = int.Parse(data["exp"].Value);
		card.Level = int.Parse(data["lv"].Value);
		card.Inbornsavvy = int.Parse(data["insav"].Value);
		card.Extrasavvylv = int.Parse(data["exsav"].Value);
		card.Extrasavvyexp = int.Parse(data["savexp"].Value);
		card.Allsavvyremain = int.Parse(data["savh5"].Value);
		card.Health = int.Parse(data["hp"].Value);
		card.Attack = int.Parse(data["att"].Value);
		card.Defense = int.Parse(data["def"].Value);
		card.State = int.Parse(data["st"].Value);
		
		// Called after the server fields are set, keyed by Id4excel rather than the database Id.
		ITools.InitCard (card.Id4excel, card);
		
		// Six skill slots come from keys cl1..cl6 and sk1..sk6; with i 3 the slot reads cl3 and
		// sk3, and skills are appended in slot order.
		for (int i=1; i<=6; i++) {
			Skill tempSkill = new Skill();
			tempSkill.Closed = int.Parse(data["cl"+i].Value);
			tempSkill.Id = int.Parse(data["sk"+i].Value);
			ITools.InitSkill(tempSkill.Id,tempSkill);
            //向卡牌中添加技能
			card.skills.Add(tempSkill);
		}
		
		return card;
	}
	
	public static Card InitCard1(JSONNode data){
		Card card = new Card ();
		card.Id = data["id"].AsInt;
		card.Id4excel = data["id4ex"].AsInt;
		card.Exp = data["exp"].AsInt;
		card.Level = data["lv"].AsInt;
		card.Inbornsavvy = data["insav"].AsInt;
		card.Extrasavvylv = data["exsav"].AsInt;
		card.Extrasavvyexp = data["savexp"].AsInt;
		// savh5 and the skill fields still go through int.Parse in this form, so only they throw
		// on bad input.
		card.Allsavvyremain = int.Parse(data["savh5"].Value);
		card.Health = data["hp"].AsInt;
		card.Attack = data["att"].AsInt;
		card.Defense = data["def"].AsInt;
		card.State = data["st"].AsInt;
		
		ITools.InitCard (card.Id4excel, card);
		
		for (int i=1; i<=6; i++) {
			Skill tempSkill = new Skill();
			tempSkill.Closed = int.Parse(data["cl"+i].Value);
			tempSkill.Id = int.Parse(data["sk"+i].Value);
			ITools.InitSkill(tempSkill.Id,tempSkill);
			
			card.skills.Add(tempSkill);
		}
		
		return card;
	}
	
	public static Prop InitProp(JSONNode data){
		Prop prop = new Prop ();
		prop.Amount = int.Parse(data["am"].Value);
		prop.Pile = int.Parse(data["pile"].Value);
		prop.Id = int.Parse(data["id"].Value);
		prop.Id4excel = int.Parse(data["id4ex"].Value);
		prop.Level = int.Parse(data["lv"].Value);
		// bool.Parse accepts only True or False, in any case, and throws on anything else such as
		// 1.
		prop.Unlocktoday = bool.Parse(data["ultday"].Value);
		// le5lo feeds both Remainunlock and Le5lo.
		prop.Remainunlock = int.Parse(data["le5lo"].Value);
		prop.Element = string.Empty;
		prop.State = int.Parse(data["st"].Value);
		prop.Unl = int.Parse (data ["unl"].Value);
		prop.Le5lo = int.Parse (data ["le5lo"].Value);
		
		// When the table entry is null, the table-derived fields keep whatever the Prop
		// constructor set.
		PropBin propBin = Player.GetInstance().Bin_props[prop.Id4excel];
		if (propBin != null) {
			prop.Order = propBin.Order;
			prop.Type = propBin.Type;
			prop.Resource = propBin.Resource;
			prop.Name = propBin.Name;
			prop.Sellprice = propBin.Sellprice;
			prop.Intro = propBin.Introductions;
			prop.Grade = propBin.Grade;
			prop.Body = propBin.Body;
			prop.Use = propBin.Use;
			// Somedata is parsed only when it holds one value: 5 becomes 5, while 1,2 or an empty
			// string leaves prop.Somedata untouched.
			if(!propBin.Somedata.Equals(string.Empty)){
				if(!propBin.Somedata.Contains(",")){
					prop.Somedata = int.Parse(propBin.Somedata);
				}
			}
		}
		// Type 2 props also read the bh, ba, bd and bs stats, and their Body is replaced with the
		// Somedata number.
		if (prop.Type == 2) {
			prop.Hp = int.Parse(data["bh"].Value);
			prop.Att = int.Parse(data["ba"].Value);
			prop.Def = int.Parse(data["bd"].Value);
			prop.Speed = int.Parse(data["bs"].Value);
			prop.Body = prop.Somedata;
		}
		
		return prop;
	}
	
	public static Prop InitProp1(JSONNode data){
		Prop prop = new Prop ();
		prop.Amount = data["am"].AsInt;
		prop.Pile = data["pile"].AsInt;
		prop.Id = data["id"].AsInt;
		prop.Id4excel = data["id4ex"].AsInt;
		prop.Level = data["lv"].AsInt;
		prop.Unlocktoday = bool.Parse(data["ultday"].Value);
		prop.Remainunlock = data["le5lo"].AsInt;
		prop.Element = string.Empty;
		prop.State = data["st"].AsInt;
		prop.Unl = data["unl"].AsInt;
		prop.Le5lo = data["le5lo"].AsInt;
		
		PropBin propBin = Player.GetInstance().Bin_props[prop.Id4excel];
		if (propBin != null) {
			prop.Order = propBin.Order;
			prop.Type = propBin.Type;
			prop.Resource = propBin.Resource;
			prop.Name = propBin.Name;
			prop.Sellprice = propBin.Sellprice;
			prop.Intro = propBin.Introductions;
			prop.Grade = propBin.Grade;
			prop.Body = propBin.Body;
			prop.Use = propBin.Use;
			if(!propBin.Somedata.Equals(string.Empty)){
				if(!propBin.Somedata.Contains(",")){
					prop.Somedata = int.Parse(propBin.Somedata);
				}
			}
		}
		if (prop.Type == 2) {
			prop.Hp = int.Parse(data["bh"].Value);
			prop.Att = int.Parse(data["ba"].Value);
			prop.Def = int.Parse(data["bd"].Value);
			prop.Speed = int.Parse(data["bs"].Value);
			prop.Body = prop.Somedata;
		}
		
		return prop;
	}
}
