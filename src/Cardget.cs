/*
 * On click, asks CardSeal on main_cardseal, when set, to rebuild its help, then hides this object.
 */
using UnityEngine;

public class Cardget : MonoBehaviour {
	public GameObject CardWithInfo;
	public GameObject main_cardseal;
	void OnClick () {
		if (this.main_cardseal != null) {
			this.main_cardseal.GetComponent <CardSeal> ().init_help ();
		}
		this.gameObject.SetActive (false);
	}

}
