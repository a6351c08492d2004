using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game screen: info and goods texts, the win / fail / pause panels with their result texts,
/// the driving controls and the loader's lever panel, whose crank and shovel modes show one at a time.
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public Transform controlRoots;//驾驶按钮
    public GameObject loaderSliderControl;//挖掘机摇杆面板
    public GameObject crankMode;//摇臂模式
    public GameObject shovelMode;//铲子模式(倾倒)
    public Slider crankSlider;
    /// <summary>Hint to pull the crank down; shows in crank mode until the slider reaches 1.</summary>
    public GameObject CrankDown;
    public Text infoText;
    public Text goodsText;
    public GameObject winPanel;
    public GameObject failPanel;
    public GameObject pausePanel;
    [Header("Win: level")]
    public GameObject levelResult;
    public Text starMoneyText;
    public Text timeMoneyText;
    public Text starCountText;
    public Text timeText;
    public Text levelMoneyText;
    public Text guideText;
    [Header("Win: free mode")]
    public GameObject freeResult;
    public Text freeCountText;
    public Text freeMoneyText;
    public Text freeTotalText;
    [Header("Checkpoint rewards")]
    public Text rewardText;
    public Text freeRewardText;
    public float rewardShowTime = 2f;
    public ThreeStateButton_CarChoose changeCarButton;
    public MissionInfo missionInfo;

    public void InitLoaderSlider()
    {
        crankSlider.value = 0;
        ChangeToCrank();
    }

    public void ToggleLoaderSliderControl(bool flag)
    {
        loaderSliderControl.SetActive(flag);
    }

    public void ToggleControlRoot(bool flag)
    {
        controlRoots.gameObject.SetActive(flag);
    }

    public void ChangeToCrank()
    {
        SetMode(true, false);
    }

    public void ChangeToShovel()
    {
        SetMode(false, true);
    }

    public void ChangeToHide()
    {
        SetMode(false, false);
    }

    /// <summary>
    /// Leaves shovel mode once the shovel over the truck is empty.
    /// </summary>
    public void Hide()
    {
        shovelMode.SetActive(false);
    }

    void SetMode(bool crank, bool shovel)
    {
        crankMode.SetActive(crank);
        shovelMode.SetActive(shovel);
        freshCrankAndShovelDirection();
    }

    public void freshCrankAndShovelDirection()
    {
        CrankDown.SetActive(crankMode.activeSelf && crankSlider.value < 1);
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        infoText.gameObject.SetActive(true);
    }

    public void FreashGoodData(string goods)
    {
        goodsText.text = goods;
    }

    public void OnTriggerTipEvent(string tipName)
    {
        UITween.ShowTween(tipName);
    }

    public void OpenWin()
    {
        winPanel.SetActive(true);
    }

    public void OpenFail()
    {
        failPanel.SetActive(true);
    }

    public void OpenPause()
    {
        pausePanel.SetActive(true);
    }

    public void ClosePause()
    {
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// Level result: star money and time bonus, then the "x" texts of stars, seconds, money a star and
    /// the time multiplier.
    /// </summary>
    public void SetWinInfo(int starMoney, int timeMoney, string stars, string seconds, string levelMoney, string guide)
    {
        levelResult.SetActive(true);
        freeResult.SetActive(false);
        starMoneyText.text = starMoney.ToString();
        timeMoneyText.text = timeMoney.ToString();
        starCountText.text = stars;
        timeText.text = seconds;
        levelMoneyText.text = levelMoney;
        guideText.text = guide;
    }

    /// <summary>Free-mode result: checkpoints reached, money each and the pay.</summary>
    public void SetFreeInfo(int count, int money, int total)
    {
        levelResult.SetActive(false);
        freeResult.SetActive(true);
        freeCountText.text = "x" + count;
        freeMoneyText.text = "x" + money;
        freeTotalText.text = total.ToString();
    }

    public void ShowReward(int reward)
    {
        ShowRewardText(rewardText, reward);
    }

    public void ShowReward_freemode(int reward)
    {
        ShowRewardText(freeRewardText, reward);
    }

    void ShowRewardText(Text text, int reward)
    {
        text.text = "+" + reward;
        text.gameObject.SetActive(true);
        CancelInvoke("HideRewards");
        Invoke("HideRewards", rewardShowTime);
    }

    void HideRewards()
    {
        rewardText.gameObject.SetActive(false);
        freeRewardText.gameObject.SetActive(false);
    }
}
