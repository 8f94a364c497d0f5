/*
 * Shows one power in a deck or a match list. SetData fills its name, caption and percentage from a
 * Power record, and Iselected forwards taps either to the pre-match window for deck buttons or to
 * SquenceControler for the player's choice. The lock, used and unselect methods only toggle
 * panels, the sprite and the button's enabled state, and LockPower and UnlockPower do nothing on
 * the match deck.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerBtn : MonoBehaviour
{
    public Text MyName;
    public Text PercentTxt;
    public Image Myim;
    public GameObject Index;
    string Caption;
    public Power Mydata;
    public float Percent_f;
    public bool IsSel;
    public GameObject LockPanel;
    public GameObject PlusPanel;
    public bool IsDeck;
    public bool IsMatchPowerDeck;
    public Sprite NormalSp;
    public Sprite UsedSp;
    public Button MyBtn;
    public bool DeckIsEmpaty;
    void Awake()
    {
        
    }
    public void UnSetData() {
        DeckIsEmpaty = true;
        MyName.text = "";
        PercentTxt.text = "";
    }
    public void SetData(Power p) {

      DeckIsEmpaty = false;

      // New data resets the lock, sprite and button only outside the match deck; match buttons
      // keep their used or locked look.
      if (!IsMatchPowerDeck)
      {
          UnlockPower();
          Myim.sprite = NormalSp;
          MyBtn.enabled = true;
      }

        Mydata = p;
        // Ids p0, p1 and p2 each get a fixed name and a caption built with the percentage; any
        // other id leaves the previous name in place.
        if (Mydata.Id == "p0")
        {
           MyName.text = "فریاد مربی";
           Caption = "قدرت کشتی گیر انتخاب شده را  "+Mydata.Percent.ToString()+" درصد زیاد می کند";
        }
        else if (Mydata.Id == "p1")
        {
            MyName.text = "بمب روحیه";
            Caption = "در صورت پیروزی قدرت کشتی گیران هم تیمی را  "+Mydata.Percent.ToString()+" درصد کم می کند";

        }
        else if (Mydata.Id == "p2")
        {
            
            MyName.text = "شاه کش";
            Caption = "قدرت کشتی گیر حریف را  "+Mydata.Percent.ToString()+" درصد کم می کند";
            
        }
        // A Percent of 15 gives a Percent_f of 0.15 and the label "%15".
        Percent_f = Mydata.Percent/100f;
        
        
        PercentTxt.text = "%"+Mydata.Percent.ToString();
    }
    /// <summary>
    /// Tapping an already selected button sends the power again (for non-deck buttons, only when
    /// not InGame) and then always clears the mark. Deck buttons never set IsSel here, and non-deck
    /// taps that would select are ignored while InGame is true.
    /// </summary>
    public void Iselected() {
        if (IsSel)
        {
            if (IsDeck)
            {
                
                GuiManager.ins.PreMatchWin.SelectPower(Mydata);
            }
            else
            {
               if (!SquenceControler.ins.InGame)
                {
                    SquenceControler.ins.P1SelectPower(Mydata);
                }
            }
            Index.SetActive(false);
            IsSel = false;
        }
        else
        {
            if (IsDeck)
            {
                GuiManager.ins.PreMatchWin.SelectPower(Mydata);
            }
            else
            {
                if (!SquenceControler.ins.InGame)
                {
                    SquenceControler.ins.P1SelectPower(Mydata);
                    Index.SetActive(true);
                    IsSel = true;
                }
            }
                
        }
    }

    public void Used() {
        
        Index.SetActive(false);
        Myim.sprite =UsedSp;
        MyBtn.enabled = false;
    }

    public void LockPower() {
        if (!IsMatchPowerDeck)
        {
            LockPanel.SetActive(true);
            MyBtn.enabled = false;
        }
        
    }
    public void UnlockPower() {
        if (!IsMatchPowerDeck)
        {
            LockPanel.SetActive(false);

        }
        
    }
    public void ReadyToSel() {
        LockPanel.SetActive(false);
        PlusPanel.SetActive(true);
    }
    public void UnSelect() {
        Index.SetActive(false);
        IsSel = false;
    }

}
