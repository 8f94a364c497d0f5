/*
 * Shows one challenge reward as a gem, coin or energy panel. On Collect, it credits that amount
 * through the gamer data panel and marks the reward as given.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChallengeReward : MonoBehaviour
{
    public PackCurrencyPanel GemPanel;
    public PackCurrencyPanel CoinPanel;
    public PackCurrencyPanel EnergyPanel;
    int id;
    int count;
    string cardid;
    public Transform CardRoot;
    int mytype;
    public GameObject GivedObj;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Hides all panels and destroys any card under CardRoot so a reused element shows only this
    /// reward. A TypeId other than 0, 1 or 2 leaves every panel hidden.
    /// </summary>
    public void SetData(ChallegeManager.RewardElement a)
    {
        EnergyPanel.gameObject.SetActive(false);
        GemPanel.gameObject.SetActive(false);
        CoinPanel.gameObject.SetActive(false);
        if (CardRoot.childCount > 0)
        {
            Destroy(CardRoot.GetChild(0).gameObject);
        }
        count = a.Count;
        mytype = a.TypeId;
        if (a.TypeId==0)
        {
            GemPanel.SetData(a.Count);
            GemPanel.gameObject.SetActive(true);
        }
        else if (a.TypeId == 1)
        {
            CoinPanel.SetData(a.Count);
            CoinPanel.gameObject.SetActive(true);
        }
        else if (a.TypeId == 2)
        {
            EnergyPanel.SetData(a.Count);
            EnergyPanel.gameObject.SetActive(true);

        }
    }
    public void UnLock()
    {
        GivedObj.SetActive(false);
    }
    public void RestOpen()
    {

    }
    public void Gived()
    {
        GivedObj.SetActive(true);
       
    }
    /// <summary>
    /// Uses the type and count stored by SetData, e.g. type 1 and count 500 adds 500 coins. Any
    /// other type credits nothing but still shows the given mark.
    /// </summary>
    public void Collect()
    {
        if(mytype==0)
        {
            GuiManager.ins.GamerDatapanel.AddGemToServer(count);
        }
        else if (mytype == 1)
        {
            GuiManager.ins.GamerDatapanel.AddCoinToServer(count);
        }
        else if (mytype == 2)
        {
            GuiManager.ins.GamerDatapanel.AddEnergyToServer(count);
        }
        Gived();
    }
}
