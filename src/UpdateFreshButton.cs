/*
 * Builds a guide overlay that covers the screen except for one or two highlighted targets. A
 * caller passes the targets, a UI root to lock and options through an InitFreshPageData overload,
 * which stores them and runs InitPos. InitPos sizes a hole to the largest sprite under each
 * target, lays the seven square4 cover quads around the holes in a 960 by 640 local layout, places
 * the arrow tween and point light, and sets the covers to alpha 0.7. When disAbleButton is set,
 * colliders under ForbidUi are switched off and those under the targets switched back on.
 * OnTextPress forwards a press on the label pane to a configured receiver.
 */
using UnityEngine;

public class UpdateFreshButton : MonoBehaviour {
	public GameObject arrow;
	public GameObject ForbidUi;
	private bool disAbleButton;
	/// <summary>
	/// Selects the layout in InitPos: 1 is a single target, 2 is two targets joined by an arrow,
	/// and 3 is two targets with a point light on one. Other values skip the layout but still
	/// change the cover alpha.
	/// </summary>
	public int squareNum; 
	public GameObject[] enableObjs=new GameObject[2];
	/// <summary>
	/// Cover quads: 0 and 1 are full-width bands above and below the holes, 2 and 3 flank the first
	/// hole, 4 and 5 flank the second, and 6 fills the gap between the two holes' rows.
	/// </summary>
	public GameObject[] square4=new GameObject[7];
	/// <summary>
	/// Hole sprites whose scale and position define the uncovered regions. They are deactivated at
	/// the end of each layout, so they act as measuring markers.
	/// </summary>
	public GameObject[] holes=new GameObject[2];
	public GameObject eventReceiver;
	public string callwhenfinished;

	public GameObject FreshLabel;
	public GameObject LabelPane;
	/// <summary>
	/// Label placement id from the text overload. In single-target mode a positive value stops the
	/// hole from following the target, and InitPos resets it to 0 after each run.
	/// </summary>
	private int TmpId;

	/// <summary>
	/// In mode 3, a value of 1 puts the point light and arrow on the first target; any other value
	/// uses the second.
	/// </summary>
	private int pointindex;

	public GameObject pointLight; 

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Each overload stores its arguments and ends in InitPos, so the layout is rebuilt on every
	/// call. Fields that an overload does not take keep their earlier values.
	/// </summary>
	public void InitFreshPageData(int sqNum,GameObject[] enObjs,GameObject forbiUI,bool disAble){
		this.enableObjs=enObjs;
		this.squareNum=sqNum;
		this.ForbidUi=forbiUI;
		this.disAbleButton=disAble;
		this.InitPos();
	}

	public void InitFreshPageData(int sqNum,GameObject[] enObjs,GameObject forbiUI,bool disAble,int pointindex){
		this.enableObjs=enObjs;
		this.squareNum=sqNum;
		this.ForbidUi=forbiUI;
		this.disAbleButton=disAble;
		this.pointindex = pointindex;
		this.InitPos();

	}

	/// <summary>
	/// Writes into slot 0 of the existing enableObjs array instead of replacing the array, so slot
	/// 1 keeps what it held before.
	/// </summary>
	public void InitFreshPageData(int sqNum,GameObject enObjs,GameObject forbiUI,bool disAble){
		this.enableObjs[0]=enObjs;
		this.squareNum=sqNum;
		this.ForbidUi=forbiUI;
		this.disAbleButton=disAble;
		this.InitPos();
	}

	/// <summary>
	/// Inits the fresh page data.
	/// </summary>
	/// <param name="sqNum">Square number.</param>
	/// <param name="enObjs">En objs.</param>
	/// <param name="forbiUI">Forbi U.</param>
	/// <param name="disAble">If set to <c>true</c> dis able.</param>
	/// <param name="text">Text.</param>
	/// <param name="id">1为左上角句子2为右上角句子3为左下角句子</param>
	public void InitFreshPageData(int sqNum,GameObject enObjs,GameObject forbiUI,bool disAble,string text,int id,GameObject eventRec,string callback){
		this.enableObjs[0]=enObjs;
		this.squareNum=sqNum;
		this.ForbidUi=forbiUI;
		this.disAbleButton=disAble;
		LabelPane.SetActive(true);
		FreshLabel.GetComponent<UILabel>().text=text;
		eventReceiver=eventRec;
		callwhenfinished=callback;
		LabelPane.SetActive(true);
		TmpId=id;
		// Ids 1 to 3 move the label; any other id leaves it in place, while TmpId still keeps the
		// id for InitPos.
		switch(id){
		case 1:
			FreshLabel.transform.localPosition=new Vector3(500,200,-120);
			break;
		case 2:
			FreshLabel.transform.localPosition=new Vector3(500,300,-120);
			break;
		case 3:
			FreshLabel.transform.localPosition=new Vector3(180,200,-120);
			break;
		}
		this.InitPos();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Sends this component itself as the message argument, so the receiver gets the overlay that
	/// was pressed.
	/// </summary>
	void OnTextPress(){
		if((eventReceiver!=null)&&(!string.IsNullOrEmpty(callwhenfinished))){
			eventReceiver.SendMessage(callwhenfinished,this,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//inner fresh button data
	void ForbidWithoutSave(GameObject g){
		// GetComponentsInChildren without arguments finds only active objects, so colliders on
		// inactive children keep their state.
		BoxCollider[] cs=g.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider c in cs){
			c.enabled=false;
		}
	}

	void EnableWithoutLog(GameObject g){
		BoxCollider[] cs=g.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider c in cs){
			c.enabled=true;
		}
	}

	//position 1 square
	private void InitPos(){
		if(this.squareNum==1){
			pointLight.SetActive(true);
			//calculate pos
			Vector3 hopePos=this.enableObjs[0].transform.position;
			// The hole targets the child UISprite with the greatest localScale x plus y, and takes
			// that sprite's scale. The strict greater-than keeps the first of equal sprites. With
			// no child sprites, the target's own position and the hole's current scale are used.
			if(this.enableObjs[0].GetComponentsInChildren<UISprite>().Length>0){
				float tempMaxScale=0;
				int index=0;
				UISprite[] tempSprites=this.enableObjs[0].GetComponentsInChildren<UISprite>();
				for(int i=0;i<tempSprites.Length;i++){
					if(tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y>tempMaxScale){
						tempMaxScale=tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y;
						index=i;
					}
				}
				if(tempSprites!=null&&tempSprites.Length!=0){
					hopePos=tempSprites[index].transform.position;
				}
				if(Define.DEBUG_LOG)
					Debug.Log("hopepos"+hopePos.x+"y"+hopePos.y);
				holes[0].transform.localScale=tempSprites[index].transform.localScale;
			}
			Vector3 holeScale=holes[0].transform.localScale;
			// Colliders under ForbidUi are turned off before those under the target are turned on,
			// so a target inside ForbidUi ends up clickable.
			if(this.disAbleButton){
				this.ForbidWithoutSave(this.ForbidUi);
				this.EnableWithoutLog(this.enableObjs[0]);
			}
			//reset position

			if(this.TmpId>0){
				// TmpId 1 or 2 pins the hole to a fixed local spot, and the point light is not
				// moved. Only when TmpId is 0 do the hole and the light follow the target's world
				// position, keeping the hole's own z.
				switch(TmpId){
				case 1:
					holes[0].transform.localPosition=new Vector3(240,90,0);
					break;
				case 2:
					holes[0].transform.localPosition=new Vector3(200,250,0);
					break;
				}
			}else
			{
				holes[0].transform.position=new Vector3(hopePos.x,hopePos.y,holes[0].transform.position.z);
				pointLight.transform.position = new Vector3(hopePos.x,hopePos.y,holes[0].transform.position.z);
			}
			// From here on, hopePos is the hole's local position, which is the space the cover
			// quads are laid out in.
			hopePos=holes[0].transform.localPosition;
			//calculate & set auxiliary squares
			this.setSingleArrowPos(hopePos,holeScale);
			// Example with the hole at local (300,200) and scale (100,80): band 0 is
			// 640-40-200=400 high and band 1 is 200-40=160 high. Quad 2 at (0,200) is 300-50=250
			// wide, and quad 3 at (960,200) is 960-(50+300)=610 wide; both are 80 high.
			square4[0].transform.localScale=new Vector3(960,640-holeScale.y/2-hopePos.y,1);
			square4[1].transform.localScale=new Vector3(960,hopePos.y-holeScale.y/2,1);
			square4[2].transform.localPosition=new Vector3(0,hopePos.y,0);
			square4[2].transform.localScale=new Vector3(-holeScale.x/2+hopePos.x,holeScale.y,1);
			square4[3].transform.localPosition=new Vector3(960,hopePos.y,0);
			square4[3].transform.localScale=new Vector3(960-(holeScale.x/2+hopePos.x),holeScale.y,1);
			//display proper tools(4 square & 1 hole & 2 hole)
			square4[0].SetActive(true);
			square4[1].SetActive(true);
			square4[2].SetActive(true);
			square4[3].SetActive(true);
			// Quads 4 to 6 belong to a second hole and stay hidden in this mode.
			square4[4].SetActive(false);
			square4[5].SetActive(false);
			square4[6].SetActive(false);
			holes[1].SetActive(false);
			holes[0].SetActive(false);
		}else if(this.squareNum==2){
			pointLight.SetActive(false);
			if(Define.DEBUG_LOG)
				Debug.Log("reposition double");
			//calculate pos
			Vector3 hopePos=this.enableObjs[1].transform.position;
			Vector3 hopePos2=this.enableObjs[0].transform.position;
			Vector3 holescale1=holes[0].transform.localScale;
			Vector3 holescale2=holes[1].transform.localScale;
			if(this.enableObjs[0].GetComponentsInChildren<UISprite>().Length>0){
				float tempMaxScale=0;
				int index=0;
				UISprite[] tempSprites=this.enableObjs[0].GetComponentsInChildren<UISprite>();
				for(int i=0;i<tempSprites.Length;i++){
					if(tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y>tempMaxScale){
						tempMaxScale=tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y;
						index=i;
					}
				}
				if(tempSprites!=null&&tempSprites.Length!=0){
					hopePos2=tempSprites[index].transform.position;
				}
				holes[0].transform.localScale=tempSprites[index].transform.localScale;
				holescale1=holes[0].transform.localScale;
			}
			if(this.enableObjs[1].GetComponentsInChildren<UISprite>().Length>0){
				float tempMaxScale=0;
				int index=0;
				UISprite[] tempSprites=this.enableObjs[1].GetComponentsInChildren<UISprite>();
				for(int i=0;i<tempSprites.Length;i++){
					if(tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y>tempMaxScale){
						tempMaxScale=tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y;
						index=i;
					}
				}
				if(tempSprites!=null&&tempSprites.Length!=0){
					hopePos=tempSprites[index].transform.position;
				}
				holes[1].transform.localScale=tempSprites[index].transform.localScale;
				holescale2=holes[1].transform.localScale;
			}
			if(this.disAbleButton){
				this.ForbidWithoutSave(this.ForbidUi);
				this.EnableWithoutLog(this.enableObjs[0]);
				this.EnableWithoutLog(this.enableObjs[1]);

			}
			//reset position
			holes[0].transform.position=new Vector3(hopePos2.x,hopePos2.y,hopePos2.z);
			hopePos2=holes[0].transform.localPosition;
			// At FreshLevel 100 the second hole is pinned to a fixed local position instead of
			// following its target.
			if(Player.GetInstance().FreshLevel==100){
				holes[1].transform.localPosition=new Vector3(105,440,0);
			}else{
			holes[1].transform.position=new Vector3(hopePos.x,hopePos.y,hopePos.z);
			}
			hopePos=holes[1].transform.localPosition;

			//calculate & set auxiliary squares
			this.setDoubleArrowPos(hopePos2,hopePos);
			// Band 0 is measured from the second hole and band 1 from the first, so this layout
			// assumes the second hole lies above the first.
			square4[0].transform.localScale=new Vector3(960,640-holescale2.y/2-hopePos.y,1);
			square4[1].transform.localScale=new Vector3(960,hopePos2.y-holescale1.y/2,1);
			square4[2].transform.localPosition=new Vector3(0,hopePos2.y,0);
			square4[2].transform.localScale=new Vector3(-holescale1.x/2+hopePos2.x,holescale1.y,1);
			square4[3].transform.localPosition=new Vector3(960,hopePos2.y,0);
			square4[3].transform.localScale=new Vector3(960-(holescale1.x/2+hopePos2.x),holescale1.y,1);
			square4[4].transform.localPosition=new Vector3(0,hopePos.y,0);
			square4[4].transform.localScale=new Vector3(-holescale2.x/2+hopePos.x,holescale2.y,1);
			square4[5].transform.localPosition=new Vector3(960,hopePos.y,0);
			square4[5].transform.localScale=new Vector3(960-(holescale2.x/2+hopePos.x),holescale2.y,1);
			// Quad 6's height is the gap between the first hole's top and the second hole's
			// bottom. Example: first hole at y 200 with height 80, second at y 450 with height 60.
			// Quads 1 and 2 are 160 and 80 high, quad 6 sits at y 420 and is 420-80-160=180 high,
			// and band 0 is 640-30-450=160, so 160+80+180+60+160 fills all 640.
			square4[6].transform.localPosition=new Vector3(0,square4[4].transform.localPosition.y-square4[4].transform.localScale.y/2,0);
			square4[6].transform.localScale=new Vector3(960,square4[4].transform.localPosition.y-square4[4].transform.localScale.y/2-square4[2].transform.localScale.y-square4[1].transform.localScale.y,1);
			//display proper tools(4 square & 1 hole & 2 hole)
			square4[0].SetActive(true);
			square4[1].SetActive(true);
			square4[2].SetActive(true);
			square4[3].SetActive(true);
			square4[4].SetActive(true);
			square4[5].SetActive(true);
			square4[6].SetActive(true);
			holes[1].SetActive(true);
			// Turns the arrow along the direction from the first hole to the second, as computed
			// by getRotation, minus 30 degrees.
			arrow.transform.localRotation=Quaternion.Euler(0,0,this.getRotation(holes[0].transform.localPosition,holes[1].transform.localPosition)-30f);
			holes[0].SetActive(false);
			holes[1].SetActive(false);
		}else if(this.squareNum==3){
			pointLight.SetActive(true);
			//calculate pos
			Vector3 hopePos=this.enableObjs[0].transform.position;
			Vector3 holescale1=holes[0].transform.localScale;
			Vector3 hopePos2=this.enableObjs[1].transform.position;
			Vector3 holescale2=holes[1].transform.localScale;
			if(this.enableObjs[0].GetComponentsInChildren<UISprite>().Length>0){
				float tempMaxScale=0;
				int index=0;
				UISprite[] tempSprites=this.enableObjs[0].GetComponentsInChildren<UISprite>();
				for(int i=0;i<tempSprites.Length;i++){
					if(tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y>tempMaxScale){
						tempMaxScale=tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y;
						index=i;
					}
				}
				if(tempSprites!=null&&tempSprites.Length!=0){
					hopePos=tempSprites[index].transform.position;
				}
				holes[0].transform.localScale=tempSprites[index].transform.localScale;
				holescale1=holes[0].transform.localScale;
			}
			if(this.enableObjs[1].GetComponentsInChildren<UISprite>().Length>0){
				float tempMaxScale=0;
				int index=0;
				UISprite[] tempSprites=this.enableObjs[1].GetComponentsInChildren<UISprite>();
				for(int i=0;i<tempSprites.Length;i++){
					if(tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y>tempMaxScale){
						tempMaxScale=tempSprites[i].transform.localScale.x+tempSprites[i].transform.localScale.y;
						index=i;
					}
				}
				if(tempSprites!=null&&tempSprites.Length!=0){
					hopePos2=tempSprites[index].transform.position;
				}
				holes[1].transform.localScale=tempSprites[index].transform.localScale;
				holescale2=holes[1].transform.localScale;
			}
			if(this.disAbleButton){
				this.ForbidWithoutSave(this.ForbidUi);
				this.EnableWithoutLog(this.enableObjs[0]);
				this.EnableWithoutLog(this.enableObjs[1]);
			}
			//reset position
			holes[0].transform.position=new Vector3(hopePos.x,hopePos.y,hopePos.z);
			holes[1].transform.position=new Vector3(hopePos2.x,hopePos2.y,hopePos2.z);
			// The point light goes to the first target when pointindex is 1, otherwise to the
			// second, keeping that hole's z. The single-arrow placement below makes the same
			// choice.
			pointLight.transform.position = pointindex == 1 ? new Vector3(hopePos.x,hopePos.y,holes[0].transform.position.z) :
											new Vector3(hopePos2.x,hopePos2.y,holes[1].transform.position.z);
		
			hopePos=holes[0].transform.localPosition;
			hopePos2=holes[1].transform.localPosition;
			//calculate & set auxiliary squares
			this.setSingleArrowPos(pointindex == 1 ? hopePos : hopePos2, pointindex == 1 ? holescale1 : holescale2);
			// Same cover layout as mode 2, but with hopePos as the first hole and hopePos2 as the
			// second, so again the second hole must lie above the first.
			square4[0].transform.localScale=new Vector3(960,640-holescale2.y/2-hopePos2.y,1);
			square4[1].transform.localScale=new Vector3(960,hopePos.y-holescale1.y/2,1);
			square4[2].transform.localPosition=new Vector3(0,hopePos.y,0);
			square4[2].transform.localScale=new Vector3(-holescale1.x/2+hopePos.x,holescale1.y,1);
			square4[3].transform.localPosition=new Vector3(960,hopePos.y,0);
			square4[3].transform.localScale=new Vector3(960-(holescale1.x/2+hopePos.x),holescale1.y,1);
			square4[4].transform.localPosition=new Vector3(0,hopePos2.y,0);
			square4[4].transform.localScale=new Vector3(-holescale2.x/2+hopePos2.x,holescale2.y,1);
			square4[5].transform.localPosition=new Vector3(960,hopePos2.y,0);
			square4[5].transform.localScale=new Vector3(960-(holescale2.x/2+hopePos2.x),holescale2.y,1);
			square4[6].transform.localPosition=new Vector3(0,square4[4].transform.localPosition.y-square4[4].transform.localScale.y/2,0);
			square4[6].transform.localScale=new Vector3(960,square4[4].transform.localPosition.y-square4[4].transform.localScale.y/2-square4[2].transform.localScale.y-square4[1].transform.localScale.y,1);
			//display proper tools(4 square & 1 hole & 2 hole)
			square4[0].SetActive(true);
			square4[1].SetActive(true);
			square4[2].SetActive(true);
			square4[3].SetActive(true);
			square4[4].SetActive(true);
			square4[5].SetActive(true);
			square4[6].SetActive(true);
			holes[1].SetActive(true);
			holes[0].SetActive(false);
			holes[1].SetActive(false);
		}


		// Clearing TmpId stops a later call without text from reusing the fixed hole position.
		TmpId=0;
		// Every cover quad and hole gets alpha 0.7, whichever layout ran.
		foreach(GameObject g in square4){
			Vector4 tempcol=(Vector4)(g.GetComponent<UITiledSprite>().color);
			tempcol.w=0.7f;
			g.GetComponent<UISlicedSprite>().color=tempcol;
		}
		foreach(GameObject g in holes){
			Vector4 tempcol=(Vector4)(g.GetComponent<UISprite>().color);
			tempcol.w=0.7f;
			g.GetComponent<UISprite>().color=tempcol;
		}


	}

	/// <summary>
	/// Returns a direction angle in degrees counterclockwise from +x. Equal points give 0, and
	/// axis-aligned pairs give 0, 90, 180 or 270. Otherwise the result is 90 times the y difference
	/// over a distance built from differences of absolute coordinates, placed in a quadrant by the
	/// signs. Example: from (100,100) to (200,200) gives ABSy 100 and ABS about 141.4, so the
	/// result is about 63.6.
	/// </summary>
	private float getRotation(Vector3 from,Vector3 to){
		if(from.x==to.x&&from.y==to.y)
			return 0;
		if(from.x==to.x){
			if(from.y>to.y)
				return 270;
			if(from.y<to.y)
				return 90;
		}
		else if(from.y==to.y){
			if(from.x>to.x)
				return 180;
			if(from.x<to.x)
				return 0;
		}
		float ABSx=Mathf.Abs(from.x)-Mathf.Abs(to.x);
		float ABSy=Mathf.Abs(from.y)-Mathf.Abs(to.y);
		float ABS=Mathf.Sqrt(ABSx*ABSx+ABSy*ABSy);
		ABSy=Mathf.Abs(ABSy);
		if(from.y>to.y){
			if(from.x>to.x)
				return 180+90*ABSy/ABS;
			if(from.x<to.x)
				return 360-90*ABSy/ABS;
		}
		else if(from.y<to.y){
			if(from.x>to.x)
				return 180-90*ABSy/ABS;
			if(from.x<to.x)
				return 90*ABSy/ABS;
		}
		return 0;
	}

	private void setHolescale(float[] s){
		Vector3 scale1=holes[0].transform.localScale;
		scale1.x *= s[0];
		scale1.y *=s[0];
		holes[0].transform.localScale=scale1;
		Vector3 scale2=holes[1].transform.localScale;
		scale2.x *=s[0];
		scale2.y *=s[0];
		holes[1].transform.localScale = scale2;
	}

	/// <summary>
	/// Shows the arrow and sets its TweenPosition to run from the first hole to the second at z 1.
	/// The caller sets the rotation.
	/// </summary>
	private void setDoubleArrowPos(Vector3 hole1pos, Vector3 hole2pos){
		arrow.SetActive(true);
		float from=0;
		float to=0;
		from=hole1pos.x;
		to=hole2pos.x;
		arrow.GetComponent<TweenPosition>().from=new Vector3(from,hole1pos.y,1);
		arrow.GetComponent<TweenPosition>().to=new Vector3(to,hole2pos.y,1);
	}

	/// <summary>
	/// Hides the arrow but still sets its tween and rotation. Above local y 360 the arrow runs from
	/// 180 to 80 below the hole at 330 degrees; otherwise it runs from 180 to 80 above the hole at
	/// 150 degrees. Example: a hole at y 400 gives a tween from 220 to 320.
	/// </summary>
	private void setSingleArrowPos(Vector3 holepos,Vector3 holescale){
		arrow.SetActive(false);
		float from=0;
		float to=0;
		if(holepos.y>360){
			from=holepos.y-180;
			to=holepos.y-80;
			arrow.transform.localRotation=Quaternion.Euler(0,0,330);
		}
		else{
			from=holepos.y+180;
			to=holepos.y+80;
			arrow.transform.localRotation=Quaternion.Euler(0,0,150);
		}
		arrow.GetComponent<TweenPosition>().from=new Vector3(holepos.x,from,1);
		arrow.GetComponent<TweenPosition>().to=new Vector3(holepos.x,to,1);
	}


}
