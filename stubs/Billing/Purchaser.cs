// Stand-in for the app store's billing service. It answers unpaid: a purchase fails and a restore
// finds nothing. Only a test's own call to AnswerPaid makes it answer paid, and then a purchase
// raises Purchased with the product's id.
using System;
using UnityEngine;

public class Purchaser
{
    bool paid;
    public event Action<string> Purchased;

    public void AnswerPaid() => paid = true;

    public string GetPrice(string productId) => "N/A";

    public void BuyProductID(string productId)
    {
        if (!paid)
        {
            Debug.Log("Purchase of " + productId + " failed: not paid");
            return;
        }
        Purchased?.Invoke(productId);
    }

    public void RestorePurchases() => Debug.Log("Restore purchases: nothing to restore");
}
