/*
 * Animates a health bar by scaling this object's x axis between zero and a full length taken from
 * its starting scale. setTotalBlood must run first to set the point total and the seconds a
 * full-bar change takes. addBlood and toBlood then change the points at once and start a timed
 * run, which Update plays out before snapping to the exact value.
 */
using UnityEngine;

public class Blood : MonoBehaviour {

	private float totLen;
	private float totTime = 1f;

	private int totLenNum;
	
	private int nowLenNum;

	private bool startFlag;

	private float taskTime;

	private float curTime;

	private bool addBloodFlag;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(startFlag){
			if(curTime<=taskTime){
				curTime+=Time.deltaTime;
				float tx=gameObject.transform.localScale.x;
				if(addBloodFlag){
					// Width moves at totLen/totTime per second and is clamped to [0, totLen], so
					// with totTime 1 a full bar drains in one second.
					tx+=Time.deltaTime*totLen/totTime;
					if(tx>totLen){
						tx=totLen;
					}
				}else{
					tx-=Time.deltaTime*totLen/totTime;
					if(tx<0){
						tx=0;
					}
				}
				gameObject.transform.localScale=new Vector3(tx,gameObject.transform.localScale.y,gameObject.transform.localScale.z);
			}else{
				// Snapping to the exact share of points undoes any overshoot from the last frame's
				// deltaTime.
				gameObject.transform.localScale=new Vector3(nowLenNum*totLen/totLenNum,gameObject.transform.localScale.y,gameObject.transform.localScale.z);
				startFlag=false;
				curTime=0f;
				taskTime=0f;
			}
		}
	}
	public void setTotalBlood(int blood){
		setTotalBlood(blood,1f);
	}
	public void setTotalBlood(int blood,float time){
		totLenNum=blood;
		nowLenNum=totLenNum;
		totTime=time;
		startFlag=false;
		taskTime=0f;
		curTime=0f;
		// totLen is zero only on the first call, which stores the current x scale as the full
		// length; later calls restore that length.
		if(totLen>0){
			gameObject.transform.localScale=new Vector3(totLen,gameObject.transform.localScale.y,1f);
		}else{
			totLen=gameObject.transform.localScale.x;
		}
	}
	public void setTotalBlood(int blood,int nowBlood,float time){
		setTotalBlood (blood,time);
		nowLenNum=nowBlood;
		gameObject.transform.localScale=new Vector3(nowLenNum*totLen/totLenNum,gameObject.transform.localScale.y,gameObject.transform.localScale.z);
	}


	public void addBlood(int blood){
		if(nowLenNum<=0){
			nowLenNum=0;
		}
		if(blood<0){
			addBloodFlag=false;
			blood=-blood;
			if(nowLenNum>=blood){
				startFlag=true;
				nowLenNum=nowLenNum-blood;
				// Run time is proportional to the change: losing 30 of 100 points with totTime 1
				// gives 0.3 s.
				taskTime=blood*totTime/totLenNum;
			}else{
				startFlag=true;
				taskTime=nowLenNum*totTime/totLenNum;
				nowLenNum=0;
			}

		}else{
			addBloodFlag=true;
			if(nowLenNum+blood<totLenNum){
				startFlag=true;
				nowLenNum=nowLenNum+blood;
				taskTime=blood*totTime/totLenNum;

			}else{
				startFlag=true;
				taskTime=(totLenNum-nowLenNum)*totTime/totLenNum;
				nowLenNum=totLenNum;
			}
		}
	}

	public void toBlood(int blood){
		addBlood(blood-nowLenNum);
	}

}
