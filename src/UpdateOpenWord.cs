/*
 * Animates an opening panel by sliding its clip region left in fixed steps until it reaches a stop
 * position, and then shows a cover object once. Start caches the panel's clip range and scales the
 * step to the screen width. Update steps at most once per 0.1 seconds through ResetClip. Once
 * clip.x is at or below endfx, it calls SetCoverAlpha a single time. SetFight, reached through
 * GotoNextScene, hands a fixed battle record from an embedded JSON string to Battle for an
 * animated replay.
 */
using UnityEngine;
using SimpleJSON;

public class UpdateOpenWord : MonoBehaviour {
    /// <summary>
    /// Seconds since the last clip step; ResetClip sets it back to 0.
    /// </summary>
    private float time;
    
    /// <summary>
    /// Clip step in panel units per tick, tuned for a 960-pixel-wide screen; Start rescales it.
    /// </summary>
    private float deltafx = 5.0f;
    /// <summary>
    /// Clip x position at which stepping stops and the cover is shown.
    /// </summary>
    private float endfx = 100.0f;
    /// <summary>
    /// Local copy of the panel clip range. It is refreshed from the panel on every step and tested
    /// by Update.
    /// </summary>
    private Vector4 clip;
    /// <summary>
    /// Guards SetCoverAlpha so the cover is activated only on the first frame the stop position is
    /// reached.
    /// </summary>
    private bool gotoFight = false;
    public GameObject cover = null;
    // Use this for initialization
    void Start () {
        clip = gameObject.GetComponent<UIPanel>().clipRange;
        // Scales the step with screen width so the slide takes the same number of steps at any
        // resolution. Example: at 1920 wide the step is 5 * 1920 / 960 = 10. At 1280 wide it is
        // about 6.67, so clip.x can land below 100 instead of exactly on it.
        deltafx = deltafx * Screen.width / 960.0f;
    }
	
	// Update is called once per frame
	void Update () {
        
        // Accumulates frame time. A step fires on the first frame after more than 0.1 seconds have
        // passed, so the real interval depends on the frame rate.
        time += Time.deltaTime;

        // Example at 960 wide: clip.x starting at 300 drops by 5 per step and reaches 100 after 40
        // steps, about four seconds. After that it no longer exceeds endfx, so stepping stops.
        if (clip.x > endfx && time > 0.1f)
        {
            ResetClip();
        }
        // Runs on the same frame as the final step. If the panel already starts at or below endfx,
        // the cover is shown on the first frame with no sliding.
        if (!gotoFight && clip.x <= endfx)
        {
            gotoFight = true;
            SetCoverAlpha();
        }
	}

    void ResetClip()
    {
        // Rereads the panel's clip range before subtracting, so any other change made to it is
        // kept; only x is moved.
        clip = gameObject.GetComponent<UIPanel>().clipRange;

        clip.x -= deltafx;
        gameObject.GetComponent<UIPanel>().clipRange = clip;

        // Restarts the 0.1-second wait for the next step.
        time = 0;
    }
    void SetCoverAlpha()
    {
        // Only activates the cover object; nothing here touches its alpha.
        cover.SetActive(true);
    }
    void GotoNextScene()
    {
        SetFight();
    }
    void SetFight()
    {
        // A fixed battle record, so the replay plays the same way each time and no server request
        // is made. It has a body section and an extra section; body.b holds the player cards, the
        // attack rounds, the enemy and the result.
        string jsonStr =
"{\"body\":{\"b\":{\"attcard\":[{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":880,\"hp\":3999,\"id\":6184,\"id4excel\":52,\"skill3ID\":345,\"skill4ID\":25,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":880,\"hp\":18000,\"id\":6185,\"id4excel\":71,\"skill3ID\":120,\"skill4ID\":65,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":880,\"hp\":18000,\"id\":6186,\"id4excel\":99,\"skill3ID\":230,\"skill4ID\":310,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":0,\"hp\":18000,\"id\":6187,\"id4excel\":45,\"skill3ID\":90,\"skill4ID\":95,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":0,\"hp\":18000,\"id\":6188,\"id4excel\":93,\"skill3ID\":335,\"skill4ID\":235,\"skill5ID\":0,\"skill6ID\":0}],\"atts\":[{\"attPlId\":-1,\"attackIng\":[{\"attArea\":1,\"attId\":0,\"attStage\":0,\"attType\":10,\"attValue\":-480,\"attcardid\":0,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":0,\"skillid\":-1}],\"attacknum\":1,\"defPlId\":1200},{\"attPlId\":1200,\"attackIng\":[{\"attArea\":1,\"attId\":1,\"attStage\":0,\"attType\":13,\"attValue\":-1125,\"attcardid\":0,\"buffid\":0,\"buffindex\":-1,\"defcardid\":0,\"skillid\":255},{\"attArea\":1,\"attId\":1,\"attStage\":0,\"attType\":10,\"attValue\":-480,\"attcardid\":0,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":0,\"skillid\":-1},{\"attArea\":2,\"attId\":1,\"attStage\":0,\"attType\":13,\"attValue\":-600,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":0,\"skillid\":90},{\"attArea\":2,\"attId\":1,\"attStage\":0,\"attType\":13,\"attValue\":-600,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":1,\"skillid\":90},{\"attArea\":1,\"attId\":1,\"attStage\":0,\"attType\":10,\"attValue\":-120,\"attcardid\":1,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":1,\"skillid\":-1}],\"attacknum\":5,\"defPlId\":1199},{\"attPlId\":-1,\"attackIng\":[{\"attArea\":2,\"attId\":2,\"attStage\":0,\"attType\":10,\"attValue\":-480,\"attcardid\":0,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":0,\"skillid\":-1},{\"attArea\":2,\"attId\":2,\"attStage\":0,\"attType\":10,\"attValue\":-480,\"attcardid\":0,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":1,\"skillid\":-1},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":13,\"attValue\":-675,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":0,\"skillid\":120},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":13,\"attValue\":-675,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":1,\"skillid\":120},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":13,\"attValue\":-675,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":2,\"skillid\":120},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":2,\"attValue\":0,\"attcardid\":1,\"buffid\":8,\"buffindex\":-1,\"defcardid\":0,\"skillid\":65},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":2,\"attValue\":0,\"attcardid\":1,\"buffid\":8,\"buffindex\":-1,\"defcardid\":1,\"skillid\":65},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":2,\"attValue\":0,\"attcardid\":1,\"buffid\":8,\"buffindex\":-1,\"defcardid\":2,\"skillid\":65},{\"attArea\":1,\"attId\":2,\"attStage\":0,\"attType\":10,\"attValue\":-705,\"attcardid\":1,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":1,\"skillid\":-1},{\"attArea\":1,\"attId\":2,\"attStage\":0,\"attType\":17,\"attValue\":0,\"attcardid\":1,\"buffid\":8,\"buffindex\":0,\"defcardid\":1,\"skillid\":-1},{\"attArea\":1,\"attId\":2,\"attStage\":0,\"attType\":4,\"attValue\":0,\"attcardid\":2,\"buffid\":1,\"buffindex\":-1,\"defcardid\":2,\"skillid\":230},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":4,\"attValue\":0,\"attcardid\":2,\"buffid\":4,\"buffindex\":-1,\"defcardid\":0,\"skillid\":310},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":4,\"attValue\":0,\"attcardid\":2,\"buffid\":4,\"buffindex\":-1,\"defcardid\":1,\"skillid\":310},{\"attArea\":3,\"attId\":2,\"attStage\":0,\"attType\":4,\"attValue\":0,\"attcardid\":2,\"buffid\":4,\"buffindex\":-1,\"defcardid\":2,\"skillid\":310},{\"attArea\":1,\"attId\":2,\"attStage\":0,\"attType\":10,\"attValue\":-705,\"attcardid\":2,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":2,\"skillid\":-1},{\"attArea\":1,\"attId\":2,\"attStage\":0,\"attType\":17,\"attValue\":0,\"attcardid\":2,\"buffid\":8,\"buffindex\":0,\"defcardid\":2,\"skillid\":-1}],\"attacknum\":16,\"defPlId\":1200},{\"attPlId\":1200,\"attackIng\":[{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":13,\"attValue\":-1125,\"attcardid\":0,\"buffid\":0,\"buffindex\":-1,\"defcardid\":0,\"skillid\":255},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":10,\"attValue\":-480,\"attcardid\":0,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":0,\"skillid\":-1},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":21,\"attValue\":-125,\"attcardid\":0,\"buffid\":4,\"buffindex\":-1,\"defcardid\":0,\"skillid\":-1},{\"attArea\":3,\"attId\":3,\"attStage\":0,\"attType\":13,\"attValue\":-600,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":0,\"skillid\":90},{\"attArea\":-1,\"attId\":3,\"attStage\":0,\"attType\":40,\"attValue\":3999,\"attcardid\":0,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":0,\"skillid\":345},{\"attArea\":3,\"attId\":3,\"attStage\":0,\"attType\":13,\"attValue\":-600,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":1,\"skillid\":90},{\"attArea\":3,\"attId\":3,\"attStage\":0,\"attType\":13,\"attValue\":-600,\"attcardid\":1,\"buffid\":0,\"buffindex\":-1,\"defcardid\":3,\"skillid\":90},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":10,\"attValue\":-120,\"attcardid\":1,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":1,\"skillid\":-1},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":21,\"attValue\":-125,\"attcardid\":1,\"buffid\":4,\"buffindex\":-1,\"defcardid\":1,\"skillid\":-1},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":21,\"attValue\":-125,\"attcardid\":2,\"buffid\":4,\"buffindex\":-1,\"defcardid\":2,\"skillid\":-1},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":17,\"attValue\":0,\"attcardid\":2,\"buffid\":1,\"buffindex\":0,\"defcardid\":2,\"skillid\":-1},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":4,\"attValue\":0,\"attcardid\":3,\"buffid\":7,\"buffindex\":-1,\"defcardid\":0,\"skillid\":390},{\"attArea\":1,\"attId\":3,\"attStage\":0,\"attType\":43,\"attValue\":-960,\"attcardid\":3,\"buffid\":-1,\"buffindex\":-1,\"defcardid\":3,\"skillid\":80}],\"attacknum\":13,\"defPlId\":1199}],\"enemy\":{\"cardtotal\":5,\"enemycard\":[{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":222,\"hp\":18000,\"id\":6181,\"id4excel\":101,\"skill3ID\":255,\"skill4ID\":330,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":222,\"hp\":18000,\"id\":6182,\"id4excel\":62,\"skill3ID\":90,\"skill4ID\":135,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":222,\"hp\":18000,\"id\":6183,\"id4excel\":70,\"skill3ID\":185,\"skill4ID\":170,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1500,\"cardlv\":60,\"def\":1200,\"expnow\":0,\"hp\":18000,\"id\":6189,\"id4excel\":61,\"skill3ID\":80,\"skill4ID\":390,\"skill5ID\":0,\"skill6ID\":0},{\"att\":1503,\"cardlv\":60,\"def\":1200,\"expnow\":0,\"hp\":18002,\"id\":6190,\"id4excel\":59,\"skill3ID\":30,\"skill4ID\":380,\"skill5ID\":0,\"skill6ID\":0}],\"face\":101,\"hp\":99999,\"level\":99,\"name\":\"魔神\",\"vip\":0},\"result\":{\"e\":160,\"j\":0,\"l\":0,\"m\":42,\"pc\":7,\"pe\":1040,\"ph\":99999,\"pl\":0,\"s\":true,\"sc\":[]},\"total\":71},\"e\":0},\"extra\":{\"bn\":0,\"bs\":[],\"d\":\"2013-06-13 11:36:27\",\"flag\":{\"ac\":0,\"ta\":0},\"gb\":[],\"gn\":0,\"info\":{},\"t\":15}}";
        // SimpleJSON parses the whole string into a node tree, which Battle takes in ShowAnim
        // mode.
        JSONNode node = JSONNode.Parse(jsonStr);
        Battle.getInstance().setFight(node, Battle.FightMode.ShowAnim);

        // Sets the player's FreshLevel to 1 once the battle has been handed to Battle.
        Player.GetInstance().FreshLevel = 1;
    }
}
