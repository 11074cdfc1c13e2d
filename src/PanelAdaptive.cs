/*
 * Rescales a UIPanel's local position and clip rectangle from a WindowWidth × WindowHeight design
 * to the current screen. Start captures the original position, clip range and screen size once.
 * Update reruns the scaling whenever the screen size changes. Every pass works from the captured
 * originals, so repeated resizes do not compound.
 */
using UnityEngine;

public class  PanelAdaptive: MonoBehaviour
{
    public float WindowWidth = 960;
    public float WindowHeight = 640;
    
    private float ClipX;
    private float ClipY;
    private float ClipWidth;
    private float ClipHeight;  
    private float PosX;
    private float PosY;
    private float PosZ;
    private float OriScreenWidth;//屏幕宽
    private float OriScreenHeight;//屏幕高
    private GameObject panel;//面板
    private UIPanel up;//裁切面板
    private bool basedOnHeight;//是否以高为基准

    // Use this for initialization
    void  Start()
    {
        panel = this.gameObject;
        up = panel.GetComponent<UIPanel>();
        ClipX = up.clipRange.x;
        ClipY = up.clipRange.y;
        ClipWidth = up.clipRange.z;
        ClipHeight = up.clipRange.w;
        OriScreenWidth = Screen.width;
        OriScreenHeight = Screen.height;
        PosX = panel.transform.localPosition.x;
        PosY = panel.transform.localPosition.y;
        PosZ = panel.transform.localPosition.z;


        PanelClipAdaptive();

    }


    void  Update()
    {
        if (OriScreenWidth != Screen.width || OriScreenHeight != Screen.height)
        {
            PanelClipAdaptive();   
            OriScreenWidth = Screen.width;
            OriScreenHeight = Screen.height;
        }      
    }
    /// <summary>
    /// The mode is chosen anew on each call: screens under 320 pixels tall use the height-based
    /// formulas.
    /// </summary>
    void PanelClipAdaptive()
    {
        //以高度为基准进行裁切还是以宽度为基准进行裁切
        if (Screen.height < 320)
        {
            basedOnHeight = true;//TV, Samsung Tab, 空间小于320时以高度为基准
        }
        else
        {
            basedOnHeight = false;//手机
        }

        float panelX; 
        float panelY;  
        float panelZ;  
        if (!basedOnHeight)
        {
            // Width-based example with the 960×640 defaults on a 1920×1080 screen: PosX 100
            // becomes 200 and PosY 50 becomes 84.375.
            panelX = PosX * Screen.width / WindowWidth;
            panelY = PosY * Screen.height / WindowHeight;
            panelZ = PosZ;
        }
        else
        {
            // Height-based: x is scaled by the width ratio, times a half, divided by the height
            // ratio, and y is simply halved; on 480×300, PosX 100 gives 100 × 0.5 × 0.5 / 0.46875
            // ≈ 53.3.
            panelX = PosX * Screen.width / WindowWidth * 0.5f / (Screen.height / WindowHeight);
            panelY = PosY * 0.5f;
            panelZ = PosZ;
        }
        panel.transform.localPosition = new Vector3(panelX, panelY, panelZ);//panel所在的位置进行适配优化

        float clipX; 
        float clipY;  
        float clipWidth; 
        float clipHeight; 
        if (!basedOnHeight)
        {
            clipX = ClipX * Screen.width / WindowWidth;
            clipY = ClipY * Screen.height / WindowHeight;
            clipWidth = ClipWidth * Screen.width / WindowWidth;
            clipHeight = ClipHeight * Screen.height / WindowHeight;
        }
        else
        {
            clipX = ClipX * Screen.width / WindowWidth * 0.5f / (Screen.height / WindowHeight);
            clipY = ClipY * 0.5f;
            clipWidth = ClipWidth * (Screen.width / WindowWidth) * 0.5f / (Screen.height / WindowHeight);
            clipHeight = ClipHeight * 0.5f;
        }
        // The Vector4 holds centre x, centre y, width and height, and each is scaled by the same
        // rule as the position.
        up.clipRange = new Vector4(clipX, clipY, clipWidth, clipHeight);
    }

}
