/*
 * Shows a pack's currency count using the profile panel's ExchangeNum shortening.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackCurrencyPanel : MonoBehaviour
{
    public Text CountTxt;

    public void SetData(int count)
    {

        GuiManager.ins.GamerDatapanel.ExchangeNum(CountTxt,count);

    }
}
