// Stand-in for the Unibill purchase service, not Unibill itself: a billing service that is not
// here. Every purchase answers unpaid and credits nothing.
using UnityEngine;

public static class Unibiller
{
    /// <summary>Asks for a purchase of the product; the stand-in answers that it was not paid.</summary>
    public static void initiatePurchase(string purchasableId, string developerPayload)
    {
        Debug.Log("Unibill stand-in: purchase of " + purchasableId + " was not paid");
    }
}
