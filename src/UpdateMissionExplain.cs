/*
 * Fills a mission detail panel's title, description and progress labels from a MissionElement.
 */
using UnityEngine;

public class UpdateMissionExplain : MonoBehaviour
{

		public GameObject title;
		public GameObject explaination;
		public GameObject rateTitle;
		public GameObject rate;

		void OnEnable ()
		{

		}

		//初始化数据。
		public void InitMission (MissionElement m)
		{
				title.GetComponent<UILabel> ().text = m.title;
				explaination.GetComponent<UILabel> ().text = m.instruction;
				// Progress is shown only for types 3 and 4, as rate over target; rate 2 and target
				// 5 give 2/5.
				if (m.type == 3 || m.type == 4) {
						rateTitle.SetActive (true);
						rate.GetComponent<UILabel> ().text = m.rate + "/" + m.target;
				} else {
						rateTitle.SetActive (false);
						rate.GetComponent<UILabel> ().text = string.Empty;
				}
		}

		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
