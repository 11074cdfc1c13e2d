/*
 * Runs the three-portrait carousel on the role-creation screen and tracks the sex and portrait the
 * player picked. Three head transforms move between three slot transforms, and temp2 is the
 * highlighted centre slot. Each frame, Update reads head1's position to work out which head is
 * centred; it enlarges that picture, turns on the shine and sets picNum. The click handlers set
 * picNum at once and start 0.5 s tweens. IsMan and IsWoman set sexNum, swap the sprite sets and
 * snap the heads back to their default slots. CreatRole reads sexNum and picNum when it submits.
 */
using UnityEngine;
 

public class HeadMove : MonoBehaviour {
    public Transform temp1;
    public Transform temp2;
    public Transform temp3;
    public Transform head1;
    public Transform head2;
    public Transform head3;
    public GameObject head1pic;
    public GameObject head2pic;
    public GameObject head3pic;
	private bool isMan =true;
	public int sexNum;
	public int picNum;
	public GameObject Man;
	public GameObject Woman;
	public GameObject picshine;
	
	/// <summary>
	/// Num supplies the values that are sent. With the defaults, IsMan gives sexNum 1 and IsWoman
	/// gives 2, and picNum is 1, 2 or 3.
	/// </summary>
	public int[] Num={1,2,3 };
	
	// Use this for initialization
	void Start () {
	 	// The default selection is the first sex and the middle portrait, which matches head2pic
	 	// being drawn at the larger 144 scale.
	 	sexNum = Num[0];
		picNum = Num[1];
		
		head1pic.transform.localScale  = new Vector3(120,120, 1);
		head2pic.transform.localScale  = new Vector3(144, 144, 1);
		head3pic.transform.localScale  = new Vector3(120, 120, 1);
	}
	
	// Update is called once per frame
	void Update () {
		// While a tween carries head1 between slots, none of the three checks below matches, so
		// every picture drops to 120 and the shine is hidden until the heads settle.
		if(head1.position!=temp1.position&&head1.position!=temp2.position&&head1.position!=temp3.position)
		{
			picshine.SetActive (false);
			head1pic.transform.localScale = new Vector3(120,120, 1);
			head2pic.transform.localScale = new Vector3(120, 120, 1);
			head3pic.transform.localScale = new Vector3(120, 120, 1);
		}
		
		
		// head1 in the centre slot means the first portrait is selected; ClickHeadOne is what puts
		// it there.
		if(head1.position==temp2.position)
		{
			picNum=Num[0];
			head1pic.transform.localScale = new Vector3(144, 144, 1);
			head2pic.transform.localScale = new Vector3(120, 120, 1);
			head3pic.transform.localScale = new Vector3(120, 120, 1);
			picshine.SetActive (true);
		}
		
		// head1 in temp1 is the layout left by ClickHeadTwo, IsMan or IsWoman, where head2 is
		// centred.
		if(head1.position==temp1.position)
		{
			picNum=Num[1];
			head1pic.transform.localScale = new Vector3(120, 120, 1);
			head2pic.transform.localScale = new Vector3(144, 144, 1);
			head3pic.transform.localScale = new Vector3(120, 120, 1);
			picshine.SetActive (true);
		}
		
		// head1 in temp3 is the layout left by ClickHeadThree, where head3 is centred.
		if(head1.position==temp3.position)
		{
			picNum=Num[2];
			head1pic.transform.localScale = new Vector3(120, 120, 1);
			head2pic.transform.localScale = new Vector3(120, 120, 1);
			head3pic.transform.localScale = new Vector3(144, 144, 1);
			picshine.SetActive (true);
		}
		
	}
	
	
	 
	
	 
	void ClickHeadOne()
	{
		// picNum changes before the tween ends, so CreatRole gets the new choice even
		// mid-animation. Update sets the same value once head1 arrives.
		picNum=Num[0];
		// The clicked head goes to the centre slot temp2 and the other two fill temp1 and temp3.
		// Each tween runs from the head's own transform to its target slot over 0.5 s.
		TweenTransform.Begin(head1.gameObject,0.5f,head1, temp2);
		TweenTransform.Begin(head2.gameObject,0.5f,head2, temp3);
		TweenTransform.Begin(head3.gameObject,0.5f,head3, temp1);
	}
	
	void ClickHeadTwo()
	{
		picNum=Num[1];
		TweenTransform.Begin(head2.gameObject,0.5f,head2, temp2);
		TweenTransform.Begin(head1.gameObject,0.5f,head1, temp1);
		TweenTransform.Begin(head3.gameObject,0.5f,head3, temp3);
	}
	
	void ClickHeadThree(){
		picNum=Num[2];
		TweenTransform.Begin(head3.gameObject,0.5f,head3, temp2);
		TweenTransform.Begin(head2.gameObject,0.5f,head2, temp1);
		TweenTransform.Begin(head1.gameObject,0.5f,head1, temp3);
	}
	
	
	/// <summary>
	/// The heads are placed directly on their default slots, so on the next frame Update finds
	/// head1 at temp1 and sets picNum to Num[1].
	/// </summary>
	void IsMan(){
		isMan = true;
		sexNum=Num[0];
		Man.GetComponent<UISprite>().spriteName="man-up";
		Man.transform.localScale=new Vector3(72,76, 1);
		
		Woman.GetComponent<UISprite>().spriteName = "woman-down";
		Woman.transform.localScale  = new Vector3(68, 70, 1);
		head1pic.GetComponent<UISprite>().spriteName = "head4";
		head2pic.GetComponent<UISprite>().spriteName = "head5";
		head3pic.GetComponent<UISprite>().spriteName = "head6";
		
		head1pic.transform.localScale  = new Vector3(120,120, 1);
		head2pic.transform.localScale  = new Vector3(144, 144, 1);
		head3pic.transform.localScale  = new Vector3(120, 120, 1);
		
		head1.position=temp1.position;
		head2.position=temp2.position;
		head3.position=temp3.position;
	}
	
	/// <summary>
	/// This mirrors IsMan: the second sex value, the head1–head3 sprites, and the same default
	/// layout with head2 centred.
	/// </summary>
	void IsWoman(){
		isMan = false;
		sexNum=Num[1];
		Man.GetComponent<UISprite>().spriteName="man-down";
		Man.transform.localScale=new Vector3(64,68, 1);
		
		Woman.GetComponent<UISprite>().spriteName = "woman-up";
		Woman.transform.localScale  = new Vector3(75,78 , 1);
		
		head1pic.GetComponent<UISprite>().spriteName = "head1";
		head2pic.GetComponent<UISprite>().spriteName = "head2";
		head3pic.GetComponent<UISprite>().spriteName = "head3";
		
		head1pic.transform.localScale  = new Vector3(120, 120, 1);
		head2pic.transform.localScale  = new Vector3(144, 144, 1);
		head3pic.transform.localScale  = new Vector3(120, 120, 1);
		
		head1.position=temp1.position;
		head2.position=temp2.position;
		head3.position=temp3.position;
	}
	
	
	
	 
}
