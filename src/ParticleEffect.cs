/*
 * Attaches particle effects and floating number and text tweens to one battle card object. Start
 * sets a fixed y and z for effects from the object's name prefix, together with a scale factor f.
 * Update recomputes the effect x as f times the object's x whenever that x changes, moving the
 * skill effect and all buff and light effects together. Buffs are kept in two parallel lists, buf
 * and bufIndex, which must stay in step by index. Attack and defence lights are kept in their own
 * lists and removed oldest first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ParticleEffect : MonoBehaviour
{
    /// <summary>
    /// Holds only the most recent effect created by addSkill; delAll destroys it.
    /// </summary>
    private GameObject skill;
    private float cx;
    private float px, py, pz;
    private NumberPic numAdd, numSub;
    /// <summary>
    /// Parallel to bufIndex: buf[i] is the effect object for buff id bufIndex[i], and the two are
    /// added and removed together.
    /// </summary>
    private List<GameObject> buf = new List<GameObject>();
    private List<int> bufIndex = new List<int>();
    private List<GameObject> attLight = new List<GameObject>();
    private List<GameObject> defLight = new List<GameObject>();
    public GameObject picAdd, picSub;
    public GameObject textAdd, textSub, textBuf;
    /// <summary>
    /// Stays 1 when the name matches neither prefix, so px then equals the object's x and py and pz
    /// stay 0.
    /// </summary>
    private float f = 1;
    private static float bloodTime = 0.6f;
    private static float textTime = 0.8f;

    void Start()
    {
        // For an emitem object at x = 2, f = 1.413057 / 1.867021 ≈ 0.757, so effects are placed at
        // x ≈ 1.51.
        if (gameObject.name.StartsWith("emitem"))
        {
            py = 0.3132598f;
            pz = 1.413057f;
            f = pz / 1.867021f;
        }
        else if (gameObject.name.StartsWith("plitem"))
        {
            py = -0.1622685f;
            pz = 1.258549f;
            f = pz / 1.664229f;
        }
        cx = gameObject.transform.position.x;
        px = f * cx;
    }

    void Update()
    {
        if (gameObject.transform.position.x != cx)
        {
            cx = gameObject.transform.position.x;
            updateParticlePos();
        }

    }


    #region 技能BUF粒子
    private void updateParticlePos()
    {
        px = f * cx;
        if (skill != null)
        {
            skill.transform.position = new Vector3(px, py, pz);
        }
        if (buf.Count > 0)
        {
            foreach (GameObject g in buf)
            {
                g.transform.position = new Vector3(px, py, pz);
            }

        }
        if (attLight.Count > 0)
        {
            foreach (GameObject g in attLight)
            {
                g.transform.position = new Vector3(px, py, pz);
            }
        }

        if (defLight.Count > 0)
        {
            foreach (GameObject g in defLight)
            {
                g.transform.position = new Vector3(px, py, pz);
            }
        }
    }

    /// <summary>
    /// Ids 0 and 1001 map to fixed prefabs. Any other id is looked up in Player's skill table and
    /// uses its Specialefficacy name under particle/. The created effect replaces the skill
    /// reference, and each NcAttachSound in it gets its volume from ITools.setSelfVol.
    /// </summary>
    public void addSkill(int skillid)
    {
        if (skillid == 0)
        {
            skill = InitPerfab.Initprefab(gameObject, "particle/attack10");
            skill.transform.position = new Vector3(px, py, pz);
        }
        else if (skillid == 1001)
        {
            skill = InitPerfab.Initprefab(gameObject, "particle/biank");
            skill.transform.position = new Vector3(px, py, pz);
        }
        else
        {
            string effect = null;
            SkillBin sb = Player.GetInstance().Bin_skills[skillid];
            effect = sb.Specialefficacy;
            if (effect != null)
            {
                skill = InitPerfab.Initprefab(gameObject, "particle/" + effect);
                if (skill != null)
                {
                    skill.transform.position = new Vector3(px, py, pz);
                }
            }
        }
        NcAttachSound[] nc = null;
        if (skill != null)
        {
            nc = skill.GetComponentsInChildren<NcAttachSound>();
        }
        if (nc != null)
        {
            foreach (NcAttachSound i in nc)
            {
                i.m_fVolume = ITools.setSelfVol();
            }
        }
    }

    /// <summary>
    /// A Buffefficacy of null or "0" adds nothing, so bufIndex only records ids that have a visible
    /// effect.
    /// </summary>
    public void addBuf(int skillid, int bufid)
    {
        string effect = null;
        SkillBin sb = Player.GetInstance().Bin_skills[skillid];
        effect = sb.Buffefficacy;
        if (effect != null && !effect.Equals("0"))
        {
            GameObject go = InitPerfab.Initprefab(gameObject, "particlebuf/" + effect);
            go.transform.position = new Vector3(px, py, pz);
            buf.Add(go);
            bufIndex.Add(bufid);
        }

    }

    /// <summary>
    /// Removes every entry with this buff id, not just the first. The index stays put after a
    /// removal because later items shift down: bufIndex [2,5,2] with bufid 2 removes index 0,
    /// checks 5 at index 0, then removes the 2 now at index 1, leaving [5]. Nothing happens unless
    /// both lists are non-empty and equal in length.
    /// </summary>
    public void delBuf(int bufid)
    {
        if (buf.Count > 0 && buf.Count == bufIndex.Count)
        {
            int i = 0;
            while (i < bufIndex.Count)
            {
                if (bufid == bufIndex[i])
                {
                    bufIndex.RemoveAt(i);
                    GameObject go = buf[i];
                    buf.RemoveAt(i);
                    UnityEngine.Object.Destroy(go);
                }
                else
                {
                    i++;
                }
            }
        }

    }

    /// <summary>
    /// Removes the effects of buff ids 1, 2, 4, 5 and 7 only; other buff ids, the skill effect and
    /// the lights stay.
    /// </summary>
    public void clean()
    {
        delBuf(1);
        delBuf(2);
        delBuf(4);
        delBuf(5);
        delBuf(7);
    }

    /// <summary>
    /// Replaces any existing effects for this buff id with the one from skillid, or with none if
    /// that skill has no Buffefficacy.
    /// </summary>
    public void coverBuf(int skillid, int bufid)
    {
        delBuf(bufid);
        addBuf(skillid, bufid);
    }

    /// <summary>
    /// Type 1 adds an attack light and type 2 a defence light; other types do nothing. Several of
    /// each can exist at once.
    /// </summary>
    public void addReBuf(int type)
    {
        if (type == 1)
        {
            GameObject go = InitPerfab.Initprefab(gameObject, "particlebuf/atklight");
            go.transform.position = new Vector3(px, py, pz);
            attLight.Add(go);
        }
        else if (type == 2)
        {
            GameObject go = InitPerfab.Initprefab(gameObject, "particlebuf/deflight");
            go.transform.position = new Vector3(px, py, pz);
            defLight.Add(go);
        }
    }

    /// <summary>
    /// Removes the oldest light of the given type, so repeated add and delete calls behave first
    /// in, first out.
    /// </summary>
    public void delReBuf(int type)
    {
        if (type == 1)
        {
            if (attLight.Count > 0)
            {
                GameObject go = attLight.ElementAt(0);
                attLight.RemoveAt(0);
                UnityEngine.Object.Destroy(go);
            }
        }
        else if (type == 2)
        {
            if (defLight.Count > 0)
            {
                GameObject go = defLight.ElementAt(0);
                defLight.RemoveAt(0);
                UnityEngine.Object.Destroy(go);
            }
        }
    }

    /// <summary>
    /// Destroys everything this component created and empties all four lists, keeping buf and
    /// bufIndex in step.
    /// </summary>
    public void delAll()
    {
        UnityEngine.Object.Destroy(skill);
        skill = null;
        for (int i = 0; i < attLight.Count; i++)
        {
            UnityEngine.Object.Destroy(attLight[i]);
        }
        attLight.Clear();
        for (int i = 0; i < defLight.Count; i++)
        {
            UnityEngine.Object.Destroy(defLight[i]);
        }
        defLight.Clear();
        for (int i = 0; i < buf.Count; i++)
        {
            UnityEngine.Object.Destroy(buf[i]);
        }
        buf.Clear();
        bufIndex.Clear();
    }

    #endregion

    #region 血量变动动画

    /// <summary>
    /// 血量变动数字
    /// </summary>
    /// <param name="num">Number.</param>
    public void bloodText(int num)
    {
        // A positive num shows on picAdd; zero or negative shows on picSub with the sign flipped,
        // so -30 displays 30. Both rise from y -60 to -10 while scaling from half to full size
        // over bloodTime, and then ActionOver hides them.
        if (num > 0)
        {
            picAdd.SetActive(true);
            if (numAdd == null)
            {
                numAdd = picAdd.GetComponent<NumberPic>();
            }
            numAdd.resetNum(num);
            TweenPosition tp = UITweener.Begin<TweenPosition>(picAdd, bloodTime);
            tp.from = new Vector3(0, -60, 0);
            tp.to = new Vector3(0, -10, 0);
            tp.onFinished = ActionOver;
            TweenScale ts = UITweener.Begin<TweenScale>(picAdd, bloodTime);
            ts.from = new Vector3(0.5f, 0.5f, 1);
            ts.to = new Vector3(1f, 1f, 1);
        }
        else
        {
            picSub.SetActive(true);
            if (numSub == null)
            {
                numSub = picSub.GetComponent<NumberPic>();
            }
            numSub.resetNum(-num);
            TweenPosition tp = UITweener.Begin<TweenPosition>(picSub, bloodTime);
            tp.from = new Vector3(0, -60, 0);
            tp.to = new Vector3(0, -10, 0);
            tp.onFinished = ActionOver;
            TweenScale ts = UITweener.Begin<TweenScale>(picSub, bloodTime);
            ts.from = new Vector3(0.5f, 0.5f, 1);
            ts.to = new Vector3(1f, 1f, 1);
        }

    }

    /// <summary>
    /// Hides both number objects whichever tween ended, so an add and a subtract shown together
    /// disappear when the first tween finishes.
    /// </summary>
    private void ActionOver(UITweener uiTween)
    {
        picAdd.SetActive(false);
        picSub.SetActive(false);
    }


    /// <summary>
    /// 释放技能后加减血提示
    /// </summary>
    /// <param name="flag">true手方</param>
    /// <param name="id">Identifier.</param>
    /// <param name="num">Number.</param>
    public void bloodText(bool flag, int id, int num)
    {
        // x is (2 - id) * 35, so ids 0 to 4 give 70, 35, 0, -35 and -70. When flag is true the
        // text rises from y -83 to -48, otherwise from -135 to -100, fading from opaque to clear
        // over textTime. Positive values get a leading plus; zero or negative values use textSub
        // and show num with its own sign.
        if (num > 0)
        {
            textAdd.GetComponent<UILabel>().text = " +" + num + " ";
            TweenPosition tp = UITweener.Begin<TweenPosition>(textAdd, textTime);
            tp.method = UITweener.Method.EaseInOut;
            if (flag)
            {
                tp.from = new Vector3((2 - id) * 35, -83, -130);
                tp.to = new Vector3((2 - id) * 35, -48, -130);

            }
            else
            {
                tp.from = new Vector3((2 - id) * 35, -135, -130);
                tp.to = new Vector3((2 - id) * 35, -100, -130);
            }
            TweenAlpha ta = UITweener.Begin<TweenAlpha>(textAdd, textTime);
            ta.from = 1;
            ta.to = 0;
        }
        else if (num <= 0)
        {
            textSub.GetComponent<UILabel>().text = " " + num + " ";
            TweenPosition tp = UITweener.Begin<TweenPosition>(textSub, textTime);
            tp.method = UITweener.Method.EaseInOut;
            if (flag)
            {
                tp.from = new Vector3((2 - id) * 35, -83, -130);
                tp.to = new Vector3((2 - id) * 35, -48, -130);

            }
            else
            {
                tp.from = new Vector3((2 - id) * 35, -135, -130);
                tp.to = new Vector3((2 - id) * 35, -100, -130);
            }
            TweenAlpha ta = UITweener.Begin<TweenAlpha>(textSub, textTime);
            ta.from = 1;
            ta.to = 0;
        }
    }

    /// <summary>
    /// 释放技能后buff提示
    /// </summary>
    /// <param name="flag">true手方</param>
    /// <param name="id">Identifier.</param>
    /// <param name="skillid">Skillid.</param>
    public void skillText(bool flag, int id, int skillid)
    {
        // Shows the skill's name at x = (2 - id) * 36 + 8, with y 14 when flag is true and -38
        // otherwise, growing from scale 16 to 18. SkillTextOver then sets the scale to zero to
        // hide it. A skill with no name shows nothing.
        string skillName = null;
        SkillBin sb = Player.GetInstance().Bin_skills[skillid];
        skillName = sb.Name;
        if (skillName != null)
        {
            textBuf.GetComponent<UILabel>().text = skillName;
            TweenScale ts;
            if (flag)
            {
                textBuf.transform.localPosition = new Vector3((2 - id) * 36 + 8, 14, -130);
                ts = UITweener.Begin<TweenScale>(textBuf, textTime);
                ts.from = new Vector3(16, 16, 16);
                ts.to = new Vector3(18, 18, 18);
                ts.onFinished = SkillTextOver;
            }
            else
            {
                textBuf.transform.localPosition = new Vector3((2 - id) * 36 + 8, -38, -130);
                ts = UITweener.Begin<TweenScale>(textBuf, textTime);
                ts.from = new Vector3(16, 16, 16);
                ts.to = new Vector3(18, 18, 18);
                ts.onFinished = SkillTextOver;
            }

        }
    }

    private void SkillTextOver(UITweener uiTweener)
    {
        textBuf.transform.localScale = new Vector3(0f, 0f, 0f);
    }
    #endregion
}
