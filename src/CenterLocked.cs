/*
 * Keeps a horizontal NGUI card strip snapped to whole cells and scaled from a 960×640 reference
 * layout to the current screen. MakeOffset, run from OnEnable, caches the UIDraggablePanel, scales
 * cell width and offsets, and puts the panel on its first position. Update rescales when the
 * screen size changes and, while the panel is at rest, clamps it between the first and last
 * positions. A drag ending or a button step starts a SpringPanel and sets dragLocked. onFinished
 * clears the lock, turns card colliders on or off by visibility, and shows or hides the arrow
 * buttons.
 */
using UnityEngine;

public class CenterLocked : MonoBehaviour {

	/// <summary>
	/// True while a SpringPanel move runs. It stops Update from clamping and blocks the button
	/// steps until onFinished clears it.
	/// </summary>
	public bool dragLocked;

	public GameObject panel;
	public GameObject panelStop;

	public GameObject leftButton;
	public GameObject rightButton;
	
	private UIDraggablePanel mDrag;
	private GameObject mCenteredObject;
	
	/// <summary>
	/// Slack in panel units, so a step that lands a little past an end because of float drift is
	/// still allowed, and the end button still hides.
	/// </summary>
	private float TOLERANT_X = 10f;
	public int cellAmount = 10;
	public int showAmount = 5;
	/// <summary>
	/// Number of cells on each side of the centre cell. With showAmount 5 it is 2, and with
	/// showAmount 4 it is 1.5.
	/// </summary>
	private float sideAmount;
	private float cellWidth;
	private float cellHeight;
	
	/// <summary>
	/// Screen size at the last rescale, compared in Update to detect a resize.
	/// </summary>
	private float oriScreenWidth;
	private float oriScreenHeight;
	private float oriCellWidth;
	private float oriCellHeight;
	
	/// <summary>
	/// Reference resolution. The grid's cellWidth, offsetX and offsetY are given in these units.
	/// </summary>
	private float WindowWidth = 960;
	private float WindowHeight = 640;
	
	/// <summary>
	/// The grid's unscaled local position, taken once so that later rescales never compound the y
	/// scaling.
	/// </summary>
	private float posX;
	private float posY;
	private float posZ;
	public float offsetX;
	public float offsetY;
	private float pOffsetX;
	private float pOffsetY;
	
	/// <summary>
	/// MakeOffset sets this to false, so the first UpdateOffset call after an enable only re-arms
	/// it, and later calls rescale.
	/// </summary>
	private bool isUpdateOffset = true;
	private bool posCaptured = false;

	
	public GameObject centeredObject { get { return mCenteredObject; } }
	
	/// <summary>
	/// MakeOffset must run first, because it caches mDrag and the scaled sizes that the other two
	/// calls read.
	/// </summary>
	void OnEnable() 
	{
		MakeOffset();
		SetCardsEnabled();
		CheckLRButton();
	}
	
	public void UpdateCellAmount()
	{
		cellAmount = transform.childCount;
		CheckLRButton();
	}
	
	public void UpdateCellAmount(int i)
	{
		cellAmount = i;
		CheckLRButton();
	}

	/// <summary>
	/// Registered as the panel's onDragFinished callback in MakeOffset, UpdateOffset and
	/// CheckLRButton.
	/// </summary>
	void OnDragFinished () { if (enabled) Recenter(); }
	
	void Start () {
	}
	
	void Update () {
		if(UnityEngine.Screen.width != oriScreenWidth || UnityEngine.Screen.height != oriScreenHeight)
		{
			// Screens taller than 320 scale x by width/960 and y by height/640. Shorter screens
			// halve y and scale x by (width/960)·0.5/(height/640).
			if(UnityEngine.Screen.height > WindowHeight/2)
			{
				oriCellWidth = cellWidth*UnityEngine.Screen.width/WindowWidth;
				oriCellHeight = cellHeight*UnityEngine.Screen.height/WindowHeight;
				pOffsetX = offsetX*UnityEngine.Screen.width/WindowWidth;
				pOffsetY = offsetY*UnityEngine.Screen.height/WindowHeight;
				transform.localPosition = new Vector3(posX,posY*UnityEngine.Screen.height/WindowHeight,posZ);
			}else{
				oriCellWidth = cellWidth*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);
				oriCellHeight = cellHeight*0.5f;
				pOffsetX = offsetX*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);
				pOffsetY = offsetY*0.5f;
				transform.localPosition = new Vector3(posX,posY*0.5f,posZ);
			}
			oriScreenWidth = UnityEngine.Screen.width;
			oriScreenHeight = UnityEngine.Screen.height;
				
		}
		// At rest the panel x must stay within [-w·(cellAmount-1)+w·sideAmount+pOffsetX,
		// -w·sideAmount+pOffsetX], where w is oriCellWidth. With w 100, sideAmount 2, 10 cells and
		// offset 0, that is [-700, -200].
		if(mDrag.currentMomentum==Vector3.zero && !dragLocked)
		{
			Vector3 pPos = mDrag.transform.localPosition;
			Vector4 pCR = mDrag.gameObject.GetComponent<UIPanel>().clipRange;

			if(cellAmount > showAmount)
			{
				if(pPos.x > -oriCellWidth*sideAmount+pOffsetX)
				{
					mDrag.transform.localPosition = new Vector3(-oriCellWidth*sideAmount+pOffsetX,pOffsetY,pPos.z);
					// Clip centre x is moved opposite to the panel x so the visible window stays
					// fixed on screen while the content shifts.
					mDrag.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(oriCellWidth*sideAmount,pCR.y,pCR.z,pCR.w);
					SetCardsEnabled();
					
				}
				if(pPos.x < -oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX)
				{
					mDrag.transform.localPosition = new Vector3(-oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX,pOffsetY,pPos.z);
					mDrag.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(oriCellWidth*(cellAmount-1)-oriCellWidth*sideAmount,pCR.y,pCR.z,pCR.w);
					SetCardsEnabled();
				}
			}
		}
	}
	
	void MakeOffset()
	{
		mDrag = panel.GetComponent<UIDraggablePanel>();
		mDrag.onDragFinished = OnDragFinished;
		
		isUpdateOffset = false;

		// (showAmount-1)/2 is taken in floats so an even showAmount keeps its half cell.
		sideAmount = (showAmount-1)/2.0f;
		cellWidth = gameObject.GetComponent<UIGrid>().cellWidth;
		cellHeight = gameObject.GetComponent<UIGrid>().cellHeight;
		
		oriScreenWidth = UnityEngine.Screen.width;
		oriScreenHeight = UnityEngine.Screen.height;
		if(!posCaptured)
		{
			posX = transform.localPosition.x;
			posY = transform.localPosition.y;
			posZ = transform.localPosition.z;
			posCaptured = true;
		}
		if(UnityEngine.Screen.height > WindowHeight/2)
		{
			oriCellWidth = cellWidth*UnityEngine.Screen.width/WindowWidth;
			oriCellHeight = cellHeight*UnityEngine.Screen.height/WindowHeight;
			pOffsetX = offsetX*UnityEngine.Screen.width/WindowWidth;
			pOffsetY = offsetY*UnityEngine.Screen.height/WindowHeight;
			transform.localPosition = new Vector3(posX,posY*UnityEngine.Screen.height/WindowHeight,posZ);
		}else{
			oriCellWidth = cellWidth*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);
			oriCellHeight = cellHeight*0.5f;
			pOffsetX = offsetX*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);
			pOffsetY = offsetY*0.5f;
			transform.localPosition = new Vector3(posX,posY*0.5f,posZ);
		}

		Vector3 pPos = mDrag.transform.localPosition;
		Vector4 pCR = mDrag.gameObject.GetComponent<UIPanel>().clipRange;
		
		// Sets the panel's first position, with the leftmost cell sideAmount cells left of centre,
		// and moves the clip centre to match.
		mDrag.transform.localPosition = new Vector3(-oriCellWidth*sideAmount+pOffsetX,pPos.y,pPos.z);
		mDrag.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(oriCellWidth*sideAmount,pCR.y,pCR.z,pCR.w);
	}
	
	public void UpdateOffset()
	{
		// Does the same rescale as MakeOffset but keeps the captured position and sideAmount, and
		// only runs when re-armed.
		if(isUpdateOffset)
		{
			if(mDrag==null)
			{
				mDrag = panel.GetComponent<UIDraggablePanel>();
				mDrag.onDragFinished = OnDragFinished;
			}
			if(UnityEngine.Screen.height > WindowHeight/2)
			{
				oriCellWidth = cellWidth*UnityEngine.Screen.width/WindowWidth;
				oriCellHeight = cellHeight*UnityEngine.Screen.height/WindowHeight;
				pOffsetX = offsetX*UnityEngine.Screen.width/WindowWidth;
				pOffsetY = offsetY*UnityEngine.Screen.height/WindowHeight;
				transform.localPosition = new Vector3(posX,posY*UnityEngine.Screen.height/WindowHeight,posZ);
			}else{
				oriCellWidth = cellWidth*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);
				oriCellHeight = cellHeight*0.5f;
				pOffsetX = offsetX*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);
				pOffsetY = offsetY*0.5f;
				transform.localPosition = new Vector3(posX,posY*0.5f,posZ);
			}

			Vector3 pPos = mDrag.transform.localPosition;
			Vector4 pCR = mDrag.gameObject.GetComponent<UIPanel>().clipRange;
			
			mDrag.transform.localPosition = new Vector3(-oriCellWidth*sideAmount+pOffsetX,pPos.y,pPos.z);
			mDrag.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(oriCellWidth*sideAmount,pCR.y,pCR.z,pCR.w);
			CheckLRButton();
		}
		isUpdateOffset = true;
	}
	
	public void Recenter ()
	{
		Vector4 cr = mDrag.panel.clipRange;
		Transform panelTrans = mDrag.panel.cachedTransform;
		Vector3 localPos;
		
		// The clip centre in panel-parent space, converted to world space, gives the point the
		// snap aims at.
		localPos = panelTrans.localPosition;
		localPos.x += cr.x;
		localPos.y += cr.y;

		localPos = panelTrans.parent.TransformPoint(localPos);

		// The aim point is moved against the remaining momentum so the snap lands where the fling
		// was heading. Momentum is then zeroed.
		Vector3 worldPos = localPos - mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
		mDrag.currentMomentum = Vector3.zero;

		// Find the closest child
		float min = float.MaxValue;
		Transform closest = null;
		Transform mCenter = transform;
		
		for (int i = 0, imax = mCenter.childCount; i < imax; ++i)
		{
			Transform t = mCenter.GetChild(i);
			float sqrDist = Vector3.SqrMagnitude(t.position - worldPos);
			
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;

			}
		}
		
		// If a child was found, center the panel scroll view on it
		if (closest != null)
		{	

			mCenteredObject = closest.gameObject;
			
			Vector3 childPos = panelTrans.InverseTransformPoint(closest.position);
			Vector3 face = panelTrans.InverseTransformPoint(localPos);
			Vector3 offset = childPos - face;
			
			// Axes the panel cannot drag along get no offset.
			if (mDrag.scale.x == 0f) offset.x = 0f;
			if (mDrag.scale.y == 0f) offset.y = 0f;
			if (mDrag.scale.z == 0f) offset.z = 0f;

			Vector3 endPos;
			// With an even showAmount no cell sits at the centre, so the target is moved half a
			// cell toward the side of the aim point where the nearest child lies.
			if(showAmount%2 !=0 ){
				endPos = panelTrans.localPosition - offset;
			}else{
				endPos = panelTrans.localPosition - offset;
				if((closest.position-worldPos).x < 0){
					endPos-=new Vector3(oriCellWidth/2,0,0);
				}else{
					endPos+=new Vector3(oriCellWidth/2,0,0);
				}
			}

			// With fewer cells than showAmount the panel always springs back to the first
			// position.
			if(cellAmount < showAmount){
				endPos = new Vector3(-oriCellWidth*sideAmount+pOffsetX,pOffsetY,endPos.z);
				dragLocked = true;
				SpringPanel.Begin(mDrag.gameObject, endPos, 8f).onFinished=onFinished;
			}else{
				if(endPos.x > -oriCellWidth*sideAmount+pOffsetX){
					endPos = new Vector3(-oriCellWidth*sideAmount+pOffsetX,pOffsetY,endPos.z);
				}
				if(endPos.x < -oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX)
				{
					endPos = new Vector3(-oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX,pOffsetY,endPos.z);
				}
				// The spring target is clamped to the same range Update enforces. The lock holds
				// until onFinished.
				dragLocked = true;
				SpringPanel.Begin(mDrag.gameObject, endPos, 8f).onFinished=onFinished;
			}

		}
		else
		{
			mCenteredObject = null;
		}
	}
	
	public void OnCardsLeft()
	{
		if(!dragLocked){
			if(cellAmount < showAmount)
				return;
			Vector3 mDragPos = mDrag.transform.localPosition;
			// A left step moves the panel one cell left if it stays within TOLERANT_X of the last
			// position.
			if(mDragPos.x - oriCellWidth >= -oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX-TOLERANT_X){
				mDragPos = new Vector3(mDragPos.x - oriCellWidth,mDragPos.y,mDragPos.z);
				dragLocked = true;
				SpringPanel.Begin(mDrag.gameObject, mDragPos, 20f).onFinished=onFinished;
			}
			if(leftButton!=null && rightButton!=null){
				CheckLeftButton();
			}
		}
	}
	
	private void CheckLeftButton(){
		if(cellAmount < showAmount){
			rightButton.SetActive(false);
			return;
		}
		
		rightButton.SetActive(true);
		
		// The spring has not moved the panel yet, so one cell is taken off for the step just begun
		// before testing whether one more step would pass the last position.
		if((mDrag.transform.localPosition-new Vector3(oriCellWidth,0,0)).x - oriCellWidth <= -oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX-TOLERANT_X){
			leftButton.SetActive(false);
		}
	}
	
	public void OnCardsRight()
	{
		if(!dragLocked){
			if(cellAmount < showAmount)
				return;
			Vector3 mDragPos = mDrag.transform.localPosition;
			// A right step moves the panel one cell right if it stays within TOLERANT_X of the
			// first position.
			if(mDragPos.x + oriCellWidth <= -oriCellWidth*sideAmount+pOffsetX+TOLERANT_X){
				mDragPos = new Vector3(mDragPos.x + oriCellWidth,mDragPos.y,mDragPos.z);
				dragLocked = true;
				SpringPanel.Begin(mDrag.gameObject, mDragPos, 20f).onFinished=onFinished;
			}
			if(leftButton!=null && rightButton!=null){
				CheckRightButton();
			}
		}
	}
	
	private void CheckRightButton(){
		if(cellAmount < showAmount){
			leftButton.SetActive(false);
			return;
		}
		
		leftButton.SetActive(true);
		
		// Same prediction as CheckLeftButton, mirrored toward the first position.
		if((mDrag.transform.localPosition+new Vector3(oriCellWidth,0,0)).x + oriCellWidth >= -oriCellWidth*sideAmount+pOffsetX+TOLERANT_X){
			rightButton.SetActive(false);
		}
	}
	
	public void CheckLRButton(){
		if(leftButton==null || rightButton==null)
			return;
		if(mDrag==null){
			mDrag = panel.GetComponent<UIDraggablePanel>();
			mDrag.onDragFinished = OnDragFinished;
		}
			
		
		Vector3 mDragPos = mDrag.transform.localPosition;
		// The right button hides when one more right step would reach the first position. The left
		// button hides when one more left step would reach the last position.
		if(mDragPos.x + oriCellWidth >= -oriCellWidth*sideAmount+pOffsetX+TOLERANT_X){
			rightButton.SetActive(false);
		}else{
			rightButton.SetActive(true);
		}
		
		if(mDragPos.x - oriCellWidth <= -oriCellWidth*(cellAmount-1)+oriCellWidth*sideAmount+pOffsetX-TOLERANT_X){
			leftButton.SetActive(false);
		}else{
			leftButton.SetActive(true);
		}
		
		// When every cell fits in view, both buttons are hidden whatever the position.
		if(cellAmount <= showAmount){
			leftButton.SetActive(false);
			rightButton.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// SpringPanel callback that ends every locked move and refreshes colliders and buttons at the
	/// settled position.
	/// </summary>
	void onFinished()
	{
		dragLocked = false;
		SetCardsEnabled();
		if(leftButton!=null && rightButton!=null){
			CheckLRButton();
		}
	}
	
	void SetCardsEnabled()
	{
		// Half the clip width plus 10%. A 500-wide clip gives 275, so a card at most 275 from
		// centre stays clickable.
		float clipSize = panel.GetComponent<UIPanel>().clipRange.z/2.0f*1.1f;
		
		for (int i = 0;  i < transform.childCount; ++i){
			float localX;
			if(UnityEngine.Screen.height > WindowHeight/2)
			{
				localX = transform.GetChild(i).localPosition.x*UnityEngine.Screen.width/WindowWidth;
			}else{
				localX = transform.GetChild(i).localPosition.x*UnityEngine.Screen.width/WindowWidth*0.5f/(UnityEngine.Screen.height/WindowHeight);

			}
			// The child's x is scaled the same way as the cells and moved by the panel position.
			// Its distance from the view centre then decides whether its BoxCollider is on; each
			// child is expected to carry one.
			float cardX = localX+panel.transform.localPosition.x-pOffsetX;
			if(Mathf.Abs(cardX) > clipSize){
				transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
			}else{
				transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			
		}
	}
}
