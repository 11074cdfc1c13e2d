/*
 * Runs the mission detail window. InitMissionWindow hands the mission to the explain and reward
 * parts and keeps the passed object as the listener for a follow-up dialog. OnGotoFB turns the
 * mission's numerical target into area, place and NPC numbers, saves the checkpoint popup state,
 * and then either jumps within the current area or loads the checkpoint scene. OnFinish starts
 * AskForFinish, which posts the mission id. On success it removes the mission, adds the returned
 * items, gold and experience, advances some tutorial stages and may open a follow-up dialog; error
 * codes show a message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateMissonWindow : MonoBehaviour {
    public UpdateMissionExplain explain;
    public UpdateMissoinReward reward;
    public GameObject missionScene;
	public GameObject systemLayer;
    public GameObject recieve;
    /// <summary>
    /// Object whose CheckPointUI AskForFinish uses for the tutorial steps; distinct from the
    /// controler parameter of InitMissionWindow.
    /// </summary>
    public GameObject controler;
    public GameObject menuCommon;
    public AudioClip sucSound;
	public AudioClip errorSound;
    private MissionElement mission;
    public GameObject DiaFreshPanel;
	public GameObject gotobutton;
    /// <summary>
    /// Set from InitMissionWindow's parameter and passed to the follow-up dialog together with the
    /// "OnRecfinish" name.
    /// </summary>
    private GameObject eventlistener;
    public GameObject effectfont;

    void OnEnable()
    {
    }

    public void InitMissionWindow(MissionElement m, GameObject controler)
    {
        mission = m;
        explain.InitMission(m);
        reward.InitMission(m);
        eventlistener = controler;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnFinish()
    {
        StartCoroutine(AskForFinish());
    }

    void OnGotoFB()
    {
        int type = mission.target;
        int npcNum = mission.numerical;
        // For target type 2, numbers above 180 are brought back into the same range, so 185
        // becomes 5.
        if (type == 2 && npcNum > 180)
            npcNum -= 180;
        // Targets are numbered from 1, with 30 per area and 5 per place. For example, 47 gives
        // area 46 / 30 + 1 = 2, place 16 / 5 + 1 = 4, and NPC 46 % 5 + 1 = 2.
        int areaId = (npcNum - 1) / 30 + 1;
        int placeId = (npcNum - 1) % 30 / 5 + 1;
        int npcId = (npcNum - 1) % 5 + 1;
        if ( Define.DEBUG_LOG)
        {
            Debug.Log("---------------------- type:" + type +" npcNum:" + npcNum);
        }
        if (Define.DEBUG_LOG)
        {
            Debug.Log("---------------------- areaId:" + areaId + " placeId:" + placeId + " npcId:" + npcId);
        }
        // Areas beyond CheckPointData.AreaID, or beyond Opencopy when not current, do nothing.
        if (areaId <= CheckPointData.getInstance().AreaID)
        {

            if (areaId == Player.GetInstance().NowCopyId)
            {

                // Restores the collider states recorded in UpdateCommonDialog.bcDic before the
                // window goes, skipping destroyed colliders.
                Dictionary<BoxCollider, bool> tStateDic = this.gameObject.GetComponent<UpdateCommonDialog>().bcDic;
                if (tStateDic != null)
                {
                    foreach (BoxCollider collider in tStateDic.Keys)
                    {
                        if (collider == null)
                            continue;
                        collider.enabled = tStateDic[collider];
                    }
                }
                // Unity destroys the object at the end of the frame, so the calls below still run.
                Destroy(this.gameObject);
                savePopState(type, areaId, placeId, npcId);
                // The checkpoint UI is found by the object name "Panel_UI"; if it is absent or
                // lacks CheckPointUI, only the saved state remains.
                GameObject uiPanel = GameObject.Find("Panel_UI");
                if (uiPanel != null && uiPanel.GetComponent<CheckPointUI>() != null)
                {
                    uiPanel.GetComponent<CheckPointUI>().OnMissionJump();
                }
            }
            else if (areaId <= Player.GetInstance().Opencopy)
            {
                // A different unlocked area saves the popup state, loads the Loading scene with
                // CheckPoint as its target, and records areaId as the last and current copy.
                savePopState(type, areaId, placeId, npcId);
                GlobeScene.LoadName = GlobeScene.CheckPoint;
                Application.LoadLevel(GlobeScene.Loading);
                Player.GetInstance().Last_copyid = areaId;
                ITools.saveCopyData();
                Player.GetInstance().NowCopyId = areaId;
            }
        }
        
    }

    void savePopState(int type, int areaId, int placeId, int npcId)
    {
        // Used only when neither case below supplies an enemy.
        int enemyId = 1;
        if (type == 1 || type == 5)
        {
            // Places are ranked as area * 6 + place, so area 2, place 4 ranks 16. The current
            // place keeps the stored EnemyID, earlier places use npcId, and later places save
            // nothing.
            int placeRate = areaId * 6 + placeId;
            if (placeRate == CheckPointData.getInstance().GetCurrentPlaceRate())
            {// 当前判断的是否是当前进度的地点
                enemyId = CheckPointData.getInstance().EnemyID;
                CheckPointData.getInstance().SavePopState(1, areaId, placeId, enemyId);
            }
            else if (placeRate < CheckPointData.getInstance().GetCurrentPlaceRate())
            {
                enemyId = npcId;
                CheckPointData.getInstance().SavePopState(1, areaId, placeId, enemyId);
            }
        }
        else if (type == 2)
        {
            // A rate of 0 saves mode 1 with the stored EnemyID, a positive rate saves mode 2
            // without an enemy, and a negative rate saves nothing.
            int hardModeRate = CheckPointData.getInstance().GetHardModeRate(areaId, placeId);
            if (hardModeRate == 0)
            {
                enemyId = CheckPointData.getInstance().EnemyID;
                CheckPointData.getInstance().SavePopState(1, areaId, placeId, enemyId);
            }
            else if (hardModeRate > 0)
            {
                CheckPointData.getInstance().SavePopState(2, areaId, placeId);
            }
        }
    }
    IEnumerator AskForFinish()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id", "" + mission.id);
        yield return StartCoroutine(HttpRequest.POST(URL.URL_MISSION_FINISH1, dic));
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(json["body"]["res"].Value);
        if (res == 0)
        {
            effectfont.SetActive(true);
            effectfont.GetComponent<effectfont>().init_effectfont(0);
            NGUITools.PlaySound(sucSound, ITools.setSelfVol());
            // On success the window is closed and the mission removed; MissionData.change is set
            // to true.
            Dialog.DestroyCommonDialog(this.gameObject);
            MissionData.RemoveMission(mission);
            MissionData.change = true;
            List<Prop> ps = new List<Prop>();
            JSONNode props = json["body"]["props"];
            // Each returned item goes into prop_store through AddProp, merging with records that
            // have the same Id.
            for (int i = 0; i < props.Count; i++)
                Package.GetInstance().AddProp(JsonTools.InitProp(props[i]));
            // FreshLevel 3 removes the controller's fresh lock and rebuilds its dialog; 602 is
            // first set to 7 and then handled the same way.
            if (Player.GetInstance().FreshLevel == 3)
            {
                controler.GetComponent<CheckPointUI>().DestoryFreshLock();
                controler.GetComponent<CheckPointUI>().InitDiaFresh();
            }

            if (Player.GetInstance().FreshLevel == 602)
            {
                Player.GetInstance().FreshLevel = 7;
                controler.GetComponent<CheckPointUI>().DestoryFreshLock();
                controler.GetComponent<CheckPointUI>().InitDiaFresh();
            }
            // Gold and experience come from the locally held mission, not from the response.
            Player.GetInstance().Gold += mission.money;
            menuCommon.GetComponent<MenuCommon>().updateGold();
            DealWithLevel(mission.exp);
            DealDialog(mission.dialog);
        }
        else
        {
            string report = string.Empty;
            
            // Codes 2 to 5 pass true as the extra dialog flag, while code 6 omits it. Other codes
            // show no dialog, but the error sound still plays.
            switch(res)
            {
                case 2:
                    report = "未知错误";
					Dialog.ShowContinueDialog(report, this.gameObject, systemLayer, true);
                    break;
                case 3:
                    report = "与服务器断开连接";
					Dialog.ShowContinueDialog(report, this.gameObject, systemLayer, true);
                    break;
                case 4:
                    report = "网络错误";
					Dialog.ShowContinueDialog(report, this.gameObject, systemLayer, true);
                    break;
                case 5:
                    report = "网络错误";
					Dialog.ShowContinueDialog(report, this.gameObject, systemLayer, true);
                    break;
                case 6:
                    report = "背包空间不足";
					Dialog.ShowContinueDialog(report, this.gameObject, systemLayer);
                    break;
            }
			NGUITools.PlaySound(errorSound, ITools.setSelfVol());
        }
        
    }

    private void RefreshData(List<Prop> ps)
    {
        for (int i=0;i<ps.Count;i++)
        {
            Package.GetInstance().AddProp(ps[i]);
        }
    }

    private void DealWithLevel(int exp)
    {
        // Level is read before experience is added, so crossing 10 or 15 can be detected after
        // ITools.setNowExpToLevel reports a level change.
        int level = Player.GetInstance().Level;
        Player.GetInstance().Exp += exp;
        bool flag = ITools.setNowExpToLevel();
        if (flag)
        {
            menuCommon.GetComponent<MenuCommon>().updateLevel();
            if (level < 10 && Player.GetInstance().Level >= 10)
            {
                Player.GetInstance().ReachLevel10 = true;
            }
            else if (level < 15 && Player.GetInstance().Level >= 15)
            {
                Player.GetInstance().ReachLevel15 = true;
            }
        }
    }
    private void DealDialog(int group)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("group" + group);
        }
            // Only trigger missions create a FreshDialog under "Dia&Fresh" at z -1. It is started
            // from the first dialog of the group and given eventlistener, "OnRecfinish" and
            // nxtcopy as text.
            if (mission.isTrigger)
            {
                DiaFreshPanel = GameObject.Find("Dia&Fresh");
                GameObject go = (GameObject)Resources.Load("Perfabs/FreshDialog") as GameObject;
                GameObject r = (GameObject)Object.Instantiate(go);
                r.transform.parent = DiaFreshPanel.transform;
                r.transform.localPosition = new Vector3(0, 0, -1);
                r.transform.localScale = new Vector3(1, 1, 1);
                r.GetComponent<UpdateDialogUI>().InitDiaElement(new DialogElement(ITools.getfstDialogFromGroup(group)), eventlistener, "OnRecfinish", "" + mission.nxtcopy);
            }

    }

 }
