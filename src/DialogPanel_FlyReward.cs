/*
 * Runs a modal dialog for the flying gift that shows a message with either one OK button or a
 * yes/no pair, and runs the caller's callback for the button pressed. ShowInfo waits 0.1 seconds,
 * then fills in the text, opens the panel, and stores the callbacks for the chosen layout. Each
 * button handler runs its callback at most once, clears it, and closes the panel. Open sets
 * TimeManager.scale to 0 and Close sets it back to 1, so the two are meant to be paired.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class DialogPanel_FlyReward : MonoBehaviour
{

    public Text info;
    public  GameObject ok;
    public  GameObject yes;
    public GameObject no;
    public GameObject closeButton;
    public Image noADImage;
    public Sprite noADSprite;
    public Sprite nomalSprite;

    public Action OKFunction;
    public Action WatchAdSucceedFunction;
    public Action NoAdFunction;
    public Action NoFunction;

    public Text tip;

    public void OnOK()
    {
        if (OKFunction != null)
        {
            OKFunction();
            // Clearing the callback after the call keeps a second press from running it again.
            OKFunction = null;
        }

        this.Close();
    }
    public void OnWatchAdSucceed()
    {
        if (WatchAdSucceedFunction != null)
        {
            WatchAdSucceedFunction();
            WatchAdSucceedFunction = null;
        }

        this.Close();
    }
    public void OnNoAD()
    {
        if (NoAdFunction != null)
        {
            NoAdFunction();
            NoAdFunction = null;
        }
        this.Close();
    }
    public void OnNo()
    {
        if (NoFunction != null)
        {
            NoFunction();
            NoFunction = null;
        }
        this.Close();
        AnalyticsEvent.LogItemClickEvent("fly gift give up ");
    }

    public void Open()
    {
        gameObject.SetActive(true);

        UITween.SetTweenHide("DialogPanel");
        UITween.ShowTween("DialogPanel");
        TimeManager.scale = 0;
    }
    public void Close()
    {
        TimeManager.scale = 1;
        gameObject.SetActive(false);
    }
    public void ShowInfo(string _info,System.Action _OKFunction=null,bool isTip=true,Action _WatchAdSucceedFunction=null, Action _NoAdFunction = null, Action _NoFunction = null)
    {

        // The final true makes the delay ignore Time.timeScale, so the dialog still appears while
        // the game is paused.
        DOVirtual.DelayedCall(0.1f, () => { 
        Debug.Log(_info);
        this.info.text = _info;
        Open();
        // isTip picks the single OK layout. Otherwise the yes/no layout gets the ad-success, no-ad
        // and no callbacks. Callbacks for the unused layout keep whatever value they had.
        if (isTip)
        {
            this.OKFunction = _OKFunction;
            ok.SetActive(true);
            yes.SetActive(false);
            no.SetActive(false);
        }
        else
        {
            this.WatchAdSucceedFunction = _WatchAdSucceedFunction;
            this.NoAdFunction = _NoAdFunction;
            this.NoFunction = _NoFunction;
            ok.SetActive(false);
            yes.SetActive(true);
            no.SetActive(true);
        }

        // The ad-failure look is chosen by matching the message text. A message containing "No Ad
        // Available" hides the text and the close button and swaps the image sprite.
        if (_info.Contains("No Ad Available"))
        {
            SetNoAdTip();
        }
        else
        {
            SetHaveAdTip();
        }
        },true);
    }

    public void SetNoAdTip()
    {
        info.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
        noADImage.overrideSprite = noADSprite;
        noADImage.SetNativeSize();
        tip.text = "ERROR";
    }
    public void SetHaveAdTip()
    {
        info.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(true);
        noADImage.overrideSprite = nomalSprite;
        noADImage.SetNativeSize();
        tip.text = "REWARD";
    }
}
