/*
 * Shows what a CD-key redemption granted. Init writes the gold and vcoin amounts to labels,
 * destroys item icons from the previous call, and instantiates one packprop prefab per reward
 * under parent, laid out by a UIGrid. Exit hides the panel and re-enables touch on the MenuCommon
 * object stored by Init, so Init must run before Exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateCDkeyReward : MonoBehaviour {
	public GameObject vcoinNum;
	public GameObject goldNum;
	public GameObject menuCommon;
	public GameObject rewardWord;
	public Transform tranbegin;
	public Transform tranend;
	public GameObject parent;
	public List<GameObject> PropObjs;
	public GameObject desPanel;
	private List<Prop> rewards = new List<Prop>();


	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Init(int gold, int vcoin, List<Prop> props, GameObject menucommon){
		vcoinNum.GetComponent<UILabel>().text = vcoin.ToString();
		goldNum.GetComponent<UILabel>().text = gold.ToString ();
		menuCommon = menucommon;
		// Clear empties the list object stored before, not props; the field is then pointed at the
		// caller's list without copying it.
		rewards.Clear ();
		rewards = props;
		if (PropObjs != null) {
			for (int indexOb = 0; indexOb < PropObjs.Count; indexOb++) {
				Destroy (PropObjs [indexOb]);
			}
			PropObjs.Clear ();
		}
		//prop
		GameObject temp = Resources.Load ("Perfabs/menu/packprop") as GameObject; 
		PropObjs = new List<GameObject> ();
		for(int i = 0 ; i < rewards.Count ; i++){
			GameObject singleloop = (GameObject)Instantiate(temp);
			singleloop.transform.parent = parent.transform;
			singleloop.transform.localPosition = new Vector3(0, 0, -1);
			singleloop.transform.localScale = new Vector3(1,1,1);
			// Each icon gets x = -200 + i*100 and y 120: the first at -200, the fifth at 200.
			singleloop.GetComponent<PackProp>().Init(rewards[i], desPanel, new Vector3(-200+i*100, 120, 0), true);
			PropObjs.Add(singleloop);
			parent.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	void Exit(){
		this.gameObject.SetActive (false);
		menuCommon.GetComponent<MenuCommon> ().EnableTouch();
	}	
}
