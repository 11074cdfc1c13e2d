/*
 * Shows a countdown for the player's double-experience period in the label on lastTime. Init
 * records Player.Dble as the end and shows the object. Each frame Update collects frame time, and
 * each time a full second has built up it moves Player.Dt forward one second and redraws the
 * label. Once Dt is past the end time, the object hides itself.
 */
using UnityEngine;
using System;

public class DoubleExp : MonoBehaviour {

	public GameObject lastTime;
	private DateTime endTime;
	private float timeTemp;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Player.GetInstance().Dt <= endTime) {
			timeTemp += Time.deltaTime;
			if(timeTemp > 1){
				// Only one second is taken off, so any fraction carries into the next frame.
				timeTemp -= 1;
				Player.GetInstance().Dt = Player.GetInstance().Dt.AddSeconds(1);
				updateTime();
			}
		}else{
			this.gameObject.SetActive(false);
		}
	}

	public void Init(){
		endTime = Player.GetInstance ().Dble;
		InitVar ();
		updateTime ();
		this.gameObject.SetActive (true);
	}

	private void InitVar(){
		timeTemp = 0;
	}

	private void updateTime(){
		// The remaining time is cut down to whole seconds, so 90.7 seconds left gives sum 90.
		int sum = (int)(Player.GetInstance ().Dble - Player.GetInstance ().Dt).TotalSeconds;
		lastTime.GetComponent<UILabel> ().text = second2String (sum);
	}

	private string second2String(int num){
		return ITools.second2String (num);
	}
}
