/*
 * Plays a short animated caption built from sprite images, optionally with a particle effect
 * behind it. init_effectfont(int) picks the sprite names for a caption type, and the list overload
 * builds one prefab glyph per name with staggered scale and colour tweens. The shared size counter
 * counts glyphs finishing each stage, and the last one starts the next stage: grow, then shrink,
 * then fade. After the fade, the glyphs are destroyed and this object is switched off. The int
 * overload must be used, or types set beforehand, because types decides the particle effect and
 * the scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class effectfont : MonoBehaviour
{
    public GameObject mainobj;
    public List<GameObject> effects;
    private GameObject ronghe;
    private GameObject LiZiOpen;
    public int size;
    private int types;
    void Start()
    {

    }



    /// <summary>
    /// Stores the type for the list overload, maps it to a fixed sequence of sprite names and
    /// starts the caption.
    /// </summary>
    public void init_effectfont(int type)
    {
        types = type;
        List<string> names = new List<string>();
        // A type outside 0 to 13 gives an empty list, which still clears any previous caption and,
        // unless the type is 4, 8 or 13, still plays the particle effect.
        switch (type)
        {
            //保底强化
            case 0:
                names.Add("FontImage27");
                names.Add("FontImage29");
                names.Add("FontImage11");
                names.Add("FontImage12");
                break;
            //等级强化
            case 1:
                names.Add("FontImage28");
                names.Add("FontImage17");//提升
                names.Add("FontImage12");//级别
                names.Add("FontImage19");
                break;
            //升级突破
            case 2:
                names.Add("FontImage22");
                names.Add("FontImage24");
                names.Add("FontImage33");
                names.Add("FontImage31");
                names.Add("FontImage12");//级别
                names.Add("FontImage19");

                break;
            //自动突破
            case 3:
                names.Add("FontImage30");
                names.Add("FontImage32");
                names.Add("FontImage25");
                names.Add("FontImage34");
                names.Add("FontImage12");
                names.Add("FontImage19");

                break;
            //融合
            case 4:
                names.Add("FontImage35");
                names.Add("FontImage37");
                names.Add("FontImage38");
                names.Add("FontImage36");
                names.Add("FontImage13");
                names.Add("FontImage14");
                break;
            //升级-1
            case 5:
                names.Add("FontImage18");
                names.Add("FontImage16");
                names.Add("FontImage12");
                names.Add("FontImage19");
                break;
            //消耗 x2 星力
            case 6:
                names.Add("FontImage26");
                names.Add("FontImage20");
                names.Add("FontImage12");
                names.Add("FontImage19");
                break;
            //卡牌数 x2 星力
            case 7:
                names.Add("FontImage23");
                names.Add("FontImage20");
                names.Add("FontImage12");
                names.Add("FontImage19");
                break;
            //消耗x2融合
            case 8:
                names.Add("FontImage26");
                names.Add("FontImage20");
                names.Add("FontImage13");
                names.Add("FontImage14");
                break;
            //消耗卡牌数 * 2
            case 9:
                names.Add("FontImage26");
                names.Add("FontImage20");
                names.Add("FontImage12");
                names.Add("FontImage19");
                break;
            //消耗选中卡牌的 1/2 将作为蓝胆经验保留
            case 10:
                names.Add("FontImage26");
                names.Add("FontImage20");
                names.Add("FontImage15");
                names.Add("FontImage21");
                names.Add("FontImage0");
                break;
            //融合成功率 + 25%
            case 11:
                names.Add("FontImage22");
                names.Add("FontImage24");
                names.Add("FontImage40");
                names.Add("FontImage39");
                names.Add("FontImage12");
                names.Add("FontImage19");
                break;
            //升级成功率-10%
            case 12:
                names.Add("FontImage17");
                names.Add("FontImage12");
                names.Add("FontImage12");
                names.Add("FontImage19");
                break;
            //遗迹融合
            case 13:
                names.Add("FontImage41");
                names.Add("FontImage42");
                names.Add("FontImage13");
                names.Add("FontImage14");
                break;
        }

        init_effectfont(names);
    }
    /// <summary>
    /// Rebuilds the caption from scratch: it removes the previous particle and glyphs, then creates
    /// new glyphs for the given names.
    /// </summary>
    public void init_effectfont(List<string> name)
    {
        // Clears the particle left by an earlier call so repeated captions do not stack effects.
        if (ronghe != null)
        {
            Destroy(ronghe);
        }
        if (effects == null)
            effects = new List<GameObject>();
        // Old glyphs are moved under mainobj and destroyed before the list is cleared, so a
        // caption still animating is cut short.
        foreach (GameObject go in effects)
        {
            if (go != null)
            {
                go.transform.parent = mainobj.transform;
                GameObject.Destroy(go);
            }
        }
        // Types 4, 8 and 13 show their text without the particle effect.
        if (types != 4 && types != 8 && types != 13)
        {
            PlayEffect();
        }

        effects.Clear();
        // size starts as the glyph count and is counted down by the finish callbacks of each
        // stage.
        size = name.Count;
        // Glyphs are 60 units apart and start at -size * 20. Example: 4 names give -80, -20, 40
        // and 100.
        float mx = size * 20f;
        for (int i = 0; i < name.Count; i++)
        {
            GameObject go = Resources.Load("Perfabs/effont") as GameObject;
            GameObject pgo = Instantiate(go) as GameObject;
            pgo.transform.parent = mainobj.transform;
            pgo.transform.localScale = new Vector3(1, 1, 1);
            // Type 5 shows everything at one third of the normal scale.
            if (types == 5)
            {
                pgo.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
            }
            pgo.GetComponent<UISprite>().spriteName = name[i];
            // Each glyph grows from 40 to 100 over 0.25 s, and each one starts 1/30 s after the
            // one before it. Example: glyph 0 starts at 0.333 s and glyph 3 at 0.433 s.
            pgo.GetComponent<TweenScale>().delay = (i + 1f) / 30f + 0.3f;
            pgo.GetComponent<TweenScale>().duration = 0.25f;
            pgo.transform.localPosition = new Vector3(-mx + i * 60, 0, 0);
            pgo.GetComponent<TweenScale>().from = new Vector3(40, 40, 0);
            pgo.GetComponent<TweenScale>().to = new Vector3(100, 100, 0);
            // All glyphs fade in together, from fully transparent to opaque white, starting at 0.3
            // s and lasting 0.5 s.
            pgo.GetComponent<TweenColor>().delay = 0.3f;
            pgo.GetComponent<TweenColor>().duration = 0.5f;
            pgo.GetComponent<TweenColor>().from = new Color(0, 0, 0, 0);
            pgo.GetComponent<TweenColor>().to = new Color(1, 1, 1, 1);
            // The finish callbacks chain the stages; the alpha callback only fires once
            // ActionFinish has enabled TweenAlpha.
            pgo.GetComponent<TweenColor>().onFinished = ColorFinish;
            pgo.GetComponent<TweenScale>().onFinished = ActionFinishbig;
            pgo.GetComponent<TweenAlpha>().onFinished = AlphaFinish;
            effects.Add(pgo);
        }
    }

    /// <summary>
    /// Runs each time a glyph's fade-in ends and restarts the colour tween on all glyphs, dimming
    /// them from white to 70% grey after 0.1 s over 0.3 s. It does not touch size.
    /// </summary>
    private void ColorFinish(UITweener uiTween)
    {
        foreach (GameObject go in effects)
        {
            if (go != null)
            {

                UITweener.Begin<TweenColor>(go, 0f);
                go.GetComponent<TweenColor>().delay = 0.1f;
                go.GetComponent<TweenColor>().duration = 0.3f;
                go.GetComponent<TweenColor>().to = new Color(0.7f, 0.7f, 0.7f, 1);
                go.GetComponent<TweenColor>().from = new Color(1, 1, 1, 1);

            }
        }
    }
    /// <summary>
    /// Counts glyphs finishing the shrink stage; the last one enables a 0.2 s alpha tween on every
    /// glyph after a 0.2 s delay and resets size for that stage.
    /// </summary>
    private void ActionFinish(UITweener uiTween)
    {

        size--;

        if (size <= 0)
        {
            foreach (GameObject go in effects)
            {
                if (go != null)
                {
                    go.GetComponent<TweenAlpha>().enabled = true;
                    go.GetComponent<TweenAlpha>().delay = 0.2f;
                    go.GetComponent<TweenAlpha>().duration = 0.2f;
                }
            }
            size = effects.Count;
        }
    }
    /// <summary>
    /// Counts glyphs finishing the grow stage. When the last one does, each glyph gets a 0.1 s
    /// shrink from 100 to 70 that reports to ActionFinish, and size is reset to the glyph count.
    /// </summary>
    private void ActionFinishbig(UITweener uiTween)
    {
        size--;
        if (size <= 0)
        {
            foreach (GameObject go in effects)
            {
                if (go != null)
                {
                    UITweener.Begin<TweenScale>(go, 0f);
                    go.GetComponent<TweenScale>().onFinished = ActionFinish;
                    go.GetComponent<TweenScale>().delay = 0f;
                    go.GetComponent<TweenScale>().duration = 0.1f;
                    go.GetComponent<TweenScale>().from = new Vector3(100, 100, 0);
                    go.GetComponent<TweenScale>().to = new Vector3(70, 70, 0);
                }
            }
            size = effects.Count;
        }
    }
    /// <summary>
    /// Counts glyphs finishing the alpha tween; the last one destroys every glyph, empties the list
    /// and deactivates this object, so it has to be reactivated before another caption can show.
    /// </summary>
    private void AlphaFinish(UITweener uiTween)
    {
        size--;
        if (size <= 0)
        {
            foreach (GameObject go in effects)
            {
                if (go != null)
                {
                    go.transform.parent = mainobj.transform;
                    GameObject.Destroy(go);
                }
            }
            effects.Clear();
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces any earlier particle with a fresh instance of the caption particle prefab, placed
    /// under this object at (20, 0, -100).
    /// </summary>
    private void PlayEffect()
    {
        if (LiZiOpen != null)
        {
            GameObject.Destroy(LiZiOpen);
        }

        GameObject prefab = Resources.Load("Perfabs/particleother/txwz-tx") as GameObject;
        ronghe = Instantiate(prefab) as GameObject;
        ronghe.transform.parent = gameObject.transform;
        ronghe.transform.localPosition = new Vector3(20, 0, -100);
        ronghe.transform.localScale = new Vector3(1.5f, 1f, 1f);
        if (types == 5)
        {
            // Type 5 shrinks the particle to match its one-third glyph scale.
            ronghe.transform.localScale = new Vector3(0.5f, 0.33f, 0.33f);
        }
        ronghe.name = "jf";
        // ronghe and LiZiOpen both refer to the same instance, so either cleanup step removes it.
        LiZiOpen = ronghe;
    }
}
