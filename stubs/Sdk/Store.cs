// Stand-in for the app store's in-app billing (Cafe Bazaar / Myket): a purchase is shown on the device and
// answers UNPAID. Only a test's own call to AnswerPaid(true) makes it answer paid; a paid purchase gives a
// receipt token, kept until the game consumes it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Store
{
    static bool answerPaid;
    static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();

    /// <summary>For tests only: whether purchases from now on are paid.</summary>
    public static void AnswerPaid(bool paid) => answerPaid = paid;

    /// <summary>Buys a product; the answer is the receipt token of a paid purchase, else null.</summary>
    public static string Purchase(string sku)
    {
        if (!answerPaid)
        {
            Device.Show("store", "purchase of " + sku + ": not paid");
            return null;
        }
        string token = Guid.NewGuid().ToString("N");
        receipts[token] = sku;
        Device.Show("store", "purchase of " + sku + ": paid");
        return token;
    }

    /// <summary>Uses up the receipt of a paid purchase of sku; false when there is none.</summary>
    public static bool Consume(string sku, string token)
    {
        if (token == null || !receipts.TryGetValue(token, out string bought) || bought != sku) return false;
        receipts.Remove(token);
        return true;
    }
}
