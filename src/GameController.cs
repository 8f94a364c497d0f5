/*
 * Keeps the two players' match scores and shows them in text fields. SetPoint adds points to the
 * real total at once and starts AddPointAnim, which shows two partial totals before the real one.
 * SetEndPoint copies the totals to the end-of-game fields, and SayPoint passes them to the
 * reporter. The class also sets frame rate, quality level, time scale and screen sleep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour
{
    public int turn = 0;
    public Sprite[] AllWrestler;
    public Sprite[] AllsoupportCard;
    public Sprite[] AllSupportDeckCard;
    public Sprite[] ExtraPowerSp;
    public Sprite[] AllLogoSp;
    public Sprite[] AllNationFlag;
    public Sprite[] AllPack;
    public int P1point;
    public int p2point;
    public Text P1PointTxt;
    public Text P2PointTxt;
    public Text P1EndPoinTxt;
    public Text P2EndPoinTxt;
    public WrestlerCard P1;
    public WrestlerCard P2;
    /// <summary>
    /// Awake sets this to the latest instance, with no check for an existing one.
    /// </summary>
    public static GameController ins;
    public bool WinLastGame;
    public RawImage[] AllBackGround;
    float ScreenFactor;
    public Animator P1PointAnim;
    public Animator P2PointAnim;
    public Animator AddedPointAnim;
    public Text AddedPoint;
    int addfactor;
    int p1defpoint, p2defpoint, counter;

    void Awake()
    {
        ins = this;
        Application.targetFrameRate = 60;
    }
    public void ChangeQuality(int id)
    {
        // Passing true also applies settings that are costly to switch, such as anti-aliasing.
        QualitySettings.SetQualityLevel(id, true);
    }
    private void OnEnable()
    {
        // Stops the device screen from dimming or sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        turn = 1;
        // Height over width, rounded to two places: 1920 by 1080 gives 1.78.
        ScreenFactor = (float)System.Math.Round((float)Screen.height / Screen.width, 2);
        Rect R = new Rect(0, 0, 1, ScreenFactor);
    }
  
    public void ChangeGameSpeed(float Speed)
    {
        Time.timeScale = Speed;
    }
    public void StartNewGame()
    {
        P1point = 0;
        p2point = 0;
        P1PointTxt.text = "0";
        P2PointTxt.text = "0";
        P1EndPoinTxt.text = "";
        P2EndPoinTxt.text = "";
    }
 
    public void ChangeTurn()
    {
        turn = 2;
    }
    /// <summary>
    /// Waits 2 s on the first step and 0.25 s on later ones. Steps 1 and 2 show the old total plus
    /// addfactor, and step 3 shows the real total. With an old total of 10 and 10 points added, the
    /// text reads 13, then 16, then 20.
    /// </summary>
    IEnumerator AddPointAnim(int player)
    {
        if (counter == 0)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }

        if (player == 1)
        {
            counter++;

            if (counter < 3)
            {
                p1defpoint += addfactor;
                P1PointTxt.text = p1defpoint.ToString();
                StartCoroutine(AddPointAnim(player));
            }
            else
            {
                P1PointTxt.text = P1point.ToString();

            }

        }
        else
        {
            counter++;

            if (counter < 3)
            {
                p2defpoint += addfactor;
                P2PointTxt.text = p2defpoint.ToString();
                StartCoroutine(AddPointAnim(player));
            }
            else
            {
                P2PointTxt.text = p2point.ToString();

            }
        }
    }
    public void SetPoint(int point, int player)
    {
        // Resets the step counter and the start values so the count-up begins from the old total.
        // addfactor uses integer division, so 10 points give steps of 3.
        counter = 0;
        AddedPoint.text = point.ToString();
        addfactor = point / 3;
        p1defpoint = P1point;
        p2defpoint = p2point;
        if (player == 1)
        {
            // The real total changes at once; only the displayed text lags behind.
            P1point += point;
            P1PointAnim.Play("Add", 0, 0);
            AddedPointAnim.Play("P1", 0, 0);
        }
        else
        {
            p2point += point;
            P2PointAnim.Play("Add", 0, 0);
            AddedPointAnim.Play("P2", 0, 0);
        }

        StartCoroutine(AddPointAnim(player));
    }
    void AddPoint()
    {


        P1PointTxt.text = P1point.ToString();
        P2PointTxt.text = p2point.ToString();

    }
    public void SayPoint()
    {
        // Does nothing while both scores are zero.
        if(P1point+p2point!=0)
        SquenceControler.ins.Reporter.SayPoint( P1point ,  p2point );
    }
    public void SetEndPoint()
    {
        P1EndPoinTxt.text = P1point.ToString();
        P2EndPoinTxt.text = p2point.ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
