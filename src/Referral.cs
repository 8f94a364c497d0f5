/*
 * Shows the Instagram and Telegram follow rewards as active or locked and opens each page when
 * pressed. The first press grants 25 gems through the server and is remembered in PlayerPrefs.
 * SetReferralData can later override both buttons from server flags and shows the invite code.
 */
using UnityEngine;
using UnityEngine.UI;

public class Referral : MonoBehaviour
{
    public GameObject InstaActive;
    public GameObject InstaLock;
    public GameObject TelegramActive;
    public GameObject TelegramLock;
    
    public Text IviteCodeTxt;
    public string MyCode;
    public string Myinsta;
    public string MyTel;


    private void OnEnable()
    {
        InstaActive.SetActive(false);
        InstaLock.SetActive(true);
        TelegramActive.SetActive(false);
        TelegramLock.SetActive(true);
        // A channel is shown active unless its PlayerPrefs flag is already 1.
        if (PlayerPrefs.GetInt("InstaFallowed", 0) != 1)
        {
            InstaActive.SetActive(true);
            InstaLock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("TelFallowed", 0) != 1)
        {
            TelegramActive.SetActive(true);
            TelegramLock.SetActive(false);
        }
    }
    public void InstaFallow()
    {
        // The flag is saved before the page opens and gems are added, so the reward is given once
        // per stored preferences; later presses only open the page.
        if (PlayerPrefs.GetInt("InstaFallowed",0) != 1)
        {
            PlayerPrefs.SetInt("InstaFallowed", 1);
            Application.OpenURL("https://www.instagram.com/"+ EncryptDecrypt.ins.InstagramId + "/");
            GuiManager.ins.GamerDatapanel.AddGemToServer(25);
            InstaActive.SetActive(false);
            InstaLock.SetActive(true);
        }
        else
        {
            Application.OpenURL("https://www.instagram.com/" + EncryptDecrypt.ins.InstagramId + "/");

        }
    }
    public  void TelFallow()
    {
        if (PlayerPrefs.GetInt("TelFallowed",0) != 1)
        {
            PlayerPrefs.SetInt("TelFallowed", 1);
            Application.OpenURL("https://t.me/example_game_channel");
            GuiManager.ins.GamerDatapanel.AddGemToServer(25);
            TelegramActive.SetActive(false);
            TelegramLock.SetActive(true);
        }
        else
        {
            Application.OpenURL("https://t.me/example_game_channel");

        }
    }

    /// <summary>
    /// A server value of "0" means the reward is not yet claimed and shows the active button; any
    /// other string shows the locked one.
    /// </summary>
    public void SetReferralData(string IsInstaGive,string IsTelGive,string inviteCode)
    {
        Myinsta = IsInstaGive;
        MyTel = IsTelGive;
        MyCode = inviteCode;
        if (IsInstaGive == "0")
        {
            InstaActive.SetActive(true);
            InstaLock.SetActive(false);
        }
        else
        {
            InstaActive.SetActive(false);
            InstaLock.SetActive(true);
        }
        if (IsTelGive == "0")
        {
            TelegramActive.SetActive(true);
            TelegramLock.SetActive(false);
        }
        else
        {
            TelegramActive.SetActive(false);
            TelegramLock.SetActive(true);
        }
        IviteCodeTxt.text = inviteCode;
    }
}
