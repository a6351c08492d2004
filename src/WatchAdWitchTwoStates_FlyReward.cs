/*
 * Switches between an "ad ready" object and a "no ad" object by polling every frame whether a
 * reward ad is ready. The objects are touched only when that state changes. A click either starts
 * the reward ad through SDKManager, passing this component to receive OnRewardAdCompleted, or
 * raises onNoAvailable. When the ad completes, it rechecks readiness and raises OnReward.
 */
using UnityEngine;
using UnityEngine.Events;

public class WatchAdWitchTwoStates_FlyReward : SDKComponent
{
    [System.Serializable]
    public class WatchAdButton : UnityEvent
    {
    }
    public GameObject availableObject;

    public GameObject noAvailableObject;

    public bool adStateFlag;

    public bool preAdStateFalg = true;
    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();


    void Awake()
    {
        // Applies the serialized adStateFlag once, so the objects match it before the first poll.
        SetAdState();
    }

    void Update()
    {
        CheckVidwoAdPreloadState();
    }

    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
            SetAdState();
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (availableObject != null)
            availableObject.gameObject.SetActive(adStateFlag);
        if (noAvailableObject != null)
            noAvailableObject.gameObject.SetActive(!adStateFlag);
        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {

        // Uses the state from the last poll rather than querying the SDK again.
        if (adStateFlag)
        {

            SDKManager.Instance().WatchRewardAd(this);
            AnalyticsEvent.LogItemClickEvent("fly gift watch ad ");
        }
        else if (onNoAvailable != null)
        {
            onNoAvailable.Invoke();
        }
    }

    public override void OnRewardAdCompleted()
    {
        CheckVidwoAdPreloadState();

        if (OnReward != null)
        {
            OnReward.Invoke();
            AnalyticsEvent.LogItemSuccessEvent("fly gift watch ad ");
        }
    }
}
