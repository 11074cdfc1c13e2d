/*
 * Shows a chosen card beside the form it would evolve into, sends the evolution request to the
 * server, and applies the result to the player's cards once a particle effect has finished.
 * init_card fills both panels and asks the server for the evolved stats when the card is eligible.
 * jhsendserver then tries an evolution paid with a material item, and on reply "5" names
 * moneyEvolution to a confirm dialog. A successful reply is kept in data with type and isjh set,
 * and the effect is started; Update polls RH1Success, which swaps the card, charges the item or
 * currency, refreshes the views and clears isjh. cardshow1 must be set by init_card before either
 * request runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

public class CardEvolution : MonoBehaviour
{
	public GameObject cd_main;
	public GameObject All_main;
	public GameObject cf_main;
	public GameObject fathermain;
	public GameObject fuse1;							//卡牌展示1
	public GameObject fuse2;							//卡牌展示2
	public GameObject lv1, hp1, att1, def1;				//卡牌1展示等级
	public GameObject lv2, hp2, att2, def2;				//卡牌2展示等级
	public GameObject font1, font2, font3, font4, font5, font6;
	public GameObject btEvolution;							//按钮
	/// <summary>
	/// cardshow1 is the card being evolved and is replaced by the evolved card after success;
	/// cardshow2 is a fresh preview built from the server's reply each time init_card runs.
	/// </summary>
	public Card cardshow1, cardshow2;
	public bool isselect;
	public GameObject ScrollView;
	private Card card;
	public GameObject MainFurnace;
	public GameObject SystemDialog;

	//材料特效
	private GameObject Jinhua;

	//粒子动画
	private GameObject LiZiOpen;
	/// <summary>
	/// LiZi holds the last spawned effect so PlayJinhua can destroy it before spawning another;
	/// LiZiOpen is that effect's emitter object and is what RH1Success waits on.
	/// </summary>
	private GameObject LiZi;

	/// <summary>
	/// isjh marks a successful reply not yet applied, type records which request produced it (1
	/// material, 2 currency), and data holds that parsed reply for RH1Success.
	/// </summary>
	private bool isjh;
	private int type;
	private JSONNode data;
	
	//音效
	public AudioClip soundS;								//进化成功
	public AudioClip soundE;								//进化失败

	public GameObject carddataupdate;

	public GameObject effectfont;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The evolution result is applied by polling here, because the request coroutines only
		// start the effect and never update the player's cards themselves.
		RH1Success();
	}

	
	/// <summary>
	/// There are three outcomes: Evolution 0 shows a cannot-evolve text; Level at or above
	/// Evolutionlevel fetches and shows the evolved card; otherwise the required level is shown.
	/// For example, Level 20 with Evolutionlevel 30 takes the last branch and appends 30 to the
	/// message.
	/// </summary>
	public IEnumerator init_card (Card card)
	{
		cardshow2=new Card();
		gameObject.SetActive (true);
		cardshow1 = card;
		fuse1.GetComponent<SmallCard> ().InitCard (cardshow1);
		hp1.GetComponent<UILabel>().text = ""+cardshow1.Health;
		att1.GetComponent<UILabel>().text = ""+cardshow1.Attack;
		def1.GetComponent<UILabel>().text = ""+cardshow1.Defense;
		lv1.GetComponent<UILabel>().text = ""+cardshow1.Level;

		if (cardshow1.Evolution == 0) {
			isjh =false;
			hp2.GetComponent<UILabel>().text = "";
			att2.GetComponent<UILabel>().text = "";
			def2.GetComponent<UILabel>().text = "";
			lv2.GetComponent<UILabel>().text = "";
			fuse2.SetActive (false);
			font1.SetActive (false);
			font2.SetActive (false);
			font3.SetActive (false);
			font4.SetActive (false);
			font5.SetActive (false);
			font6.SetActive (true);
			font6.GetComponent<UILabel>().text = Strings.CardManager_Evolution1;
			btEvolution.SetActive (false);
		} else if (cardshow1.Level >= cardshow1.Evolutionlevel) {
			Dictionary<string ,string> dic = new Dictionary<string ,string>();
			dic.Add ("id4card",""+cardshow1.Id);
			// The reply is read from the shared HttpRespone.respone only after the POST coroutine
			// has finished, so this order must stay.
			yield return StartCoroutine(HttpRequest.POST(URL.URL_VIEWVOCARD1,dic));
			JSONNode setunlock_data = JSONNode.Parse(HttpRespone.respone.text);
			if (setunlock_data["body"]["res"].Value.Equals("0")) {
				// The fields are parsed with int.Parse, so the reply must carry numeric strings or
				// this throws and the coroutine stops.
				cardshow2.Id4excel=int.Parse(setunlock_data["body"]["card"]["id4ex"].Value);
				cardshow2.Inbornsavvy=int.Parse(setunlock_data["body"]["card"]["insav"].Value);
				cardshow2.Extrasavvylv=int.Parse(setunlock_data["body"]["card"]["exsav"].Value);
				cardshow2.Allsavvyremain=int.Parse(setunlock_data["body"]["card"]["savh5"].Value);
				cardshow2.Health=int.Parse(setunlock_data["body"]["card"]["hp"].Value);
				cardshow2.Attack=int.Parse(setunlock_data["body"]["card"]["att"].Value);
				cardshow2.Defense=int.Parse(setunlock_data["body"]["card"]["def"].Value);
				// The preview keeps the current level; its star and name come from the Bin_cards
				// table, keyed by the excel id the server returned.
				cardshow2.Level=cardshow1.Level;
				cardshow2.Star=Player.GetInstance().Bin_cards[cardshow2.Id4excel].Star;
				cardshow2.Name=Player.GetInstance().Bin_cards[cardshow2.Id4excel].Name;
				fuse2.GetComponent<SmallCard> ().InitCard (cardshow2);
				fuse2.SetActive (true);
				hp2.GetComponent<UILabel>().text = ""+cardshow2.Health;
				att2.GetComponent<UILabel>().text = ""+cardshow2.Attack;
				def2.GetComponent<UILabel>().text = ""+cardshow2.Defense;
				lv2.GetComponent<UILabel>().text = ""+cardshow1.Level;
				btEvolution.SetActive(true);
				fuse2.SetActive (true);
				font1.SetActive(true);
				font2.SetActive(true);
				font3.SetActive(true);
				font4.SetActive(true);
				font5.SetActive(true);
				font6.SetActive(false);
				font1.GetComponent<UILabel>().text = Strings.CardManager_Evolution5+Player.GetInstance().Bin_cards[cardshow1.Id4excel].Name+Strings.CardManager_Evolution6;
				font3.GetComponent<UILabel>().text = Strings.CardManager_Evolution5+Player.GetInstance().Bin_cards[cardshow2.Id4excel].Name+Strings.CardManager_Evolution6;
				string itemname = "";int item = 0;
				// The material tier follows the target's star: 1–2 uses JHCARD1, 3–4 uses JHCARD2
				// and 5 uses JHCARD3. Any other star leaves item at 0 and the name empty.
				switch (Player.GetInstance().Bin_cards[cardshow1.Evolutiontarget].Star) 
				{
				case 1:
				case 2:
					item = Package.GetInstance().GetProp4excelId(Define.JHCARD1);
					itemname = Strings.CardManager_Evolution2;
					break;
				case 3:
				case 4:
					item = Package.GetInstance().GetProp4excelId(Define.JHCARD2);
					itemname = Strings.CardManager_Evolution3;
					break;
				case 5:
					item = Package.GetInstance().GetProp4excelId(Define.JHCARD3);
					itemname = Strings.CardManager_Evolution4;
					break;
				}

				// This is shown as "1/N", where N is what Package returns for that prop id; the 1
				// matches the single item RH1Success subtracts.
				font4.GetComponent<UILabel>().text = Strings.CardManager_Evolution7+"1/"+item+Strings.CardManager_Evolution8;
				font5.GetComponent<UILabel>().text = itemname;
			} else {
				// Any reply other than "0" shows the Att2 dialog and leaves the panels as the
				// previous call set them.
				Dialog.ShowContinueDialog(Strings.CardManager_Att2,MainFurnace,SystemDialog,true);
			}
		}else{
			hp2.GetComponent<UILabel>().text = "";
			att2.GetComponent<UILabel>().text = "";
			def2.GetComponent<UILabel>().text = "";
			lv2.GetComponent<UILabel>().text = "";
			fuse2.SetActive (false);
			font1.SetActive(false);
			font2.SetActive(false);
			font3.SetActive(false);
			font4.SetActive(false);
			font5.SetActive(false);
			font6.SetActive(true);
			font6.GetComponent<UILabel>().text = Strings.CardManager_Evolution15+cardshow1.Evolutionlevel;
			btEvolution.SetActive(false);
		}
	}

	
		
	
	//关闭当前界面
	private void closeEvolution(){
		ITools.openBoxCollider(fathermain);
		ITools.openBoxCollider(All_main);
		cf_main.SetActive(false);
	}
	
	/// <summary>
	/// The prefab is parented under this panel at a fixed local offset; LiZiOpen is taken from the
	/// child that carries the ParticleEmitter.
	/// </summary>
	private void PlayJinhua ()
	{
		if (LiZi != null) {
			Destroy(LiZi);
		}
		GameObject obj = Resources.Load("Perfabs/particleother/jinhua") as GameObject;
		Jinhua = Instantiate(obj) as GameObject;
		Jinhua.transform.parent = gameObject.transform;
		Jinhua.transform.localPosition = new Vector3(-95,75,-100);
		Jinhua.transform.localScale = new Vector3(1,1,1);
		Jinhua.name = "jinhua";
		LiZi = Jinhua;
		LiZiOpen = Jinhua.GetComponentInChildren<ParticleEmitter>().gameObject;
	}
	
	//合成成功后进行的操作
	private void RH1Success ()
	{
		
		// LiZiOpen == null relies on Unity reporting a destroyed object as null, so the result is
		// applied only after the emitter object is gone. isjh is cleared at the end so this body
		// runs once per reply.
		if(Jinhua!=null && LiZiOpen ==null && data!=null && isjh){
			if(type==1){
				// Removes the pre-evolution card by the id in cardbefore, then adds the card built
				// from cardafter.
				for (int i=0; i<Player.GetInstance().cards.Count; i++) {
					if(Player.GetInstance().cards.ElementAt(i).Id==int.Parse(data["body"]["cardbefore"]["id"].Value))
					{
						Player.GetInstance().cards.Remove(Player.GetInstance().cards.ElementAt(i));
					}
				}
				Player.GetInstance().cards.Add(JsonTools.InitCard(data["body"]["cardafter"]));
				// The star tiers match those in init_card, so the item deducted is the one shown
				// as required.
				switch (Player.GetInstance().Bin_cards[cardshow1.Evolutiontarget].Star) 
				{
				case 1:
				case 2:
					Package.GetInstance().SubProp(ITools.getPropByID(Define.JHCARD1),1);
					break;
				case 3:
				case 4:
					Package.GetInstance().SubProp(ITools.getPropByID(Define.JHCARD2),1);
					break;
				case 5:
					Package.GetInstance().SubProp(ITools.getPropByID(Define.JHCARD3),1);
					break;
				}	
				// cardshow1 is re-pointed at the newly added card so the refreshed views show the
				// evolved card.
				for (int i=0; i<Player.GetInstance().cards.Count; i++) {
					if(Player.GetInstance().cards.ElementAt(i).Id==int.Parse(data["body"]["cardafter"]["id"].Value))
					{
						cardshow1=Player.GetInstance().cards.ElementAt(i);
					}
				}
				cd_main.GetComponent<CardDataShow>().init_card(cardshow1);
			}else if(type==2){
				int price=0,currency=0;
				for (int i=0; i<Player.GetInstance().cards.Count; i++) {
					if(Player.GetInstance().cards.ElementAt(i).Id==int.Parse(data["body"]["cardbefore"]["id"].Value))
					{
						Player.GetInstance().cards.Remove(Player.GetInstance().cards.ElementAt(i));
					}
				}
				Player.GetInstance().cards.Add(JsonTools.InitCard(data["body"]["cardafter"]));
				// Prices come from Bin_prices entries 64, 65 and 66 for stars 1–2, 3–4 and 5, the
				// same entries jhsendserver quotes.
				switch (Player.GetInstance().Bin_cards[cardshow1.Evolutiontarget].Star) 
				{
				case 1:
				case 2:
					price = Player.GetInstance().Bin_prices[64].Price;
					currency=Player.GetInstance().Bin_prices[64].Currency;
					break;
				case 3:
				case 4:
					price = Player.GetInstance().Bin_prices[65].Price;
					currency=Player.GetInstance().Bin_prices[65].Currency;
					break;
				case 5:
					price = Player.GetInstance().Bin_prices[66].Price;
					currency=Player.GetInstance().Bin_prices[66].Currency;
					break;
				}			
				// Currency 1 charges Gold and currency 2 charges Vcoin. A charge larger than the
				// balance sets it to 0, so with a price of 500 and Gold of 300, Gold becomes 0. A
				// zero price or currency charges nothing.
				if(price!=0 && currency!=0){
					if(currency==1){
						if(price<=Player.GetInstance().Gold){
							Player.GetInstance().Gold=Player.GetInstance().Gold-price;
						}else{
							Player.GetInstance().Gold=0;
						}
					}else if(currency==2){
						if(price<=Player.GetInstance().Vcoin){
							Player.GetInstance().Vcoin=Player.GetInstance().Vcoin-price;
						}else{
							Player.GetInstance().Vcoin=0;
						}
					}
				}
				for (int i=0; i<Player.GetInstance().cards.Count; i++) {
					if(Player.GetInstance().cards.ElementAt(i).Id==int.Parse(data["body"]["cardafter"]["id"].Value))
					{
						cardshow1=Player.GetInstance().cards.ElementAt(i);
					}
				}
			}
			// For type 1 this repeats the call already made inside that branch.
			cd_main.GetComponent<CardDataShow>().init_card(cardshow1);
			// Re-running init_card on the evolved card rebuilds the panel and fetches the next
			// evolution preview if the new card qualifies.
			StartCoroutine(init_card(cardshow1));
			effectfont.SetActive(true);
			effectfont.GetComponent<effectfont>().init_effectfont(7);
			isjh=false;
			NGUITools.PlaySound(soundS,ITools.setSelfVol());}
		// This refresh runs every frame, outside the success guard.
		All_main.GetComponent<UpdateConfigSceneControl>().freshMoney();
	}

	//进化卡牌
	public IEnumerator jhsendserver ()
	{
		
		// Requests a type "1" evolution. Reply "0" starts the effect and leaves the rest to
		// RH1Success; "1" and "3" show their dialogs; "5" opens a confirm dialog that quotes the
		// price and names moneyEvolution for this gameObject; any other reply shows Att3.
		Dictionary<string, string> dic = new Dictionary<string, string> ();
		dic.Add ("id4card",""+cardshow1.Id);
		dic.Add ("type","1");
		yield return StartCoroutine(HttpRequest.POST(URL.URL_EVOLUTECARD1,dic));

		data = JSONNode.Parse(HttpRespone.respone.text);
		if (data["body"]["res"].Value.Equals("0")) {
			type=1;
			isjh=true;
			PlayJinhua();
		} else if(data["body"]["res"].Value.Equals("1")){
			Dialog.ShowContinueDialog(Strings.CardManager_Evolution12,MainFurnace,SystemDialog);
		} else if(data["body"]["res"].Value.Equals("5")){
			switch (Player.GetInstance().Bin_cards[cardshow1.Evolutiontarget].Star) 
			{
			case 1:
			case 2:
				Dialog.ShowConfirmDialog(Strings.CardManager_Evolution9,Strings.CardManager_Evolution10+""+Player.GetInstance().Bin_prices[64].Price,gameObject,"moneyEvolution",MainFurnace,SystemDialog);
				break;
			case 3:
			case 4:
				Dialog.ShowConfirmDialog(Strings.CardManager_Evolution9,Strings.CardManager_Evolution10+""+Player.GetInstance().Bin_prices[65].Price,gameObject,"moneyEvolution",MainFurnace,SystemDialog);
				break;
			case 5:
				// Star 5 uses Evolution11 as the price text instead of Evolution10.
				Dialog.ShowConfirmDialog(Strings.CardManager_Evolution9,Strings.CardManager_Evolution11+""+Player.GetInstance().Bin_prices[66].Price,gameObject,"moneyEvolution",MainFurnace,SystemDialog);
				break;
			}


		}else if(data["body"]["res"].Value.Equals("3")){
			Dialog.ShowContinueDialog(Strings.CardManager_Att2,MainFurnace,SystemDialog,true);
		} else {
			Dialog.ShowContinueDialog(Strings.CardManager_Att3,MainFurnace,SystemDialog);
		}
		// This runs on every reply, and after a success cardshow1 is still the old card here,
		// since the swap happens later in RH1Success.
		carddataupdate.GetComponent<CardDataShow>().init_card(cardshow1);
	}

	//缺少材料金币升级
		private	IEnumerator moneyEvolution ()
	{
		// Sends the same request as jhsendserver but with type "2". Nothing in this class calls
		// it; it is only named to the confirm dialog. Its replies map to their own dialogs, and a
		// "0" sets type 2 so RH1Success charges currency instead of an item.
		Dictionary<string, string> dic = new Dictionary<string, string> ();
		dic.Add ("id4card",""+cardshow1.Id);
		dic.Add ("type","2");
		yield return StartCoroutine(HttpRequest.POST(URL.URL_EVOLUTECARD1,dic));
		
		data = JSONNode.Parse(HttpRespone.respone.text);
		if (data["body"]["res"].Value.Equals("0")) {
			type=2;
			isjh=true;
			PlayJinhua();
		} else if(data["body"]["res"].Value.Equals("1")){
			Dialog.ShowContinueDialog(Strings.CardManager_Evolution13,MainFurnace,SystemDialog);
		} else if(data["body"]["res"].Value.Equals("5")){
			Dialog.ShowContinueDialog(Strings.CardManager_Evolution14,MainFurnace,SystemDialog);
		}else if(data["body"]["res"].Value.Equals("3")){
			Dialog.ShowContinueDialog(Strings.CardManager_Att2,MainFurnace,SystemDialog,true);
		} else {
			Dialog.ShowContinueDialog(Strings.CardManager_Att3,MainFurnace,SystemDialog);
		}
		carddataupdate.GetComponent<CardDataShow>().init_card(cardshow1);
	}
	
}
