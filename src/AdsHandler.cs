/*
 * Shows Unity Ads videos on a timer. Update adds each frame's deltaTime to a counter and asks
 * ShowUnityAdsVideo to play a video once the counter reaches timeBetweenShowingVideos, or at once
 * when showVideoInTheBeginning is set. A video that starts clears the start flag and zeroes the
 * counter. A placement that is not ready leaves both alone, so the attempt repeats every frame
 * until one is ready. Only rewarded videos report back, through HandleUnityAdShowResult, which
 * resets the same state.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class AdsHandler : MonoBehaviour
{
    public bool showVideoInTheBeginning = false;
    /// <summary>
    /// Seconds between automatic videos; with 300, a video is requested after five minutes of
    /// accumulated deltaTime.
    /// </summary>
    public float timeBetweenShowingVideos = 300;
    public bool rewardedVideos = false;
    private float counterUntilNextVideo = 0;

    void Start () {
		
	}
	
	void Update () {
		
        if (showVideoInTheBeginning)
        {
            ShowUnityAdsVideo(rewardedVideos);
        }

        counterUntilNextVideo += UnityEngine.Time.deltaTime;

        if (counterUntilNextVideo >= timeBetweenShowingVideos)
        {
            ShowUnityAdsVideo(rewardedVideos);
        }

	}

    private bool ShowUnityAdsVideo(bool rewarded)
    {
        // Returns false without touching the counter when the chosen placement is not ready; true
        // means Show was called.
        if (rewarded)
        {
            if (Advertisement.IsReady("rewardedVideoZone"))
            {
                showVideoInTheBeginning = false;
                counterUntilNextVideo = 0;

                var options = new ShowOptions { resultCallback = HandleUnityAdShowResult };
                Advertisement.Show("rewardedVideoZone", options);
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (Advertisement.IsReady())
            {
                showVideoInTheBeginning = false;
                counterUntilNextVideo = 0;

                Advertisement.Show();
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    public void DoOnClosed()
    {
        counterUntilNextVideo = 0;
        showVideoInTheBeginning = false;
    }

    public void DoOnFail()
    {
        counterUntilNextVideo = 0;
        showVideoInTheBeginning = false;
    }

    private void HandleUnityAdShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                DoOnClosed();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                DoOnClosed();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                DoOnFail();
                break;
        }
    }
}
