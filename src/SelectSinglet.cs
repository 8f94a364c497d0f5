/*
 * Cycles through the player's singlets for selection. Next and Prev move one shared index, with
 * wrap-around, through MySingletsSp1 and Profile.MySinglets, and record the selected singlet's Id.
 * ChangeColor swaps between the two sprite lists at that index. All three lists must line up entry
 * for entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectSinglet : MonoBehaviour
{
    private int index;
    public List<Sprite> MySingletsSp1 = new List<Sprite>();
    public List<Sprite> MySingletsSp2 = new List<Sprite>();
    public Image SingletIm;
    public Animator PanelAnim;
    public bool IsFirstSinglet;
    public int SelectedId;

    /// <summary>
    /// Only the color flag is reset here; index and SelectedId keep their values from the last
    /// enable.
    /// </summary>
    private void OnEnable()
    {
        IsFirstSinglet = true;
        
    }
    public void Next()
    {
        index++;
        // Wraps from the last entry back to 0. With 3 entries the order is 0, 1, 2, 0.
        if (index >= MySingletsSp1.Count)
            index = 0;
        SingletIm.sprite = MySingletsSp1[index];
        IsFirstSinglet = true;
        SelectedId = LocalDataCtrl.ins.Profile.MySinglets[index].Id;

    }
    public void Prev()
    {
        index--;
        if (index < 0)
            index = MySingletsSp1.Count - 1;
        SingletIm.sprite = MySingletsSp1[index];
        IsFirstSinglet = true;
        SelectedId = LocalDataCtrl.ins.Profile.MySinglets[index].Id;
    }
    public void ChangeColor()
    {
        // IsFirstSinglet records which list is currently shown, so each call flips between
        // MySingletsSp2 and MySingletsSp1.
        if (IsFirstSinglet)
        {
            SingletIm.sprite = MySingletsSp2[index];
         
            IsFirstSinglet = false;
        }
        else
        {
            SingletIm.sprite = MySingletsSp1[index];
          
            IsFirstSinglet = true;
        }
    }
}
