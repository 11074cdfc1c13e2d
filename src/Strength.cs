/*
 * Keeps the stamina bar and its now/total label in step with Player's Mobility and MaxMobility. It
 * polls both each frame and redraws when either differs from the cached copy; MenuCommon calls
 * Init again after the cap changes.
 */
using UnityEngine;

public class Strength : MonoBehaviour
{

		public GameObject strNum;
		public GameObject strObj;

		private int nowStr;
		private int totalStr;

		// Use this for initialization
		void Start ()
		{
				Init ();
		}
	
		public void Init ()
		{
				nowStr = Player.GetInstance ().Mobility;
				totalStr = Player.GetInstance ().MaxMobility;
				strObj.GetComponent<Blood> ().setTotalBlood (totalStr, nowStr, 1);
				updateStr ();
		}

		// Update is called once per frame
		void Update ()
		{		
				if (totalStr != Player.GetInstance ().MaxMobility) {
						totalStr = Player.GetInstance ().MaxMobility;
						updateStr ();
				}	

				if (nowStr != Player.GetInstance ().Mobility) {
						nowStr = Player.GetInstance ().Mobility;
						updateStr ();
				}


		}



		private void updateStr ()
		{
				// The shown value is clamped to 0..total, so Mobility 130 with a cap of 120 shows
				// 120/120. A cap of 0 or less skips drawing.
				if (totalStr <= 0) {
						return;
				}
				//判断当前血量,大于总血量则等于总血量
				if (nowStr < 0) {
						nowStr = 0;
				} else if (nowStr > totalStr) {
						nowStr = totalStr;
				}
				strNum.GetComponent<UILabel> ().text = nowStr + "/" + totalStr;
				strObj.GetComponent<Blood> ().toBlood (nowStr);
		}
}
