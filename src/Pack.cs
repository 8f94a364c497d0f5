/*
 * Drives one pack slot in the menu. It picks the pack artwork by type and language, and it shows a
 * normal, counting-down or finished panel from the saved pack record. It also handles the taps
 * that start, open or describe the pack. The slot index comes from the parent object's name and is
 * used both to look up the record through FindPack and to start or open it through EncryptDecrypt.
 * MyUpdate reschedules itself once a second to redraw the time left and the instant-finish price
 * from EndUnix, and OpenPack reads intime across all active Pack objects before starting a
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;

public class Pack : MonoBehaviour
{
    /// <summary>
    /// InsPack and Init use the stored codes 0 to 4 for common through UltraLegend and 10 for
    /// TrainPack, so a stored code equals this enum's ordinal only for the first five values.
    /// </summary>
    public enum  PType {common,Pro,UltraPro,Legend,UltraLegend,StartingPack,TrainPack}
    /// <summary>
    /// Slot index parsed from the parent's name; -1 means it has not been read yet, which Init
    /// checks.
    /// </summary>
    public int myPlace = -1;
    public GameObject InTimePanel;
    public GameObject NormalPanel;
    public GameObject finishPanel;
    PackInfoWin packinfoWin;
    public Image Myim;
    public Sprite FinishBack;
    public Sprite InTimeBack;
    public PType PackType;
    PackOpenController PackOpener;
    public Text timeTxt;
    public Text FinishPriceTxt;
    int price;
    public Animator PackAnimator;
    AudioSource As;
    public Sprite[] AllpackImFa;
    public Sprite[] AllpackImEa;
    public Image packim;
    bool IsEn;
    /// <summary>
    /// intime is true while the saved end time is still in the future; EndUnix is that end time in
    /// the same seconds as LocalDataCtrl.NowUnix, and the gap between them is the countdown.
    /// </summary>
    public bool intime;
    public int EndUnix;
    int unlockTime;
    string packname;

    // Start is called before the first frame update
      void Start()
    {
        As = GetComponent<AudioSource>();
        packinfoWin = FindObjectOfType<PackInfoWin>();

        // The AllpackImFa sprite is set first, and with English selected the second chain
        // overwrites it from AllpackImEa at the same index; StartingPack and TrainPack match
        // neither chain and keep the prefab's sprite.
        if (PackType == PType.common)
        {
            packim.sprite = AllpackImFa[0];
        }
        else if (PackType == PType.Pro)
        {
            packim.sprite = AllpackImFa[1];
        }
        else if (PackType == PType.UltraPro)
        {
            packim.sprite = AllpackImFa[2];
        }
        else if (PackType == PType.Legend)
        {
            packim.sprite = AllpackImFa[3];
        }
        else if (PackType == PType.UltraLegend)
        {
            packim.sprite = AllpackImFa[4];
        }
        PackOpener = GuiManager.ins.MenuPackOpener;
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
        {
            IsEn = true;
        }
        if (IsEn)
        {
          if (PackType==PType.common)
          {
              packim.sprite = AllpackImEa[0];
          }
          else     if (PackType==PType.Pro)
          {
              packim.sprite = AllpackImEa[1];
          }
          else     if (PackType==PType.UltraPro)
          {
              packim.sprite = AllpackImEa[2];
          }
          else     if (PackType==PType.Legend)
          {
              packim.sprite = AllpackImEa[3];
          }
          else     if (PackType==PType.UltraLegend)
          {
              packim.sprite = AllpackImEa[4];
          }
        }
    }
    void OnEnable() {
        // int.Parse throws unless the parent slot is named with a plain integer; MyUpdate is
        // started here and keeps calling itself every second through Invoke.
        myPlace =int.Parse( transform.parent.name);

        MyUpdate();
    }
    /// <summary>
    /// Number of cards the pack's type yields, used only in the card-limit check before opening.
    /// </summary>
    int chooseCount;
    public void OpenPack()
    {

        
        // endtime 0 marks a pack that has not been started; a non-zero value is the unlock time
        // compared against NowUnix.
        pack tempPack = LocalDataCtrl.ins.Profile.FindPack(myPlace);
        if (tempPack.endtime==0)
        {
            // Only one pack may be counting down at a time; the flag starts true
            // and becomes false when some pack is still in time.
            bool noPackInTime = true;
            foreach (Pack p in FindObjectsOfType<Pack>())
            {
                if (p.intime)
                {
                    noPackInTime = false;
                }
            }
            // Each type passes its countdown length in seconds to startpack, for example 7190 for
            // common; the training pack is always started in slot 0, whatever myPlace is.
            if (noPackInTime)
            {
                if (PackType==PType.common)
                {

                    EncryptDecrypt.ins.startpack(myPlace,7190);
                    unlockTime = 7190;
                    packname= "معمولی";
                }
                else if (PackType==PType.Pro)
                {
                    EncryptDecrypt.ins.startpack(myPlace,14390);
                    unlockTime = 14390;
                    packname= "حرفه ای";
                }
                


            else if (PackType==PType.UltraPro)
            {
                unlockTime = 43200;
                packname= "فوق حرفه ای";
                EncryptDecrypt.ins.startpack(myPlace,43200);
            }
            else if (PackType==PType.Legend)
            {
                
                   unlockTime = 86399; 
                     packname= "افسانه ای";
                EncryptDecrypt.ins.startpack(myPlace,86399);
                
            }
             else if (PackType==PType.UltraLegend)
            {
                unlockTime = 86399;
                packname= "فوق افسانه ای";
                EncryptDecrypt.ins.startpack(myPlace,86399);
                
            }
                 else if (PackType==PType.TrainPack)
                {
                       unlockTime = 5;
                    packname= "تمرینی";
                    EncryptDecrypt.ins.startpack(0,5);
                    
                }
                // startpack's Init has already scheduled the notification from the saved end time and
                // type; these values are what a later reschedule (EndGameWindow) announces.
                LocalNotification.Ins.RemainPackOpen=unlockTime;
                LocalNotification.Ins.PackName = packname;
                PackAnimator.Play("StartOpen",0,0f);
                As.Play();
            }
            else
            {
               GuiManager.ins.Msgctrl.InfoMsg("نمیشه که!","شما یک بسته در حال باز شدن دارید، لطفا منتظر باز شدن بسته باشید یا از اتمام فوری استفاده کنید!");
            }

        }
        else
        {

            // Still counting down: only the local flag and end time are refreshed here, and
            // MyUpdate takes over the display.
            if (tempPack.endtime > LocalDataCtrl.ins.NowUnix)
            {
            
              intime = true;
              EndUnix =tempPack.endtime;
             
              
            }
            else
            {
                intime = false;
                // Card counts per type are common 3, Pro 4, UltraPro 5, Legend 7, UltraLegend 5
                // and TrainPack 3; ShowWin repeats the same table.
                if (PackType==PType.common)
                {

                    chooseCount = 3;
                    PackOpener.PackType  = PackOpenController.PType.common;
                }
                else if (PackType==PType.Pro)
                {
                    chooseCount = 4;
                    PackOpener.PackType  = PackOpenController.PType.Pro;
                }
                else if (PackType==PType.UltraPro)
                {
                    chooseCount = 5;
                    PackOpener.PackType  = PackOpenController.PType.UltraPro;
                }
                else if (PackType==PType.Legend)
                {
                    chooseCount = 7;
                    PackOpener.PackType  = PackOpenController.PType.Legend;
                }
                else if (PackType==PType.UltraLegend)
                {
                    chooseCount = 5;
                    PackOpener.PackType  = PackOpenController.PType.UltraLegend;
                }
                else if (PackType==PType.TrainPack)
                {
                    chooseCount =3;
                    PackOpener.PackType  =PackOpenController.PType.TrainPack;
                }
                // The check is strict: with a limit of 30, a common pack opens at 26 cards (26 + 3
                // = 29) but is refused at 27 (27 + 3 = 30).
                if ((LocalDataCtrl.ins.Profile.MyCards.Count +chooseCount)< EncryptDecrypt.ins.CardCountLimit)
                {
                GuiManager.ins.OpenPack();
                EncryptDecrypt.ins.openpack(myPlace);
                // Destroy takes effect only at the end of the frame, so the notification reset
                // below still runs on this component.
                Destroy(gameObject);
                LocalNotification.Ins.RemainPackOpen=-1;
                }
                else
                {
                    GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از "+ EncryptDecrypt.ins.CardCountLimit.ToString(),"تعداد کارت های شما پس از باز کردن بسته بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");
                }
            }
        }



    }
     /// <summary>
     /// Handles a tap on the pack body. A finished pack is opened the same way OpenPack does it, a
     /// running one offers the instant-finish dialog with the seconds left, and an unstarted one
     /// shows the info window for its type.
     /// </summary>
     public void ShowWin()
    {

        
         pack tempPack = LocalDataCtrl.ins.Profile.FindPack(myPlace);
        // Finished means started (non-zero) and due at or before now; an unstarted pack with
        // endtime 0 goes to the else branch.
        if (tempPack.endtime!=0 && tempPack.endtime <= LocalDataCtrl.ins.NowUnix)
        {
                intime = false;
                if (PackType==PType.common)
                {

                    chooseCount = 3;
                    PackOpener.PackType  = PackOpenController.PType.common;
                }
                else if (PackType==PType.Pro)
                {
                    chooseCount = 4;
                    PackOpener.PackType  = PackOpenController.PType.Pro;
                }
                else if (PackType==PType.UltraPro)
                {
                    chooseCount = 5;
                    PackOpener.PackType  = PackOpenController.PType.UltraPro;
                }
                else if (PackType==PType.Legend)
                {
                    chooseCount = 7;
                    PackOpener.PackType  = PackOpenController.PType.Legend;
                }
                else if (PackType==PType.UltraLegend)
                {
                    chooseCount = 5;
                    PackOpener.PackType  = PackOpenController.PType.UltraLegend;
                }
                else if (PackType==PType.TrainPack)
                {
                    chooseCount = 3;
                    PackOpener.PackType  = PackOpenController.PType.TrainPack;
                }
                if ((LocalDataCtrl.ins.Profile.MyCards.Count+chooseCount )< EncryptDecrypt.ins.CardCountLimit)
                {

                    // Destroy is deferred to the end of the frame, so calling it before OpenPack
                    // and openpack does not stop them from running.
                    Destroy(gameObject);
                    
                    GuiManager.ins.OpenPack();
                    EncryptDecrypt.ins.openpack(myPlace);
                }
                
                else
                {
                    GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از "+ EncryptDecrypt.ins.CardCountLimit.ToString(),"تعداد کارت های شما پس از باز کردن بسته بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");
                }
        }
        else
        {
                if (intime)
                {
                       GuiManager.ins.Msgctrl.FinishNowMsg(EndUnix - LocalDataCtrl.ins.NowUnix,myPlace,this);
                }
                else
                {
                    GuiManager.ins.PackInfowin.ShowPackWin(this,PackType);
                }


        }


    }
    /// <summary>
    /// Lays out the slot from the saved record: the normal panel for an unstarted pack, the in-time
    /// panel plus notification setup for a running one, and the finish panel for an expired one.
    /// PackManager.InsPack calls it after setting PackType, and myPlace is read here when OnEnable
    /// has not run yet.
    /// </summary>
    public void Init() {
        if (myPlace == -1)
        {
            myPlace =int.Parse( transform.parent.name);
        }

        pack tempPack = LocalDataCtrl.ins.Profile.FindPack(myPlace);
        if (tempPack.endtime==0)
        {
            InTimePanel.SetActive(false);
            NormalPanel.SetActive(true);
        }
        else
        {
            Myim.sprite = InTimeBack;
            InTimePanel.SetActive(true);
            NormalPanel.SetActive(false);
            if (tempPack.endtime > LocalDataCtrl.ins.NowUnix)
            {
             intime = true;
             EndUnix = tempPack.endtime;
             // Remaining time is in seconds; for example, an end of 10000 and a now of 9400 give
             // 600.
             LocalNotification.Ins.RemainPackOpen = EndUnix - LocalDataCtrl.ins.NowUnix;

             // Each stored type code selects a display name, which is handed to LocalNotification
             // before InitNotification is called.
             if (tempPack.type==0)
             {
                 packname= "معمولی";
             }
             else if (tempPack.type==1)
             {
                    packname= "حرفه ای";
             }
             else if (tempPack.type==2)
             {
                  packname= "فوق حرفه ای";
             }
             else if (tempPack.type==3)
             {
                 packname= "افسانه ای";
             }
               else if (tempPack.type==4)
             {
                  
                    packname= "فوق افسانه ای";
             }
               else if (tempPack.type==5)
             {

                     packname= "اسطوره ای";
             }
             else if (tempPack.type==10)
            {
                
                  packname= "تمرینی";
            }
               LocalNotification.Ins.PackName =packname;
                LocalNotification.Ins.InitNotification();
             
            }
            else
            {
               
                // The end time has already passed, so the slot goes straight to the finish panel
                // and its background.
                InTimePanel.SetActive(false);
                NormalPanel.SetActive(false);
                finishPanel.SetActive(true);
                Myim.sprite = FinishBack;
            }
        }
    }
    /// <summary>
    /// Counts ToEnd down once a second, showing the number before decrementing it. Starting from 3
    /// it shows 3, 2 and 1; in the call that shows 1, ToEnd drops to 0, slot 0's record gets
    /// endtime -1 and the finish panel appears. ToEnd has to be set before the first call.
    /// </summary>
    void StartTrainPack() {

        timeTxt.text = ToEnd.ToString();
        ToEnd--;
        if (ToEnd>0)
        {
            Invoke("StartTrainPack",1);
        }
        else
        {
             LocalDataCtrl.ins.Profile.Mypack[0].endtime=-1;
                intime = false;
                InTimePanel.SetActive(false);
                NormalPanel.SetActive(false);
                finishPanel.SetActive(true);
                Myim.sprite = FinishBack;
        }
    }

    /// <summary>
    /// Seconds left, shared by MyUpdate and StartTrainPack; h, m, s and the string parts are
    /// scratch values for the time display.
    /// </summary>
    int ToEnd;
     int h;
    int m;
    int s;
    string h_str,M_str,S_str;
    /// <summary>
    /// Redraws the countdown while intime and switches to the finish panel once ToEnd reaches zero
    /// or below; it reschedules itself after one second in every state, so the loop keeps running
    /// after the pack finishes.
    /// </summary>
    void MyUpdate() {

       if (intime)
           {
               ToEnd = EndUnix- LocalDataCtrl.ins.NowUnix;
               
               if (ToEnd <= 0)
               {
               intime = false;
               InTimePanel.SetActive(false);
               NormalPanel.SetActive(false);
               finishPanel.SetActive(true);
               Myim.sprite = FinishBack;

               }
               else
               {
                    // Below one minute only the bare seconds are shown, so 45 shows "45";
                    // otherwise the text is h:mm:ss, with the hours part left out when it is zero.
                    if (ToEnd<60)
                     {
                      timeTxt.text = ToEnd.ToString();  
                     }
                    else
                    {
                    h = ToEnd/3600;
                     m = (ToEnd%3600)/60;

                   
     if (ToEnd>=60)
     {
         // This is the remainder after removing whole hours and minutes: for 3725, h = 1 and m =
         // 2, so 3725 % 3720 = 5. Because ToEnd is at least 60, the divisor is never zero, and the
         // leftover is always under 60 and so below the divisor.
         s = ToEnd%(h*3600+m*60);
     }
         
                   
                    if (h>0)
                    {
                    if (h<10)
                    {
                     h_str = "0"+h.ToString()+":";
                    }
                    else
                    {
                         h_str = h.ToString()+":";
                    }
                    
                    }
                    else
                    {
                        h_str = "";
                    }
                    if (m>0)
                    {
                   
                    if (m<10)
                    {
                        M_str ="0"+ m.ToString()+":";
                    }
                    else
                    {
                        M_str = m.ToString()+":";
                    }
                    }
                    else
                    {
                        // Minutes are always shown, so 3605 seconds formats as "01:00:05" and 125
                        // seconds as "02:05".
                        M_str = "00:";
                    }
                   
                    if (s<10)
                    {
                        S_str ="0"+s.ToString();
                    }
                    else
                    {
                        S_str=s.ToString();
                    }
                     timeTxt.text = h_str+M_str+S_str;
                    }

                    
                   
                    




                    // The instant-finish price is one unit per whole five minutes left, minus one,
                    // and never below 1: 3600 seconds gives 12 - 1 = 11, and 400 seconds gives 0,
                    // which is raised to 1.
                    price = (ToEnd/300)-1;
                    if (price<=0)
                    {
                        price= 1;
                    }

                    FinishPriceTxt.text = price.ToString();
               }
           }
        
        Invoke("MyUpdate",1);
    }


    /// <summary>
    /// Opens a pack through the menu pack opener with -1 in place of a slot index, then removes
    /// this slot object; this method does not touch the saved record.
    /// </summary>
    public void OpenRewardPack()
    {
        GuiManager.ins.MenuPackOpener.BuyPack(-1);
        Destroy(gameObject);
    }
}
