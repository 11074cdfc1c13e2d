/*
 * Scrolls broadcast messages across a label. While idle (caststate 0), Update polls the Player
 * broadcast queues. runAnimation takes one message, places the end point left of the start, and
 * tweens the label there. checkRepeat chains either repeat or reset through the tween's finish
 * callback, and reset returns to idle.
 */
using UnityEngine;

public class texttranslate : MonoBehaviour
{
		public GameObject labletext;
		public GameObject lableend;
		public GameObject di;
		private float time;
		private Vector3 localpo;
		private int caststate;
		private string text = string.Empty;
		/// <summary>
		/// Number of passes for ordinary broadcasts.
		/// </summary>
		public static int CT = 1;
		/// <summary>
		/// Passes still to run for the current message.
		/// </summary>
		private int casttimes = CT;

		void Start ()
		{
				localpo = labletext.transform.localPosition;
		}
	
		void Update ()
		{
				if (caststate == 0)
						runAnimation ();
		}

	/// <summary>
	/// 广播
	/// </summary>
		private void runAnimation ()
		{
				if (Player.GetInstance().Broadcast.Count > 0 || Player.GetInstance().Broadcast4gm.Count > 0) {
						labletext.SetActive (true);
						di.SetActive (true);
						caststate = 1;
						if (Player.GetInstance().Broadcast4gm.Count > 0) {
								// While the GM queue has messages, three passes are used.
								casttimes = 3;
						}
						text = Player.GetInstance().getBroadcast4One ();
						labletext.GetComponent<UILabel> ().text = text;
						Vector3 endv = labletext.transform.localPosition;
						// The end point is 960 plus the text width left of the start, so the text
						// fully leaves the view.
						endv.x -= 960f;
						float width = ITools.calculateTextWidth (labletext);
						endv.x -= width;
						// Duration is width/450×10 seconds, at least 10, e.g. width 900 gives 20
						// seconds.
						time = width / 450f * 10f;
						if (time < 10f) {
								//防止文字长度较小时，会闪烁
								time = 10f;
						}
						lableend.transform.localPosition = endv;
						TweenTransform t = TweenTransform.Begin (labletext, time, lableend.transform);
						checkRepeat (t);
				}
		}
	
		private void repeat ()
		{
				labletext.transform.localPosition = localpo;
				TweenTransform t = TweenTransform.Begin (labletext, time, lableend.transform);
				checkRepeat (t);
		}
	
		private void checkRepeat (TweenTransform t)
		{
				// Starting from 3, the passes set callbacks repeat, repeat, reset, for three
				// scrolls in all.
				if (casttimes > 1) {
						t.eventReceiver = this.gameObject;
						t.callWhenFinished = "repeat";
						casttimes--;
				} else {
						t.eventReceiver = this.gameObject;
						t.callWhenFinished = "reset";
				}
		}
	
		private void reset ()
		{
				labletext.transform.localPosition = localpo;
				labletext.SetActive (false);
				di.SetActive (false);
				caststate = 0;
				// Restores the default pass count for the next message.
				casttimes = CT;
		}
}
