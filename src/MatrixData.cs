/*
 * Holds the player's formation progress in a single shared instance. matrixNum, areaNum and npcNum
 * form the frontier position. reRecord holds one replay counter per formation. A counter value r
 * stands for area (r-1)/5+1 and NPC (r-1)%5+1. For example, r = 7 gives area 2, NPC 2. Zero means
 * there is no replay.
 */
using UnityEngine;

/// <summary>
/// 斗阵buttons以及点及服务器通讯
/// </summary>
public class MatrixData
{
	public int matrixNum;
	public int areaNum;
	public int npcNum;
	public int[] reRecord=new int[10];
	public int nextMatrixNum=1;
	
	private MatrixData()
	{
	}
	
	public static int MaxMatrixNum=10;
	private static MatrixData matrixData=new MatrixData();
	public static MatrixData getInstance()
	{
		return matrixData;
	}
	
	public void setData(SimpleJSON.JSONNode json)
	{
		SimpleJSON.JSONNode js=json["body"]["c"];
		matrixNum=js["a"].AsInt;
		areaNum=js["s"].AsInt;
		npcNum=js["n"].AsInt;
		for(int i=0;i<reRecord.Length;i++)
		{
			// Replay counters come from the keys s0..s9 inside body.c.
			reRecord[i]=js["s"+i].AsInt;
		}
		nextMatrixNum=matrixNum;
	}
	
	public int getRecordArea(int matrixN)
	{
		int na=(reRecord[matrixN-1]-1)/5+1;
		// Out-of-range values fall back to area 1. A zero record gives (-1)/5+1 = 1.
		if(na<1||na>matrixN){na=1;}
		return na;
	}
	
	public int getRecordNpc(int matrixN)
	{
		int nn=(reRecord[matrixN-1]-1)%5+1;
		// C# remainder keeps the sign, so a zero record gives -1+1 = 0, which is clamped to 1.
		if(nn<1||nn>5){nn=1;}
		return nn;
	}
	
	public void resetRecord(int page)
	{
		if(page<matrixNum)
		{
			// Earlier formations restart replay at area 1, NPC 1. The current formation instead
			// rewinds its frontier area and NPC.
			reRecord[page-1]=1;
		}
		else if(page==matrixNum)
		{
			areaNum=1;
			npcNum=1;
		}
	}
	
	public void saveData(int matrix)
	{
		// A replay counter advances the replay. Otherwise the frontier advances.
		if(reRecord[matrix-1]>0)
		{
			setRecordData(matrix);
		}
		else
		{
			saveData();
		}
	}

	private void setRecordData(int matrixN)
	{
		reRecord[matrixN-1]++;
		// Formation n has n×5 NPCs. For example, formation 2 ends after 10, and the counter
		// returns to 0, which ends the replay.
		if(reRecord[matrixN-1]>matrixN*5)
		{
			reRecord[matrixN-1]=0;
		}
	}
	
	private void saveData()
	{
		// Advances through 5 NPCs per area, then matrixNum areas, then the next formation. For
		// example, (2, 2, 5) becomes (3, 1, 1).
		if(npcNum<5)
		{
			npcNum=npcNum+1;
		}
		else
		{
			if(areaNum<matrixNum)
			{
				areaNum=areaNum+1;
				npcNum=1;
			}
			else
			{
				if(matrixNum<=10)
				{
					matrixNum=matrixNum+1;
					areaNum=1;
					npcNum=1;
					nextMatrixNum=matrixNum;
				}
			}
		}
	}
}
