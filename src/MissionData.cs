/*
 * Keeps the player's current missions in one static list shared by all scenes, and builds mission
 * entries from the task table. Server replies are merged in by pathid: RefreshMission replaces or
 * appends an entry and records its dialog number in conversation, while RefreshRate copies only
 * progress. Both raise change, which the mission list view polls and clears after redrawing.
 * MissionElement takes its live fields (id, state, rate) from the caller, and its text, targets
 * and rewards from Player's Bin_tasks row for its pathid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using SimpleDB;

public class MissionData:MonoBehaviour
{

		//转换对话的时候，需要知道对话编号，这个是从界面到场景的临时变量。
		public static int conversation;

		public MissionData ()
		{
		}

		/// <summary>
		/// MissionList returns this same instance, so sorting or editing it through the property
		/// changes this list for every reader.
		/// </summary>
		private static List<MissionElement> missionList = new List<MissionElement> ();
		public static bool change = false;

		public static List<MissionElement> MissionList {	
				get{ return missionList;}
				set {missionList=value;}
		}

		public static void RefreshMission (MissionElement m)
		{
				// Entries match on pathid, not id. A matching entry is removed and the new one
				// appended, so a replaced mission moves to the end of the list.
				for (int i=0; i<missionList.Count; i++) {
						if (missionList [i].pathid == m.pathid) {
								MissionList.RemoveAt (i);
								MissionList.Add (m);
								conversation = m.dialog;
								change = true;
								return;
						}
				}
				MissionList.Add (m);
				conversation = m.dialog;
				change = true;
		}

		public static void RefreshRate (MissionElement m)
		{
				for (int i=0; i<missionList.Count; i++) {
						if (missionList [i].pathid == m.pathid) {
								// Only rate is copied into the stored entry, and change is raised
								// only when a match is found.
								missionList [i].rate = m.rate;
								change = true;
						}
				}
		}
	
		public static void RemoveMission (MissionElement m)
		{
				// Matches on pathid and leaves change and conversation as they are.
				for (int i=0; i<missionList.Count; i++) {
						if (missionList [i].pathid == m.pathid) {
								missionList.RemoveAt (i);
						}
				}
		}
	
}

public class MissionElement
{
		public long id;
		public int pathid;
		public int state;
		public int rate;
		
		public string title;
		public string instruction;
		public int type;
		public int target;
		public int numerical;
		public bool isTrigger;
		public int dialog;//任务对话
		public int exp;
		public int money;
		public int prop1;
		public int amount1;
		public int prop2;
		public int amount2;
		public int nxtcopy;


		public MissionElement ()
		{
				InitElement ();
		}
		
		/// <summary>
		/// Looks up the task row by pathid, so pathid must be a key of Bin_tasks. isTrigger is true
		/// for any nonzero Trigger2.
		/// </summary>
		public MissionElement (long id, int pathid, int state, int rate)
		{
				InitElement ();
				this.id = id;
				this.pathid = pathid;
				this.state = state;
				this.rate = rate;
				TaskBin task = Player.GetInstance ().Bin_tasks [pathid];
				title = task.Name;
				instruction = task.Instruction;
				type = task.Type;
				target = task.Target;
				numerical = task.Numerical;
				isTrigger = task.Trigger2 == 0 ? false : true;
				dialog = task.Dialogcompletion;
				exp = task.Experience;
				money = task.Money;
				prop1 = task.Dummyaward1;
				amount1 = task.Numberofprops1;
				prop2 = task.Dummyaward2;
				amount2 = task.Numberofprops2;
				nxtcopy = task.Nextcopy;
		}
	
		private void InitElement ()
		{
				// -1 marks id, pathid, state and rate as unset for elements built with the
				// parameterless constructor.
				this.id = -1;
				this.pathid = -1;
				this.state = -1;
				this.rate = -1;
		
				this.title = string.Empty;
				this.instruction = string.Empty;
				this.type = 0;
				this.target = 0;
				this.numerical = 0;
				this.isTrigger = false;
				this.dialog = 0;
				this.exp = 0;
				this.money = 0;
				this.prop1 = 0;
				this.amount1 = 0;
				this.prop2 = 0;
				this.amount2 = 0;
				this.nxtcopy = 0;
		}

		//取得字符串参数。
		private string GetReaderString (string name)
		{
				TaskBin task = Player.GetInstance().Bin_tasks[pathid];
				string res=string.Empty;
				if (name.Equals ("title")) {
						res = task.Name;
				} else if (name.Equals ("instruction")) {
						res = task.Instruction;
				}
				return res;
		}
		
		//取得INT参数
		private int GetReaderInt (string name)
		{
				TaskBin task = Player.GetInstance ().Bin_tasks [pathid];
				int res = 0;
				if (name.Equals ("type")) {
						res = task.Type;
				} else if (name.Equals ("numerical")) {
						res = task.Numerical;
				} else if (name.Equals ("trigger")) {
						res = task.Trigger2;
				} else if (name.Equals ("dialog")) {
						res = task.Dialogcompletion;
				} else if (name.Equals ("exp")) {
						res = task.Experience;
				} else if (name.Equals ("money")) {
						res = task.Money;
				} else if (name.Equals ("prop1")) {
						res = task.Dummyaward1;
				} else if (name.Equals ("amount1")) {
						res = task.Numberofprops1;
				} else if (name.Equals ("prop2")) {
						res = task.Dummyaward2;
				} else if (name.Equals ("amount2")) {
						res = task.Numberofprops2;
				}
				return res;
		}
		
		//取得BOOL参数
		private bool GetReaderBool (string name)
		{
				return this.GetReaderInt (name) == 0 ? false : true;
		}
		
}
