/*
 * Counts player actions and calls OnShowInterstitial when the count reaches actionsBeforeShowing.
 * It also passes banner enable requests on as an event and stays alive across scenes. When
 * debugInfo is set, it shows the latest step.
 */
using UnityEngine;

public class InterstitialHandler : MonoBehaviour 
{
	public GUIText debugInfo;

	public ShowInterstitialDelegate OnShowInterstitial;


	public int actionsBeforeShowing;
	private int actionsRegisteredCounter;

	public event EnableBannerDelegate OnBannerEnabled;

	public void Start()
	{
		DontDestroyOnLoad(gameObject);

		if(debugInfo != null)
		{debugInfo.text = "Reset Counter on start";}

		actionsRegisteredCounter = 0; 
	}

	public void IncreaseActionsCounter()
	{
        Debug.Log ("inter");
		if(debugInfo != null)
		{debugInfo.text = "Increase actions";}

		actionsRegisteredCounter++;

		// With actionsBeforeShowing set to 3, calls 1 to 3 bring the count to 1, 2 and 3, and the
		// third call shows the ad. The fourth call makes 4, which is above 3, so the count resets
		// to 0 and the next ad comes on the seventh call.
		if(actionsRegisteredCounter == actionsBeforeShowing)
		{
			RiseShowInterstitialEvent();

			if(debugInfo != null)
			{debugInfo.text = "Interstitial to be Shown";}
		}

		if(actionsRegisteredCounter > actionsBeforeShowing)
		{actionsRegisteredCounter = 0;}
	}

	public void RiseEnableButton(bool isEnabled)
	{
		if(OnBannerEnabled != null)
		{OnBannerEnabled(isEnabled);}
	}

	public void RiseShowInterstitialEvent()
	{
		if(OnShowInterstitial != null)
		{
            Debug.Log("show interstital");
			if(debugInfo != null)
			{debugInfo.text = "Show Interstitial Event Called";}

			OnShowInterstitial();
		}
	}
}
