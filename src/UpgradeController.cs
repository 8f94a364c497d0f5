/*
 * Runs the screen that trains or combines a wrestler card by feeding it the cards in
 * SelectedWrestlers. SetCardData shows the target card and calls calculateInc, which sums the fed
 * cards' stats and saves them onto the stored card at once. An Invoke chain of AddaCard and
 * PlayRootAnim then animates the fed cards one by one. After the last card the price is charged,
 * the fed cards are deleted and the end effects shown. SaveChange returns to the card menu with
 * the upgraded wrestler selected. These steps share cardsLeft, fedCard and upgradedWrestler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour
{
    public Animator RootAnim;
    public Transform[] pos;
    public Transform CreatRoot;
    WrestlerCard selectedCard;
    public Wrestler SelectedWrestler;
    public Transform CombineRoot1,CombineRoot2;
    public bool isCombine;
    public GameObject TouchScreenBtn,StarLight;
    public  int  IncTec, IncSPD, IncSTA, IncGEN,  IncTec2, IncSPD2, IncSTA2, IncGEN2;
    public AudioClip AddSfx,EndSfx;
    AudioSource AS;
    public MyCardsMenu CardMenu;
    public GameObject TrainEndObj;
    [HideInInspector]
    public List<Wrestler> SelectedWrestlers = new List<Wrestler>();

    public static UpgradeController ins;
    int posIndex;
    WrestlerCard fedCard;
    int cardsLeft;
    float incfact;
    Wrestler upgradedWrestler = new Wrestler();
    public Text TecTxt,SpdTxt,StaTxt,GenTxt,ExtraTecTxt, ExtraSpdTxt, ExtraStaTxt,ExtragenTxt;
    public GameObject DataPanel;
    Wrestler w;
    Wrestler deletedcard;

    public void SetCardData(Wrestler W) {
        Debug.Log("SetCardData uc");
        RootAnim.Play("Normal");
        // Removes the previously shown card so only one sits under CreatRoot's first child.
        if (CreatRoot.GetChild(0).childCount > 0) {
            Destroy(CreatRoot.GetChild(0).GetChild(0).gameObject);
        }
        // The card prefab is chosen by indexing CardsPrefab with the wrestler's Level.
        selectedCard = Instantiate(CardMenu.CardsPrefab[SelectedWrestler.Level], CreatRoot.GetChild(0));
        StarLight.SetActive(false);
        selectedCard.SetData(SelectedWrestler);
        // cardsLeft counts the cards still to animate; AddaCard decrements it before indexing, so cards
        // play from last to first.
        cardsLeft = SelectedWrestlers.Count;
        calculateInc();
    }
    private void Start() {
        AS = GetComponent<AudioSource>();
        
    }

    void Awake() {
        ins = this;
    }

    void AddCombineCard() {
       

    }

    /// <summary>
    /// Clears the first set of increments and hides the end button and data panel each time the
    /// screen opens.
    /// </summary>
    void OnEnable() {
        IncTec = 0;
        IncGEN = 0;
        IncSTA = 0;
        IncSPD = 0;
        TouchScreenBtn.SetActive(false);
        DataPanel.SetActive(false);
    }
    void calculateInc() {
        IncTec = 0;
        IncSPD = 0;
        IncSTA = 0;
        IncGEN = 0;
        // Combining adds stats unscaled; training scales them by the coach's Coach_Train value.
        if (isCombine) {
            incfact = 1;
        }
        else {
            incfact = LocalDataCtrl.ins.Profile.Coach.Coach_Train;
        }
        // Each card's stat is rounded before summing, e.g. factor 1.2 with TEC 3 and 4 gives 4 + 5
        // = 9, not a rounded 8.4 = 8.
        for (int i = 0; i < SelectedWrestlers.Count; i++) {
            IncTec += Mathf.RoundToInt(SelectedWrestlers[i].TEC * incfact);
            IncSPD += Mathf.RoundToInt(SelectedWrestlers[i].SPD * incfact);
            IncSTA += Mathf.RoundToInt(SelectedWrestlers[i].STA * incfact);
            IncGEN += Mathf.RoundToInt(SelectedWrestlers[i].GEN * incfact);
        }
        // The stored card is found by GenId. The gains are saved before any animation plays.
        upgradedWrestler = LocalDataCtrl.ins.Profile.MyCards.Find((Wrestler a) => a.GenId == selectedCard.mydata.GenId);
        upgradedWrestler.TEC += IncTec;
        upgradedWrestler.SPD += IncSPD;
        upgradedWrestler.STA += IncSTA;
        upgradedWrestler.GEN += IncGEN;
        // UpgradeC grows by the number of cards fed in.
        upgradedWrestler.UpgradeC += SelectedWrestlers.Count;

        EncryptDecrypt.ins.UpdateCard(upgradedWrestler);
        // Starts the AddaCard and PlayRootAnim chain that alternates every 0.2 and 0.3 seconds
        // until cardsLeft reaches zero.
        Invoke("AddaCard", 1);
        
    }

    public void DelectCards() {
        if (isCombine) {
            
            // Combining removes only the entries whose GenId matches the first selected card;
            // RemoveAll drops every entry sharing that GenId.
            LocalDataCtrl.ins.Profile.MyCards.RemoveAll((Wrestler a)=>a.GenId == SelectedWrestlers[0].GenId);
            EncryptDecrypt.ins.DeleteCard(SelectedWrestlers[0], 0, 0);
        }
        else {
            for (var i = 0; i < SelectedWrestlers.Count; i++) {
                LocalDataCtrl.ins.Profile.MyCards.RemoveAll((Wrestler a) => a.GenId == SelectedWrestlers[i].GenId);
            }
            EncryptDecrypt.ins.DeleteTrainCards();
        }
    }
    void PlayRootAnim() {
        // fedCard holds just the card made by the preceding AddaCard, which relies on the two
        // methods strictly alternating.
        Destroy(fedCard.gameObject);
        RootAnim.Play("Upgrade",0,0);
        AS.PlayOneShot(AddSfx);
        // After the last card the training price is charged once as a negative coin grant, the fed
        // cards are deleted and the end effects are shown.
        if (cardsLeft > 0) {
            
            Invoke("AddaCard", .3f);
        }
        else {
            GuiManager.ins.GamerDatapanel.AddCoinToServer(MyCardsMenu.ins.trainPanel.price * -1);
            DelectCards();
            TrainEndObj.SetActive(true);
            RootAnim.Play("Last", 0, 0);
            StarLight.SetActive(true);
            // ShowTouchScreen runs two seconds later, hiding TrainEndObj and showing the continue
            // button.
            Invoke("ShowTouchScreen", 2);
            AS.PlayOneShot(EndSfx);
            DataPanel.SetActive(true);
        }
    }

    void AddaCard() {
        cardsLeft = cardsLeft - 1;
        // Slots are picked at random, so several cards can fly from the same slot; each slot needs
        // an Animator with a Go state.
        posIndex = Random.Range(0, pos.Length);
        fedCard = Instantiate(CardMenu.CardsPrefab[SelectedWrestlers[cardsLeft].Level], pos[posIndex]);
        fedCard.TrainCard = true;
        fedCard.SetData(SelectedWrestlers[cardsLeft]);
        pos[posIndex].GetComponent<Animator>().Play("Go",0,0);
        Invoke("PlayRootAnim", .2f);
    }

    void ShowTouchScreen() {
        TrainEndObj.SetActive(false);
        TouchScreenBtn.SetActive(true);
    }

    public void SaveChange() {
        Debug.Log("SaveChange");
        // Onboarding level 4 marks the training help done; level 5 goes on to the coach step after
        // the card menu is reopened.
        if (PlayerPrefs.GetInt("OnBoardingLevel", 0) == 4) {
            OnBoarding.Ins.TrainHelpCompelet();
        }
        MyCardsMenu.ins.MustGiveFromFirst = true;
        GuiManager.ins.PreMatchWin.MustGiveFromFirst = true;
        MyCardsMenu.ins.gameObject.SetActive(true);
        // Reopens the card menu with the wrestler upgraded by calculateInc selected, then closes
        // this screen.
        MyCardsMenu.ins.SelectCard(upgradedWrestler);
        if (PlayerPrefs.GetInt("OnBoardingLevel", 0) == 5) {
            OnBoarding.Ins.ShowCoach();
        }
        gameObject.SetActive(false);
    }






}
