// Stand-ins for the analytics, ad and billing plug-ins. They print what they would send; the billing
// stand-in never completes a purchase and credits nothing.
using UnityEngine;

public class Analytics
{
    public static Analytics gua = new Analytics();
    public void sendEventHit(string category, string action, string label, int value) =>
        Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
}

public class AdsHandler
{
    public static AdsHandler Instance = new AdsHandler();
    public void LoadAd() => Debug.Log("Ad requested");
}

public static class Unibiller
{
    public static void initiatePurchase(string productId, string payload) => Debug.Log("Purchase " + productId + ": not paid");
}

// The loading-screen ad script; GameManager only holds it.
public class AdmobLoadingScreen : MonoBehaviour { }
