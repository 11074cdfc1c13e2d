using UnityEngine;

public class UpdateCardShowPlayerInformation : MonoBehaviour {

	public GameObject 		vipLabel;
	public GameObject 		nameLabel;
	public GameObject		levelLabel;
	public GameObject		hpLabel;
	public GameObject		expLabel;
	public GameObject		expBar;
	Vector3					expBarScale;	// the bar's full scale, before any progress is drawn
	
	void Awake()
	{
		expBarScale = expBar.transform.localScale;
	}
	
	void OnEnable()
    {
		InitInformation();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void InitInformation()
		//初始化所有显示信息.
	{
		vipLabel.GetComponent<UILabel>().text = "VIP " + Player.GetInstance().Vip_level;//vip等级
        nameLabel.GetComponent<UILabel>().text = string.Empty + Player.GetInstance().Name;//玩家名字
        levelLabel.GetComponent<UILabel>().text = string.Empty + Player.GetInstance().Level;//玩家等级
        hpLabel.GetComponent<UILabel>().text = string.Empty + Player.GetInstance().Health;//生命值
		// 经验值
        expLabel.GetComponent<UILabel>().text = string.Empty + (Player.GetInstance().Exp - GetPlayerExpThisLevelAll()) + "/" + GetPlayerExpNextLevel();
		//经验进度条
        Vector3 v3 = expBarScale;
        // Fraction of the current level reached. Exp 250, spent 200 and next 100 give 0.5 of the
        // full scale. A negative fraction leaves the bar unchanged.
        v3.x *= (float)(Player.GetInstance().Exp - GetPlayerExpThisLevelAll()) / GetPlayerExpNextLevel();
        if (v3.x >= 0)
        {
            expBar.transform.localScale = v3;
        }
	}
	
    /// <summary>
    /// Sums Bin_exps from 1 up to and including the current Level.
    /// </summary>
    int GetPlayerExpThisLevelAll() {
        int exptotal = 0;
        //获取以前等级的总经验.
        for (int i = 1; i <= Player.GetInstance().Level; i++)
        {
            exptotal += Player.GetInstance().Bin_exps[i].Player;
        }
        return exptotal;
    }
    int GetPlayerExpNextLevel() {
        int expnext = 0;
        // Bin_exps must have an entry for Level + 1.
        expnext = Player.GetInstance().Bin_exps[Player.GetInstance().Level + 1].Player;
        return expnext;
    }
}
