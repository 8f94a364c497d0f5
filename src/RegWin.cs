/*
 * The player picks a logo, types a name and submits both to EncryptDecrypt.Register, after which
 * the menu buttons are re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegWin : MonoBehaviour
{
    public int LastSelID;
    public Transform Index;
    public GameObject NamePanel;
    public GameObject LogoPanel;
    public GameObject SumbitBtn;
    /// <summary>
    /// Stores the chosen logo index and moves the highlight onto that child of LogoRoot.
    /// </summary>
    public void Sel(int X)
    {
        LastSelID = X;
        this.Index.transform.position = LogoRoot.GetChild(LastSelID).transform.position;
    }
    public Transform LogoRoot;
    public Text NameTxt;
    private void Start()
    {
    }
    public void ComeMenu()
    {
        Invoke("ComeBtn", 0.1f);
    }
    /// <summary>
    /// Runs 0.1 s after ComeMenu. It shows the name and logo panels if the window is active, and
    /// otherwise re-enables the menu buttons after 0.5 s.
    /// </summary>
    private void ComeBtn()
    {
 
        
            if (this.gameObject.activeSelf)
            {
                NamePanel.SetActive(true);
                LogoPanel.SetActive(true);
            }
            else
            {
                GuiManager.ins.Invoke("ActiveMenuBtn", 0.5f);
            }
        
    }

    public void Submit()
    {
        EncryptDecrypt.ins.Register(NameTxt.text, LastSelID);
        gameObject.SetActive(false);
        GuiManager.ins.Invoke("ActiveMenuBtn", 0.5f);
    }

    public void CheckName()
    {
        Index.transform.position = LogoRoot.GetChild(LastSelID).transform.position;
        // Names need more than three characters, so four is the shortest that shows the submit
        // button.
        if(NameTxt.text.Length > 3)
        {
            SumbitBtn.SetActive(true);

        }
        else
        {
            SumbitBtn.SetActive(false);

        }
    }
}
