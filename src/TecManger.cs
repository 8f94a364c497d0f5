/*
 * Drives the technique/power screen. On enable it rebuilds the technique list, hides two
 * GuiManager objects and opens one tab through Change. SetData sorts the techniques and pushes
 * each one to its matching TecPanel. It also replaces the profile's MyTec list with the same
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class TecManger : MonoBehaviour
{
    public List<TecPanel> AllTecPanel = new List<TecPanel>();
    public List<Tecnique> AllTecData = new List<Tecnique>();
    public List<Tecnique> AllTecTemp = new List<Tecnique>();
    public Image TopIm;
    public Sprite TopSpTec;
    public Sprite TopSpPower;
    public GameObject PowerPanel;
    public GameObject TecPanel;

    private void OnEnable()
    {
        SetData();
        GuiManager.ins.GrandPar.SetActive(false);
        GuiManager.ins.ExibitionPar.SetActive(false);
        TecPanel.SetActive(true);
        PowerPanel.SetActive(true);
        TopIm.sprite = TopSpTec;

        // At coach help level 1 the coach step is shown and the power tab opens; otherwise the
        // technique tab opens.
        if (OnBoarding.Ins.coachHelpLevel == 1)
        {
            OnBoarding.Ins.ShowCoach2();
            Change(1);
        }
        else
        {
            Change(0);
        }
    }

    public void Change(int id)//0 >>tec  -  1 >>power
    {
        // Any id other than 0 selects the power tab.
        if (id==0)
        {
            TopIm.sprite = TopSpTec;
            TecPanel.SetActive(true);
            PowerPanel.SetActive(false);
            
        }
        else
        {
            TopIm.sprite = TopSpPower;
            TecPanel.SetActive(false);
            PowerPanel.SetActive(true);
        }
    }

   public void SetData()
    {
        AllTecTemp.Clear();
        LocalDataCtrl.ins.Profile.MyTec.Clear();
        // The sort is by Point, highest first. The two loops below then put Level != -1 entries
        // ahead of Level == -1 entries, each group keeping that point order. Example: points 30
        // (Level -1), 20 and 10 give 20, 10, 30.
        AllTecData = AllTecData.OrderByDescending(x => x.Point).ToList();
        AllTecTemp.AddRange(AllTecData);
        AllTecData.Clear();
        for (int i = 0; i < AllTecTemp.Count; i++)
        {
            if (AllTecTemp[i].Level != -1)
            {
                AllTecData.Add(AllTecTemp[i]);
            }
        }
        for (int i = 0; i < AllTecTemp.Count; i++)
        {
            if (AllTecTemp[i].Level == -1)
            {
                AllTecData.Add(AllTecTemp[i]);
            }
        }
        for (int i = 0; i < AllTecData.Count; i++)
        {
            // AllTecPanel needs at least as many entries as AllTecData. Extra panels are left
            // unchanged.
            AllTecPanel[i].SetData(AllTecData[i]);
        }
        // MyTec was cleared at the start, so it ends holding exactly the reordered list.
        LocalDataCtrl.ins.Profile.MyTec.AddRange(AllTecData);
    }
}
