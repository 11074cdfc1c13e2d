/*
 * Shows the round number for a short time with an alpha fade. setRound accepts rounds 1 to 99,
 * activates the object, picks the number image and sets the starting alpha. Update then advances
 * time each frame and applies the fade chosen by fade. After TIME_SHOW seconds it hides the object
 * and clears the number.
 */
using UnityEngine;

public class RoundShow : MonoBehaviour
{
    public GameObject roundNum;
    public GameObject roundText;
    public enum Mode { FadeIn, FadeOut, FadeInOut }
    public Mode fade;
    bool flag = false;
    float time = 0;
    int round = 1;
    float TIME_SHOW = 0.4f;

    void Start()
    {

    }

    void Update()
    {
        if (flag == true)
        {
            time += Time.deltaTime;
            if (time >= TIME_SHOW)
            {
                time = 0;
                flag = false;
                gameObject.SetActive(false);
                roundNum.GetComponent<NumberPic>().clearNum();
            }
            else if (fade == Mode.FadeIn)
            {
                setAlpha(gameObject, time / TIME_SHOW);
            }
            else if (fade == Mode.FadeOut)
            {
                setAlpha(gameObject, 1 - time / TIME_SHOW);
            }
            else if (fade == Mode.FadeInOut)
            {
                // FadeInOut peaks halfway: with TIME_SHOW 0.4, time 0.1 gives alpha 0.5, 0.2 gives
                // 1 and 0.3 gives 0.5 again.
                if (time < TIME_SHOW / 2)
                {
                    setAlpha(gameObject, time * 2 / TIME_SHOW);
                }
                else
                {
                    setAlpha(gameObject, (TIME_SHOW - time) * 2 / TIME_SHOW);
                }
            }
        }
    }


    public void setRound(int r)
    {
        #region 安全过滤
        if (r <= 0 || r >= 100)
        {
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        #endregion
        round = r;
        // roundText is only changed for rounds 1 and 11, so other rounds keep whatever visibility
        // and positions the last of those set.
        if (round == 1)
        {
            roundText.SetActive(false);
        }
        else if (round == 11)
        {
            roundText.SetActive(true);
            roundText.transform.localPosition = new Vector3(15, -25, 0);
            roundNum.transform.localPosition = new Vector3(0, 20, 0);
        }

        #region you know~
        // Rounds 1 to 9 and multiples of 10 pass round - 1, so round 20 gives 19. Other rounds
        // pass round + 79 + 90 * (round / 10 - 1) with integer division, so round 12 gives 91 and
        // round 23 gives 192.
        if ((round > 0 && round < 10) || round % 10 == 0)
        {
            roundNum.GetComponent<NumberPic>().setNum(round - 1);
        }
        else if (round < 100)
        {
            roundNum.GetComponent<NumberPic>().setNum(round + 79 + 90 * (round / 10 - 1));
        }
        #endregion
        flag = true;
        switch (fade)
        {
            case Mode.FadeIn:
            case Mode.FadeInOut: setAlpha(gameObject, 0); break;
            case Mode.FadeOut: setAlpha(gameObject, 255); break;
        }
    }

    private void setAlpha(GameObject obj, float alpha)
    {
        UISprite[] us = obj.GetComponentsInChildren<UISprite>();
        foreach (UISprite i in us)
        {
            i.alpha = alpha;
        }
    }
}
