/*
 * Builds and filters a horizontal pick list of cards or props, and also serves as the click
 * handler on each entry it creates. A container instance rebuilds its children in initListlist
 * from the Player's cards (type 0 or 1) or from prop lists (type 10, 11 or 12). Each spawned node
 * gets its own CardScrollView holding copies of the container's scene references and its own card
 * or prop. A click on a node then routes the choice to the right screen by type and hides the
 * list. StarType holds one on/off filter per star or grade from 1 to 6; the select methods toggle
 * a filter and rebuild the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CardScrollView : MonoBehaviour {

	public GameObject All_main;
	public GameObject panelobject;
	public GameObject ScrollView_main;
	public GameObject ListNode;
	public GameObject fathermain;
	public GameObject fatherlogic;
	public GameObject MainFurnace;
	public GameObject togter_main;
	public GameObject font1;
	public GameObject font2;
	public GameObject back1;
	public GameObject back2;
	public List<GameObject> cards;
	/// <summary>
	/// Set to all true in Start, StartOk and initListNode, but never read in this class.
	/// </summary>
	public bool[] FiveType;
	/// <summary>
	/// Filter indexed by star or grade minus one; the select methods can change indexes 0 to 4
	/// only, so index 5 stays true.
	/// </summary>
	public bool[] StarType;
	/// <summary>
	/// Selects the list source and the click behaviour: 0 and 1 list cards, 10 and 12 list seal
	/// props, 11 lists skill books.
	/// </summary>
	public int type;
	/// <summary>
	/// On the container this card is left out of the list and gives the element and skills that
	/// type 11 checks against; on a node it is the card passed on when the node is clicked.
	/// </summary>
	public Card card;
	public Prop props;
	/// <summary>
	/// Spawned nodes get false; nothing in this class reads it.
	/// </summary>
	public bool isStart;
	public GameObject money;
	public int moneysum;
	public GameObject moneykuang;
	public GameObject moneykuang2;
	public GameObject moneylab;
	public GameObject button;
	/// <summary>
	/// Read only by type 11: 3 to 5 lets grade 1 books through, 6 lets grade 2 books through, and
	/// any other value lists nothing.
	/// </summary>
	public int select;
	public Skill skill;
	public GameObject selectbt1;
	public GameObject selectbt2;
	public GameObject selectbt3;
	public GameObject selectbt4;
	public GameObject selectbt5;
	public GameObject selectbt11;
	public GameObject selectbt22;
	public GameObject selectbt33;
	public GameObject selectbt44;
	public GameObject selectbt55;
	public GameObject cd_CardWithInfo;

	// Use this for initialization
	public void Start () {
        // Arrays assigned from outside or the Inspector are kept and only reset to true. One with
        // fewer than six slots throws in the loop below.
        if (FiveType == null)
            FiveType = new bool[6];
        if (StarType == null)
            StarType = new bool[6];
        for (int i = 0; i < 6;i++)
		{
			FiveType[i] = true;
			StarType[i] = true;
		}
		// Each pair of checkbox sets (1 to 5 and 11 to 55) mirrors filters 0 to 4, so the boxes
		// match the all-on state.
		if(selectbt1 != null)
		{
                selectbt1.GetComponent<UICheckbox>().isChecked = StarType[0];
		}
		 if(selectbt2 != null)
		{
                selectbt2.GetComponent<UICheckbox>().isChecked = StarType[1];
		}
		 if(selectbt3 != null)
		{
                selectbt3.GetComponent<UICheckbox>().isChecked = StarType[2];
		}
		 if(selectbt4 != null)
		{
                selectbt4.GetComponent<UICheckbox>().isChecked = StarType[3];
		}
		 if(selectbt5 != null)
		{
                selectbt5.GetComponent<UICheckbox>().isChecked = StarType[4];
		}
		 if(selectbt11 != null)
		{
                selectbt11.GetComponent<UICheckbox>().isChecked = StarType[0];
		}
		 if(selectbt22 != null)
		{
                selectbt22.GetComponent<UICheckbox>().isChecked = StarType[1];
		}
		 if(selectbt33 != null)
		{
                selectbt33.GetComponent<UICheckbox>().isChecked = StarType[2];
		}
		 if(selectbt44 != null)
		{
                selectbt44.GetComponent<UICheckbox>().isChecked = StarType[3];
		}
		 if(selectbt55 != null)
		{
                selectbt55.GetComponent<UICheckbox>().isChecked = StarType[4];
		}
	}

    /// <summary>
    /// Same reset as Start, except that the arrays are always replaced, even when they already
    /// exist.
    /// </summary>
    public void StartOk()
    {
        FiveType = new bool[6];
        StarType = new bool[6];
        for (int i = 0; i < 6; i++)
        {
            FiveType[i] = true;
            StarType[i] = true;
        }
        if (selectbt1 != null)
        {
                selectbt1.GetComponent<UICheckbox>().isChecked = StarType[0];
        }
        if (selectbt2 != null)
        {
                selectbt2.GetComponent<UICheckbox>().isChecked = StarType[1];
        }
        if (selectbt3 != null)
        {
                selectbt3.GetComponent<UICheckbox>().isChecked = StarType[2];
        }
        if (selectbt4 != null)
        {
                selectbt4.GetComponent<UICheckbox>().isChecked = StarType[3];
        }
        if (selectbt5 != null)
        {
                selectbt5.GetComponent<UICheckbox>().isChecked = StarType[4];
        }
        if (selectbt11 != null)
        {
                selectbt11.GetComponent<UICheckbox>().isChecked = StarType[0];
        }
        if (selectbt22 != null)
        {
                selectbt22.GetComponent<UICheckbox>().isChecked = StarType[1];
        }
        if (selectbt33 != null)
        {
                selectbt33.GetComponent<UICheckbox>().isChecked = StarType[2];
        }
        if (selectbt44 != null)
        {
                selectbt44.GetComponent<UICheckbox>().isChecked = StarType[3];
        }
        if (selectbt55 != null)
        {
                selectbt55.GetComponent<UICheckbox>().isChecked = StarType[4];
        }
    }
	
	// Update is called once per frame
	void Update () {

        // Each frame turns every listed node's BoxCollider back on, so nodes become clickable
        // again when other code switches them off.
        if (cards != null)
        {
            for (int i = 0; i < cards.Count;i++)
            {
                if(cards.ElementAt(i).GetComponent<BoxCollider>().enabled == false)
                {
                    cards.ElementAt(i).GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
	}
	
	/// <summary>
	/// Needs StarType and FiveType to exist already, through Start or StartOk. It opens colliders
	/// under this object, clears every filter back to on, syncs the checkboxes, then rebuilds.
	/// </summary>
	public void initListNode()
	{
		ITools.openBoxCollider(this.gameObject);
		for (int i = 0; i < 6;i++)
		{
			FiveType[i] = true;
			StarType[i] = true;
		}
		if(selectbt1 != null)
		{
                selectbt1.GetComponent<UICheckbox>().isChecked = StarType[0];
		}
		 if(selectbt2 != null)
		{
                selectbt2.GetComponent<UICheckbox>().isChecked = StarType[1];
		}
		 if(selectbt3 != null)
		{
                selectbt3.GetComponent<UICheckbox>().isChecked = StarType[2];
		}
		 if(selectbt4 != null)
		{
                selectbt4.GetComponent<UICheckbox>().isChecked = StarType[3];
		}
		 if(selectbt5 != null)
		{
                selectbt5.GetComponent<UICheckbox>().isChecked = StarType[4];
		}
		 if(selectbt11 != null)
		{
                selectbt11.GetComponent<UICheckbox>().isChecked = StarType[0];
		}
		 if(selectbt22 != null)
		{
                selectbt22.GetComponent<UICheckbox>().isChecked = StarType[1];
		}
		 if(selectbt33 != null)
		{
                selectbt33.GetComponent<UICheckbox>().isChecked = StarType[2];
		}
		 if(selectbt44 != null)
		{
                selectbt44.GetComponent<UICheckbox>().isChecked = StarType[3];
		}
		 if(selectbt55 != null)
		{
                selectbt55.GetComponent<UICheckbox>().isChecked = StarType[4];
		}

		initListlist ();
	}

	/// <summary>
	/// Full rebuild: it destroys the old nodes, spawns new ones for the current type and filters,
	/// then lays out and recenters the grid. Node x positions and names use the source index, so
	/// filtered entries leave gaps until UIGrid repositions.
	/// </summary>
	public void initListlist()
	{
		moneysum = 0;
		if(cards == null)
		{
			cards = new List<GameObject>();
		}
		foreach(GameObject temp in cards)
		{
			if(temp != null)
			{
				// Destroy only takes effect at the end of the frame, so the node is moved under
				// panelobject first to take it out of this object's children before the grid lays
				// them out again.
				temp.transform.parent = this.panelobject.transform;
				Destroy(temp);
			}
		}
		cards.Clear();
		if(type == 1 || type == 0)
		{
			back1.SetActive(true);
			back2.SetActive(false);
			GameObject pfsNode = Resources.Load("Perfabs/CardWithInfo") as GameObject;
			// Walks the cards in Compare's order, lowest star first and then lowest Id.
			int[] src = Compare(Player.GetInstance().cards);
			for(int i = 0;i < src.Length ;i++)
			{
				if(src[i] < 0 || src[i] >= Player.GetInstance().cards.Count)
				{
					// Break, not continue: the first bad index or null card ends the list, and
					// later cards are not shown.
					break;
				}
				if(Player.GetInstance().cards.ElementAt(src[i]) == null)
				{
					break;
				}
                // Type 1 takes only cards whose State is 0; type 0 takes every card.
                if ((type == 1 && Player.GetInstance().cards.ElementAt(src[i]).State == 0) || type == 0)
                {
                    // Leaves out any card with the same Id as this container's card, and any card
                    // whose star filter is off.
                    if (Player.GetInstance().cards.ElementAt(src[i]).Id != card.Id && isScreen(Player.GetInstance().cards.ElementAt(src[i])))
                    {
                        GameObject m_listnode = Instantiate(pfsNode) as GameObject;
                        m_listnode.transform.parent = this.gameObject.transform;
                        m_listnode.GetComponent<UpdateCardWithInfo>().InitCard(Player.GetInstance().cards.ElementAt(src[i]));
                        m_listnode.name = "node" + (i + 1);
                        m_listnode.GetComponent<UpdateCardWithInfo>().window = panelobject;
                        m_listnode.GetComponent<UpdateCardWithInfo>().scene = MainFurnace;
                        m_listnode.GetComponent<UpdateCardWithInfo>().isOnChick = false;
                        // The node's own CardScrollView copies the references its OnClick and
                        // closeScrollView use.
                        CardScrollView cs = m_listnode.AddComponent<CardScrollView>();
                        cs.isStart = false;
                        cs.card = Player.GetInstance().cards.ElementAt(src[i]);
                        cs.ScrollView_main = this.ScrollView_main;
                        cs.togter_main = this.togter_main;
                        cs.fathermain = this.fathermain;
                        cs.type = type;
                        cs.fatherlogic = this.fatherlogic;
                        cs.ListNode = this.ListNode;
                        cs.All_main = this.All_main;
                        cs.cd_CardWithInfo = cd_CardWithInfo;
                        // Lets drags on a node move the shared draggable panel.
                        DragPanelContents dgPanel = m_listnode.AddComponent<DragPanelContents>();
                        dgPanel.draggablePanel = panelobject.GetComponent<UIDraggablePanel>();
                        m_listnode.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                        m_listnode.transform.localPosition = new Vector3(i * 160, 0, 0);
                        cards.Add((GameObject)m_listnode);
                    }
                }
			}
		}
		else if(type == 10 || type == 11 || type == 12)
		{
			if(type == 10)
			{
				back1.SetActive(false);
				back2.SetActive(true);
				font1.SetActive(false);
				font2.SetActive(true);
				money.SetActive(true);
				moneykuang.SetActive(true);
				moneykuang2.SetActive(true);
				moneylab.SetActive(true);
				button.SetActive(true);
				// Type 10 clears the money label; moneysum was already reset to 0 above.
				moneylab.GetComponent<UILabel>().text = string.Empty ;
			}
			if(type == 11)
			{
				back1.SetActive(false);
				back2.SetActive(true);
				font2.SetActive(false);
				font1.SetActive(true);
				money.SetActive(false);
				moneykuang.SetActive(false);
				moneykuang2.SetActive(false);
				moneylab.SetActive(false);
				button.SetActive(true);
			}
			// Type 12 only turns on back2 and font2 and leaves the other widgets as they are.
			if(type == 12)
			{
				back2.SetActive(true);
				font2.SetActive(true);
			}
			if(type == 10 || type == 12)
			{
				GameObject pfsNode = Resources.Load("Perfabs/prop_seal") as GameObject;
				List<Prop> props = ITools.getAllPropSealNOCao();
				for(int i = 0;i <props.Count ;i++)
				{
		        	// In this branch type is always 10 or 12, so the test comes down to
		        	// isScreenProp alone.
		        	if(type == 10 && isScreenProp(props.ElementAt(i)) || type == 12 && isScreenProp(props.ElementAt(i)))
					{
		        		GameObject m_listnode = Instantiate(pfsNode) as GameObject;
		        		m_listnode.transform.parent = this.gameObject.transform;
		        		m_listnode.GetComponent<PropSeal>().prop = props.ElementAt(i);
						m_listnode.GetComponent<PropSeal>().scrollview = ListNode;
		        		m_listnode.name = "node" + (i + 1);
						CardScrollView cs = m_listnode.AddComponent<CardScrollView>();
						cs.isStart = false;
						cs.props = props.ElementAt(i);
						cs.ScrollView_main = this.ScrollView_main;
						cs.togter_main = this.togter_main;
						cs.fathermain = this.fathermain;
						cs.type = type;
						cs.ListNode = this.ListNode;
						cs.moneylab = this.moneylab;
						cs.money = this.money;
						cs.moneykuang = this.moneykuang;
						cs.fatherlogic = this.fatherlogic;
						cs.All_main = this.All_main;
						cs.cd_CardWithInfo = cd_CardWithInfo;
		        		DragPanelContents dgPanel = m_listnode.AddComponent<DragPanelContents>();
		        		dgPanel.draggablePanel = panelobject.GetComponent<UIDraggablePanel>();
		        		m_listnode.transform.localPosition = new Vector3(i * 160,0,0);
						m_listnode.transform.localScale = new Vector3(1,1,1);
		        		cards.Add((GameObject)m_listnode);
					}
				}
			}
			else if(type == 11)
			{
				GameObject pfsNode = Resources.Load("Perfabs/small_prop_skill") as GameObject;
				List<Prop> props = ITools.getAllPropBook();
				bool isAdd = false;
				// The book lists ignore the star filters; only select, element and the card's
				// current skills decide what appears.
				int t = select;
				for(int i = 0;i <props.Count ;i++)
				{
					// Somedata is used as the key of the book's skill in Bin_skills.
					SkillBin temp = Player.GetInstance().Bin_skills[props.ElementAt(i).Somedata];
					// A skill of element 0 fits any card; otherwise its element must match the
					// card's element.
					if (card.Element == temp.Element || temp.Element == 0)
					{
						if(t > 2 && t < 6 && temp.Grade == 1 ||t == 6 && temp.Grade == 2)
						{
							isAdd = true;
							for(int j = 0;j <card.skills.Count;j++)
							{
								// Id minus Level plus 1 gives the Id of the first level in a
								// skill's chain. For example, Id 105 at Level 3 gives 103, the
								// same as a card skill of Id 104 at Level 2, so a book for a skill
								// chain the card already has is left out.
								if(temp.Id - temp.Level + 1  == (card.skills[j].Id - card.skills[j].Level + 1))
								{
									isAdd = false;
									break;
								}
							}
							if(isAdd)
							{
								GameObject m_listnode = Instantiate(pfsNode) as GameObject;
								m_listnode.transform.parent = this.gameObject.transform;
								// The PropSkill node and its CardScrollView share this container's
								// cards list by reference, not a copy.
								m_listnode.GetComponent<PropSkill>().cards = cards;
								m_listnode.GetComponent<PropSkill>().prop = props.ElementAt(i);
								m_listnode.name = "node" + (i + 1);
								CardScrollView cs = m_listnode.AddComponent<CardScrollView>();
								cs.isStart = false;
								cs.props = props.ElementAt(i);
								cs.ScrollView_main = this.ScrollView_main;
								cs.togter_main = this.togter_main;
								cs.fathermain = this.fathermain;
								cs.type = type;
								cs.cards = cards;
								cs.ListNode = this.ListNode;
								cs.moneylab = this.moneylab;
								cs.money = this.money;
								cs.All_main = this.All_main;
								cs.moneykuang = this.moneykuang;
								cs.cd_CardWithInfo = cd_CardWithInfo;
								cs.fatherlogic = fatherlogic;
								DragPanelContents dgPanel = m_listnode.AddComponent<DragPanelContents>();
								dgPanel.draggablePanel = panelobject.GetComponent<UIDraggablePanel>();
								m_listnode.transform.localPosition = new Vector3(i * 160,0,0);
								m_listnode.transform.localScale = new Vector3(1,1,1);
								cards.Add((GameObject)m_listnode);
							}
						}
					}
				}
			}
		}
		this.gameObject.GetComponent<UIGrid>().repositionNow = true;
		// One cell more than the number of nodes is reported to CenterLocked before the offset is
		// updated and the list recentered.
		this.gameObject.GetComponent<CenterLocked>().UpdateCellAmount(cards.Count + 1);
		this.gameObject.GetComponent<CenterLocked>().UpdateOffset();
		this.gameObject.GetComponent<CenterLocked>().Recenter();
		// For type 12 the first node becomes CardSeal's helpcard; for type 0 the last node, which
		// has the highest star and Id after sorting, goes to both CardDataShow targets.
		if(type == 12 && cards.Count > 0)
		{
			fatherlogic.GetComponent<CardSeal>().helpcard = cards.ElementAt(0);
		}
		if(type == 0 && cards.Count > 0)
		{
			togter_main.GetComponent<CardDataShow>().helpcard = cards.ElementAt(cards.Count - 1);
			cd_CardWithInfo.GetComponent<CardDataShow>().helpcard = cards.ElementAt(cards.Count - 1);
		}
	}

	/// <summary>
	/// Looks up the prop's grade in Bin_props and returns that grade's filter. Grades outside 1 to
	/// 6 index outside StarType and throw.
	/// </summary>
	public bool isScreenProp(Prop props)
	{
		PropBin pb = Player.GetInstance().Bin_props[props.Id4excel];
		if(StarType[pb.Grade - 1])
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the filter for the card's star; stars outside 1 to 6 throw.
	/// </summary>
	public bool isScreen(Card cards)
	{
		if(StarType[cards.Star - 1])
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Differs from closeScrollView only in which types reopen All_main's colliders: type 0 here,
	/// types 11 and 12 there.
	/// </summary>
	public void closeScrollViewbt()
	{
		if(type == 0)
		{
			ITools.openBoxCollider(All_main);
		}
		ITools.openBoxCollider(fathermain);
		ScrollView_main.SetActive(false);
	}
	
	public void closeScrollView()
	{
		if(type == 11 || type == 12)
		{
			ITools.openBoxCollider(All_main);
		}
		ITools.openBoxCollider(fathermain);
		ScrollView_main.SetActive(false);
	}

    /// <summary>
    /// Each select method flips one star filter and rebuilds at once, so a click shows the new list
    /// straight away.
    /// </summary>
    public void select1()
    {
        Debug.Log(2222);
        if (StarType[0])
        {
            StarType[0] = false;
        }
        else
        {
            StarType[0] = true;
        }
        initListlist();
    }

    public void select2()
    {
        if (StarType[1])
        {
            StarType[1] = false;
        }
        else
        {
            StarType[1] = true;
        }
        initListlist();
    }

    public void select3()
    {
        if (StarType[2])
        {
            StarType[2] = false;
        }
        else
        {
            StarType[2] = true;
        }
        initListlist();
    }

    public void select4()
    {
        if (StarType[3])
        {
            StarType[3] = false;
        }
        else
        {
            StarType[3] = true;
        }
        initListlist();
    }

    public void select5()
    {
        if (StarType[4])
        {
            StarType[4] = false;
        }
        else
        {
            StarType[4] = true;
        }
        initListlist();
    }

	/// <summary>
	/// Runs on a spawned node, using the card or prop copied in when the list was built. Types 10
	/// and 11 do nothing here.
	/// </summary>
	void OnClick()
	{
		if(type == 0)
		{
			// closeScrollView reopens All_main only for types 11 and 12, so type 0 does it here
			// itself.
			ITools.openBoxCollider(All_main);
			closeScrollView();
			togter_main.GetComponentInChildren<CardDataShow>().init_card(this.card);
		}
		else if(type == 1)
		{
			togter_main.GetComponentInChildren<CardFuse>().init_card2(this.card);
			closeScrollView();
		}
		else if(type == 12)
		{
			togter_main.GetComponentInChildren<CardSeal>().selectprops(props);
			closeScrollView();
		}
	}

    /// <summary>
    /// Returns the card indexes sorted by Star ascending, with ties broken by Id ascending; the
    /// list itself is left unchanged. It compares each slot with every later slot and swaps
    /// whenever the later one sorts first. For example, stars [3,1,3] with Ids [5,2,4] give
    /// [1,2,0].
    /// </summary>
    public int[] Compare(List<Card> cards)
    {
        int[] arrId = new int[cards.Count];
        for (int i = 0; i < arrId.Length; i++)
        {
            arrId[i] = i;
        }
        int temp2;
        for (int i = 0; i < cards.Count; i++)
        {
            for (int j = cards.Count - 1; j > i ; j--)
            {
                if (cards[arrId[i]].Star > cards[arrId[j]].Star)
                {
                    temp2 = arrId[i];
                    arrId[i] = arrId[j];
                    arrId[j] = temp2;
                }
                else if ((cards[arrId[i]].Star == cards[arrId[j]].Star && cards[arrId[i]].Id > cards[arrId[j]].Id))
                {
                    temp2 = arrId[i];
                    arrId[i] = arrId[j];
                    arrId[j] = temp2;
                }
            }
        }
        return arrId;
    }
}
