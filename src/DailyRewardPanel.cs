/*
 * Fills one day cell of the daily calendar with one of three things: a coin, gem or energy icon
 * with a count, a pack object, or a wrestler card built from a prefab. ReadytoGive and SetData
 * choose the content the same way and differ only in the day label. Lock turns off the Animator
 * and shows the lock overlay.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardPanel : MonoBehaviour
{
    public Text ValueTxt;
    public Text DayTxt;
    public int Value;

    public Transform CardRoot;
    WrestlerCard card;
    public GameObject Lockobj;
    public GameObject CoinPanel;
    public GameObject GemPanel;
    public GameObject EnergyPanel;
    public GameObject C_Pack;
    public GameObject P_Pack;

    void Start()
    {
        
    }

    public void Lock()
    {
        GetComponent<Animator>().enabled = false;
        Lockobj.SetActive(true);
    }

    public void ReadytoGive(string Value,string Type,int day)
    {
        EnergyPanel.SetActive(false);
        GemPanel.SetActive(false);
        CoinPanel.SetActive(false);

        // A pack value containing "c" anywhere shows C_Pack; any other pack value shows P_Pack.
        // Only the three currency panels are hidden before this.
        if (Type == "PACK")
        {
            if (Value.Contains("c"))
            {
                C_Pack.SetActive(true);
            }
            else
            {
                P_Pack.SetActive(true);
            }

        }
        else if (Type == "CARD")
        {
            // Card values containing "up" use prefab slot 2 of CardsPrefabFA, and others use slot
            // 1. The wrestler is looked up by an Id equal to the whole value.
            if (Value.Contains("up"))
            {
                Wrestler w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == Value);

                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[2], CardRoot);
                card.SetData(w);
            }
            else
            {
                Wrestler w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == Value);

                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[1], CardRoot);
                card.SetData(w);
            }


        }
        else
        {


            if (Type == "ENERGY")
            {
                EnergyPanel.SetActive(true);
            }
            else if (Type == "GEM")
            {
                GemPanel.SetActive(true);
            }
            else if (Type == "COIN")
            {
                CoinPanel.SetActive(true);
            }
            // The count text is "x" plus the raw value, for example "x500".
            ValueTxt.text = "x" + Value;
        }

        DayTxt.text = "آماده!";
    }

    public void SetData(string Value, string Type, int day)
    {
        EnergyPanel.SetActive(false);
        GemPanel.SetActive(false);
        CoinPanel.SetActive(false);

        if(Type == "PACK")
        {
            if (Value.Contains("c"))
            {
                C_Pack.SetActive(true);
            }
            else
            {
                P_Pack.SetActive(true);
            }

        }
        else if (Type == "CARD")
        {
            if (Value.Contains("up"))
            {
                Wrestler w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == Value);

                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[2], CardRoot);
                card.SetData(w);
            }
            else
            {
                Wrestler w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == Value);

                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[1], CardRoot);
                card.SetData(w);
            }
           

        }
        else
        {


            if (Type == "ENERGY")
            {
                EnergyPanel.SetActive(true);
            }
            else if (Type == "GEM")
            {
                GemPanel.SetActive(true);
            }
            else if (Type == "COIN")
            {
                CoinPanel.SetActive(true);
            }
            ValueTxt.text = "x" + Value;
        }

        // day is zero-based, so index 0 is labelled day 1.
        DayTxt.text = "روز " + (day+1).ToString();
    }
}
