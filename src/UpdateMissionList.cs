/*
 * Shows up to three missions from MissionData as menu buttons. Update redraws them whenever
 * MissionData.change is set and clears the flag afterwards, and enabling the object forces one
 * redraw. Each shown button gets its MissionElement for click handling, plus sprites chosen by
 * mission type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;


public class UpdateMissionList : MonoBehaviour
{


		List<MissionElement> list;
		int length;
		public GameObject taskbg;
		public GameObject[] missionList = new GameObject[3];
		public GameObject[] finishList = new GameObject[3];
		public GameObject[] finishList2 = new GameObject[3];
		public GameObject[] todoList = new GameObject[3];

		void OnEnable ()
		{
				MissionData.change = true;
		}

		void Start ()
		{
			
		}

		void Update ()
		{
				if (MissionData.change) {
						RefreshList ();
				}
		}
	
		void RefreshList ()
		{
				list = MissionData.MissionList;
				// Sorts MissionData's own list in place by ascending type. List.Sort is not
				// stable, so missions of the same type may change order between redraws.
				list.Sort (new SortMission ());
				length = list.Count;
				if (length == 0) {
						taskbg.SetActive (false);
				}
				for (int i=0; i<3; i++) {
						if (i < length) {
								missionList [i].SetActive (true);
								finishList [i].SetActive (false);
								finishList2 [i].SetActive (false);
								// State 3 shows both finished markers and hides the to-do marker;
								// any other state does the opposite.
								if (list [i].state == 3) {
										finishList [i].SetActive (true);
										finishList2 [i].SetActive (true);
										todoList [i].SetActive (false);
								} else {
										finishList [i].SetActive (false);
										finishList2 [i].SetActive (false);
										todoList [i].SetActive (true);
								}
								missionList [i].GetComponent<UpdateMissionCell> ().Misson = list [i];
								// Sprite names append the type, so type 2 uses ub_menu_task_2, and
								// ub_menu_task_2_down when pressed.
								missionList [i].GetComponent<UISprite> ().spriteName = "ub_menu_task_" + list [i].type;
								missionList [i].GetComponent<UIImageButton> ().normalSprite = "ub_menu_task_" + list [i].type;
								missionList [i].GetComponent<UIImageButton> ().hoverSprite = "ub_menu_task_" + list [i].type;
								missionList [i].GetComponent<UIImageButton> ().pressedSprite = "ub_menu_task_" + list [i].type + "_down";
						} else {
								finishList [i].SetActive (false);
								finishList2 [i].SetActive (false);
								todoList [i].SetActive (false);
								missionList [i].SetActive (false);
						}
				}
				MissionData.change = false;
		}

		private class SortMission : IComparer<MissionElement> {

				public int Compare(MissionElement x, MissionElement y) {
						int res=0;
						if(x.type<y.type){
								res=-1;
						}else if(x.type>y.type){
								res=1;
						}
						return res;
				}
		}

}
