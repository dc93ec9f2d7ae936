// Stand-in for the Unibill billing service (not rebuilt): every purchase asked is answered unpaid, for that id,
// on a later frame, as a store's dialog would answer.
public static class Unibiller
{
    public static event System.Action<bool, string> onPurchaseAnswered;

    public static void initiatePurchase(string id, string developerPayload)
    {
        UnityEngine.Debug.Log("Unibiller: purchase of " + id + " asked");
        UnityEngine.Engine.Later(() =>
        {
            if (onPurchaseAnswered != null) onPurchaseAnswered(false, id);
        });
    }
}
