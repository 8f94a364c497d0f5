/*
 * Shows a lose image chosen by the lose count on the referenced object.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoseIm : MonoBehaviour
{
    public GardanShekanan Gardanshekanan;
    public Sprite[] loseSp;
    public Image loseIm;
    void Start()
    {

    }
    public void ShowLoseIm()
    {
        // Counts 0 to 2 pick their own sprite; 3 and above all share index 3.
        if (Gardanshekanan.lose < 3)
        {
            loseIm.sprite = loseSp[Gardanshekanan.lose];
        }
        else
        {
            loseIm.sprite = loseSp[3];
        }
    }
}
