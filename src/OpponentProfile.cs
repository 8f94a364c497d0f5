/*
 * Shows the opponent's name and logo. Enabling clears the name and starts the logo animation.
 * SetData stops the animation and fills the fields from the opponent profile held by
 * EncryptDecrypt.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpponentProfile : MonoBehaviour
{
    public Text nameTxt;
    public Text WinTxt;
    public Text LoseTxt;
    public Image FaceIm;
    public Animator LogoAnim;
    public GameObject VsEn;
    public User Profile = new User();
    private void OnEnable()
    {
        if (LogoAnim != null)
            LogoAnim.enabled = true;
        if (nameTxt != null)
            nameTxt.text = "";
    }
    public void SetData()
    {
        LogoAnim.enabled = false;
        Profile = EncryptDecrypt.ins.OppProfile;
        if (nameTxt!=null)
        {
            nameTxt.text = Profile.name.GetString();
        }
        if (FaceIm != null)
        {
            // LogoId must be a valid index into AllLogoSp.
            FaceIm.sprite = GameController.ins.AllLogoSp[Profile.LogoId.GetInt()];
        }
       
    }
}
