/*
 * Shows an exit confirmation dialog when Escape is pressed while no HTTP request is in progress,
 * and quits the application once setExitNow has been called and that dialog is gone.
 */
using UnityEngine;
public class Exit : MonoBehaviour
{

    public GameObject disableObj;
    public GameObject parentObj;

    GameObject exitDialog;

    /// <summary>
    /// Exit state: 0 means idle, 1 means quit requested, 2 means quit already issued.
    /// </summary>
    private int exitFlag = 0;

    void Start()
    {
        if (disableObj == null)
        {
            disableObj = GameObject.Find("Main");
        }
        if (parentObj == null)
        {
            parentObj = GameObject.Find("SystemDialog");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !HttpRequest.connect)
        {
            ExitDialog();
        }
        // Quitting waits until the dialog object compares equal to null, which is how Unity
        // reports a destroyed object. Moving to 2 stops Application.Quit from being called again
        // on later frames.
        if (exitFlag == 1 && exitDialog == null)
        {
            exitFlag = 2;
            Application.Quit();
        }
    }

    private void ExitDialog()
    {
        if (exitFlag == 0 && exitDialog == null)
        {
            exitDialog = Dialog.ShowExitDialog(gameObject, disableObj, parentObj);
        }
    }

    public void setExitNow()
    {
        exitFlag = 1;
    }
}
