/*
 * Tracks a target reward's claim state. UnlockReward swaps the lock button for the open button.
 * ColectReward advances Nowlevel, clears Mustgive, grants the reward and restores the locked
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
public class TargetManager : MonoBehaviour {
    public bool InTarget;
    public Text TargetTxt,TargetPrizeTxt;
    int RewardType, RewardCount;
    public GameObject OpenBtn,LockBn;
    public Image RewardIm;
    public Sprite[] AllRewardIm;
    [HideInInspector]
    public int Nowlevel;
    public int Mustgive;
    
    // Start is called before the first frame update
    void Start() {
        
    }

    
    public void UnlockReward() {
        LockBn.SetActive(false);
        OpenBtn.SetActive(true);
    }

    public void ColectReward() {
        Nowlevel++;
        Mustgive = 0;
        // RewardType picks the grant (0 gems, 1 coins, 2 energy), each of RewardCount; any other
        // value grants nothing but still advances Nowlevel and relocks.
        if (RewardType == 0) {
           GuiManager.ins.GamerDatapanel.AddGemToServer(RewardCount);
        }
        else if (RewardType == 1) {
            GuiManager.ins.GamerDatapanel.AddCoinToServer(RewardCount);
        }else if(RewardType==2){
           GuiManager.ins.GamerDatapanel.AddEnergyToServer(RewardCount);
        }
        LockBn.SetActive(true);
        OpenBtn.SetActive(false);
    }
}
