/*
 * Passes each change of a UICheckbox on as SendMessage(functionName, bool) to target, inverting
 * the value when inverse is set.
 */
using UnityEngine;

public class OnCheckBox : MonoBehaviour {
	public GameObject target;
	public string functionName;
	public bool inverse = false;
	
	// Use this for initialization
	void Start () {
		UICheckbox checkbox = gameObject.GetComponent<UICheckbox>();
		checkbox.onStateChange += OnActivateDelegate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnActivateDelegate (bool isActive)
	{
		bool state = false;
		if(enabled && target != null){
			// With inverse set, checking the box sends false and unchecking it sends true.
			state = inverse ? !isActive : isActive;
			Send(state);
		}
	}
	
	void Send(bool b){
		if(string.IsNullOrEmpty(functionName)) return;
		if(target == null) target = gameObject;
		target.SendMessage(functionName,b);
	}
}
