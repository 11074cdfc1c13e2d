/*
 * Drives a card fusion panel: init_card sets the base card, init_card2 sets the material card, and
 * select1 and select2 switch the fusion mode, each refreshing a level and stat preview through
 * upExp. Fuse posts both card ids and the mode to the server and, on result 0, marks the fusion
 * pending and spawns a particle effect. Update calls RHSuccess every frame, and it applies the
 * server's card data only after the effect's emitter object is gone, then removes the material
 * card and resets the panel. The same component also sits on the card slot objects, which receive
 * the base card from init_card and open the card picker in OnPress.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class CardFuse : MonoBehaviour
{
    public GameObject All_main;
    public GameObject cf_main;
    public GameObject togter_main;

    public GameObject fuse1;
    public GameObject fuse2;

    public GameObject lv1;
    public GameObject hp1;
    public GameObject att1;
    public GameObject def1;

    public GameObject lv2;
    public GameObject hp2;
    public GameObject att2;
    public GameObject def2;

    public GameObject font1;
    public GameObject font2;
    public GameObject font3;
    public GameObject font4;

    public Card cardshow1;
    public Card cardshow2;
    public bool isselect = false;
    public GameObject ScrollView;
    private Card card;

    public GameObject MainFurnace;
    public GameObject SystemDialog;
    public GameObject fathermain;

    private GameObject ronghe;
    /// <summary>
    /// Emitter object inside the spawned effect; RHSuccess waits until it compares equal to null,
    /// which Unity reports once the object has been destroyed.
    /// </summary>
    private GameObject LiZiOpen;
    /// <summary>
    /// Set true only after a server result of 0, and cleared by init_card and RHSuccess; it gates
    /// RHSuccess so response data is applied at most once.
    /// </summary>
    private bool isrh = false;
    /// <summary>
    /// Parsed response of the last merge request; RHSuccess reads the updated card from body.card
    /// and then clears this to stop the update repeating each frame.
    /// </summary>
    private JSONNode mergecard_data;

    public AudioClip soundS;
    public AudioClip soundE;
    public GameObject smallcardback;
    /// <summary>
    /// Fusion mode, 1 or 2, not the player's currency balance; Start sets 1, select1 and select2
    /// change it, and Fuse sends it as the pay field.
    /// </summary>
    private int Vcoin;
    public GameObject carddataupdate;
    public GameObject effectfont;

    void Start()
    {
        Vcoin = 1;
    }

    void Update()
    {
        RHSuccess();
    }

    /// <summary>
    /// Resets the panel around a new base card: clears any material card and the pending flag,
    /// passes the base card to the CardFuse on both slot objects, hides the material slot and
    /// blanks the preview labels. Because cardshow2 ends up null, the closing upExp call only sets
    /// the mode hint text.
    /// </summary>
    public void init_card(Card card)
    {
        isrh = false;
        cardshow1 = null;
        cardshow2 = null;
        this.gameObject.SetActive(true);
        cardshow1 = card;

        smallcardback.GetComponent<CardFuse>().cardshow1 = cardshow1;
        fuse2.GetComponent<CardFuse>().cardshow1 = cardshow1;
        fuse1.GetComponent<SmallCard>().InitCard(cardshow1);
        fuse2.SetActive(false);
        hp1.GetComponent<UILabel>().text = "" + cardshow1.Health;
        att1.GetComponent<UILabel>().text = "" + cardshow1.Attack;
        def1.GetComponent<UILabel>().text = "" + cardshow1.Defense;
        lv1.GetComponent<UILabel>().text = "" + cardshow1.Level;
        hp2.GetComponent<UILabel>().text = "";
        att2.GetComponent<UILabel>().text = "";
        def2.GetComponent<UILabel>().text = "";
        lv2.GetComponent<UILabel>().text = "";
        font3.GetComponent<UILabel>().text = "";
        font2.GetComponent<UILabel>().text = "";
        font4.GetComponent<UILabel>().text = "";
        font1.GetComponent<UILabel>().text= Strings.CardManager_Fuse1;
        font1.SetActive(true);
        upExp();
    }

    /// <summary>
    /// Sets the material card, shows its slot and hides the base hint, then recomputes the preview;
    /// cardshow1 must already be set because upExp reads it.
    /// </summary>
    public void init_card2(Card card)
    {
        cardshow2 = card;
        fuse2.GetComponent<SmallCard>().InitCard(cardshow2);
        fuse2.SetActive(true);
        font1.SetActive(false);
        upExp();
    }

    private void upExp()
    {
        if (Vcoin == 1)
        {
            font1.GetComponent<UILabel>().text = Strings.CardManager_Fuse1;
        }
        else if (Vcoin == 2)
        {
            font1.GetComponent<UILabel>().text = Strings.CardManager_Fuse2;
        }

        // With no material card only the hint text depends on the mode, so the preview is left
        // blank.
        if (cardshow2 == null)
            return;
        int addexp = 0;
        if (Vcoin == 1)
        {
            // Mode 1 grants only part of the material's Exp, scaled by its Star: Exp 1000 at Star
            // 1 gives a factor of 0.5 and 500 added after truncation to int.
            addexp = (int)(cardshow2.Exp * (cardshow2.Star * 0.1f + 0.4f));
            font3.GetComponent<UILabel>().text = Strings.CardManager_Fuse3 + addexp + Strings.CardManager_Fuse4;
            font4.GetComponent<UILabel>().text = "";
        }
        else if (Vcoin == 2)
        {
            // Mode 2 transfers the material's full Exp.
            addexp = cardshow2.Exp;
            font3.GetComponent<UILabel>().text = Strings.CardManager_Fuse5 + addexp + Strings.CardManager_Fuse4;
            font4.GetComponent<UILabel>().text = Strings.CardManager_Fuse8;
        }
        font2.GetComponent<UILabel>().text = Strings.CardManager_Evolution5 + cardshow1.Name+Strings.CardManager_Evolution6;
        int lvnow = cardshow1.Level;
        int lvend = cardshow1.Level;
        int expold = 0;
        // Bin_exps entries from index 1 hold per-level Exp amounts; summing them gives cumulative
        // thresholds, and lvend takes the Level of the last threshold the combined Exp reaches.
        // With entries of 100 and 200 the thresholds are 100 and 300, so Exp 50 plus 300 added
        // passes both and takes the second entry's Level.
        for (int i = 1; i < Player.GetInstance().Bin_exps.Count; i++)
        {
            expold += Player.GetInstance().Bin_exps[i].Card;
            if (cardshow1.Exp + addexp >= expold)
            {
                lvend = Player.GetInstance().Bin_exps[i].Level;
            }
        }
        // Predicted stats add the card type's per-level growth for each level gained, so Health
        // 500 with Healthgrow 20 and two levels gained shows 540; with no gain the current values
        // are shown.
        if (lvend > lvnow)
        {
            int levelup = lvend - lvnow;
            CardBin cardbin = Player.GetInstance().Bin_cards[cardshow1.Id4excel];
            hp2.GetComponent<UILabel>().text = "" + (cardshow1.Health + cardbin.Healthgrow * levelup);
            att2.GetComponent<UILabel>().text = "" + (cardshow1.Attack + cardbin.Attackgrow * levelup);
            def2.GetComponent<UILabel>().text = "" + (cardshow1.Defense + cardbin.Defensegrow * levelup);
            lv2.GetComponent<UILabel>().text = "" + lvend;
        }
        else
        {
            hp2.GetComponent<UILabel>().text = "" + cardshow1.Health;
            att2.GetComponent<UILabel>().text = "" + cardshow1.Attack;
            def2.GetComponent<UILabel>().text = "" + cardshow1.Defense;
            lv2.GetComponent<UILabel>().text = "" + cardshow1.Level;
        }
    }

    /// <summary>
    /// Opens the card picker in type 1 with this instance's base card, linking it back to
    /// togter_main and cf_main, and disables colliders under cf_main while the list is shown.
    /// isPressed is not checked, so this runs for press and release alike.
    /// </summary>
    void OnPress(bool isPressed)
    {
        ScrollView.SetActive(true);
        ScrollView.GetComponentInChildren<CardScrollView>().type = 1;
        ScrollView.GetComponentInChildren<CardScrollView>().isStart = true;
        ScrollView.GetComponentInChildren<CardScrollView>().togter_main = togter_main;
        ScrollView.GetComponentInChildren<CardScrollView>().fathermain = cf_main;
        ScrollView.GetComponentInChildren<CardScrollView>().card = cardshow1;
        ScrollView.GetComponentInChildren<CardScrollView>().StartOk();
        ScrollView.GetComponentInChildren<CardScrollView>().initListNode();
        ITools.closeBoxCollider(cf_main);
    }

    /// <summary>
    /// Re-enables input on the parent and main panels before hiding the fusion panel.
    /// </summary>
    void closefuse()
    {
        ITools.openBoxCollider(fathermain);
        ITools.openBoxCollider(All_main);
        cf_main.SetActive(false);
    }

    /// <summary>
    /// Removes any emitter left from an earlier run, spawns the fusion effect under this object and
    /// stores its emitter so RHSuccess can tell when it ends. Colliders under cf_main stay off
    /// until RHSuccess turns them back on.
    /// </summary>
    private void PlayRonghe()
    {
        if (LiZiOpen != null)
            Destroy(LiZiOpen);
        Object ronghe1 = Resources.Load("Perfabs/particleother/ronghe");
        ronghe = Instantiate(ronghe1) as GameObject;
        ronghe.transform.parent = this.gameObject.transform;
        ronghe.transform.localPosition = new Vector3(100, 70, -100);
        ronghe.transform.localScale = new Vector3(1, 1, 1);
        ronghe.name = "ronghe";

        LiZiOpen = ronghe.GetComponentInChildren<ParticleEmitter>().gameObject;
        ITools.closeBoxCollider(cf_main);
    }

    /// <summary>
    /// Copies exp, level, stats and the Closed flag of the first six skills onto each player card
    /// with the same Id; both skill lists need at least six entries or ElementAt throws.
    /// </summary>
    void setPlayerCard(Card card)
    {
        for (int i = 0; i < Player.GetInstance().cards.Count; i++)
        {
            if (Player.GetInstance().cards.ElementAt(i).Id == card.Id)
            {
                Player.GetInstance().cards.ElementAt(i).Exp = card.Exp;
                Player.GetInstance().cards.ElementAt(i).Level = card.Level;
                Player.GetInstance().cards.ElementAt(i).Attack = card.Attack;
                Player.GetInstance().cards.ElementAt(i).Defense = card.Defense;
                Player.GetInstance().cards.ElementAt(i).Health = card.Health;
                Player.GetInstance().cards.ElementAt(i).skills.ElementAt(0).Closed = card.skills.ElementAt(0).Closed;
                Player.GetInstance().cards.ElementAt(i).skills.ElementAt(1).Closed = card.skills.ElementAt(1).Closed;
                Player.GetInstance().cards.ElementAt(i).skills.ElementAt(2).Closed = card.skills.ElementAt(2).Closed;
                Player.GetInstance().cards.ElementAt(i).skills.ElementAt(3).Closed = card.skills.ElementAt(3).Closed;
                Player.GetInstance().cards.ElementAt(i).skills.ElementAt(4).Closed = card.skills.ElementAt(4).Closed;
                Player.GetInstance().cards.ElementAt(i).skills.ElementAt(5).Closed = card.skills.ElementAt(5).Closed;
            }
        }
    }

    void RHSuccess()
    {
        // Passes only after a successful Fuse, once the emitter is gone and response data is still
        // pending.
        if (ronghe != null && LiZiOpen == null && mergecard_data != null && isrh)
        {
            // Drops the consumed material card from the player's list.
            for (int i = 0; i < Player.GetInstance().cards.Count; i++)
            {
                if (Player.GetInstance().cards.ElementAt(i).Id == cardshow2.Id)
                {
                    Player.GetInstance().cards.Remove(Player.GetInstance().cards.ElementAt(i));
                }
            }
            // Overwrites the base card from body.card: the keys defence and clock1 to clock6 map
            // to Defense and the Closed flags of skills 0 to 5. int.Parse throws if any value is
            // missing or not numeric.
            cardshow1.Id = int.Parse(mergecard_data["body"]["card"]["id"].Value);
            cardshow1.Exp = int.Parse(mergecard_data["body"]["card"]["expnow"].Value);
            cardshow1.Level = int.Parse(mergecard_data["body"]["card"]["level"].Value);
            cardshow1.Attack = int.Parse(mergecard_data["body"]["card"]["attack"].Value);
            cardshow1.Defense = int.Parse(mergecard_data["body"]["card"]["defence"].Value);
            cardshow1.Health = int.Parse(mergecard_data["body"]["card"]["hp"].Value);
            cardshow1.skills.ElementAt(0).Closed = int.Parse(mergecard_data["body"]["card"]["clock1"].Value);
            cardshow1.skills.ElementAt(1).Closed = int.Parse(mergecard_data["body"]["card"]["clock2"].Value);
            cardshow1.skills.ElementAt(2).Closed = int.Parse(mergecard_data["body"]["card"]["clock3"].Value);
            cardshow1.skills.ElementAt(3).Closed = int.Parse(mergecard_data["body"]["card"]["clock4"].Value);
            cardshow1.skills.ElementAt(4).Closed = int.Parse(mergecard_data["body"]["card"]["clock5"].Value);
            cardshow1.skills.ElementAt(5).Closed = int.Parse(mergecard_data["body"]["card"]["clock6"].Value);

            // The player's list is synced before init_card, which also clears the material card
            // and isrh.
            setPlayerCard(cardshow1);
            init_card(cardshow1);
            effectfont.SetActive(true);
            effectfont.GetComponent<effectfont>().init_effectfont(1);
            // Clearing the response stops the condition above from passing again on the next
            // frame.
            mergecard_data = null;
            isrh = false;
            carddataupdate.GetComponent<CardDataShow>().init_card(cardshow1);
            ITools.openBoxCollider(cf_main);
            NGUITools.PlaySound(soundS, ITools.setSelfVol());
        }
    }

    IEnumerator Fuse()
    {
        // Mode 2 requires Vip_level 5 or higher; otherwise a dialog is shown and nothing is sent.
        if (Vcoin == 2 && Player.GetInstance().Vip_level < 5)
        {
            Dialog.ShowContinueDialog(Strings.CardManager_Fuse9, MainFurnace, SystemDialog);
            yield break;
        }

        if (cardshow1 == null || cardshow2 == null)
            yield break;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id", cardshow1.Id + "");
        dic.Add("id4use", cardshow2.Id + "");
        dic.Add("pay", ""+Vcoin);
        // Waits for the POST to finish, then parses the shared response text.
        yield return StartCoroutine(HttpRequest.POST(URL.URL_MERGECARD1, dic));
        mergecard_data = JSON.Parse(HttpRespone.respone.text);


        // Result 0 means the merge was accepted: in mode 2 the local Vcoin balance drops by 50,
        // clamped at 0, and the money display is refreshed before the effect starts. Results 3, 5
        // and 6 each show their own dialog, and any other result shows a general one.
        if (int.Parse(mergecard_data["body"]["res"].Value) == 0)
        {
            if (Vcoin == 2)
            {
                int money = 50;
                int moneytype = 2;
                if (money != 0 && moneytype != 0)
                {

                    if (moneytype == 1)
                    {
                        if (money <= Player.GetInstance().Gold)
                        {
                            Player.GetInstance().Gold = Player.GetInstance().Gold - money;
                        }
                        else
                        {
                            Player.GetInstance().Gold = 0;
                        }
                    }
                    else if (moneytype == 2)
                    {
                        if (money <= Player.GetInstance().Vcoin)
                        {
                            Player.GetInstance().Vcoin = Player.GetInstance().Vcoin - money;
                        }
                        else
                        {
                            Player.GetInstance().Vcoin = 0;
                        }
                    }
                }
                All_main.GetComponent<UpdateConfigSceneControl>().freshMoney();
            }
            isrh = true;
            PlayRonghe();
        }
        else if (int.Parse(mergecard_data["body"]["res"].Value) == 5)
        {
            Dialog.ShowContinueDialog(Strings.CardManager_Fuse6, MainFurnace, SystemDialog);
        }
        else if (int.Parse(mergecard_data["body"]["res"].Value) == 6)
        {
            Dialog.ShowContinueDialog(Strings.CardManager_Fuse7, MainFurnace, SystemDialog);
        }
        else if (int.Parse(mergecard_data["body"]["res"].Value) == 3)
        {
            Dialog.ShowContinueDialog(Strings.CardManager_Att2, MainFurnace, SystemDialog, true);
        }
        else
        {
            Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace, SystemDialog);
        }
        // Runs after every server result, refreshing the card detail view with the base card.
        carddataupdate.GetComponent<CardDataShow>().init_card(cardshow1);
    }

    /// <summary>
    /// Switches to mode 1 and refreshes the hint and the preview.
    /// </summary>
    void select1()
    {
        Vcoin = 1;
        upExp();
    }

    /// <summary>
    /// Switches to mode 2; the VIP check happens only when Fuse runs.
    /// </summary>
    void select2()
    {
        Vcoin = 2;
        upExp();
    }
}
