/*
 * Rotates rewarded video ads across four providers, showing the next one after the last shown that
 * reports an ad ready. A coroutine polls every ten seconds and raises per-provider availability
 * flags, requesting or caching ads where a provider is not ready; showing an ad clears that
 * provider's flag. The rotation position is read from PlayerProgress at Start and written back
 * after each ad completes, so it carries across sessions. Each completion callback runs the single
 * action set through SetVideoOnCompleteAction only for a finished ad, then rechecks availability.
 */
using Common;
using System;
using System.Collections;
using UnityEngine;
using VGL = VGLPluginNameSpace.VGLPlugin;

public class VideoAdCascade : MonoBehaviour
{
    /// <summary>
    /// Declaration order is the rotation order; Start and End are sentinels that are never shown,
    /// and the int value is what gets persisted.
    /// </summary>
    private enum AdProviderState
    {
        Start = 0,
        Vungle,
        Chartboost,
        Tapjoy,
        Unity,
        End
    }

    /// <summary>
    /// Single callback, replaced by each SetVideoOnCompleteAction call; while null, a completed ad
    /// rewards nothing.
    /// </summary>
    private Action videoAdPlayed;

    private bool VGLAdAvailable;
    private bool CBAdAvailable;
    private bool TJAdAvailable;
    private bool UAAdAvailable;

    private AdProviderState nextAdToPlay;

    public static VideoAdCascade instance { get; private set; }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(MonitorAdAvailabilty());

        // Vungle reports completion through this static event, while the other providers take
        // their callback with each show call.
        VGLSystem.onAdPlayed += VGLCompleteAction;

        InitNextAdToPlay();
    }

    void OnDestroy()
    {
        VGLSystem.onAdPlayed -= VGLCompleteAction;
    }

    public void SetVideoOnCompleteAction(Action action)
    {
        videoAdPlayed = action;
    }

    /// <summary>
    /// Returns true as soon as a provider's show call is made, before the ad finishes; the reward
    /// arrives later through videoAdPlayed.
    /// </summary>
    public bool ShowAVideoAd()
    {
        if (SetNextAdToPlay())
        {
            switch (nextAdToPlay)
            {
                case AdProviderState.Vungle:
                    VGLManager.system.ShowAd(VGL.AdType.Incentivised);
                    VGLAdAvailable = false;
                    break;
                case AdProviderState.Chartboost:
                    CBManager.system.ShowRewardedVideo("Rewarded Video", CBCompleteAction);
                    // Music is muted only for Chartboost and restored in CBCompleteAction.
                    Music.instance.Mute();
                    CBAdAvailable = false;
                    break;
                case AdProviderState.Tapjoy:
                    TJManager.system.ShowPlacement("Rewarded Video", TJCompleteAction);
                    TJAdAvailable = false;
                    break;
                case AdProviderState.Unity:
                    UAdsManager.system.ShowAd(string.Empty, UACompleteAction);
                    UAAdAvailable = false;
                    break;
            }
            return true;
        }
        return false;
    }

    public bool IsAVideoAdAvailable()
    {
        return VGLAdAvailable || CBAdAvailable || TJAdAvailable || UAAdAvailable;
    }

    private void InitNextAdToPlay()
    {
        nextAdToPlay = (AdProviderState)PlayerProgress.GetVideoAdvertStartPoint();
    }

    private void SaveNextAdToPlay()
    {
        PlayerProgress.SetVideoAdvertStartPoint((int)nextAdToPlay);
    }

    IEnumerator MonitorAdAvailabilty()
    {
        while (true)
        {
            yield return new WaitForSeconds(10.0f);
            CheckAdProviderStatus();
        }
    }

    /// <summary>
    /// Flags are only ever set true here; a provider whose manager is null or whose priority is 0
    /// is not marked, but a flag already set stays until that ad is shown.
    /// </summary>
    private void CheckAdProviderStatus()
    {
        if (VGLManager.system != null && PlayerProgress.GetVungleRewardedAdsPriority() != 0 && VGLManager.system.IsAdAvailable())
        {
            VGLAdAvailable = true;
        }

        if (CBManager.system != null && PlayerProgress.GetChartboostRewardedAdsPriority() != 0)
        {
            if (CBManager.system.IsRewardedVideoCached("Rewarded Video"))
            {
                CBAdAvailable = true;
            }
            else
            {
                CBManager.system.CacheRewardedVideo("Rewarded Video");
            }
        }

        if (TJManager.system != null && PlayerProgress.GetTapjoyRewardedAdsPriority() != 0)
        {
            if (TJManager.system.IsPlacementAvailable("Rewarded Video"))
            {
                TJAdAvailable = true;
            }
            else
            {
                TJManager.system.RequestPlacement("Rewarded Video");
            }
        }

        if (Common.UAdsManager.system != null && PlayerProgress.GetUnityRewardedAdsPriority() != 0 && UAdsManager.system.IsAdAvailable(string.Empty))
        {
            UAAdAvailable = true;
        }
    }

    private bool SetNextAdToPlay()
    {
        if (!IsAVideoAdAvailable())
        {
            return false;
        }

        // Five steps cover all four providers from any position, Start included. Example: from
        // Tapjoy with only Vungle ready, Unity is skipped, End wraps to Vungle, and Vungle is
        // chosen.
        for (int i = 0; i < 5; i++)
        {
            nextAdToPlay = nextAdToPlay + 1;

            if (nextAdToPlay == AdProviderState.End)
            {
                nextAdToPlay = AdProviderState.Vungle;
            }

            if (IsAdAvailable(nextAdToPlay))
            {
                return true;
            }
        }
        return false;
    }

    bool IsAdAvailable(AdProviderState adProvider)
    {
        switch (adProvider)
        {
            case AdProviderState.Vungle:
                return VGLAdAvailable;
            case AdProviderState.Chartboost:
                return CBAdAvailable;
            case AdProviderState.Tapjoy:
                return TJAdAvailable;
            case AdProviderState.Unity:
                return UAAdAvailable;
            default:
                return false;
        }
    }

    private void VGLCompleteAction(int percentage)
    {
        // Only a fully watched Vungle ad (100 percent) pays; any completion still rechecks
        // availability and saves the rotation position.
        if (percentage == 100 && videoAdPlayed != null)
        {
            videoAdPlayed();
        }
        CheckAdProviderStatus();
        SaveNextAdToPlay();

        Example.comp.showingFAAFullscreenCompletedFlag = true;
    }

    private void CBCompleteAction(int result)
    {
        if (result == 1 && videoAdPlayed != null)
        {
            videoAdPlayed();
        }
        CheckAdProviderStatus();
        SaveNextAdToPlay();

        Example.comp.showingFAAFullscreenCompletedFlag = true;
        Music.instance.SetVolume();

    }

    private void TJCompleteAction(string result)
    {
        // Tapjoy reports success as the placement name, so the result must equal that exact
        // string.
        if (result == "Rewarded Video" && videoAdPlayed != null)
        {
            videoAdPlayed();
        }
        CheckAdProviderStatus();
        SaveNextAdToPlay();

        Example.comp.showingFAAFullscreenCompletedFlag = true;
    }

    private void UACompleteAction(bool success, bool finished)
    {
        if (success && finished && videoAdPlayed != null)
        {
            videoAdPlayed();
        }
        CheckAdProviderStatus();
        SaveNextAdToPlay();

        Example.comp.showingFAAFullscreenCompletedFlag = true;
    }
}
