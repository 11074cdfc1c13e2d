using UnityEngine;

/// <summary>
/// Shows both amounts as plain integers, with no formatting applied.
/// </summary>
public class SelectPlayPrize : MonoBehaviour {

		public GameObject gold;
		public GameObject dian;
		
		// Use this for initialization
		void Start () {
		}
	
		// Update is called once per frame
		void Update () {
		}
		
		public void Init(int goldNum, int dianNum){
			gold.GetComponent<UILabel>().text = goldNum + "";
			dian.GetComponent<UILabel>().text = dianNum + "";
		}
		
}
