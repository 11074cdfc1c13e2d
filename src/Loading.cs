/*
 * Shows a random background and tip while the scene named by GlobeScene.LoadName loads
 * asynchronously, and animates a row of dots after the tip.
 */
using UnityEngine;
using System.Collections;

/*
 * 加载界面调用的脚本
 */

public class Loading : MonoBehaviour {
	
	private AsyncOperation async;
    public GameObject bgPic;
	public GameObject tipLabel;
	private string tipStr;
	private float time;
	private const float timeStep = 0.2f;
	private const int frameNum = 8;
	
	private int num;
	private int count = 1;
	
	// Use this for initialization
	void Start () {
		// The int overload of Random.Range excludes the max, so the sprite is s_bg2 or s_bg3.
		int index = Random.Range (2, 4);
		bgPic.GetComponent<UISprite>().spriteName = "s_bg"+index;
		int tip = Random.Range (0, Player.GetInstance().Tips.Count);
		tipStr = Player.GetInstance().Tips[tip];
		updateLabel(tipLabel,tipStr+" .     ");
		
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene(){
		async = Application.LoadLevelAsync(GlobeScene.LoadName);
		yield return async;
	}
	
	// Update is called once per frame
	void Update () {
		updateTips2();
	}
	
	private void updateTips(){
		time += Time.deltaTime;
		if (time > timeStep) {
			time -= timeStep;
			count = count % 6 + 1;
			
			string countStr = " ";
			for(int i=0;i<6;i++){
				countStr += (i<count?".":" ");
			}
			
			updateLabel(tipLabel,tipStr+countStr);
		}
	}
	
	private void updateTips2(){
		// num cycles 1 to 8, so the dots change every eighth frame; count cycles 1 to 6, where 6
		// wraps to 1.
		num = num % frameNum + 1;
		
		if (num == frameNum) {
			count = count % 6 + 1;
			
			// The suffix is a space plus six characters; count 2 gives one space, two dots and
			// four spaces.
			string countStr = " ";
			for(int i=0;i<6;i++){
				countStr += (i<count?".":" ");
			}
			
			updateLabel(tipLabel,tipStr+countStr);
		}
	}
	
	
	private void updateLabel(GameObject obj,string str){
		obj.GetComponent<UILabel> ().text = str;
	}
}
