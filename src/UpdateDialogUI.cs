/*
 * Shows one line of a dialogue sequence with a speaker name and portrait, and steps through
 * adjacent entries of the player's dialogue list that share a group. An InitDiaElement overload
 * loads an entry, and the Headpic, Name and Dialogue setters push each value straight into the UI
 * labels and sprites. DiaClick either moves on to the next entry of the same group, or notifies
 * the event receiver and destroys the dialog object.
 */
using UnityEngine;

public class UpdateDialogUI : MonoBehaviour {
	public GameObject selfName;
	public GameObject npcName;
	public GameObject selfPic;
	public GameObject npcPic;
	public GameObject dialabel;
	public GameObject selfPicAll;
	public GameObject npcPicAll;

	public DialogElement diaele;

	public GameObject eventReceiver;
	public string callwhenfinished;
	private int id;
	private int group;
	private string  name;
	private int headpic;
	private string  dialogue;

	private string element;

	public string Element {
		get {
			return element;
		}
		set {
			element = value;
		}
	}

		// Use this for initialization
	void Start () {
	
	}
	
		// Update is called once per frame
	void Update () {
	
	}
		/// <summary>
		/// Looks at the entry at index id+1 of Bin_dialogues. If it is non-null and has the same
		/// Group, it replaces the shown entry, so a group is read as a run of consecutive ids. When
		/// the run ends, callwhenfinished is sent to eventReceiver with Element (an empty string if
		/// null), and then the dialog destroys itself.
		/// </summary>
		private void DiaClick(){
		if ((Player.GetInstance().Bin_dialogues.Count>id)&&
			(Player.GetInstance().Bin_dialogues[id+1]!=null)&&
			(Player.GetInstance().Bin_dialogues[id+1].Group==this.Group)) {
			diaele=new DialogElement(Player.GetInstance().Bin_dialogues[id+1]);
			InitDiaElement(diaele);
		} else {
			if((eventReceiver!=null)&&(!string.IsNullOrEmpty(callwhenfinished))){
				eventReceiver.SendMessage(callwhenfinished,element==null?string.Empty:element,SendMessageOptions.DontRequireReceiver);
			}
			GameObject.Destroy(this.gameObject);
		}
	}
		/// <summary>
		/// Inits the dia element.
		/// </summary>
		/// <param name="d">D.</param>
		public void InitDiaElement(DialogElement d,GameObject eventreceiver,string call){
		// Headpic must be set before Name, because the Name setter reads headpic to choose between
		// the NPC label and the player's own name.
		this.Id=d.Id;
		this.Group=d.Group;
		this.Headpic=d.Headpic;
		this.Name=d.Name;
		this.Dialogue=d.Dialogue;
		eventReceiver=eventreceiver;
		callwhenfinished=call;
	}

	public void InitDiaElement(DialogElement d,GameObject eventreceiver,string call,string value){
		this.Id=d.Id;
		this.Group=d.Group;
		this.Headpic=d.Headpic;
		this.Name=d.Name;
		this.Dialogue=d.Dialogue;
		eventReceiver=eventreceiver;
		callwhenfinished=call;
		this.Element=value;
	}

	public void InitDiaElement(DialogElement d){
		this.Id=d.Id;
		this.Group=d.Group;
		this.Headpic=d.Headpic;
		this.Name=d.Name;
		this.Dialogue=d.Dialogue;
	}

	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public int Group {
		get {
			return group;
		}
		set {
			group = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
			// A positive headpic means an NPC speaks. Otherwise the self label shows the player's
			// name, and the value passed in is only stored.
			if(headpic>0){
				npcName.GetComponent<UILabel>().text=value;
			}
			else{
				selfName.GetComponent<UILabel>().text=Player.GetInstance().Name;
			}
		}
	}

	public int Headpic {
		get {
			return headpic;
		}
		set {
			headpic = value;
			// Only one portrait group is left active. A positive value selects the NPC body sprite
			// named c_lbody_ plus the value; any other value shows the player's head sprite built
			// from Face.
			if(value>0){
				npcPic.GetComponent<UISprite>().spriteName="c_lbody_"+value;
				if(value==17){
					npcPic.transform.localRotation=Quaternion.Euler(0,180,0);
				}
				selfPicAll.SetActive(false);
				npcPicAll.SetActive(true);
			}else{
				selfPic.GetComponent<UISprite>().spriteName="head"+Player.GetInstance().Face;
				selfPicAll.SetActive(true);
				npcPicAll.SetActive(false); 
			}

		}
	}

	public string Dialogue {
		get {
			return dialogue;
		}
		set {
			dialogue = value;
			// The label gets a four-space prefix, while the getter returns the stored dialogue
			// without it.
			dialabel.GetComponent<UILabel>().text="    "+dialogue;
		}
	}
}
