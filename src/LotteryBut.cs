/*
 * Drives one card of a lottery panel: a tap either draws from the server or takes a queued draw,
 * then plays a two-half flip that reveals the prize. Open picks the source from type, the owning
 * Lottery's counters and, for the tree variant, the state of every button on the panel. GetLott,
 * GetTree and openHistory all set propK and start the flip. Each rotation tween calls ActionHand
 * when done, and the action field decides the next step, so action must be set before every
 * ActionRotate call. ReInit runs the flip in reverse, and InitVar returns the card to Init.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using System;

public class LotteryBut : MonoBehaviour {
    public GameObject lottery, systemDialog, bg, prop, cover, num;
    public AudioClip sound1;
    /// <summary>
    /// Selects the draw source: 0 or 1 use the free lottery, and any other value uses the tree
    /// lottery.
    /// </summary>
    int type;
    /// <summary>
    /// Key into Player.Bin_logins for the prize on this card; it is set before each flip and read
    /// again by updatePic and ActionEnd.
    /// </summary>
    int propK;
    Prop p;
    /// <summary>
    /// 1 for a real draw; openLast sets 2, which makes ActionEnd skip the cover and the openLastAll
    /// call.
    /// </summary>
    int mode;

    public enum LottAction{
        Init,
        Start,
        Rot,
        Open,
        Rot2,
        Back
    }
    public LottAction action;
    /// <summary>
    /// Length of a whole flip; each half-turn tween gets half of it, so 0.05 seconds each.
    /// </summary>
    public static float TIME_LOTT = 0.1f;
    void Start () {

    }

    void Update () {

    }

    /// <summary>
    /// InitVar resets action to Init, which Open requires before it accepts a free draw.
    /// </summary>
    public void Init(int type){
        InitVar();
        InitPic();
        this.type = type;
    }
    /// <summary>
    /// Reverses the reveal: prop turns from 0 to 90, then ActionHand in Rot2 turns bg back, and
    /// Back ends in InitVar.
    /// </summary>
    public void ReInit(){
        num.GetComponent<UILabel>().text = string.Empty;
        cover.SetActive(false);
        action = LottAction.Rot2;
        ActionRotate(prop, TIME_LOTT/2, 0, 0, 0, 90);
    }

    void InitVar(){
        action = LottAction.Init;
        propK = 0;
        mode = 1;
    }
    void InitPic(){
        num.GetComponent<UILabel>().text = string.Empty;
        bg.transform.localRotation = new Quaternion(0, 0, 0, 0);
        cover.SetActive(false);
    }
    void Open(){
        // For free draws, a queued entry in HaveLott is used before asking the server; taps do
        // nothing unless FreeN is positive and this card is idle.
        if(type==0||type ==1){
            if(lottery.GetComponent<Lottery>().FreeN>0 && action == LottAction.Init){
                if(lottery.GetComponent<Lottery>().HaveLott.Count>0){
                    openHistory();
                }
                else{
                    StartCoroutine(GetLott());
                }
            }
        }else{
            if(Player.GetInstance().TreeLott>0){
                // For the tree lottery, a new draw starts only when every button is idle; once all
                // are open, a tap resets the whole panel instead.
                if(lottery.GetComponent<Lottery>().allButState(LottAction.Init)){
                    StartCoroutine(GetTree());
                }else if(lottery.GetComponent<Lottery>().allButState(LottAction.Open)){
                    lottery.GetComponent<Lottery>().ReInitAllBut();
                }
            }
        }
    }
    private IEnumerator GetLott(){
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // Waits for the POST to finish; the response is then read from HttpRespone.respone.
        yield return StartCoroutine(HttpRequest.POST(URL.URL_FREELOTT1, dic));
        
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        JSONNode result = json["body"]["res"];
        int r = result.AsInt;
    
        // res 1 awards a prop, which is added to the package; res 0 awards gold equal to the
        // Number of the Bin_logins entry; any other res is shown as an error and no flip starts.
        if(r==0 || r==1){
        propK = json["body"]["item"].AsInt;
            if(r==1){
                p = JsonTools.InitProp(json["body"]["props"][0]);
                Package.GetInstance().AddProp(p);
            }else{
                int goldN = Player.GetInstance().Bin_logins[propK].Number;
                Player.GetInstance().Gold += goldN;
            }
            // Player.FreeLott is decremented here; openNow also decrements the Lottery's FreeN
            // counter.
            Player.GetInstance().FreeLott--;
            Player.GetInstance().Lott.Add(propK);
            openNow();
            openSound();
        }else{
            resolveWrongM(r);       
        }
    }
    private IEnumerator GetTree(){
        Dictionary<string, string> dic = new Dictionary<string, string>();
        yield return StartCoroutine(HttpRequest.POST(URL.URL_TREELOTT1, dic));
        
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        JSONNode result = json["body"]["res"];
        int r = result.AsInt;
    
        // Only res 0 counts as success: gold is added and Vcoin is charged the Price of Bin_prices
        // entry 25.
        if(r==0){
        propK = json["body"]["item"].AsInt;
            int goldN = Player.GetInstance().Bin_logins[propK].Number;
            Player.GetInstance().Gold += goldN;
            Player.GetInstance().Vcoin -= Player.GetInstance().Bin_prices[25].Price;
            openNow();
            openSound();
        }else{
            resolveWrongM(r);       
        }
    }
    void openNow(){
        if(type==0||type==1){
            lottery.GetComponent<Lottery>().FreeN --;
            lottery.GetComponent<Lottery>().updateNum();
        }else{
            Player.GetInstance().TreeLott --;
            lottery.GetComponent<Lottery>().updateNumTree();
        }
        action = LottAction.Start;
        // First half-turn: bg rotates about Y from 0 to 90; when it finishes in the Start state,
        // the picture is swapped and prop turns back.
        ActionRotate(bg, TIME_LOTT/2, 0, 0, 0, 90);
    }
    /// <summary>
    /// Takes the oldest queued draw from HaveLott instead of calling the server, so Player counters
    /// and the package are left unchanged here.
    /// </summary>
    void openHistory(){
        lottery.GetComponent<Lottery>().FreeN --;
        propK = lottery.GetComponent<Lottery>().HaveLott[0];
        lottery.GetComponent<Lottery>().HaveLott.RemoveAt(0);
        lottery.GetComponent<Lottery>().updateNum();
        action = LottAction.Start;
        ActionRotate(bg, TIME_LOTT/2, 0, 0, 0, 90);
            openSound();
    }

    /// <summary>
    /// Shows a random prize for display only: Random.Range(1, 22) yields 1 to 21, retried until
    /// Bin_logins has that key; for the tree variant the entry must also have Item 0.
    /// </summary>
    public void openLast(){
        mode = 2;
        if(type==0||type==1){
            while(true)
            {
                propK = UnityEngine.Random.Range(1, 22);
                if(Player.GetInstance().Bin_logins.ContainsKey(propK))
                {
                    break;
                }
            }            
        }else{
            while(true)
            {
                propK = UnityEngine.Random.Range(1, 22);
                if(Player.GetInstance().Bin_logins.ContainsKey(propK) && 
                        Player.GetInstance().Bin_logins[propK].Item == 0)
                {
                    break;
                }
            }
        }
        action = LottAction.Start;
        ActionRotate(bg, TIME_LOTT/2, 0, 0, 0, 90);
    }
    
    /// <summary>
    /// Error codes map to text through the free-lottery table for both draw kinds; code 3 passes an
    /// extra true flag to the dialog.
    /// </summary>
    void resolveWrongM(int r){
        string str = WrongMess.Mess(WrongMess.URL.URL_FREELOTT, r);
        if(r==3){
            Dialog.ShowContinueDialog(str, lottery, systemDialog, true);
        }
        else{
            Dialog.ShowContinueDialog(str, lottery, systemDialog);
        }
    }
    
    /// <summary>
    /// The z of both vectors is fixed at 1; onFinished is set to ActionHand, so every tween from
    /// this card feeds the state machine.
    /// </summary>
    void ActionRotate(GameObject obj, float time, float fromX, float fromY, float toX, float toY){ 
        TweenRotation t = UITweener.Begin<TweenRotation> (obj, time); 
        t.from = new Vector3 (fromX, fromY, 1f);          
        t.to = new Vector3 (toX, toY, 1f);
        t.onFinished = ActionHand;
    } 
    /// <summary>
    /// Forward flip: Start, then Rot, then Open after two tweens; reverse: Rot2, then Back, then
    /// Init. Open and Init do nothing on finish.
    /// </summary>
    void ActionHand(UITweener uiTween){
        switch(action){
            case LottAction.Start:
                action = LottAction.Rot;
                updatePic();
                ActionRotate(prop, TIME_LOTT/2, 0, 90, 0, 0);       
                break;
            case LottAction.Rot:
                action = LottAction.Open;
                ActionEnd();
                break;
            case LottAction.Rot2:
                action = LottAction.Back;
                ActionRotate(bg, TIME_LOTT/2, 0, 90, 0, 0);
                break;
            case LottAction.Back:
                InitVar();
                break;
        }
    }
    void updatePic(){
        // Item 0 means a gold prize, shown with the prop_m sprite; otherwise the sprite name is
        // "prop" plus the prop's Resource, so Resource 12 gives prop12.
        if(Player.GetInstance().Bin_logins[propK].Item == 0){
            prop.GetComponent<UISprite>().spriteName="prop_m";
            lottery.GetComponent<Lottery>().updateGold();
        }
        else{
            int itemCode = Player.GetInstance().Bin_logins[propK].Item;
            int res = Player.GetInstance().Bin_props[itemCode].Resource;
            prop.GetComponent<UISprite>().spriteName="prop"+res;
        }
    }
    void ActionEnd(){
        // Appending string.Empty turns the Number into text.
        num.GetComponent<UILabel>().text = Player.GetInstance().Bin_logins[propK].Number + string.Empty;
        if(mode != 2){
            cover.SetActive(true);
            lottery.GetComponent<Lottery>().openLastAll();
        }

    }
    
    private void openSound()
    {
        NGUITools.PlaySound(sound1, ITools.setSelfVol());

    }
}
