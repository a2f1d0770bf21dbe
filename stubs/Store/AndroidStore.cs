// Stand-in for the Android in-app store that AndroidManager sells through, a plain service
// stand-in: no store is reachable here, so every purchase answers unpaid. Only a test's own call
// to SetPaidForTests makes it answer paid.
using UnityEngine;

public static class AndroidStore
{
    static bool paid;

    public static void SetPaidForTests(bool value) => paid = value;

    public static bool Buy(string productId)
    {
        Debug.Log("Store: " + productId + (paid ? " paid" : " unpaid"));
        return paid;
    }
}
