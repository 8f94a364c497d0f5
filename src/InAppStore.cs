using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// In-app purchases through the app store: a paid purchase is granted (the offer on show, or the gems or
/// energy its SKU names) and reported to OfferManager; an unpaid one only tells the player.
/// </summary>
public class InAppStore : MonoBehaviour
{
    public static InAppStore ins;
    readonly Dictionary<string, string> receipts = new Dictionary<string, string>();

    void Awake()
    {
        ins = this;
    }

    public void purchaseProduct(string sku)
    {
        string token = Store.Purchase(sku);
        if (token == null)
        {
            GuiManager.ins.Msgctrl.InfoMsg("خرید انجام نشد", "پرداخت انجام نشد و چیزی از حساب شما کم نشد.");
            return;
        }
        receipts[sku] = token;
        int gem = 0, coin = 0, energy = 0;
        OfferManager om = OfferManager.ins;
        SpecialOffer offer = new[] { om.MenuSpecialOffer, om.MenuCardOffer, om.DailyDiscountOffer, om.ShopSpecialOffer, om.ShopCardOffer }
            .FirstOrDefault(o => o != null && o.mySku == sku);
        Match named = Regex.Match(sku, @"^(GEM|ENG)(\d+)$");
        if (offer != null)
        {
            gem = offer.Gem;
            coin = offer.Coin;
            energy = offer.energy;
        }
        else if (named.Success && named.Groups[1].Value == "GEM")
        {
            gem = int.Parse(named.Groups[2].Value);
        }
        else if (named.Success)
        {
            energy = int.Parse(named.Groups[2].Value);
        }
        EncryptDecrypt.ins.BuySpecailOffer(gem, coin, energy, sku);
        if (sku == "CardOffer")
        {
            om.CardOfferBuyed();
        }
        om.BuySuccesfull(sku);
    }

    /// <summary>The store's receipt for a paid, not yet granted purchase of sku, used up; null when there is none.</summary>
    public string TakeReceipt(string sku)
    {
        string token;
        if (!receipts.TryGetValue(sku, out token))
        {
            return null;
        }
        receipts.Remove(sku);
        return Store.Consume(sku, token) ? token : null;
    }
}
