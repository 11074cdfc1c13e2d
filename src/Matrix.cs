/*
 * Sets up one formation page's area buttons and the lines linking them, reading progress from
 * MatrixData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 斗阵UI控制
/// </summary>
public class Matrix : MonoBehaviour
{
	public GameObject[] matrixBut=new GameObject[10];
	public List<GameObject> matrixButLine=new List<GameObject>();
	
	private int matrixId;

	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
	
	public void Init(int page)
	{
		matrixId=page;
		InitLine();
		// Page n has n areas, so only the first n buttons are set up.
		for(int i=0;i<matrixId;i++)
		{
			matrixBut[i].GetComponent<MatrixBut>().Init(matrixId,i+1);
		}
	}
	
	private void InitLine()
	{
		if(matrixButLine==null)
		{
		   return;	
		}
		if(MatrixData.getInstance().reRecord[matrixId-1]>0)
		{
			int ra=MatrixData.getInstance().getRecordArea(matrixId);
			for(int i=1,j=matrixButLine.Count;i<=j;i++)
			{
				if(i<ra)
				{
					matrixButLine[i-1].SetActive(true);
				}
				else
				{
					matrixButLine[i-1].SetActive(false);
				}
			}
		}
		else if(matrixId<MatrixData.getInstance().matrixNum)
		{
			foreach(GameObject g in matrixButLine)
			{
				g.SetActive(true);
			}
		}
		else if(matrixId==MatrixData.getInstance().matrixNum)
		{
			int ra=MatrixData.getInstance().areaNum;
			for(int i=1,j=matrixButLine.Count;i<=j;i++)
			{
				if(i<ra)
				{
					matrixButLine[i-1].SetActive(true);
				}
				else
				{
					matrixButLine[i-1].SetActive(false);
				}
			}
		}
	}
}
