/*
 * Fills one leaderboard row from the values handed to SetData. The row of the local player,
 * matched by profile id, is drawn in yellow. Other rows use a green rank and white text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : MonoBehaviour
{
    public Text NameTxt;
    public Text PointTxt;
    public Text RankTxt;
    public Text CoinTxt;
    public Text CardCountTxt;
    public Image LogoIM;
    public Image RewardCard;
    public Sprite[] AllRewardCardsp;
    public GameObject RewardPanel;
    // Start is called before the first frame update
    void Start()
    {
           
    }
    /// <summary>
    /// cardLevel indexes AllRewardCardsp and logoid indexes GameController.ins.AllLogoSp, so both
    /// must be valid indices into those arrays.
    /// </summary>
    public void SetData(int id, string name, int logoid, int point, int Rank, int CoinCount, int cardLevel, int CardCount)
    {
        CoinTxt.text = CoinCount.ToString();
        RewardCard.sprite = AllRewardCardsp[cardLevel];
        // For example, a CardCount of 5 is shown as "x5".
        CardCountTxt.text = "x" + CardCount.ToString();
        // Only the rank, point and name colors change. The coin and card-count texts keep their
        // colors.
        if (LocalDataCtrl.ins.Profile.id.GetInt() == id)
        {
            RankTxt.color = Color.yellow;
            PointTxt.color = Color.yellow;
            NameTxt.color = Color.yellow;
        }
        else
        {
            RankTxt.color = Color.green;
            PointTxt.color = Color.white;
            NameTxt.color = Color.white;
        }
        NameTxt.text = " " + name;
        // For example, a Rank of 3 is shown as ".3".
        RankTxt.text = "."+ Rank.ToString();
        PointTxt.text = point.ToString();
        LogoIM.sprite = GameController.ins.AllLogoSp[logoid];
    }
}
