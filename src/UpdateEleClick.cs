/*
 * Reads the tab number from this object's name, skipping its first character, and passes it to
 * UpdateAllTab.
 */
using System.Security.Cryptography;
using UnityEngine;

public class UpdateEleClick : MonoBehaviour {

	public GameObject tab;

	void OnClick(){
		int index = (int)(int.Parse(name.Substring(1)));

		tab.GetComponent<UpdateAllTab>().onEleChange(index);
	}
}
