/*
 * Plays the element-counter banner. Init turns fivePic to the segment for the counter pair. When
 * that tween ends, ActionHand shows the text along with the "E" dot and bar for EkP or the "P"
 * ones otherwise, and stretches that bar. When the stretch ends, it sets waitFlag so Update waits
 * TIME_BLANK seconds before ActionEnd hides everything. The state counter ties the two tween
 * callbacks to these steps in order.
 */
using UnityEngine;

public class Five : MonoBehaviour {
	public GameObject fivePic;
	public GameObject fiveDotE;
	public GameObject fiveDotP;
	public GameObject fiveBgE;
	public GameObject fiveBgP;
	public GameObject fiveText;

	public static float TIME_ROTAT = 0.15f;
	public static float TIME_SCALE = 0.15f;
	public static float TIME_BLANK = 1.5f;

	private int state;

	private AttAction att;
	private AttFive five;
	private bool waitFlag;
	private float timeTemp;

	public enum AttAction
	{
		NONE,
		EkP,	//敌克我
		PkE,	//我克敌
	}

	/// <summary>
	/// A card's element as the tables number it; 0 is none.
	/// </summary>
	public enum CardElement
	{
		NONE,
		GOLD,	//金
		WOOD,	//木
		LAND,	//土
		WATER,	//水
		FIRE,	//火
	}

	public enum AttFive
	{
		NONE,
		GOLD_WOOD,		//金克木
		WOOD_LAND,		//木克土
		LAND_WATER,		//土克水
		WATER_FIRE,		//水克火
		FIRE_GOLD,		//火克金
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(waitFlag)
		{
			timeTemp += Time.deltaTime;
			if(timeTemp > TIME_BLANK)
			{
				InitVar();
				ActionEnd();
			}
		}
	}

	public void Init(AttAction att, AttFive five)
	{
		// If either value is NONE, the call returns without changing the display.
		if(att == AttAction.NONE || five == AttFive.NONE)
		{
			return ;
		}
		
		// Resets the step counter so the tween callbacks count from 1 again.
		InitVar();

		this.att = att;
		this.five = five;

	    float attY = 0;
		float fiveZ = 0;

		if(att == AttAction.EkP)
		{
			attY = 0;
		}
		else
		{
			// A 180-degree Y turn mirrors the picture for PkE.
			attY = 180;
		}

		switch(five)
		{
			case AttFive.GOLD_WOOD:
				fiveZ = 72;
				break;
			case AttFive.WOOD_LAND:
				fiveZ = 144;
				break;
			case AttFive.LAND_WATER:
				fiveZ = 216;
				break;
			case AttFive.WATER_FIRE:
				fiveZ = 288;
				break;
			case AttFive.FIRE_GOLD:
				fiveZ = 0;
				break;
		}

		// The picture turns back one fifth of a circle onto its segment; for example, WOOD_LAND
		// goes from 216 to 144 degrees, and FIRE_GOLD goes from 72 to 0.
		ActionRotate(fivePic, TIME_ROTAT, 0, attY, fiveZ + 72, 0, attY, fiveZ);

		this.gameObject.SetActive(true);
	}

	private void InitVar()
	{
		state = 0;
		waitFlag = false;
		timeTemp = 0;
	}

	private void ActionRotate(GameObject obj, float time, float fromX, float fromY, float fromZ, float toX, float toY, float toZ)
	{
		TweenRotation tw = UITweener.Begin<TweenRotation>(obj, time);
		tw.from = new Vector3(fromX, fromY, fromZ);
		tw.to = new Vector3(toX, toY, toZ);
		tw.onFinished = ActionHand;
	}

	private void ActionScale(GameObject obj, float time, float fromX, float fromY, float toX, float toY)
	{
		TweenScale tw = UITweener.Begin<TweenScale>(obj, time);
		tw.from = new Vector3(fromX, fromY, 1);
		tw.to = new Vector3(toX, toY, 1);
		tw.onFinished = ActionHand;
	}

	private void ActionHand(UITweener uiTween)
	{
		// The rotation end makes state 1 and the bar stretch end makes state 2.
		state++;

		if(state == 1)
		{
			fiveText.SetActive(true);

			if(att == AttAction.EkP)
			{
				fiveDotE.SetActive(true);
				fiveDotP.SetActive(false);

				fiveBgE.SetActive(true);
				fiveBgP.SetActive(false);
				// Stretches the bar's width from 1 to 210 at a fixed height of 48.
				ActionScale(fiveBgE, TIME_SCALE, 1, 48, 210, 48);
			}
			else
			{
				fiveDotE.SetActive(false);
				fiveDotP.SetActive(true);

				fiveBgE.SetActive(false);
				fiveBgP.SetActive(true);
				ActionScale(fiveBgP, TIME_SCALE, 1, 48, 210, 48);
			}
		}
		else if(state == 2)
		{
			waitFlag = true;
		}
	}

	private void ActionEnd()
	{
		this.gameObject.SetActive(false);

		fiveDotE.SetActive(false);
		fiveDotP.SetActive(false);
		fiveBgE.SetActive(false);
		fiveBgP.SetActive(false);
		fiveText.SetActive(false);
	}
}
