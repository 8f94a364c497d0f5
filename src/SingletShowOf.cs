/*
 * Shows a preview of one singlet by id, sets its price from a fixed table and handles buying it
 * with gems. ShowOf must run first, since it sets the ChoosenId and price that buyMe reads. It
 * also switches the three buttons between the owned and for-sale states, and BuySucces later sets
 * the owned state.
 */
using UnityEngine;

public class SingletShowOf : MonoBehaviour
{
    public Renderer Singlte1Mat;
    public Renderer Singlte2Mat;
    public Texture2D[] AllSinglte;
    public UnityEngine.UI.Text OldPrie,NowPrice;
    public GameObject PriceBtn,GemBtn,BuyedBtn;
    public int ChoosenId;
    public GameObject SucsesWindow;
    public SelectSinglet SelectSinglets;
    public int price;
    public GameObject ErrorWindow;



    public void buyMe()
    {
        // Only the local gem count is checked here; the purchase itself runs as the BuySinglet
        // coroutine on EncryptDecrypt with ChoosenId.
        if(LocalDataCtrl.ins.Profile.gem.GetInt()>=price)
        {
            EncryptDecrypt.ins.StartCoroutine("BuySinglet",ChoosenId);
        }
        else
            ErrorWindow.SetActive(true);
    }

    public void BuySucces()
    {
        PriceBtn.SetActive(false);
        GemBtn.SetActive(false);
        BuyedBtn.SetActive(true);
    }

    public void ShowOf(int id)
    {
        ChoosenId=id;
        if(LocalDataCtrl.ins.Profile.MySinglets.Exists((singlet)=>singlet.Id==id))
        {
            PriceBtn.SetActive(false);
            GemBtn.SetActive(false);
            BuyedBtn.SetActive(true);
        }
        else
        {
            // Price table: id 1 costs 100 (shown against 150), id 2 costs 250 (against 300), and
            // ids 3 and 4 cost 150 (against 200); any other id keeps the previous price.
            if(id==1)
            {
                OldPrie.text="150";
                price=100;
            }
            else if(id==2)
            {
                OldPrie.text="300";
                price=250;
            }
            else if(id==3)
            {
                OldPrie.text="200";
                price=150;
            }
            else if(id==4)
            {
                OldPrie.text="200";
                price=150;
            }
            PriceBtn.SetActive(false);
            GemBtn.SetActive(true);
            BuyedBtn.SetActive(false);
            NowPrice.text=price.ToString();
        }
        // AllSinglte holds two textures per id: id 3 uses indexes 4 and 5, so the array needs at
        // least 2*id entries.
        Singlte1Mat.material.mainTexture=AllSinglte[(id-1)*2];
        Singlte2Mat.material.mainTexture=AllSinglte[((id-1)*2)+1];
        this.gameObject.SetActive(true);
    }

    public void AddSprites()
    {
    }
}
