using UnityEngine;

/// <summary>
/// Allows UIPanel contents to be draggable.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Drag List")]
public class DragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;


	private Vector3 beginPos;
	/// <summary>
	/// Read by other code: 1 once this press has become a drag, -1 once it was judged too vertical,
	/// and 0 before a decision.
	/// </summary>
	public int dragMode; // -1-None  0-UnKnow 1-Drag

	private int dragState; // 0-UnKnow -1-head 1-drag

	private float Threshold_X = 20f; // 水平阀值
	private float Threshold_Y = 10f; // 垂直阀值
	private float XbY = 2f; // 水平垂直阀值转换比
	[HideInInspector][SerializeField]
	UIPanel panel;

	void Awake ()
	{
		// Automatically upgrade from the old system
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIDraggablePanel>();
				if (draggablePanel == null) draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
			}
			panel = null;
		}
	}

	void Start ()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}

	/// <summary>
	/// Remember the press position and forward the press to the panel.
	/// </summary>
	void OnPress (bool pressed)
	{
		// Runs on both press and release, so the state is reset to undecided either way.
		beginPos = Input.mousePosition;
		dragState = 0;
		dragMode = 0;
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Press(pressed);
	}

	/// <summary>
	/// Drag the object by the specified amount.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		// Screen pixels: movement within 20 across and 10 vertically of the press point is
		// ignored. The first event outside only classifies, and dragging starts on the next one.
		if (Mathf.Abs (Input.mousePosition.x - beginPos.x) < Threshold_X) { // 在阀值范围内
			if (Mathf.Abs (Input.mousePosition.y - beginPos.y) < Threshold_Y){ // 在阀值范围内
				return;
			}
		}
		
		if (dragState == 0){ // 第一次判定
			CheckDragState();
		}else{
			if (dragState == -1) { // 水平响应
				dragMode = -1; // 不拖动
				return;
			}else if (dragState == 1) { // 拖动
				dragMode = 1 ;
				if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
					draggablePanel.Drag();
			}
		}
	}

	/// <summary>
	/// Scroll the panel by the specified amount.
	/// </summary>
	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Scroll(delta);
	}
	
	void CheckDragState(){
		float deltaX = Mathf.Abs (Input.mousePosition.x - beginPos.x);
		float deltaY = Mathf.Abs (Input.mousePosition.y - beginPos.y);

		// Drag only when mostly sideways. With dx 30 and dy 10 it drags, since 10 < 30/2, while dy
		// 20 blocks it. With dx under 20 the third test always holds, so the state never stays 0.
		if (deltaX >= Threshold_X && deltaY >= deltaX / XbY ){ // 鼠标出阀值范围 并且 垂直偏移量大于 阀值水平偏移量/阀值比
			dragState = -1; // 水平优先响应
		}
		if (deltaX >= Threshold_X && deltaY < deltaX / XbY ){ 
			dragState = 1; // 拖动
		}
		if (deltaX < Threshold_X && deltaY >= deltaX / XbY ){ // 水平偏移量太小不响应
			dragState = -1; // 水平优先响应
		}
	}
}
