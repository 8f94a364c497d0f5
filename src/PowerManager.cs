/*
 * Shows either the coach picker or the coach and power panels, depending on whether the saved
 * coach id is empty. CoachSelected stores the chosen coach and the three starting powers, then
 * switches to the panels.
 */
using UnityEngine;

public class PowerManager : MonoBehaviour
{
    public GameObject SelectCoachPanel;
    public GameObject PowerPanelObj;
    public GameObject CoachPanelObj;
    public PowerPanel CoachPanel;
    void OnEnable()
    {
        if (LocalDataCtrl.ins.Profile.Coach.Id!="")
        {
            SelectCoachPanel.SetActive(false);
            PowerPanelObj.SetActive(true);
            CoachPanelObj.SetActive(true);
        }
        else
        {
            SelectCoachPanel.SetActive(true);
            PowerPanelObj.SetActive(false);
            CoachPanelObj.SetActive(false);

        }
        
    }
    public void CoachSelected(string CoachId) {
        // The new coach is stored with the values 1 and 1 and shown; the three powers start at level 1.
        EncryptDecrypt.ins.UpdatePower(new Power(CoachId,1,1));
        CoachPanel.SetData(LocalDataCtrl.ins.Profile.Coach);
        for (int i = 0; i < 3; i++)
        {
            // Each power is saved before PowerPanels[i] reads Mypower[i], so every panel reads the
            // profile after the write.
            EncryptDecrypt.ins.UpdatePower(new Power("p" + i, 1, 5));
            EncryptDecrypt.ins.PowerPanels[i].SetData(LocalDataCtrl.ins.Profile.Mypower[i]);
        }
        SelectCoachPanel.SetActive(false);
        PowerPanelObj.SetActive(true);
        CoachPanelObj.SetActive(true);
    }
}
