/*
 * Draws a number as one child sprite per character of its decimal text. Each call first destroys
 * the earlier sprites.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用图片显示数字：每一位是一个子 UISprite，图片名为 prefix + 该位数字。
/// 图集、前缀和位距在场景里设置。RoundShow 传入的是图片序号拼成的数，也按位显示。
/// </summary>
public class NumberPic : MonoBehaviour {
	public UIAtlas atlas;
	public string prefix = "";
	public float space = 20;
	public int num = 0;  // 当前显示的数
	private List<UISprite> pics = new List<UISprite>();

	/// <summary>
	/// 显示 n，替换原来显示的数字；各位以本物体为中心排开。
	/// </summary>
	public void setNum(int n) {
		clearNum();
		num = n;
		// A negative n also gives a sprite named prefix + "-".
		string s = n.ToString();
		for (int i = 0; i < s.Length; i++) {
			UISprite pic = NGUITools.AddSprite(gameObject, atlas, prefix + s[i]);
			// This centres the digits. For 3 digits with space 20, x is -20, 0 and 20.
			pic.transform.localPosition = new Vector3((i - (s.Length - 1) / 2f) * space, 0, 0);
			pic.MakePixelPerfect();
			pics.Add(pic);
		}
	}

	// 数字变化时调用，与 setNum 相同
	public void resetNum(int n) {
		setNum(n);
	}

	public void clearNum() {
		foreach (UISprite pic in pics) {
			// Skips sprites that were already destroyed.
			if (pic != null) {
				Destroy(pic.gameObject);
			}
		}
		pics.Clear();
		num = 0;
	}
}
