using UnityEngine;

public class UpdateGridPos : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        ResetGridPos();
	}

    private void ResetGridPos()
    {
        Vector3 vecl = gameObject.transform.localScale;
        Vector3 local = gameObject.transform.localPosition;
        // Keeps x tied to scale every frame. Scale 0.6 gives -210, and 0.8 gives -210 - 0.2*300 =
        // -270.
        local.x = (-210f) - (vecl.x - 0.6f)*300f;
        gameObject.transform.localPosition = local;
    }
}
