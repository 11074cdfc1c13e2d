/*
 * Pops up the icon and name of a skill the player owns, fading them in and then hiding them. Init
 * sets the sprites and starts the timer. Update then runs step 1, a fade-in over TIME_SKILL_FADE,
 * and step 2, a hold for TIME_SKILL_SHOW, then deactivates the object, which stops Update until
 * the next Init.
 */
using UnityEngine;

public class FightSkill : MonoBehaviour {
	public GameObject skillIcon;
	public GameObject skillText;

	private static float TIME_SKILL_FADE = 0.5f;
	private static float TIME_SKILL_SHOW = 0.8f;

	private int step = 0;
	private float time;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		if(step == 1)
		{
			time += Time.deltaTime;
			if(time >= TIME_SKILL_FADE)
			{
				step = 2;
				time = 0;
				setAlpha(this.gameObject, 1);
			}
			else
			{
				// Alpha rises linearly; for example, 0.25 s into the fade gives 0.25 / 0.5 = 0.5.
				setAlpha(this.gameObject, time / TIME_SKILL_FADE);
			}
		}
		else if(step == 2)
		{
			time += Time.deltaTime;
			if(time > TIME_SKILL_SHOW)
			{
				step = 0;
				time = 0;

				this.gameObject.SetActive(false);
			}
		}
	}

	public void Init(int id)
	{
		bool flag = updateSkill(id);
		
		if(!flag)
		{
			return ;
		}

		//播放动作
		setAlpha(this.gameObject, 0);

		step = 1;
		time = 0;
		
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// 更新
	/// </summary>
	private bool updateSkill(int id)
	{
		if(Player.GetInstance().Bin_skills.ContainsKey(id))
		{
			SkillBin skb = Player.GetInstance().Bin_skills[id];
			int skGrade = skb.Grade;

			// Unknown ids and skills of grade 1 or lower return false, so Init leaves the object
			// as it was.
			if(skGrade > 1)
			{
				int skIcon = skb.Skillicon;
				skillIcon.GetComponent<UISprite>().spriteName = "s" + skIcon;
				skillText.GetComponent<UISprite>().spriteName = "st" + skIcon;
				return true;
			}
		}
		return false;
	}

	private void setAlpha(GameObject obj, float alpha)
	{
		UISprite[] sps = obj.GetComponentsInChildren<UISprite>();
		foreach(UISprite sp in sps)
		{
			sp.alpha = alpha;
		}
	}
}
