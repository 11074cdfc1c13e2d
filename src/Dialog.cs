/*
 * Static helpers that build dialog windows: each loads a prefab from Resources, fills it through
 * the Update*Dialog component on it, hangs it under a given parent node and resets its local
 * position and scale. Most Show methods also collect the BoxColliders under a covering node, save
 * each one's enabled flag in a dictionary, switch them all off so the covered UI stops taking
 * clicks, and store that dictionary as bcDic on the dialog's component. The Destroy method for the
 * same dialog type reads bcDic, restores each saved flag and destroys the window. A Show call
 * should therefore end with the matching Destroy call. The toast methods and the two-target
 * confirm overload record no colliders.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 创建弹出窗口类
/// </summary>
public class Dialog : MonoBehaviour
{
	/// <summary>
	/// 淡入淡出弹窗
	/// </summary>
	public static GameObject CreateToastDialog(string text)
	{
		// The prefab must sit under a Resources folder at exactly this path, spelled as it stands;
		// a missing asset makes Load return null and the Instantiate call below fail.
		GameObject prefab = Resources.Load("Perfabs/ToastDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		// This overload always passes 1.0 as the duration; the overload below takes the value from
		// the caller.
		obj.GetComponent<UpdateToastDialog>().InitDialog(text, 1.0f);
		return obj;
	}

	public static GameObject CreateToastDialog(string text, float duration)
	{
		GameObject prefab = Resources.Load("Perfabs/ToastDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateToastDialog>().InitDialog(text, duration);
		return obj;
	}

	//显示淡入淡出弹窗
	//如果前面（例如已经需要有了整体点击遮罩）
	//需要把遮罩作为这个窗口的父节点
	public static GameObject ShowToastDialog(string text, GameObject front)
	{
		// Toasts leave every collider untouched, so anything behind them stays clickable unless
		// the front node itself blocks input.
		GameObject obj = CreateToastDialog(text);
		// Assigning transform.parent keeps the world position, so the local position and scale are
		// reset next to put the toast at the parent's origin at unit scale.
		obj.transform.parent = front.transform;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(1, 1, 1);
		return obj;
	}

	public static GameObject ShowToastDialog(string text, float duration, GameObject front)
	{
		GameObject obj = CreateToastDialog(text, duration);
		obj.transform.parent = front.transform;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(1, 1, 1);
		return obj;
	}

	/// <summary>
	/// 普通提示窗口
	/// </summary>
	public static GameObject CreateNoticeDialog(string title, string text)
	{
		// The notice prefab must carry an UpdateAlertDialog component; title and text are set
		// through it just as for the alert dialog.
		GameObject prefab = Resources.Load("Perfabs/NoticeDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateAlertDialog>().SetTitle(title);
		obj.GetComponent<UpdateAlertDialog>().SetText(text);
		return obj;
	}

	//显示普通提示窗口
	//前面是遮罩节点
	public static GameObject ShowNoticeDialog(GameObject dialog, GameObject back, GameObject front)
	{
		// GetComponentsInChildren includes back itself and, by default, only active objects, so
		// colliders on inactive children are neither recorded nor changed.
		BoxCollider[] bclist = back.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> dic = new Dictionary<BoxCollider, bool>();
		for (int i = 0; i < bclist.Length; i++)
		{
			// Each collider is saved with its current flag before it is switched off; e.g.
			// colliders A and B enabled and C disabled give {A:true, B:true, C:false}, all three
			// are now off, and on destroy only A and B come back on.
			dic.Add(bclist[i], bclist[i].enabled);
			bclist[i].enabled = false;
		}
		// This map is the only record of which colliders were switched off; destroying the dialog
		// without DestroyNoticeDialog leaves them disabled.
		dialog.GetComponent<UpdateAlertDialog>().bcDic = dic;

		// This overload takes an already built dialog, such as one from CreateNoticeDialog, so the
		// caller can change it before showing it.
		dialog.transform.parent = front.transform;
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = new Vector3(1, 1, 1);
		return dialog;
	}

	//普通提示窗口显示
	public static GameObject ShowNoticeDialog(string title, string text, GameObject back, GameObject front)
	{
		GameObject obj = CreateNoticeDialog(title, text);
		BoxCollider[] bclist = back.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> dic = new Dictionary<BoxCollider, bool>();
		for (int i = 0; i < bclist.Length; i++)
		{
			dic.Add(bclist[i], bclist[i].enabled);
			bclist[i].enabled = false;
		}
		obj.GetComponent<UpdateAlertDialog>().bcDic = dic;

		obj.transform.parent = front.transform;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(1, 1, 1);
		return obj;
	}

	//删除提示窗口面板节点 关闭按钮的响应
	public static void DestroyNoticeDialog(GameObject dialog)
	{
		// Reads the map that a ShowNoticeDialog overload stored on the dialog.
		Dictionary<BoxCollider, bool> dic = dialog.GetComponent<UpdateAlertDialog>().bcDic;
		foreach (BoxCollider key in dic.Keys)
		{
			// Unity's == reports a collider destroyed while the dialog was open as null, so such
			// entries are skipped instead of throwing.
			if (key == null)
			{
				continue;
			}
			// The saved flag is restored rather than true, so colliders that were already off
			// before the dialog opened stay off.
			key.enabled = dic[key];
		}
		// Unity's Destroy takes effect at the end of the current frame, not at once.
		Destroy(dialog);
	}

	/// <summary>
	/// 提示窗口
	/// </summary>
	/// <returns>The alert dialog.</returns>
	/// <param name="title">提示窗口标题</param>
	/// <param name="text">提示窗口内容</param>
	//从资源中加载出提示窗口的对话窗
	//更新预设里面的文本和标题为传递进来的值
	public static GameObject CreateAlertDialog(string title, string text)
	{
		// This overload sets no OK callback and leaves the component enabled.
		GameObject prefab = Resources.Load("Perfabs/AlertDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateAlertDialog>().SetTitle(title);
		obj.GetComponent<UpdateAlertDialog>().SetText(text);
		return obj;
	}

	/// <summary>
	/// 提示窗口
	/// </summary>
	/// <returns>The alert dialog.</returns>
	/// <param name="title">提示窗口标题</param>
	/// <param name="text">提示窗口内容</param>
	/// <param name="target">对话窗口响应对象</param>
	/// <param name="functionName">对话窗口响应方法</param>
	public static GameObject CreateAlertDialog(string title, string text, GameObject target, string functionName)
	{
		//运行时加载预设提示窗口
		//并更新窗口内嵌脚本UpdateAlertDialog的文本以及标题
		GameObject prefab = Resources.Load("Perfabs/AlertDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateAlertDialog>().SetTitle(title);
		obj.GetComponent<UpdateAlertDialog>().SetText(text);
		// Wires the OK button to the named method on target.
		obj.GetComponent<UpdateAlertDialog>().SetOKButton(target, functionName);
		// The component is switched off only after its title, text and button have been set, which
		// stops Unity's per-frame calls on it; the two-argument overload does not do this.
		obj.GetComponent<UpdateAlertDialog>().enabled = false;
		return obj;
	}

	/// <summary>
	/// 显示提示窗
	/// </summary>
	/// <returns>The alert dialog.</returns>
	/// <param name='dialog'>
	/// 提示窗口
	/// </param>
	/// <param name='back'>
	/// 遮罩
	/// </param>
	/// <param name='front'>
	/// 父节点
	/// </param>
	public static GameObject ShowAlertDialog(GameObject dialog, GameObject back, GameObject front)
	{
		BoxCollider[] bclist = back.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> dic = new Dictionary<BoxCollider, bool>();
		for (int i = 0; i < bclist.Length; i++)
		{
			dic.Add(bclist[i], bclist[i].enabled);
			bclist[i].enabled = false;
		}
		dialog.GetComponent<UpdateAlertDialog>().bcDic = dic;

		dialog.transform.parent = front.transform;
		// Alert dialogs sit at local z -25, while notice and common dialogs use 0 and continue,
		// confirm and exit dialogs use -1.
		dialog.transform.localPosition = new Vector3(0, 0, -25f);
		dialog.transform.localScale = new Vector3(1, 1, 1);
		return dialog;
	}

	/// <summary>
	/// 提示对话窗口显示
	/// </summary>
	/// <returns>The alert dialog.</returns>
	/// <param name='title'>
	/// 标题
	/// </param>
	/// <param name='text'>
	/// 文本
	/// </param>
	/// <param name='back'>
	/// 背景
	/// </param>
	/// <param name='front'>
	/// 父节点
	/// </param>
	public static GameObject ShowAlertDialog(string title, string text, GameObject back, GameObject front)
	{
		// Builds the dialog first, then records and switches off the colliders under back, the
		// same way as the overload above.
		GameObject obj = CreateAlertDialog(title, text);
		//获取遮罩节点的盒子碰撞体
		BoxCollider[] bclist = back.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> dic = new Dictionary<BoxCollider, bool>();
		for (int i = 0; i < bclist.Length; i++)
		{
			//记录碰撞体和是否使能
			//并设置碰撞体使能为false属性
			dic.Add(bclist[i], bclist[i].enabled);
			bclist[i].enabled = false;
		}
		//将遮罩节点的盒子碰撞体和使能的键值对传入对话窗口类的脚本
		obj.GetComponent<UpdateAlertDialog>().bcDic = dic;

		obj.transform.parent = front.transform;
		obj.transform.localPosition = new Vector3(0, 0, -25f);
		obj.transform.localScale = new Vector3(1, 1, 1);
		return obj;
	}

	/// <summary>
	/// 提示窗口显示
	/// </summary>
	/// <returns>The alert dialog.</returns>
	/// <param name='title'>
	/// 标题
	/// </param>
	/// <param name='text'>
	/// 文本
	/// </param>
	/// <param name='target'>
	/// Target.
	/// </param>
	public static GameObject ShowAlertDialog(string title, string text, GameObject target, string functionName, GameObject back, GameObject front)
	{
		// Same as the overload above, but the created alert has its OK button wired and its
		// component switched off.
		GameObject obj = CreateAlertDialog(title, text, target, functionName);
		BoxCollider[] bclist = back.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> dic = new Dictionary<BoxCollider, bool>();
		for (int i = 0; i < bclist.Length; i++)
		{
			dic.Add(bclist[i], bclist[i].enabled);
			bclist[i].enabled = false;
		}
		obj.GetComponent<UpdateAlertDialog>().bcDic = dic;

		obj.transform.parent = front.transform;
		obj.transform.localPosition = new Vector3(0, 0, -25f);
		obj.transform.localScale = new Vector3(1, 1, 1);
		return obj;
	}

	/// <summary>
	/// 销毁提示窗
	/// </summary>
	/// <param name='dialog'>
	/// 窗口对象
	/// </param>
	public static void DestroyAlertDialog(GameObject dialog)
	{
		Dictionary<BoxCollider, bool> dic = dialog.GetComponent<UpdateAlertDialog>().bcDic;
		foreach (BoxCollider key in dic.Keys)
		{
			if (key == null)
			{
				continue;
			}
			key.enabled = dic[key];
		}
		Destroy(dialog);
	}

	/// <summary>
	/// 继续对话窗框
	/// </summary>
	public static GameObject ShowContinueDialog(string info, GameObject disableObj, GameObject parentObj)
	{
		// Returns null without creating anything when either node is missing, so callers must
		// check the result; only the continue overloads guard like this.
		if (disableObj == null || parentObj == null)
		{
			return null;
		}

		GameObject prefab = Resources.Load("Perfabs/ContinueDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateContinueDialog>().setInfo(info);

		BoxCollider[] bclist = disableObj.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
		// The same collider recording as elsewhere; length is read once before the loop.
		for (int l = 0, length = bclist.Length; l < length; l++)
		{
			bcDic.Add(bclist[l], bclist[l].enabled);
			bclist[l].enabled = false;
		}
		obj.GetComponent<UpdateContinueDialog>().bcDic = bcDic;

		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, -1);
		obj.transform.localScale = new Vector3(1, 1, 1);

		return obj;
	}

	/// <summary>
	/// 继续对话窗口显示
	/// </summary>
	/// <returns>The continue dialog.</returns>
	/// <param name="info">显示文本内容</param>
	/// <param name="disableObj">消除碰撞体的节点</param>
	/// <param name="parentObj">窗口节点的父节点</param>
	/// 主要用于重新登录
	public static GameObject ShowContinueDialog(string info, GameObject disableObj, GameObject parentObj, bool isUnlogin)
	{
		if (disableObj == null || parentObj == null)
		{
			return null;
		}

		GameObject prefab = Resources.Load("Perfabs/ContinueDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		// Logs only when Define.DEBUG_LOG is set.
		if (Define.DEBUG_LOG) Debug.Log("operate disconnect");
		obj.GetComponent<UpdateContinueDialog>().setInfo(info);
		// This overload replaces the continue prompt with a fixed re-login label.
		obj.GetComponent<UpdateContinueDialog>().setCont("点击重新登录");
		// isUnlogin is only ever set to true here; when the flag is false the component keeps
		// whatever value it already had.
		if (isUnlogin) obj.GetComponent<UpdateContinueDialog>().isUnlogin = true;

		BoxCollider[] bclist = disableObj.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
		for (int l = 0, length = bclist.Length; l < length; l++)
		{
			bcDic.Add(bclist[l], bclist[l].enabled);
			bclist[l].enabled = false;
		}
		obj.GetComponent<UpdateContinueDialog>().bcDic = bcDic;

		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, -1);
		obj.transform.localScale = new Vector3(1, 1, 1);

		return obj;
	}

	/// <summary>
	/// 销毁继续窗框
	/// </summary>
	/// <param name='dialog'>
	/// The 窗框
	/// </param>
	public static void DestroyContinueDialog(GameObject dialog)
	{
		Dictionary<BoxCollider, bool> bcDic = dialog.GetComponent<UpdateContinueDialog>().bcDic;
		// Unlike the notice and alert versions, a dialog whose bcDic was never set is still
		// destroyed, with nothing to restore.
		if (bcDic != null)
		{
			foreach (BoxCollider key in bcDic.Keys)
			{
				if (key == null)
				{
					continue;
				}
				key.enabled = bcDic[key];
			}
		}
		Destroy(dialog);
	}

	/// <summary>
	/// 确定对话窗框
	/// </summary>
	/// <returns>The confirm dialog.</returns>
	/// <param name='title'>
	/// 标题
	/// </param>
	/// <param name='text'>
	/// 窗口内容
	/// </param>
	/// <param name='target1'>
	/// 响应对象
	/// </param>
	/// <param name='functionName1'>
	/// 响应函数
	/// </param>
	/// <param name='disableObj'>
	/// 区分碰撞对象
	/// </param>
	/// <param name='parentObj'>
	/// 父节点
	/// </param>
	public static GameObject ShowConfirmDialog(string title, string text, GameObject target1, string functionName1, GameObject disableObj, GameObject parentObj)
	{
		GameObject prefab = Resources.Load("Perfabs/ConfirmDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateConfirmDialog>().SetTitle(title);
		obj.GetComponent<UpdateConfirmDialog>().SetText(text);
		obj.GetComponent<UpdateConfirmDialog>().SetOKButton(target1, functionName1);

		// There is no null guard here, so disableObj and parentObj must be non-null.
		BoxCollider[] bclist = disableObj.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
		for (int l = 0; l < bclist.Length; l++)
		{
			bcDic.Add(bclist[l], bclist[l].enabled);
			bclist[l].enabled = false;
		}
		obj.GetComponent<UpdateConfirmDialog>().bcDic = bcDic;

		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, -1f);
		obj.transform.localScale = new Vector3(1, 1, 1);

		return obj;
	}

	/// <summary>
	/// Merges the colliders of several nodes into one map; the nodes must not overlap, because a
	/// collider reached twice makes Dictionary.Add throw after earlier colliders have already been
	/// switched off.
	/// </summary>
	public static GameObject ShowConfirmDialog(string title, string text, GameObject target1, string functionName1, List<GameObject> disableObjs, GameObject parentObj)
	{
		GameObject prefab = Resources.Load("Perfabs/ConfirmDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.GetComponent<UpdateConfirmDialog>().SetTitle(title);
		obj.GetComponent<UpdateConfirmDialog>().SetText(text);
		obj.GetComponent<UpdateConfirmDialog>().SetOKButton(target1, functionName1);

		Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
		// An empty list gives an empty map and switches nothing off.
		foreach (GameObject item in disableObjs)
		{
			BoxCollider[] bclist = item.GetComponentsInChildren<BoxCollider>();
			for (int l = 0; l < bclist.Length; l++)
			{
				bcDic.Add(bclist[l], bclist[l].enabled);
				bclist[l].enabled = false;
			}
		}
		obj.GetComponent<UpdateConfirmDialog>().bcDic = bcDic;

		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, -1f);
		obj.transform.localScale = new Vector3(1, 1, 1);

		return obj;
	}

	/// <summary>
	/// 确定对话窗框
	/// </summary>
	/// <returns>The confirm dialog.</returns>
	/// <param name='title'>
	/// 标题
	/// </param>
	/// <param name='text'>
	/// 对话框内容文本
	/// </param>
	/// <param name='target1'>
	/// 响应对象1
	/// </param>
	/// <param name='functionName1'>
	/// </param>
	/// <param name='target2'>
	/// 响应对象2
	/// </param>
	/// <param name='functionName2'>
	/// 响应函数
	/// </param>
	/// <param name='parentObj'>
	/// 父节点
	/// </param>
	public static GameObject ShowConfirmDialog(string title, string text, GameObject target1, string functionName1, GameObject target2, string functionName2, GameObject parentObj)
	{
		// This overload wires both OK and Cancel, takes no covering node and records no colliders.
		GameObject prefab = Resources.Load("Perfabs/ConfirmDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		UpdateConfirmDialog comp = obj.GetComponent<UpdateConfirmDialog>();
		comp.SetTitle(title);
		comp.SetText(text);
		comp.SetOKButton(target1, functionName1);
		comp.SetCancelButton(target2, functionName2);

		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, -1f);
		obj.transform.localScale = new Vector3(1, 1, 1);

		return obj;
	}

	/// <summary>
	/// 销毁确定窗框
	/// </summary>
	/// <param name='dialog'>
	/// 窗框对象
	/// </param>
	public static void DestroyConfirmDialog(GameObject dialog)
	{
		// The null check also covers dialogs whose bcDic was never assigned.
		Dictionary<BoxCollider, bool> bcDic = dialog.GetComponent<UpdateConfirmDialog>().bcDic;
		if (bcDic != null)
		{
			foreach (BoxCollider key in bcDic.Keys)
			{
				if (key == null)
				{
					continue;
				}
				key.enabled = bcDic[key];
			}
		}
		Destroy(dialog);
	}

	/// <summary>
	/// 退出对话窗框
	/// </summary>
	/// <returns>The 退出dialog.</returns>
	/// <param name='nowObj'>The object to exit.</param>
	/// <param name='disableObj'>The disable object.</param>
	/// <param name='parentObj'>The parent object.</param>
	public static GameObject ShowExitDialog(GameObject nowObj, GameObject disableObj, GameObject parentObj)
	{
		// There is no null guard, so all three nodes must be non-null.
		GameObject prefab = Resources.Load("Perfabs/ExitDialog") as GameObject;
		GameObject obj = Object.Instantiate(prefab) as GameObject;

		BoxCollider[] bclist = disableObj.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
		for (int l = 0, length = bclist.Length; l < length; l++)
		{
			bcDic.Add(bclist[l], bclist[l].enabled);
			bclist[l].enabled = false;
		}
		obj.GetComponent<UpdateExitDialog>().bcDic = bcDic;
		// Hands the node passed as nowObj to the exit dialog's component.
		obj.GetComponent<UpdateExitDialog>().exitObj = nowObj;

		obj.transform.parent = parentObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, -1);
		obj.transform.localScale = new Vector3(1, 1, 1);

		return obj;
	}

	/// <summary>
	/// Works on an existing dialog and returns nothing, so the caller keeps its own reference for
	/// DestroyCommonDialog.
	/// </summary>
	public static void ShowCommonDialog(GameObject dialog, GameObject back, GameObject front)
	{
		BoxCollider[] bclist = back.GetComponentsInChildren<BoxCollider>();
		Dictionary<BoxCollider, bool> dic = new Dictionary<BoxCollider, bool>();
		for (int i = 0; i < bclist.Length; i++)
		{
			dic.Add(bclist[i], bclist[i].enabled);
			bclist[i].enabled = false;
		}
		dialog.GetComponent<UpdateCommonDialog>().bcDic = dic;

		dialog.transform.parent = front.transform;
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = new Vector3(1, 1, 1);
	}

	public static void ShowCommonDialog(GameObject dialog, GameObject back, GameObject front, GameObject target, string functionName)
	{
		// Positioning and collider recording are done before the buttons are wired.
		ShowCommonDialog(dialog, back, front);
		dialog.GetComponent<UpdateCommonDialog>().SetOKButton(target, functionName);
	}

	public static void ShowCommonDialog(GameObject dialog, GameObject back, GameObject front, GameObject target1, string functionName1, GameObject target2, string functionName2)
	{
		ShowCommonDialog(dialog, back, front);
		dialog.GetComponent<UpdateCommonDialog>().SetOKButton(target1, functionName1);
		dialog.GetComponent<UpdateCommonDialog>().SetCancelButton(target2, functionName2);
	}

	/// <summary>
	/// Same restore-then-destroy sequence as the other Destroy methods, with a null check on the
	/// map.
	/// </summary>
	public static void DestroyCommonDialog(GameObject dialog)
	{
		Dictionary<BoxCollider, bool> dic = dialog.GetComponent<UpdateCommonDialog>().bcDic;
		if (dic != null)
		{
			foreach (BoxCollider key in dic.Keys)
			{
				if (key == null)
				{
					continue;
				}
				key.enabled = dic[key];
			}
		}
		Destroy(dialog);
	}
}
