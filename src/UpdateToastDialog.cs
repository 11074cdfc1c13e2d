/*
 * Toast that sizes its frame to the text and counts down its duration each frame. It then fades
 * the whole object and the label out over half a second and destroys itself when the fade ends.
 * OnEnable sets a one-second default, which InitDialog replaces.
 */
using UnityEngine;

public class UpdateToastDialog : MonoBehaviour {

	//根据UILabelStroke中的calculatedSize来改变底图的大小
	public static int ToastMinLen = 4; //此宽度下可容纳的单字符
	public static int ToastMaxLen = 12; //此宽度下可容纳的单字符
	public static int ToastBlankPx = 40; //需要增加的底图大小
	
	public GameObject textLabel;
	public GameObject frame;
	
	float duration;
	bool isDone;

	void OnEnable(){
		duration = 1.0f;
	}

	void Start () {
	
	}
	
	void Update () {
		ShowToast();
	}
	
	public void InitDialog(string text, float duration){
		textLabel.GetComponent<UILabel>().text = text;
		this.duration = duration;
		InitDialogSize(text);
		isDone = false;
	}
	
	/// <summary>
	/// There are three width cases in printed units: up to 4 uses the minimum frame, up to 12 fits
	/// the text, and beyond 12 caps the width and adds lines.
	/// </summary>
	private void InitDialogSize(string text){
		//增减frame的大小并且调整label相对frame的相对位置(保证是居中的)
		Vector2 size = textLabel.GetComponent<UILabel>().font.CalculatePrintedSize(text, true, UIFont.SymbolStyle.Uncolored);
			//labe字体长度返回Vector2类型的单字符长度
		
		Vector3 textSacle = textLabel.transform.localScale;
		Vector3 frameScale = frame.transform.localScale;
		Vector3 labelPos = textLabel.transform.localPosition;
			//获取label、frame的原始中心坐标
		
		//缩放frame
		if(size.x <= ToastMinLen){ 
			frameScale.x = ToastMinLen * textSacle.x + ToastBlankPx;
			labelPos.x=-size.x * textSacle.x / 2;
		}
		else if(size.x <= ToastMaxLen){ //SIZE小于最大长度，大于最小长度
			frameScale.x = size.x * textSacle.x + ToastBlankPx; //frame的大小应该由SIZE决定
			labelPos.x = -size.x * textSacle.x / 2; //label定位在frame的中心
		}
		else{ //frame的size.x已经达到最大宽度
			frameScale.x = ToastMaxLen * textSacle.x + ToastBlankPx;
			labelPos.x = -ToastMaxLen * textSacle.x / 2; //由于frame到达最大值所能设定的label的最大坐标，label定位在frame的中心
			int remainder = (int)Mathf.Ceil(size.x);
			// Example: a printed width of 30 gives (29)/12 + 1 = 3 lines, so the frame gains two
			// scaled line heights.
			int lines = (remainder - 1) / ToastMaxLen + 1;
			frameScale.y += (lines-1) * textSacle.y;
		}
		
		//设定frame的缩放、label定位
		frame.transform.localScale = frameScale;
		textLabel.transform.localPosition = labelPos;

	}

	//在完成一定的时间之后 dissappears 并 destroy
	private void ShowToast(){
		if(isDone)
			return;
		
		if(duration < 0){
			TweenAlpha.Begin(this.gameObject, 0.5f, 0f).onFinished = onFinished;
			TweenAlpha.Begin(textLabel, 0.5f, 0f);
			// isDone stops later frames from restarting the fades.
			isDone = true;
		}
		
		duration -= Time.deltaTime;
	}
	
	private void onFinished(UITweener tweener){
		Destroy(this.gameObject);
	}
}
