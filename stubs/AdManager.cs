// A plain stand-in for the ad service: no network, it prints a line naming each ad shown.
using System;

public class AdManager
{
    public static AdManager Instance = new AdManager();
    static bool interstitialLoaded;

    public static void loadInterstitial()
    {
        interstitialLoaded = true;
    }

    // An interstitial shows only once one was loaded, and showing it uses it up
    public void showInterstitial()
    {
        if (interstitialLoaded)
        {
            interstitialLoaded = false;
            Console.WriteLine("ad interstitial");
        }
    }

    public void showBanner()
    {
        Console.WriteLine("ad banner");
    }
}
