using UnityEngine;

/// <summary>
/// Spins its object at a constant rate around each axis.
/// </summary>
public class RotatePic : MonoBehaviour {
	public float rotSpeedX;
	public float rotSpeedY;
	public float rotSpeedZ = 360;
	private Vector3 v;
	// Use this for initialization
	void Start () {
		// Speeds are in degrees per second and are read only once here, so later changes to them
		// are ignored.
		v = new Vector3(rotSpeedX,rotSpeedY,rotSpeedZ);
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.Rotate(v * Time.deltaTime);
	}
}
