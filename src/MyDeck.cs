using UnityEngine;

/// <summary>
/// The player's match deck, the counterpart of AwayDeck: the five cards chosen in the prematch
/// window and the chosen powers. Each round the player picks one card for the target stat; the
/// bout starts once both sides have picked.
/// </summary>
public class MyDeck : MonoBehaviour
{
    public PowerBtn[] AllPower;
    public WrestlerCard[] AllSlot;
    public GameObject[] AllSlotObj;
    public Animator AwayDeckPanelAnim;
    public bool CanSel;
    public bool ISelectedCard;
    public bool P1PowerUsed;
    WrestlerCard SelectedCard;
    Wrestler copy;

    /// <summary>
    /// Takes the five cards and the powers chosen in the prematch window for a new match. The cards
    /// also become the profile's deck, whose cards get their rest times.
    /// </summary>
    public void StartNewGame()
    {
        LocalDataCtrl.ins.Profile.MyDeck.Clear();
        for (int i = 0; i < 5; i++)
        {
            LocalDataCtrl.ins.Profile.MyDeck.Add(GuiManager.ins.PreMatchWin.mydeck.AllSlot[i].mydata);
            AllSlot[i].SetData(GuiManager.ins.PreMatchWin.mydeck.AllSlot[i].mydata);
            AllSlotObj[i].SetActive(true);
        }
        // Match power buttons keep their used look after SetData, so they are made new here.
        for (int i = 0; i < 3; i++)
        {
            AllPower[i].UnSelect();
            if (i < GuiManager.ins.PreMatchWin.SelectedPower.Count)
            {
                AllPower[i].SetData(GuiManager.ins.PreMatchWin.SelectedPower[i]);
                AllPower[i].Myim.sprite = AllPower[i].NormalSp;
                AllPower[i].MyBtn.enabled = true;
                AllPower[i].gameObject.SetActive(true);
            }
            else
            {
                AllPower[i].gameObject.SetActive(false);
            }
        }
        CanSel = false;
        ISelectedCard = false;
        P1PowerUsed = false;
    }

    /// <summary>
    /// Brings the deck up for the next pick; cards already played stay out.
    /// </summary>
    public void ShowMydeck()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks the round's stat on every card of the deck.
    /// </summary>
    public void ShowTarget(int target)
    {
        for (int i = 0; i < 5; i++)
        {
            AllSlot[i].ShowAbility(target);
        }
    }

    /// <summary>
    /// Clears the last round's stat marks before the next target.
    /// </summary>
    public void ResetTarget()
    {
        for (int i = 0; i < 5; i++)
        {
            foreach (GameObject t in AllSlot[i].TargetIndex)
            {
                t.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The player's pick, taken only while the round's target is shown. The bout card is a copy, so
    /// powers change the card for this match only. If the opponent has picked already, the bout
    /// starts one second later; otherwise AwayDeck starts it once it picks.
    /// </summary>
    public void CardSelected(WrestlerCard card)
    {
        if (CanSel)
        {
            CanSel = false;
            ISelectedCard = true;
            SelectedCard = card;
            copy = new Wrestler();
            copy.Clone(card.mydata);
            SquenceControler.ins.PrematchCardP1.SetData(copy);
            SquenceControler.ins.PrematchCardP1.ShowAbility(SquenceControler.ins.TargetWin.target);
            for (int i = 0; i < 5; i++)
            {
                if (AllSlot[i] == card)
                {
                    AllSlotObj[i].SetActive(false);
                }
            }
            if (SquenceControler.ins.awaydeck.ISelectCard)
            {
                Invoke("StartMatch", 1f);
            }
        }
    }

    /// <summary>
    /// Both sides have picked: the deck goes down and the bout begins with the chosen card.
    /// </summary>
    void StartMatch()
    {
        gameObject.SetActive(false);
        SquenceControler.ins.InsMatchCard(SelectedCard, SquenceControler.ins.PrematchCardP1.mydata);
    }

    /// <summary>
    /// Runs after each of the first two bouts. The morale bomb (p1) raises the cards left in the
    /// deck by its percent when the player won the bout; then the next round's target follows.
    /// </summary>
    public void ExtraPowerInit(bool p1win)
    {
        if (p1win && P1PowerUsed)
        {
            for (int i = 0; i < 5; i++)
            {
                if (AllSlotObj[i].activeSelf)
                {
                    copy = new Wrestler();
                    copy.Clone(AllSlot[i].mydata);
                    AllSlot[i].SetData(copy);
                    AllSlot[i].AddExtraPower(true, SquenceControler.ins.P1MatchPower.Percent_f);
                }
            }
        }
        P1PowerUsed = false;
        if (GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
        {
            SquenceControler.ins.Invoke("ShowGardanTaget", 1f);
        }
        else
        {
            SquenceControler.ins.Invoke("ShowTarget", 1f);
        }
    }

    /// <summary>
    /// Gardan: after the player struck one of the rival's cards, the rival strikes one of the
    /// player's out of this match, then the first round starts.
    /// </summary>
    void RemoveMyCard()
    {
        AllSlotObj[Random.Range(0, 5)].SetActive(false);
        SquenceControler.ins.ShowGardanTaget();
    }
}
