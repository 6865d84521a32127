/*
 * On start, if an interstitial handler exists, registers ShowInterstitial as its show callback and
 * bumps its action counter.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class InterstitialController : MonoBehaviour
{
    void Start()
    {
        if (Ads.InterstitialHandler != null)
        {
            Ads.InterstitialHandler.OnShowInterstitial = ShowInterstitial;
            Ads.InterstitialHandler.IncreaseActionsCounter();
        }
    }

    public void ShowInterstitial()
    {
        Advertisement.Show();
    }
}
