/*
 * Picks a reward action at random by weight, with an optional one-time first reward. SetActionList
 * turns the weights into cumulative ranges normalized to 0..1 in actionRateList, which runs
 * parallel to actionList. GetRandomActionIndex draws a number and finds the range it falls in, and
 * InvokeRandomAction runs that action. PlayRewardAnim shows a "+count" text animation and applies
 * the reward when the animation ends.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class FlyRewards : MonoBehaviour {
    public bool onlyFirstGiftReward = true;
    /// <summary>
    /// This PlayerPrefs key marks that the first gift reward has already been given.
    /// </summary>
    string GiftFlyRewardFirstTimePrefsKey = "GiftFlyRewardFirstReward";

    [Serializable]
    public class ActionConfigure
    {
        public float weight;
        public UnityEvent action = new UnityEvent();
        public ActionConfigure()
        {

        }
        public ActionConfigure(UnityAction action,float weight)
        {
            this.weight = weight;
            this.action.RemoveAllListeners();
            if (action != null)
            {
                this.action.AddListener(action);
            }
        }
    }
    public ActionConfigure firstRewardAction = new ActionConfigure();
    public List<ActionConfigure> actionList = new List<ActionConfigure>();
    public List<Vector3> actionRateList = new List<Vector3>();
    // Use this for initialization
    void Start () {
        if (actionList.Count != 0)
        {
            SetActionList(actionList.ToArray());
        }
	}

    public void AddActionList(UnityAction action,float weight)
    {
        actionList.Add(new ActionConfigure( action, weight));
        SetActionList(actionList.ToArray());
    }
    public void SetActionList(params ActionConfigure[] actions)
    {
        actionRateList.Clear();
        // actionList is cleared and refilled from the actions argument. Callers that pass
        // actionList.ToArray() therefore rebuild the list from a copy taken before the Clear.
        actionList.Clear();
        float totalWeight = 0;
        for (int i = 0; i < actions.Length; i++)
        {
            // Each entry stores its range as (start, end, weight). For example, weights 40 and 60
            // give (0,40,40) and (40,100,60), which become (0,0.4,0.4) and (0.4,1,0.6) after
            // dividing by the total of 100.
            Vector3 v = new Vector3(totalWeight, totalWeight + actions[i].weight, actions[i].weight);
            totalWeight += actions[i].weight;
            actionRateList.Add(v);
            actionList.Add(actions[i]); 
        }
        for (int j = 0; j < actionRateList.Count; j++)
        {
            actionRateList[j] = actionRateList[j] / totalWeight;
        }
    }

    public int GetRandomActionIndex()
    {
        // Ranges are half-open [x, y). A draw of exactly 1, which float Random.Range can return,
        // falls in no range and yields -1.
        float rate = UnityEngine.Random.Range(0f, 1f);
        for (int i = 0; i < actionRateList.Count; i++)
        {
            if (actionRateList[i].x <= rate && actionRateList[i].y > rate)
            {
                return i;
            }
        }
        return -1;
    }

    public void InvokeRandomAction()
    {
        // The first reward is tried only once per component, because its weight is zeroed on first
        // use. With onlyFirstGiftReward, it is also skipped when the PlayerPrefs key is already
        // set, and a random action runs instead.
        if(firstRewardAction.weight > 0)
        {
            firstRewardAction.weight = 0;
            if (!onlyFirstGiftReward || PlayerPrefs.GetInt(GiftFlyRewardFirstTimePrefsKey, 0) == 0)
            {
                PlayerPrefs.SetInt(GiftFlyRewardFirstTimePrefsKey, 1);
                firstRewardAction.action.Invoke();
                Debug.Log(GiftFlyRewardFirstTimePrefsKey, gameObject);
                return;
            }
        }
        int index = GetRandomActionIndex();
        Debug.Log("Random Action Index " + index + " --> TIme  "+Time.time);
        if (index != -1)
        {
            var tempAction = actionList[index].action;
            if (tempAction!=null)
            {
                tempAction.Invoke();
            }
        }
        else

        {
            Debug.LogError("Null Action", gameObject);
        }
    }
    /// <summary>
    /// 播放文字动作
    /// </summary>
    public static void PlayRewardAnim(int count, Text rewardValueText, GetRewardAnim anim, System.Action rewardValueAction)
    {
        if (rewardValueText != null && anim != null)
        {
            rewardValueText.text = "+" + count.ToString();
            anim.PlayAnim();
            // The reward is applied after anim.animTime, timed independently of Time.timeScale. If
            // either the text or the animation is missing, the reward is applied at once.
            DOVirtual.DelayedCall(anim.animTime,delegate
            {
                rewardValueAction();
            }, true);
        }
        else
        {
            rewardValueAction();
        }
    }

}
