using UnityEngine;

/// <summary>
/// Opens the game's pages on the market it was installed from.
/// </summary>
public class IntentCtrl : MonoBehaviour
{
    public static IntentCtrl ins;

    void Awake()
    {
        ins = this;
    }

    /// <summary>
    /// The rating: the game's page on the player's market (the addresses msgctrl.UpdateGame opens).
    /// </summary>
    public void Like()
    {
        if (EncryptDecrypt.ins.NowMarket == EncryptDecrypt.market.bazzar)
            Application.OpenURL("https://cafebazaar.ir/app/com.draroren.Wrestling2019");
        else
            Application.OpenURL("https://myket.ir/app/com.draroren.Wrestling2019");
    }
}
