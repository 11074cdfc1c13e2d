/*
 * Opens an enlarged view of a battlefield card when its slot is clicked. The slot is given by
 * position (Player or Enemy) and positionNum, an index into the matching card list from Game. The
 * large card gets mode 1 for player cards and 2 for enemy cards, which ShowCardLarge uses to
 * choose whose equipment bonuses to split out. Game is then paused with the new object while it is
 * shown.
 */
using UnityEngine;

public class ItemOnClick : MonoBehaviour
{

    public GameObject cardShow;
    public GameObject disableObj;
    public GameObject gameRoot;
    public enum Who { Player, Enemy }
    public Who position;
    public int positionNum;

    void OnClick()
    {
        #region 战斗暂停
        if (gameRoot.GetComponent<Game>().getGamePause())
        {
            return;
        }
        #endregion
        if (position == Who.Player)
        {
            System.Collections.Generic.List<Card> playCards = gameRoot.GetComponent<Game>().getPlayCards();
            // The slot must exist (positionNum below Count) and the card must still have Hp above
            // 0. The battle must also not be in ShowAnim or Guide mode; otherwise the click does
            // nothing.
            if (playCards.Count > positionNum && playCards[positionNum].Hp > 0
                && Battle.getInstance().Mode != Battle.FightMode.ShowAnim && Battle.getInstance().Mode != Battle.FightMode.Guide)
            {
                GameObject go = InitPerfab.Initprefab(cardShow, "largecard");
                go.GetComponent<ShowCardLarge>().ShowCardInBatt(1, playCards[positionNum], disableObj, gameRoot, "setGameContinue");
                gameRoot.GetComponent<Game>().setGamePause(go);
            }
        }
        else
        {
            System.Collections.Generic.List<Card> enemyCards = gameRoot.GetComponent<Game>().getEnemyCards();
            if (enemyCards.Count > positionNum && enemyCards[positionNum].Hp > 0
                && Battle.getInstance().Mode != Battle.FightMode.ShowAnim && Battle.getInstance().Mode != Battle.FightMode.Guide)
            {
                GameObject go = InitPerfab.Initprefab(cardShow, "largecard");
                go.GetComponent<ShowCardLarge>().ShowCardInBatt(2, enemyCards[positionNum], disableObj, gameRoot, "setGameContinue");
                gameRoot.GetComponent<Game>().setGamePause(go);
            }
        }


    }

}
