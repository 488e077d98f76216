using Ads;
using UnityEngine;

/// <summary>
/// Persistent ad object: interstitials, the banner and the rewarded video that pays for the skill.
/// </summary>
public class UIData : MonoBehaviour
{
    //make instance
    public static UIData _Instance;
    /// <summary>
    /// The reward a finished video grants; 2 is the laser skill.
    /// </summary>
    public static int successstate;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (_Instance == null)
        {
            _Instance = this;
            // Only the first copy survives scene loads; copies in later scenes destroy themselves.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ShowAd()
    {
        AdNetwork.ShowInterstitial();
    }

    public void ShowAdBN()
    {
        AdNetwork.ShowBanner();
    }

    public void hideAdBN()
    {
        AdNetwork.HideBanner();
    }

    public void ShowRewardedVideo()
    {
        AdNetwork.ShowRewardedVideo(HandleShowResult);
    }

    private void HandleShowResult(bool finished)
    {
        if (finished && (successstate == 2))
        {
            successstate = 0;
            Skill.instance.skillsuccess();
        }
    }
}
