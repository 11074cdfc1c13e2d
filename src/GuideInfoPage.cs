/*
 * Overlay that spawns one GuideInfo per entry and blocks input elsewhere until it is clicked. Init
 * disables every BoxCollider under disableObj except the page's own and records each prior state
 * in bcDic. OnClick restores those states, destroys the page and calls init_help on whichever of
 * cd_main and jf_main is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideInfoPage : MonoBehaviour {
	private GameObject disableObj;
	
	public class guide{
		public GuideInfo.Direct direct;
		public Vector3 vec;
		public string text;
		public int width;
		public guide(){}
		public guide(GuideInfo.Direct direct, Vector3 vec, string text, int width){
			this.direct = direct;
			this.vec = vec;
			this.text = text;
			this.width = width;
		}
	}
	
	public GameObject cd_main;
	public GameObject jf_main;
	
	private Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void Init(GameObject disableObj, List<guide> guides){
		// A null list returns before disableObj is stored or any collider is disabled.
		if(guides == null)
			return;
		
		this.disableObj = disableObj;
		
		//根据guideArray初始化相应数量的GuideInfo prefab
		foreach(guide g in guides){
			GameObject go = InitPerfab.Initprefab(this.gameObject, "guideinfo");
			go.GetComponent<GuideInfo>().Init(g.direct, g.vec, g.text, g.width);
		}
		
		//使得UIPanel下的所有BoxCollider不捕获任何事件(除了自己)
		DisableTouch();
	}
	
	public void setCallBack(GameObject callBackObj, string callBackFunc){
		this.gameObject.GetComponent<UIButtonMessage>().target = callBackObj;
		this.gameObject.GetComponent<UIButtonMessage>().functionName = callBackFunc;
	}
	
	private void OnClick(){
		EnableTouch();
		Destroy(this.gameObject);
		if(cd_main != null){
			cd_main.GetComponent<CardDataShow>().init_help();
		}
		if(jf_main != null){
			jf_main.GetComponent<CardSeal>().init_help();
		}
	}
	
	private void DisableTouch(){
		//遍历UIPanel下的所有BoxCollider
		BoxCollider[] bcs = disableObj.GetComponentsInChildren<BoxCollider>();
		BoxCollider bc = this.gameObject.GetComponent<BoxCollider>();
		for(int i=0, lens=bcs.Length; i<lens; ++i){
			if(bcs[i] == bc)
				continue;
			// Dictionary.Add throws on a repeated key, so DisableTouch must not run twice before
			// EnableTouch clears the map.
			bcDic.Add(bcs[i], bcs[i].enabled);
			bcs[i].enabled = false;
		}
	}
	
	private void EnableTouch(){
		foreach(BoxCollider key in bcDic.Keys){
			// Destroyed colliders compare equal to null in Unity and are skipped; the rest get
			// back their recorded state, so ones that were already off stay off.
			if(key != null)
				key.enabled = bcDic[key];
		}
		bcDic.Clear();
	}
}
