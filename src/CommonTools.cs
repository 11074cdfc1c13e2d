/*
 * Static helpers that split comma-terminated strings into arrays and build resource names from the
 * player's prop entries.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class CommonTools : MonoBehaviour {
	
	public CommonTools () {
	}
	
	/// <summary>
	/// Each comma closes one field, so "3,5," gives ["3","5"]. Null and "" give an empty array.
	/// </summary>
	public static string[] String2SArray(string str)
	{
		if (str == null) str = "";
		char[] chars = str.ToCharArray();
		int num=0;
		for (int i=0; i<chars.Length; i++)
		{ if( chars[i]==',' ) num++;}
		string[] strarray= new string[num];
		for (int i=0; i<num; i++ ) strarray[i]="";
		int j=0;
		for (int i=0; i<chars.Length; i++)
		{
			if( chars[i]==',' ) j++;
			else strarray[j] += chars[i];
		}
		return strarray;
	}
	
	/// <summary>
	/// Each field goes through int.Parse, so an empty field makes it throw a FormatException.
	/// </summary>
	public static int[] String2IArray(string str)
	{
		string[] sarray = String2SArray(str);
		int[] iarray = new int[sarray.Length];
		for (int i=0; i<sarray.Length; i++)
		{
			iarray[i] = int.Parse(sarray[i]);
		}	
		return iarray;
	}
	
	public static string GetPropResourceID(int id)
	{
		string result = "0";
		PropBin bin = Player.GetInstance().Bin_props[id];
		result = ""+bin.Resource;
		return result;
	}
	
	/// <summary>
	/// Resource value 12 gives "prop12".
	/// </summary>
	public static string GetResourceID(int pathid)
	{
		string proto = "0";
		PropBin bin = Player.GetInstance().Bin_props[pathid];
		proto = ""+bin.Resource;
		return "prop"+proto;
	}
}
