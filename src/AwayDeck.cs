/*
 * Runs the opponent's hand in a card match. StartNewGame deals the first five cards of MyWrestler
 * onto the deck slots and picks an order for the reveal animations. SelectCard takes the card with
 * the highest value in the round's target stat, hands it to SquenceControler as p2 and sends chat
 * lines. Setidnex and PlayCardAnim then raise ISelectCard, which, together with the player's deck
 * flag, lets the match start. On the Gardan board, ThrowACard instead lays a random card on a free
 * square. Iselected, Del and Backtonormal play a timed reveal of one removed card and then pass
 * the turn to the player's deck.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AwayDeck : MonoBehaviour
{
    public List<Wrestler> MyWrestler = new List<Wrestler>();
    int cardIndex;
    /// <summary>
    /// Chosen-card slots; -1 marks an empty one, as Start and StartNewGame reset them.
    /// </summary>
    public int[] SelectedCard;
    int selectcount;
    public Animator[] AllCardAnim;
    public bool Removed;
    public TargetWin targetWin;
    public Sprite NormalSp;
    public Sprite RemoveSp;
    public WrestlerCard[] mydeck;
    public WrestlerCard p2;
    public bool IsGardanDeck;
    AudioSource As;
    public MatchMessage MatchMesage;
    /// <summary>
    /// Holds only the latest bubble; each ShowMessage spawns a new MatchMessage under the target
    /// menu's parent.
    /// </summary>
    MatchMessage chatMessage;
    Wrestler tempW;
    WrestlerCard tempcard;
    public WrestlerCard DeckCardPrefab;
    Texture2D MyBody;
    int rm;
    public Sprite RemovedSP;
    public Sprite NormalSP;
    WrestlerCard wct;
    public void ShowMessage(string Message)
    {
        chatMessage = Instantiate(MatchMesage, SquenceControler.ins.TargetMenu.transform.parent);
        chatMessage.ShowMessage(Message);
    }
    /// <summary>
    /// Follow-up to the training greeting, invoked by name 3 s later from SelectCard.
    /// </summary>
    void SendMessgaAgain()
    {
        ShowMessage("قوی ترین کشتی گیرت رو بفرست!");
    }
    // Start is called before the first frame update
    void Start()
    {
        As = GetComponent<AudioSource>();
        for (int i = 0; i < SelectedCard.Length; i++)
        {
            SelectedCard[i] = -1;
        }
    }
    public void StartNewGame()
    {
        selectcount = 0;
        // The int overload of Random.Range excludes the max, so rand is 0, 1 or 2 and picks one of
        // three reveal orders; the second entry is slot 1 in all three.
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            selecindex[0] = 0;
            selecindex[1] = 1;
            selecindex[2] = 3;
        }
        else if (rand == 1)
        {
            selecindex[0] = 3;
            selecindex[1] = 1;
            selecindex[2] = 2;
        }
        else if (rand == 2)
        {
            selecindex[0] = 3;
            selecindex[1] = 1;
            selecindex[2] = 0;
        }
        
        // Pairs slot i with MyWrestler[i], so MyWrestler needs at least five cards and mydeck five
        // slots.
        for (int i = 0; i < 5; i++)
        {
            mydeck[i].mydata = MyWrestler[i];
        }
        selectcount = 0;
        for (int i = 0; i < SelectedCard.Length; i++)
        {
            SelectedCard[i] = -1;
        }
        for (int i = 0; i < AllCardAnim.Length; i++)
        {
            AllCardAnim[i].Play("Normal", 0, 0);
            AllCardAnim[i].GetComponent<UnityEngine.UI.Image>().sprite = NormalSp;
            AllCardAnim[i].gameObject.SetActive(true);
        }
        Removed = false;
        // Gives 0, 1 or 2. At 0 the rival stays silent, at 1 it greets only in the first round,
        // and at 2 it also chats in later rounds.
        AwayChatType = Random.Range(0, 3);
    }
    void sendmessage()
    {
        // Five outcomes but four lines, so a roll of 4 sends nothing.
        int rand = Random.Range(0, 5);
        if (rand == 0)
        {
            ShowMessage("او مای گاد!");
        }
        else if (rand == 1)
        {
            ShowMessage("عیب نداره!");
        }
        else if (rand == 2)
        {
            ShowMessage("خیلی ضعیفی!");
        }
        else if (rand == 3)
        {
            ShowMessage("خوش شانسی!");
        }
    }
    Wrestler b;
    int rand;
    public void SelectCard(int TargetId)
    {
        // Lowered until Setidnex or PlayCardAnim raises it for this pick.
        ISelectCard = false;
        // Chat follows the round (matchCount 0, 1 or 2). A training match uses a fixed script,
        // with the card onboarding in the first round.
        if (SquenceControler.ins.matchCount==0)
        {
            if(SquenceControler.ins.IsTrainMatch)
            {
                ShowMessage("سلام رفیق!");
                Invoke("SendMessgaAgain", 3f);
              //onboarding
                OnBoarding.Ins.ShowCardIntro();
            }
            else
            {
                rm = Random.Range(0, 2);
                if (AwayChatType>0)
                {
                    if (rm == 0)
                    {
                        ShowMessage("سلام!");
                    }
                    else
                    {
                        ShowMessage("موفق باشی!");
                    }
                }
                if (AwayChatType == 2)
                {
                    Invoke("sendmessage", Random.Range(1.1f, 2.2f));
                }
            }
        }
        else if (SquenceControler.ins.matchCount==1)
        {
            if (SquenceControler.ins.IsTrainMatch)
            {
                ShowMessage("یه چیزایی بلدیا!");

            }
            else
            {
                if (AwayChatType>1)
                {
                    rm = Random.Range(0, 2);
                    if (rm == 0)
                    {
                        ShowMessage("نزدیک بودا !");
                    }
                    else
                    {
                        ShowMessage("عیب نداره!");
                    }
                    Invoke("sendmessage", Random.Range(1.1f, 3.2f));
                }
              
            }
        }
        else if (SquenceControler.ins.matchCount == 2)
        {
            if (SquenceControler.ins.IsTrainMatch)
            {
                ShowMessage("دفعه بعدی شکستت میدم!");

            }
            else
            {
                if (AwayChatType>1)
                {
                    rm = Random.Range(0, 5);
                    if (rm == 0)
                    {
                        ShowMessage("موفق باشی !");
                    }
                    else if (rm == 1)
                    {
                        ShowMessage("خیلی ضعیفی!");
                    }
                    else if (rm == 2)
                    {
                        ShowMessage("ممنون!");
                    }
                    else if (rm == 3)
                    {
                        ShowMessage("اوپس!");
                    }
                    else if (rm == 4)
                    {
                        ShowMessage("عیب نداره!");
                    }
                    Invoke("sendmessage", Random.Range(1.1f, 3.2f));
                }
            }
        }
        // Picks the strongest card in the target stat (0 TEC, 1 SPD, 2 STA, 3 GEN). tempW starts
        // at the first card and only a strictly higher value replaces it, so a tie keeps the
        // earlier card: TEC 40, 55, 55 picks the second.
        if (TargetId == 0)
        {
            tempW = MyWrestler[0];
            for (int i = 0; i < MyWrestler.Count; i++)
            {
                if (MyWrestler[i].TEC > tempW.TEC)
                {
                    tempW = MyWrestler[i];
                    index = i;
                }
            }
        }
        else if (TargetId == 1)
        {
            tempW = MyWrestler[0];
            for (int i = 0; i < MyWrestler.Count; i++)
            {
                if (MyWrestler[i].SPD > tempW.SPD)
                {
                    tempW = MyWrestler[i];
                    index = i;
                }
            }
        }
        else if (TargetId == 2)
        {
            tempW = MyWrestler[0];
            for (int i = 0; i < MyWrestler.Count; i++)
            {
                if (MyWrestler[i].STA > tempW.STA)
                {
                    tempW = MyWrestler[i];
                    index = i;
                }
            }

        }
        else if (TargetId == 3)
        {
            tempW = MyWrestler[0];
            for (int i = 0; i < MyWrestler.Count; i++)
            {
                if (MyWrestler[i].GEN > tempW.GEN)
                {
                    tempW = MyWrestler[i];
                    index = i;
                }
            }

        }
        MyBody = null;
        // selectcount rises before Setidnex reads selecindex[selectcount - 1], so the first pick
        // uses selecindex[0].
        selectcount += 1;
        Setidnex();
        // The chosen card leaves the hand so later rounds cannot pick it again.
        MyWrestler.Remove(tempW);
        SquenceControler.ins.p2 = tempW;
        // A body texture named like the card's Id wins; otherwise the skin indexed by IsSupport is
        // used.
        MyBody = LocalDataCtrl.ins.AllBody.Find(a => (a.name == tempW.Id));
        if (MyBody != null)
        {
            SquenceControler.ins.P2BodyMat.mainTexture = MyBody;
        }
        else
        {
            SquenceControler.ins.P2BodyMat.mainTexture = SquenceControler.ins.BodySkin[tempW.IsSupport];
        }
        SquenceControler.ins.PrematchCardP2.SetData(tempW);
        SquenceControler.ins.PrematchCardP2.ShowAbility(SquenceControler.ins.TargetWin.target);

    }
    /// <summary>
    /// Slot order of the reveal animation, one entry per pick; StartNewGame fills the first three.
    /// </summary>
    public int[] selecindex;
    public void Setidnex()
    {
        cardIndex = selecindex[selectcount - 1];
        // Off the Gardan board the reveal comes after a random 2 to 3.5 s delay; on it the flag is
        // raised at once.
        if (!IsGardanDeck)
        {
            Invoke("PlayCardAnim", Random.Range(2f, 3.5f));
         

        }
        else
        {
            ISelectCard = true;
            // The match starts 1 s later only if the player's deck has already chosen its card.
            if (SquenceControler.ins.mydeck.ISelectedCard)
            {
                SquenceControler.ins.mydeck.Invoke("StartMatch", 1f);
            }
        }

    }
    int R;
    public int AwayChatType;
    public bool ISelectCard;
    /// <summary>
    /// Invoked by name from Setidnex. It plays the clip named after the slot, e.g. slot 3 plays
    /// "sel 3".
    /// </summary>
    private void PlayCardAnim()
    {
        ISelectCard = true;
        if (SquenceControler.ins.mydeck.ISelectedCard)
        {
            SquenceControler.ins.mydeck.Invoke("StartMatch", 1f);
        }
        AllCardAnim[cardIndex].Play("sel " + cardIndex);
    }
    /// <summary>
    /// cardIndex still holds the slot of the current pick.
    /// </summary>
    public void AwayDesableCard()
    {
        AllCardAnim[cardIndex].gameObject.SetActive(false);
    }
    public void Setp2ChalCard(WrestlerCard w)
    {

        MyWrestler.Remove(w.mydata);
        SquenceControler.ins.p2 = w.mydata;
    }
    /// <summary>
    /// Gardan board: lays one of the remaining cards on the first free square; the board then looks
    /// for a duel, as it does for the player's dropped card.
    /// </summary>
    void ThrowACard()
    {
        GardanChalengePanel board = FindObjectOfType<GardanChalengePanel>();
        // A square is free when it has no child; the card goes on the first one found.
        int slot = System.Array.FindIndex(board.AllSlot, s => s.childCount == 0);
        tempW = MyWrestler[Random.Range(0, MyWrestler.Count)];
        MyWrestler.Remove(tempW);
        P2Ctemp = Instantiate(DeckCardPrefab, board.AllSlot[slot]);
        P2Ctemp.SetData(tempW);
        P2Ctemp.IsP1 = false;
        board.CheckForChalenge(slot, 2);
    }
    public void GoUpAwayCArd()
    {

    }
    int index;
    public WrestlerCard P2Ctemp;
    /// <summary>
    /// Arms Iselected for a single reveal; Iselected clears it on use.
    /// </summary>
    public bool CanDel;
    public void Iselected(int id)
    {
        if (CanDel)
        {
            // Child 2 of a deck slot is its card back and child 1 holds the face-up card. The same
            // id indexes mydeck and MyWrestler, following the pairing StartNewGame set up.
            Cardback = mydeck[id].transform.GetChild(2).GetComponent<Image>();
            revealedCard = Instantiate(CardsPrefab, mydeck[id].transform.GetChild(1));
            revealedCard.SetData(MyWrestler[id]);
            Cardback.enabled = false;
            MyWrestler.Remove(MyWrestler[id]);
            CanDel = false;
            // At 1 s Del marks the back as removed; at 3 s Backtonormal restores the view and
            // hands over to the player's deck.
            Invoke("Del", 1f);
            Invoke("Backtonormal", 3f);
        }
    }
    void Del()
    {
        As.Play();
        Cardback.sprite = RemovedSP;
        // Enlarged for the removal mark; Backtonormal sets it back to 1.
        Cardback.transform.localScale = new Vector3(1.4f, 1.4f, 1);
        Cardback.enabled = true;
    }
    void Backtonormal()
    { 
        GetComponent<Animator>().Play("Backtonormal");
        Cardback.transform.localScale = new Vector3(1f, 1f, 1);
        SquenceControler.ins.mydeck.ShowMydeck();
        SquenceControler.ins.mydeck.GetComponent<Animator>().Play("ShowForDel");
        // The int overload excludes 4, so RemoveMyCard runs after 2 or 3 s.
        SquenceControler.ins.mydeck.Invoke("RemoveMyCard", Random.Range(2, 4));
        SquenceControler.ins.delmessage.SetActive(false);
        Destroy(revealedCard.gameObject, 3f);
    }
    Image Cardback;
    WrestlerCard revealedCard;
    public WrestlerCard CardsPrefab;
   
}
