/*
 * Rewarded video ads: Awake claims the static instance and initializes the ad service, Update
 * polls readiness into adReady every frame, and ShowRewardedAd adds the given coins only when the
 * video is watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 激励视频广告
/// </summary>
public class UnityAD : MonoBehaviour
{
    public static bool adReady;
    public static UnityAD instance;
    public string gameId = "finddog";
    public string placementId = "rewardedVideo";

    void Awake()
    {
        instance = this;
        Advertisement.Initialize(gameId, false);
    }

    void Update()
    {
        adReady = Advertisement.IsReady(placementId);
    }

    //看完视频得到金币
    public void ShowRewardedAd(int counts)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = (result) =>
        {
            if (result == ShowResult.Finished)
            {
                // A finished video raises both Counts and WatchTimes; e.g. counts 5 on 10 saved
                // coins stores 15, and the gold label is then refreshed.
                PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + counts);
                PlayerPrefs.SetInt("WatchTimes", PlayerPrefs.GetInt("WatchTimes") + 1);
                UIDO.UpdateGoldText();
            }
        };
        Advertisement.Show(placementId, options);
    }
}
