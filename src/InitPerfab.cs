/*
 * Instantiates prefabs from Resources under "Perfabs/" as children of a parent found by name or
 * given directly, and moves existing objects between parents. Every Initprefab overload ends in
 * the GameObject/Object one, which returns null when the parent or asset is missing.
 */
using UnityEngine;

public class InitPerfab : MonoBehaviour {
	private static string PATH = "Perfabs/";
	public static GameObject Initprefab(string parent,string path){
		return Initprefab (GameObject.Find (parent), Resources.Load (PATH + path));
	}
	
	public static GameObject Initprefab(string parent,Object obj){
		return Initprefab (GameObject.Find (parent),obj);
	}
	
	public static GameObject Initprefab(GameObject par,string path){
		return Initprefab (par, Resources.Load (PATH + path));
	}
	
	public static GameObject Initprefab(GameObject par,Object obj){
		if (par != null && obj != null) {
			GameObject child = (GameObject)GameObject.Instantiate(obj);
			if(child!=null){
				child.transform.parent = par.transform;
				child.transform.localPosition = new Vector3(0,0,0);
				child.transform.localRotation = Quaternion.identity;
				child.transform.localScale = new Vector3(1,1,1);
			}
			return child;
		}
		return null;
	}
	
	public static void ReParent(string par,GameObject child){
		ReParent (GameObject.Find (par), child);
	}
	
	public static void ReParent(GameObject par,GameObject child){
		if (par != null && child != null) {
				child.transform.parent = par.transform;
				// x and z are zeroed but y is kept and nudged by 0.0001, so y 2 becomes 2.0001.
				child.transform.localPosition = new Vector3(0,child.transform.localPosition.y+0.0001f,0);
		}
	}
	
	public static void DestroyPrefab(GameObject obj){
		if (obj != null) {
			GameObject.Destroy (obj);
		}
	}
}
