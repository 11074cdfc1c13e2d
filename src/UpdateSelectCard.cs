/*
 * Shows one selectable card slot: its frame sprite tracks a lock flag, and its card child displays
 * the assigned CardElement.
 */
using UnityEngine;

public class UpdateSelectCard : MonoBehaviour {
	
	public int id;
	
	public GameObject frame;
	
	public GameObject card;
	
	public CardElement element;

	bool isLocked = true;
	
	// Use this for initialization
	
	void OnEnable () {
	
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool IsLocked{
		get{
			return isLocked;
		}
		set{
			isLocked = value;
			if(isLocked)
			{
				frame.GetComponent<UISprite>().spriteName = "u_icon_51_01";
			}
			else
			{
				frame.GetComponent<UISprite>().spriteName = "u_icon_51_02";
			}
		}
	}
	
	public CardElement Element{
		
		get{
			return element;
		}
		set{
			
			// Slots with id above 5 ignore assignments while locked. A null value is replaced by a
			// new CardElement, and an Id of -1 hides the card.
			if(id > 5 && isLocked)
			{
				return;
			}
			
			element = value;
			if(value == null)
			{
				element = new CardElement();
			}	
			if(element.Id == -1)
			{
				card.SetActive(false);
			}
			else
			{
				card.SetActive(true);
				card.GetComponent<UpdateCardWithInfoLittle>().InitCard(element.Pathid,element.star,element.level);
			}
		}
	}
}
