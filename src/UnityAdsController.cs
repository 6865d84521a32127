/*
 * Keeps its object across scene loads and shows the rewardedVideo placement;
 * OnRewardedVideoCompleted fires only on a Finished result, so skipped or failed views raise
 * nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{
    public delegate void RewardedVideoCompletedDelegate();
    public event RewardedVideoCompletedDelegate OnRewardedVideoCompleted;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowRewardedVideo()
    {
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && OnRewardedVideoCompleted != null)
        {
            OnRewardedVideoCompleted();
        }
    }
}
