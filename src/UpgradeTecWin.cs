/*
 * Fills a technique upgrade dialog with the price, the name, and the current and next points and
 * levels (next level is Level + 1). It keeps the TecPanel passed to Show, so NowUpgrade can hand
 * the upgrade to that panel and close.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeTecWin : MonoBehaviour {
    public Text NameTxt, NextNameTxt, NowPointTxt, NextPointTxt, NowLevelTxt, NextLevelTxt, PriceTxt;
    public Tecnique Mydate;
    TecPanel Tecpanel;

    // Start is called before the first frame update
    void Start() {
        
    }
    public void Show(Tecnique Tec,int Price,TecPanel tp) {
        Tecpanel = tp;
        Mydate = Tec;
        PriceTxt.text = Price.ToString();
        NowPointTxt.text = Mydate.NowPoint.ToString();
        NextPointTxt.text = Mydate.NextPoint.ToString();
        NowLevelTxt.text = " سطح " + Mydate.Level.ToString();
        NextLevelTxt.text = " سطح " + (Mydate.Level+1).ToString();
        NameTxt.text = Mydate.Name;
        NextNameTxt.text = Mydate.Name;
        gameObject.SetActive(true);

    }

    public void NowUpgrade() {
        // Show must run first so Tecpanel is set.
        Tecpanel.UpgradeNow();
        gameObject.SetActive(false);
    }
}
