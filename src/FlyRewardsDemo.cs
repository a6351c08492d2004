/*
 * Sets up the flying-gift reward table and the reward effects it runs. On Start it hides the four
 * reward animations and registers five weighted actions with FlyRewards: three cash amounts and
 * two fuel refills. A cash reward first shows a dialog and is added only after OK and the text
 * animation. A fuel reward plays its animation and is then applied directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyRewardsDemo : MonoBehaviour
{
    public FlyRewards FlyRewardsAciton; //飞行奖励

    public Text moneyRewardText;        //金钱奖励显示文本
    public GetRewardAnim moneyRewarAnim;//金钱奖励动画

    public Text goldRewardText;         //金币奖励显示文本
    public GetRewardAnim goldRewarAnim; //金币奖励动画

    public Text hpRewardText;           //成就奖励显示文本
    public GetRewardAnim hpRewarAnim;   //成就奖励动画

    public Text oilRewardText;          //加油奖励显示文本
    public GetRewardAnim oilRewarAnim;  //加油奖励动画

    public void Start()
    {
        InitGiftRewardActions();
    }

    /// <summary>
    /// 初始化动画
    /// </summary>
    public void InitGetRewardAnimItems()
    {
        ToggleOjectActive(moneyRewarAnim, false);
        ToggleOjectActive(goldRewarAnim, false);
        ToggleOjectActive(hpRewarAnim, false);
        ToggleOjectActive(oilRewarAnim, false);
    }

    bool InitRewardFlag;

    /// <summary>
    /// 初始化奖励
    /// </summary>
    public void InitGiftRewardActions()
    {
        // The flag makes the setup run once, even if this method is called again after Start.
        if (InitRewardFlag)
            return;
        InitRewardFlag = true;
        InitGetRewardAnimItems();
        var actionList = new System.Collections.Generic.List<FlyRewards.ActionConfigure>();
        // The weights total 100, so they read as percentages: 40% for 2000 cash, 25% for 4000, 20%
        // for 8000, 10% for 60 fuel and 5% for 100 fuel.
        actionList.Add(new FlyRewards.ActionConfigure(() => AddMoney(2000), 40));
        actionList.Add(new FlyRewards.ActionConfigure(() => AddMoney(4000), 25));
        actionList.Add(new FlyRewards.ActionConfigure(() => AddMoney(8000), 20));
        actionList.Add(new FlyRewards.ActionConfigure(() => AddOilPercent(60), 10));
        actionList.Add(new FlyRewards.ActionConfigure(() => AddOilPercent(100), 5));

        FlyRewardsAciton.SetActionList(actionList.ToArray());
    }

    public void temp()
    {

    }
    /// <summary>
    /// 添加金钱
    /// </summary>
    public void AddMoney(int count)
    {
        Debug.Log("AddMoneu " + count +" --> TIme "+Time.time);
        // This needs a FlyRewardControl on the same object for its dialog. The money is added
        // inside the OK callback, so it is given only once the player presses OK.
        GetComponent<FlyRewardControl>().dialogPanel_FlyReward.ShowInfo("You got <color=green>" + count + "</color>  cash.", () =>
        {

            FlyRewards.PlayRewardAnim(count, moneyRewardText, moneyRewarAnim, () =>
            {
                Main.Sington().GetUserData().money += count;
                DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
            });
        });
    }
    /// <summary>
    /// 奖励加油
    /// </summary>
    public void AddOilPercent(int percent)
    {
        FlyRewards.PlayRewardAnim(percent, oilRewardText, oilRewarAnim, () =>
        {
            OilAdder.GetSington().WatchADsdPlayerLife(percent);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        });
    }

    public static void ToggleOjectActive<T>(T obj, bool flag) where T : Component
    {
        // SetActive is called only when the state would change, and a null component is ignored.
        if (obj != null && obj.gameObject.activeSelf != flag)
        {
            obj.gameObject.SetActive(flag);
        }
    }
}
