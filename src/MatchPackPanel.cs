/*
 * Tracks matches toward a reward pack, with the count kept in the MatchPack preference across
 * sessions. OnEnable reloads the count and works out the capacity, Progress adds to it and saves,
 * and Open, once full and if there is card room, opens a pack and resets to zero. When full, the
 * panel swaps to the full sprite and hides every object in AllElement.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchPackPanel : MonoBehaviour
{
    public Sprite Normalsp;
    public Sprite Fullsp;
    public Image Fill;
    public Image PanelIm;
    public Text CountTxt;
    int NowCount;
    public bool IsFull;

    public Animator MyAnim;

    public GameObject[] AllElement;

    AudioSource AS;
    /// <summary>
    /// Capacity is set only in OnEnable, so Progress and Open depend on the panel having been
    /// enabled.
    /// </summary>
    int MaxCount;

    private void Awake()
    {
        AS = GetComponent<AudioSource>();
    }
    private void OnEnable()
    {

        for(int a=0;a< AllElement.Length; a++)
        {
            AllElement[a].SetActive(true);
        }
            NowCount = PlayerPrefs.GetInt("MatchPack", 0);
        // Capacity is 30 plus twice the level, kept within 30 to 100: level 10 gives 50, and level
        // 40 gives 110, capped at 100.
        MaxCount = 30 + LocalDataCtrl.ins.Profile.level.GetInt() * 2;
        if (MaxCount > 100)
            MaxCount = 100;
        if (MaxCount <= 30)
            MaxCount = 30;
        if (NowCount != 0)
            Fill.fillAmount = (float)NowCount / MaxCount;
        else
            Fill.fillAmount = 0;

        if (NowCount >= MaxCount)
        {

            PanelIm.sprite = Fullsp;
            IsFull = true;
            AS.Play();
            for (int a = 0; a < AllElement.Length; a++)
            {
                AllElement[a].SetActive(false);
            }
            // Caps the shown count at capacity; the stored preference keeps any larger value.
            NowCount = MaxCount;
        }
        else
        {
            PanelIm.sprite = Normalsp;
            IsFull = false;
        }
        CountTxt.text = NowCount.ToString()+"/"+MaxCount.ToString();
    }

    public void Progress(int count)
    {
       

        // Once full, further progress is ignored until Open resets it.
        if (!IsFull)
        {
            NowCount += count;
            PlayerPrefs.SetInt("MatchPack", NowCount);
            if (NowCount >= MaxCount)
            {
                CountTxt.text = MaxCount.ToString()+"/"+MaxCount.ToString();
                IsFull = true;
                for (int a = 0; a < AllElement.Length; a++)
                {
                    AllElement[a].SetActive(false);
                }
                PanelIm.sprite = Fullsp;

            }
            else
            {
                CountTxt.text = NowCount.ToString() + "/" + MaxCount.ToString();
            }
        }
        if (NowCount != 0)
            Fill.fillAmount = (float)NowCount / MaxCount;
        else
            Fill.fillAmount = 0;
    }

    public void Open()
    {
        if (IsFull)
        {
            // Opens only if the card count plus three is below the limit: with a limit of 50, 46
            // cards opens (49 < 50) but 47 does not.
            if (LocalDataCtrl.ins.Profile.MyCards.Count + 3 < EncryptDecrypt.ins.CardCountLimit)
            {
                GuiManager.ins.MenuPackOpener.BuyPack(-1);

                PlayerPrefs.SetInt("MatchPack", 0);
                NowCount = 0;
                IsFull = false;
                CountTxt.text = NowCount.ToString() + "/" + MaxCount.ToString();
                Fill.fillAmount = 0;
                PanelIm.sprite = Normalsp;
                for (int a = 0; a < AllElement.Length; a++)
                {
                    AllElement[a].SetActive(true);
                }

            }
            else
            {
                // Otherwise shows an info message naming the card limit, and the panel stays full.
                GuiManager.ins.Msgctrl.InfoMsg("تعداد کارت بیش از " + EncryptDecrypt.ins.CardCountLimit.ToString(), "تعداد کارت های شما پس از باز کردن بسته بیش از حد مجاز است، لطفا کارت های خود را ارتقاء دهید ");

            }
        }
    }
}
