/*
 * Runs the startup loading screen. The splash gives way to the loading animation after three
 * seconds, Progrees advances the fill bar and TryAgain shows a retry error after ten seconds.
 * Endloading fills the bar, plays the hide animations and hands over to the main menu, then calls
 * GotoGame 0.4 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class loading : MonoBehaviour
{
    public  float WorkNumber;
    int finishedWork;
    public Text ProgressTxt;
    public SquenceControler squenceControler;
    public Image Fill;
    EncryptDecrypt EncCode;
    LocalDataCtrl localdatacode;
    public Text Caption;
    public GameObject splash;
    int count;

    public GameObject animloading;
    public Segmenation SegmenationManager;
    public GameObject MenuBack;
    public Animator[] ElementForHide;
    void DeactiveSplash() {
        animloading.SetActive(true);
        splash.SetActive(false);
    }
    public void Reset() {
        Fill.fillAmount = 0;
        count = 0;
    }
     /// <summary>
     /// Each tick adds 0.01 and reschedules while count is positive, so the count of 30 set by
     /// Progrees adds 0.3 over about three seconds.
     /// </summary>
     void ProgressUp() {
        if (count > 0)
        {
            Fill.fillAmount += 0.01f;
            count--;
            Invoke("ProgressUp",0.1f);
        }
        
    }
    public void Progrees() {
        count = 30;
          Invoke("ProgressUp",0.1f);
    }
    void TryAgain() {
          Invoke("ServerEror",10);
    }
    void ServerEror() {
        GuiManager.ins.Msgctrl.gameObject.SetActive(true);
        GuiManager.ins.Msgctrl.TrayAgainError.SetActive(true);
    }
    public void Endloading() {
       GuiManager.ins.ShowMainMenu();
       OfferManager.ins.CheckAdsOfferTime();
       squenceControler.soundManager.ChaneToMenu();
       // The onboarding level defaults to -1, so offers are checked only once a stored level above
       // 7 exists.
       if (PlayerPrefs.GetInt("OnBoardingLevel",-1)>7) {
           OfferManager.ins.CheckOffer();
       }
       PlayerPrefs.SetInt("giftgived",0);
       Fill.fillAmount = 1;
       GuiManager.ins.LoadingMsgText.gameObject.SetActive(false);
       for (int a = 0; a < ElementForHide.Length; a++)
       {
           ElementForHide[a].Play("hide",0,0f);
       }
       MenuBack.SetActive(true);
       Invoke("GotoGame",.4f);
       SegmenationManager.SegmentAction();
       ADSCtrl.ins.GetAdsConfige();
    }

    public void GotoGame() {
        GuiManager.ins.regWin.ComeMenu();
        gameObject.SetActive(false);
        // The welcome message needs GoldenTime stored as 2 (the default is 1) and a match that is
        // not a training match.
        if (PlayerPrefs.GetInt("GoldenTime",1)==2 && !squenceControler.IsTrainMatch)
        {
            GuiManager.ins.Msgctrl.InfoMsg("خوش اومدی قهرمان","زمان طلایی شروع شده!! \n  تا 10 شب هر الماس، سکه، انرژی و امتیازی که به دست میاری دو برابره!");
        }
    }
     void Start()
    {
        Invoke("DeactiveSplash",3);
    }
    public void TapAndPlay()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
