/*
 * Gates the start of the game on privacy policy consent. If consent is already stored, the advert,
 * ads and loading objects are enabled and the Menu scene loads after one second. Otherwise the
 * policy window appears after half a second. The agree button then stores consent, raises
 * OnPrivacyWasAccepted and follows the same loading path.
 */
using UnityEngine;
using Assets.Scripts;

public class PolicyController : MonoBehaviour {

	public GameObject PolicyWindow,PolicyMessage;
    public GameObject Adverts;
    public GameObject Analytics;
    public GameObject UnityAdsObject;
    public GameObject Loading;
    public string PrivacyPolicyLink;

    public delegate void PrivacyWasAcceptedDelegate();
    public event PrivacyWasAcceptedDelegate OnPrivacyWasAccepted;

    
    // Use this for initialization
    void Start ()
    {
        if (PlayerInfoPrefs.HasPlayerAgreedToPolicy)
        {
            Adverts.SetActive(true);
            UnityAdsObject.SetActive(true);
            Loading.SetActive(true);
            // Invoke finds LoadMenu by its name string, so renaming the method silently breaks the
            // delayed load.
            Invoke("LoadMenu", 1);
        }
        else
        {
            Invoke("ShowPolicyWindow", 0.5f);
        }
    }

    public void LoadMenu()
    {
        Application.LoadLevel("Menu");
    }

    public void ShowPolicyWindow()
    {
        PolicyWindow.SetActive(true);
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL(PrivacyPolicyLink);
    }

    public void IAgreeButtonClicked()
    {
        // Subscribers run before consent is stored and before the ad objects are activated.
        if (OnPrivacyWasAccepted != null) { OnPrivacyWasAccepted(); }

        PolicyMessage.SetActive(false);
        PlayerInfoPrefs.HasPlayerAgreedToPolicy = true;
        Adverts.SetActive(true);
        UnityAdsObject.SetActive(true);
        Loading.SetActive(true);
        Invoke("LoadMenu", 1);

    }
    
}
