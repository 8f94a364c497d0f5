/*
 * Shows one reward slot and grants it. SetData stores a type, an amount and a card id, and picks
 * the slot's sprites. Showme opens or closes a preview panel. ActiveReward arms the slot and shows
 * its panel with the active sprite. givereward then pays out once by type: coins, gems and energy
 * go to the server, and types of 3 or more add a wrestler card. After that, the slot is marked as
 * given.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;

public class GRewardElement : MonoBehaviour
{

    public Image RewardIm;
    public Sprite[] AllSp;
    public GameObject infopanel;
    private int typeId;
    private int count;
    private string cardid;
    public Text CurTxt;
    public Image Curim;
    private GardanShekanan gardanShekanan;
    public bool Gived;
    public Image myim;
    public Transform CreatPos;
    public Sprite GivedSp, activepanel, normalsp,Cardbacksp;
    private bool cardcreated;
    private WrestlerCard card;
    private Wrestler w;
    private Image InfoPanelIm;
    public bool IsForChallenge;
    private bool cangive;
    private void Awake()
    {
        myim = GetComponent<Image>();
        // Showme, ActiveReward and givereward use these two references, so they rely on
        // IsForChallenge being false.
        if (!IsForChallenge)
        {
            gardanShekanan = FindObjectOfType<GardanShekanan>();
            InfoPanelIm = infopanel.GetComponent<Image>();

        }
    }
    public void Showme()
    {
        // The preview is blocked while a card must be given or after the reward is taken; clicking
        // an open panel again just closes it.
        if (!gardanShekanan.mustgivecard && !Gived )
        {
            if (infopanel.activeSelf)
            {
                infopanel.SetActive(false);
                return;
            }
            gardanShekanan.hideallpanel();
            infopanel.SetActive(true);
            // Types 0 to 2 show an icon and the amount; any higher type shows a card instead.
            if (typeId < 3)
            {
                Curim.sprite = AllSp[typeId];
                CurTxt.text = count.ToString();
            }
            else
            {
                // cardcreated is shared with ActiveReward, so only one card is ever built per
                // slot, from whichever method runs first.
                if (!cardcreated)
                {
                    w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == cardid);
                    // For card rewards, count is used as a prefab index rather than an amount.
                    card = Instantiate(LocalDataCtrl.ins.cardmenu.CardsPrefab[count], CreatPos);

                    card.SetData(w);
                    cardcreated = true;
                }
            }

        }

    }

    void igivereward()
    {
        gardanShekanan.mustgivecard = false;
        Rewardgived();
    }
    public void Rewardgived()
    {
        Gived = true;
        myim.sprite = GivedSp;
        RewardIm.gameObject.SetActive(false);
    }
    public void Rewardnotgived()
    {
    }
    public void givereward()
    {
        // cangive is set only by ActiveReward and cleared here at once, so a second call pays
        // nothing.
        if (cangive)
        {
            cangive = false;
            if (typeId == 0)
            {
                GuiManager.ins.GamerDatapanel.AddCoinToServer(count);
            }
            else if (typeId == 1)
            {
                GuiManager.ins.GamerDatapanel.AddGemToServer(count);
            }
            else if (typeId == 2)
            {
                GuiManager.ins.GamerDatapanel.AddEnergyToServer(count);
            }
            else if (typeId >= 3)
            {
                w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == cardid);
                EncryptDecrypt.ins.AddCard(w, 0, -1);
            }
            // This runs for every reward type once the payout call has been made.
            EncryptDecrypt.ins.UpdateGardan(-1, 0);
            infopanel.SetActive(false);
            igivereward();
        }

    }

    public void ActiveReward()
    {
        cangive = true;
        InfoPanelIm.sprite = activepanel;
        gardanShekanan.hideallpanel();
        infopanel.SetActive(true);
        if (typeId < 3)
        {
            Curim.sprite = AllSp[typeId];
            CurTxt.text = count.ToString();
        }
        else
        {
            if (!cardcreated)
            {
                w = LocalDataCtrl.ins.AllWrestler.Find(a => a.Id == cardid);
                card = Instantiate(LocalDataCtrl.ins.CardsPrefabFA[count], CreatPos);

                card.SetData(w);
                cardcreated = true;
            }
        }
    }

    public void hide()
    {
        infopanel.SetActive(false);
    }
    public void SetData(GardanShekanan.RewardElement a)
    {
        typeId = a.TypeId;
        count = a.Count;
        cardid = a.CardId;
        // AllSp is indexed by TypeId even for card types, so it needs an entry for each type used.
        RewardIm.sprite = AllSp[a.TypeId];
        if (a.TypeId >= 3)
        {
            myim.sprite = Cardbacksp;
            return;
        }
        myim.sprite = normalsp;
    }

    public void Reset()
    {

    }
}
