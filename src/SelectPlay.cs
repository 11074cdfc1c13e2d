/*
 * One slot in the ranking list. Init fills the head, level, name and rank, colouring them yellow
 * for the player and white for others. InitDisable hides the slot and turns off its collider. Show
 * reports the slot id to FightRank and places a prize popup, shared by all slots, at this slot
 * with rewards computed from the rank.
 */
using UnityEngine;

public class SelectPlay : MonoBehaviour
{
	public int id;
	public GameObject show, headPic, playLevel, playName, playRank, playRankText;
	public GameObject headBg, fightRank;
	public GameObject chgPrizeBg;
	/// <summary>
	/// Static, so only one prize popup exists across all slots.
	/// </summary>
	private static GameObject prizeInfo;

	private int rank;
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//初始化信息
	public void Init (bool isPlay, int headNum, int level, string name, int rank)
	{
		this.rank = rank;
		// The collider is turned back on in case InitDisable turned it off earlier.
		gameObject.GetComponent<BoxCollider> ().enabled = true;
		show.SetActive (true);
		headPic.GetComponent<UISprite>().spriteName = "head" + headNum;
		playLevel.GetComponent<UILabel>().text = level + string.Empty;
		playName.GetComponent<UILabel>().text = name;
		playRank.GetComponent<UILabel>().text = rank + string.Empty;
		if (isPlay) {
			headBg.GetComponent<UISprite>().spriteName = "fight_rank_bg1";
			playName.GetComponent<UILabel>().color = Color.yellow;
			playRank.GetComponent<UILabel>().color = Color.yellow;
			playRankText.GetComponent<UILabel>().color = Color.yellow;
		} else {
			headBg.GetComponent<UISprite>().spriteName = "fight_rank_bg2";
			playName.GetComponent<UILabel>().color = Color.white;
			playRank.GetComponent<UILabel>().color = Color.white;
			playRankText.GetComponent<UILabel>().color = Color.white;
		}
	}
	
	public void InitDisable ()
	{
		//无信息
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		show.SetActive (false);
	}
	
	
	private void OnClick ()
	{
	}
	
	
	private void Show ()
	{	//传递ID
		fightRank.GetComponent<FightRank>().setSelect (id);
		if (prizeInfo == null)
						prizeInfo = InitPerfab.Initprefab (chgPrizeBg, "chgprize");
		prizeInfo.transform.localPosition = gameObject.transform.parent.localPosition;
		// Rewards shrink as rank grows. For rank 1, gold is ceil(400000/50+2000) = 10000 and num
		// is ceil(3000/100+20) = 50.
		double gold = System.Math.Ceiling (400000 / (double)(this.rank+49) + 2000);
		double num = System.Math.Ceiling (3000 / (double)(this.rank+99) + 20);
		prizeInfo.GetComponent<SelectPlayPrize>().Init((int)gold, (int)num);
	}
	
	private void Disapper ()
	{
		// Only the shared popup is destroyed; it is created again on the next Show.
		if (prizeInfo != null)
						Destroy (prizeInfo);
	}
}
