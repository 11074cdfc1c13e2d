/*
 * Builds a guide bubble with a pointer arrow. Init stores the direction, anchor point, text and
 * wrap width, then runs InitSize before InitPos; that order is required because InitPos reads the
 * frame scale that InitSize writes. InitSize widens the frame to the wrap width and adds height
 * for each extra wrapped line. InitPos puts the arrow on the anchor, turns it to face the anchor's
 * side, and moves the background away by the arrow length plus half the frame size, less BlankPx2.
 */
using UnityEngine;

public class GuideInfo : MonoBehaviour {
	
	/// <summary>
	/// Values start at 1; InitPos treats any value other than Left, Top or Right as Down.
	/// </summary>
	public enum Direct{
		Left = 1,
		Top,
		Right,
		Down
	}
	
	public const int BlankPx = 40; //会影响到card物体的坐标位置，同时也调整了背景UITextEdge的frame的缩放
	public const int BlankPx2 = 12; //会影响到card物体的坐标位置
	
	public GameObject frame; //包含20px的留白
	public GameObject frameDirect;
	public GameObject textLabel;
	public GameObject textLabelBg;
	
	private Direct direct;
	private Vector3 vec;
	private string text;
	private int width;
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void Init(Direct d, Vector3 v, string t, int w){
		direct = d;
		vec = v;
		text = t;
		width = w;
		InitSize();
		InitPos();
	}
	
	private void InitSize(){
		//逻辑计算
		Vector2 size = textLabel.GetComponent<UILabel>().font.CalculatePrintedSize(text, true, UIFont.SymbolStyle.Uncolored);
		Vector3 textSacle = textLabel.transform.localScale;
		Vector3 frameScale = frame.transform.localScale;
		Vector3 labelPos = textLabel.transform.localPosition;
		
		// Both branches make the frame as wide as the wrap width, so a short text still gets a
		// full-width frame; only the label offset follows the actual printed width.
		if(size.x <= width){ //原来没有多余的一行
			frameScale.x = width * textSacle.x + 40;
			labelPos.x = -size.x * textSacle.x / 2;
		}
		else{ //打印文本阔度超过给定值
			textLabel.GetComponent<UILabel>().lineWidth = width * (int)textSacle.x;
			frameScale.x = width * textSacle.x + 40;
			labelPos.x = -width * textSacle.x / 2;
			
			int rs = (int)Mathf.Ceil(size.x); //Mathf.ceil是输出你给的值的上限数
			int ls = (rs - 1) / width + 1; //例如：元素个数为7，lineWidth为3，ls为3(可以被3个数字打印出来的宽度)
			// With width 100 and a printed width of 250, ls is 3 and the frame grows by two scaled
			// line heights.
			frameScale.y += (ls - 1) * textSacle.y;
		}
		frame.transform.localScale = frameScale; //设定输出文本框形状
		textLabel.transform.localPosition = labelPos; //设定文本坐标(这里设定的是中心坐标)
		textLabel.GetComponent<UILabel>().text = text;
	}
	
	private void InitPos(){
		//位置初始化
		frameDirect.transform.localPosition = vec;
		Vector3 triangleScale = frameDirect.transform.localScale;
		Vector3 frameScale = frame.transform.localScale;
		
		if(direct == Direct.Left){
			frameDirect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270)); //转为左边的三角方向
			// The box goes right of the anchor; e.g. arrow scale.y 20 and frame width 240 give an
			// offset of 20 + 120 - 12 = 128.
			textLabelBg.transform.localPosition = vec + new Vector3(triangleScale.y + frameScale.x/2 - BlankPx2, 0, 0);
		}
		else if(direct == Direct.Top){
			frameDirect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
			textLabelBg.transform.localPosition = vec + new Vector3(0, -(triangleScale.y + frameScale.y/2 - BlankPx2), 0);
		}
		else if(direct == Direct.Right){
			frameDirect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
			textLabelBg.transform.localPosition = vec + new Vector3(-(triangleScale.y + frameScale.x/2 - BlankPx2), 0, 0);
		}
		else{ //Down
			// Down keeps the arrow's current rotation and places the box above the anchor.
			textLabelBg.transform.localPosition = vec + new Vector3(0, triangleScale.y + frameScale.y/2 - BlankPx2, 0);
		}
	}
}
