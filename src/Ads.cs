using UnityEngine;

/// <summary>
/// Simple class to find the game object that holds the ads logic script.
/// Checks for existence already in this class instead of each caller having to do it.
/// Call any variable of this to have a cached :D
/// </summary>
public static class Ads
{
	private static InterstitialHandler interstitialHandler;
	public static InterstitialHandler InterstitialHandler
	{
		get
		{
			// Unity's == treats a destroyed object as null, so a destroyed handler triggers a
			// fresh scene search here.
			if(interstitialHandler == null)
			{
				interstitialHandler = Object.FindObjectOfType<InterstitialHandler>();
			}

			return interstitialHandler;
		}

		private set
		{
			interstitialHandler = value;
		}
	}
}
