/*
 * Runs one exchange of a wrestling match. PrematchDelay copies both wrestlers from
 * squenceControler and calls PreAttack, which compares the stat chosen by targetWin and records
 * the outcome in p1win. When player 2 wins, the scene is mirrored and player 2's technique fires
 * on its own after 3 seconds through P2tec. When player 1 wins, the technique panel opens and the
 * player's choice arrives through tec. Both paths store TecPoint and schedule the referee cue,
 * EndMatch and AddPower. CameraBoomSound then shows the result, using p1win, IsFirstSinglet and
 * whichever technique was stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WrestlerController : MonoBehaviour
{
    public Animator Coach1Anim;
    public Animator Coach2Anim;
    /// <summary>
    /// Filled in PrematchDelay and read only by PreAttack's stat comparison.
    /// </summary>
    public Wrestler p1data, p2data;
    public TargetWin targetWin;
    public ReporterContrloer Reporter;
    public Animator MatchCamera;
    private AudioSource AS;
    private Animator anim;
    private Animator TecPointAnim;
    private GameController GC;
    /// <summary>
    /// p1win is set in PreAttack. It then picks the technique shown, the coach animations and the
    /// argument passed to ExtraPowerInit.
    /// </summary>
    public bool changed, p1win;
    public SquenceControler squenceControler;

    public AudioClip StartGameSfx, WinSfx, SupportUpSfx, CameraBoomSfx, EndMatchMusic;
    public AudioClip[] TecSfx;

    public Material P1Material, P2Material;

    public Material[] P1AccMaterial, P2AccMaterial;

    private void Awake()
    {
        GC = FindObjectOfType<GameController>();
        AS = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        // TecPointTxt must already be assigned when Awake runs, because its Animator is cached
        // here.
        TecPointAnim = TecPointTxt.GetComponent<Animator>();
    }

    public Material p1coach, p2coach;

    public Texture2D[] BodyTexture;
    public Texture2D[] AllSinglet_S1, AllSinglet_S2;

    public GameObject BoomPar;

    public Text TecPointTxt;

    public Button[] TecBtn;

    public Sprite TecBtnActive, TecBtnDeactive;

    public List<Tecnique> GrandTec = new List<Tecnique>();

    public Text P1RefreeTxt, P2RefreeTxt;

    public Matrefree matrefree;

    public Material SingletTemp;

    public ThingsCreator flashLightCreator;

    private void OnEnable()
    {
        
        Coach1Anim.Play("Idle", 0, 0);
        Coach2Anim.Play("Idle", 0, 0);

        BossReffreAnim.gameObject.SetActive(true);

        Coach1Anim.gameObject.SetActive(true);
        Coach2Anim.gameObject.SetActive(true);

        // Change turns the wrestlers to -90 degrees when player 2 wins, so this restores the
        // default facing each time the object is enabled.
        transform.eulerAngles = new Vector3(0,90,0);

        SetSingeletMat();

        MatchCamera.transform.localScale = new Vector3(1, 1, 1);
    }

    bool IsFirstSinglet;

    public Texture2D Coachred,coachblue;

    public void SetSingeletMat()
    {


        // Cached because CameraBoomSound also reads it to choose which referee win animation to
        // play. SelectedId indexes the singlet array for the active set.
        IsFirstSinglet = EncryptDecrypt.ins.SingletShowof.SelectSinglets.IsFirstSinglet;

        if (IsFirstSinglet)
        {
            // With the first singlet set, player 1 wears the selected singlet, the opponent gets
            // body texture 1, and the red coach goes to player 1. The other branch uses body
            // texture 0 and swaps the coach colours.
            P1Material.mainTexture = AllSinglet_S1[EncryptDecrypt.ins.SingletShowof.SelectSinglets.SelectedId];
            P2Material.mainTexture = BodyTexture[1];

            p1coach.mainTexture = Coachred;
            p2coach.mainTexture = coachblue;
        }

        else
        {
            P2Material.mainTexture = BodyTexture[0];
            P1Material.mainTexture = AllSinglet_S2[EncryptDecrypt.ins.SingletShowof.SelectSinglets.SelectedId];

            p1coach.mainTexture = coachblue;
            p2coach.mainTexture = Coachred;
        }
    }
    void PrematchDelay()
    {
        

        p1data = squenceControler.p1;
        p2data = squenceControler.p2;

        PreAttack();


    }
    void PreAttack()
    {
        MatchCamera.Play("ShowMatch");

        Reporter.StartMatch();
        // The comparisons are strict, so a tie goes to player 1. For example, TEC 5 against 5
        // leads to P1Win. If MatchTarget matches none of the four values, no branch runs and p1win
        // keeps its previous value.
        if (targetWin.MatchTarget == TargetWin.MatchT.TEC)
        {
            if (p1data.TEC < p2data.TEC)
            {
                p1win = false;
                // Change scales MatchCamera itself, while p2Win scales its parent. Because they
                // touch different transforms, the branches can call them in either order.
                Change();
                // The opponent's technique starts automatically 3 seconds later. A player 1 win
                // instead opens the technique panel at 3.5 seconds so the player can choose.
                Invoke("P2ReadyToTec", 3f);
                p2Win();
            }
            else
            {

                p1win = true;
                P1Win();
            }
        }
        else if (targetWin.MatchTarget == TargetWin.MatchT.SPD)
        {
            if (p1data.SPD < p2data.SPD)
            {
                p1win = false;
                Invoke("P2ReadyToTec", 3f);
                Change();
                p2Win();
            }
            else
            {
                p1win = true;
                P1Win();
            }
        }
        else if (targetWin.MatchTarget == TargetWin.MatchT.STA)
        {
            if (p1data.STA < p2data.STA)
            {
                p1win = false;
                Invoke("P2ReadyToTec", 3f);
                p2Win();
                Change();
            }
            else
            {
                p1win = true;
                P1Win();
            }
        }
        else if (targetWin.MatchTarget == TargetWin.MatchT.GEN)
        {
            if (p1data.GEN < p2data.GEN)
            {
                Change();
                p1win = false;
                p2Win();
                Invoke("P2ReadyToTec", 3f);
            }
            else
            {
                p1win = true;
                P1Win();
            }
        }

        anim.Play("Idle", 0, 0);
    }

    void P1Win()
    {
        
        squenceControler.PrematchCardRoot1.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        squenceControler.PrematchCardRoot2.transform.localScale = new Vector3(.8f, .8f,1);
        // Mirrors the camera rig's parent for a player 1 win, and p2Win resets it to 1. The card
        // roots are scaled so the winner's card is larger, at 1.2 against 0.8.
        MatchCamera.transform.parent.transform.localScale = new Vector3(-1, 1, 1);

        Invoke("hideTowDeck", 3f);

        squenceControler.Invoke("EnableTecPanel", 3.5f);
        squenceControler.PrematchCardP1.WinReasenPanel.SetActive(true);

        // The better-card help is shown only in the first match of a training session.
        if (SquenceControler.ins.IsTrainMatch)
        {
            if (squenceControler.matchCount == 0)
            {
                OnBoarding.Ins.ShowBetterCardHelp();
            }
        }
    }
    void p2Win()
    {
        squenceControler.PrematchCardRoot2.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        squenceControler.PrematchCardRoot1.transform.localScale = new Vector3(.8f, .8f,1);
        MatchCamera.transform.parent.transform.localScale = new Vector3(1, 1, 1);
        Invoke("hideTowDeck", 3f);

        squenceControler.PrematchCardP2.WinReasenPanel.SetActive(true);
    }
    void hideTowDeck()
    {
        squenceControler.P1TDAnim.Play("To Me Back");
        squenceControler.P2TDAnim.Play("To Me Back");
    }


    void P2ReadyToTec()
    {
        P2tec();
    }

    /// <summary>
    /// Index into the opponent's technique list. Each P2tec call uses the current entry and then
    /// advances, so the opponent plays its techniques in list order. Reset rewinds it to 0.
    /// </summary>
    int AwayTecIndex = 0;
    Tecnique Awaytec;
    public int TecPoint;

    public void P2tec()
    {


               
        AS.PlayOneShot(EndMatchMusic);
        {
            // Exhibition and GardanShekanan modes draw from the opponent profile's own technique
            // list. Every other mode draws from GrandTec.
            if(GuiManager.ins.gameMode == GuiManager.GameMode.Exibition || GuiManager.ins.gameMode == GuiManager.GameMode.GardanShekanan)
            {
                Awaytec = squenceControler.OpponentProfile.Profile.MyTec[AwayTecIndex];
                

            }
            else
            {
                Awaytec = GrandTec[AwayTecIndex];
            }
            

            AwayTecIndex++;
        }

       
        // Each Id from Tec0 to Tec5 selects a matching index into AllP2BoomparPos, an Animator
        // state named by its digit, and a camera state with the Id's name. The referee delay
        // differs per technique. Only Tec0 to Tec2 have a reporter line. An Id outside this set
        // plays nothing but still sets TecPoint.
        if (Awaytec.Id == "Tec0")
        {
            BoomPar.transform.position = AllP2BoomparPos[0].transform.position;
            anim.Play("0", 0, 0);
            Reporter.SayTecName(0);
            MatchCamera.Play(Awaytec.Id, 0, 0);

            matrefree.Invoke("pretec", 1f);
        }
        else if (Awaytec.Id == "Tec1")
        {
            BoomPar.transform.position = AllP2BoomparPos[1].transform.position;
            anim.Play("1", 0, 0);
            Reporter.SayTecName(1);
            MatchCamera.Play(Awaytec.Id, 0, 0);

            matrefree.Invoke("pretec", 1f);
        }
        else if (Awaytec.Id == "Tec2")
        {
            BoomPar.transform.position = AllP2BoomparPos[2].transform.position;
            anim.Play("2", 0, 0);
            Reporter.SayTecName(2);
            MatchCamera.Play(Awaytec.Id, 0, 0);

            matrefree.Invoke("pretec", 1.5f);
        }
        else if (Awaytec.Id == "Tec3")
        {
            BoomPar.transform.position = AllP2BoomparPos[3].transform.position;
            anim.Play("3", 0, 0);
           
            MatchCamera.Play(Awaytec.Id, 0, 0);

           

            matrefree.Invoke("pretec", 3f);
        }
        else if (Awaytec.Id == "Tec4")
        {
            BoomPar.transform.position = AllP2BoomparPos[4].transform.position;
            anim.Play("4", 0, 0);
            MatchCamera.Play(Awaytec.Id, 0, 0);

           

            matrefree.Invoke("pretec", 2.5f);
        }
        else if (Awaytec.Id == "Tec5")
        {
            BoomPar.transform.position = AllP2BoomparPos[5].transform.position;
            anim.Play("5", 0, 0);
            MatchCamera.Play(Awaytec.Id, 0, 0);

            matrefree.Invoke("pretec", 3f);
        }

        // Kept for CameraBoomSound, which writes it to both referee texts and the technique
        // caption.
        TecPoint = Awaytec.Point;
        
        squenceControler.TecPanel.SetActive(false);
        // EndMatch is scheduled at 4 seconds in every case. AddPower follows at 7 seconds, but
        // only while matchCount is 0 or 1.
        if (squenceControler.matchCount < 2)
        {
            Invoke("AddPower", 7f);
        }
            squenceControler.Invoke("EndMatch", 4f);

        
    }

    void Change()
    {
        MatchCamera.transform.localScale = new Vector3(-1, 1, 1);

        squenceControler.ChangeBodyMaterial();
       
        SingletTemp.mainTexture = P1Material.mainTexture;
        P1Material.mainTexture = P2Material.mainTexture;
        P2Material.mainTexture = SingletTemp.mainTexture;



        transform.eulerAngles = new Vector3(0, -90, 0);
    }
    public Animator BossReffreAnim;

    public Transform[] AllP1BoomparPos, AllP2BoomparPos;


    Tecnique tecnique;
    /// <summary>
    /// Receives the pressed technique button. On a player 1 win the button is greyed out and
    /// disabled, so each technique is used once until Reset re-enables it. Otherwise the points are
    /// added to GC.p2point. The Id branches mirror P2tec but use AllP1BoomparPos.
    /// </summary>
    public void tec(TecBtn T)
    {
        // Stored so that CameraBoomSound can show the name and level of player 1's technique.
        tecnique = T.Mytec;

        AS.PlayOneShot(EndMatchMusic);

        TecPoint = T.mypoint;


        if (p1win == true)
        {


            T.GetComponent<Image>().sprite = TecBtnDeactive;
            T.GetComponent<Button>().enabled = false;

        }
        else
        {
            GC.p2point += TecPoint;
        }


        if (T.Mytec.Id == "Tec0")
        {

            BoomPar.transform.position = AllP1BoomparPos[0].transform.position;
            anim.Play("0", 0, 0);
            Reporter.SayTecName(0);
            MatchCamera.Play(T.Mytec.Id, 0, 0);

            matrefree.Invoke("pretec", 1f);
        }
        else if (T.Mytec.Id == "Tec1")
        {

            BoomPar.transform.position = AllP1BoomparPos[1].transform.position;
            anim.Play("1", 0, 0);
            Reporter.SayTecName(1);
            MatchCamera.Play(T.Mytec.Id, 0, 0);

            matrefree.Invoke("pretec", 1f);
        }
        else if (T.Mytec.Id == "Tec2")
        {

            BoomPar.transform.position = AllP1BoomparPos[2].transform.position;

            anim.Play("2", 0, 0);
            Reporter.SayTecName(2);
            MatchCamera.Play(T.Mytec.Id, 0, 0);

            matrefree.Invoke("pretec", 1.5f);
        }
        else if (T.Mytec.Id == "Tec3")
        {
            BoomPar.transform.position = AllP1BoomparPos[3].transform.position; 
            anim.Play("3", 0, 0);
            
            MatchCamera.Play(T.Mytec.Id, 0, 0);

            matrefree.Invoke("pretec", 3f);

        }
        else if (T.Mytec.Id == "Tec4")
        {
            BoomPar.transform.position = AllP1BoomparPos[4].transform.position;
            anim.Play("4", 0, 0);

            MatchCamera.Play(T.Mytec.Id, 0, 0);

            matrefree.Invoke("pretec", 2f);
        }
        else if (T.Mytec.Id == "Tec5")
        {
            BoomPar.transform.position = AllP1BoomparPos[5].transform.position;
            anim.Play("5", 0, 0);
            
            MatchCamera.Play(T.Mytec.Id, 0, 0);

            matrefree.Invoke("pretec", 3f);
        }

        squenceControler.TecPanel.SetActive(false);
        if (squenceControler.matchCount < 2)
        {
            Invoke("AddPower", 7f);
        }
            squenceControler.Invoke("EndMatch", 4f);

        // During a training session, one analytics event is logged for each of the first three
        // matches. Only the first match also schedules the power-up help.
        if (squenceControler.IsTrainMatch)
        {

            if (squenceControler.matchCount == 0)
            {
                OnBoarding.Ins.Invoke("ShowUpPowerHelp", 3f);
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OnBoarding:FirstTecOk");
            }

            else if (squenceControler.matchCount == 1)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OnBoarding:SecondTecOk");
            }
            else if (squenceControler.matchCount == 2)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OnBoarding:thirdTecOk");
            }
        }

    }



    /// <summary>
    /// Shows BoomPar for 5 seconds, ends the reporter and referee sequences, and writes TecPoint to
    /// both referee texts.
    /// </summary>
    public void CameraBoomSound()
    {
        BoomPar.SetActive(true);

        Reporter.EndMatch();
        Invoke("DeactiveBoomPar", 5f);
        matrefree.EndGame();
        P1RefreeTxt.text = TecPoint.ToString();
        P2RefreeTxt.text = TecPoint.ToString();


        // The referee animation depends on both p1win and IsFirstSinglet. When player 1 wins with
        // the first singlet set, "P1Win" plays; with the second set, "P2Win" plays. When player 2
        // wins, the two are reversed.
        if (p1win == true)
        {
            Coach1Anim.Play("Win", 0, 0);
            Coach2Anim.Play("Lose", 0, 0);

            


            if (IsFirstSinglet)
            {
                BossReffreAnim.Play("P1Win", 0, 0);

            }
            else
            {
                BossReffreAnim.Play("P2Win", 0, 0);

            }



            // Builds a three-line caption from the winner's technique. For example, in English a
            // technique named Alpha at level 2 worth 3 points gives "Alpha", " lvl 2" and "3
            // Points ". Other languages use the localized words in the same layout.
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
            {
                TecPointTxt.text = tecnique.Name + "\n lvl " + tecnique.Level + "\n" + TecPoint + " Points ";
            }
            else
            {
                TecPointTxt.text = tecnique.Name + "\n سطح " + tecnique.Level + "\n" + TecPoint + " امتیازی ";
            }
           
        }
        else
        {
            Coach1Anim.Play("Lose", 0, 0);
            Coach2Anim.Play("Win", 0, 0);

            if (IsFirstSinglet)
            {
                BossReffreAnim.Play("P2Win", 0, 0);

            }
            else
            {
                BossReffreAnim.Play("P1Win", 0, 0);

            }


            // Uses Awaytec, the technique last chosen by P2tec, because player 1's tecnique is not
            // set on this path.
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
            {
                TecPointTxt.text = Awaytec.Name + "\n lvl " + Awaytec.Level + "\n" + TecPoint + " Points ";
            }
            else
            {
                TecPointTxt.text = Awaytec.Name + "\n سطح " + Awaytec.Level + "\n" + TecPoint + " امتیازی ";
            }
        }

        TecPointAnim.Play("Go", 0, 0);
    }
    void DeactiveBoomPar()
    {
        BoomPar.SetActive(false);
    }
    void AddPower()
    {      
        // The match outcome tells the deck which side receives the extra power.
        squenceControler.mydeck.ExtraPowerInit(p1win);
    }


    /// <summary>
    /// Prepares for the next match: rewinds the opponent's technique order and re-enables the
    /// technique buttons. Only the first three buttons are touched, so TecBtn needs at least three
    /// entries. The coaches and boss referee are hidden here, and OnEnable shows them again.
    /// </summary>
    public void Reset()
    {

        AwayTecIndex = 0;

        for (int a = 0; a < 3; a++)
        {
            TecBtn[a].image.sprite = TecBtnActive;
            TecBtn[a].enabled = true;
        }


        Coach1Anim.gameObject.SetActive(false);
        Coach2Anim.gameObject.SetActive(false);

        BossReffreAnim.gameObject.SetActive(false);
    }


}
