/*
 * Switches a pack button's sprite between its normal and video looks until the pack has opened.
 * After that it keeps the selected sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackGivenCardCntr : MonoBehaviour
{
    public List<WrestlerCard> GivenCards = new List<WrestlerCard>();
    public PackOpenController poc;
    /// <summary>
    /// EndOpen sets this to true. From then on, ChangeToVideo and ChangeToNormal leave the sprite
    /// unchanged.
    /// </summary>
    private bool Selected;
    private Image myim;
    public Sprite normalSP;
    public Sprite SelectedSP;
    public Sprite VideoSP;
    private void Start()
    {
        // Start caches this Image, so every sprite change needs Start to have run first.
        myim = GetComponent<Image>();
    }
    public void ISelected()
    {
        if (Selected)
            return;
    }
    public void ChangeToVideo()
    {
        if (!Selected)
            myim.sprite = VideoSP;
    }
    public void ChangeToNormal()
    {
        if (!Selected)
            myim.sprite = normalSP;
    }
    public void EndOpen()
    {
        myim.sprite = SelectedSP;
        Selected = true;
    }
    void Update()
    {
    }
}
