/*
 * Picks one button's sprite from progress and opens the fight box for its area when clicked.
 */
using UnityEngine;

/// <summary>
/// 斗阵内按钮UI控制
/// </summary>
public class MatrixBut : MonoBehaviour
{
	private int page;
	private int area;
	// Use this for initialization

	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
	
	public void Init(int p,int area)
	{
		page=p;
		this.area=area;
		// Areas before the reached one use the matrix_a sprite, and the rest use matrix_b. The
		// reached area comes from the replay record first, then from the frontier.
		if(MatrixData.getInstance().reRecord[page-1]>0)
		{
			if(area<MatrixData.getInstance().getRecordArea(page))
			{
				gameObject.GetComponent<UISprite>().spriteName="matrix_a"+page;
			}
			else
			{
				gameObject.GetComponent<UISprite>().spriteName="matrix_b"+page;
			}
		}
		else if(page<MatrixData.getInstance().matrixNum
		   || (page==MatrixData.getInstance().matrixNum
		   && area<MatrixData.getInstance().areaNum))
		{
			gameObject.GetComponent<UISprite>().spriteName="matrix_a"+page;
		}
		else
		{
			gameObject.GetComponent<UISprite>().spriteName="matrix_b"+page;
		}
	}
	
	private void OnClick()
	{	  	  
		// FightMatrix is found through the object named Panel, which must exist in the scene.
		GameObject.Find("Panel").GetComponent<FightMatrix>().NpcBox(area);
	}
}
