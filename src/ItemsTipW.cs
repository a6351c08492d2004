/*
 * Reward tip widget driven by a chain of delays: after itemAnimDelay it plays uiAnimation, after
 * infoShowDuration it hides the tween named by hideItemTweenName, and after itemAnimDuration it
 * pops the top widget. With the defaults, 0.5 + 4 + 2, it closes 6.5 seconds after Start;
 * subclasses can override the last two stages.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using eeGames.Widget;

public class ItemsTipW : Widget
{

    public Image[] icons;

    public UiAnimation uiAnimation;

    public Text priceText;

    public float infoShowDuration = 4f;

    public float itemAnimDelay = 0.5f;
    public float itemAnimDuration = 2f;

    public string hideItemTweenName = "Congratulation";

    protected override void Awake()
    {


    }

    protected virtual void Start()
    {
        DOVirtual.DelayedCall(itemAnimDelay, PlayAnim);
    }

    void OnDestroy()
    {
        DestroyWidget();
    }

    public void SetIcons(params Sprite[] targetIcons)
    {
        // Walks targetIcons, so more sprites than icons throws IndexOutOfRangeException, while
        // fewer leaves the remaining icons unchanged.
        for (int i = 0; i < targetIcons.Length; i++)
        {
            icons[i].sprite = targetIcons[i];

        }
    }

    public void SetText(Text text)
    {
        priceText.text = text.text;
    }
    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if (uiAnimation != null)
            uiAnimation.StartPlay();

        DOVirtual.DelayedCall(infoShowDuration, () =>
        { 
            PlayItemAnim();
        });
        

    }

    protected virtual void PlayItemAnim()
    {
        // A null or empty name skips the hide tween but still waits for itemAnimDuration before
        // closing.
        if(!string.IsNullOrEmpty(hideItemTweenName))
            UITween.HideTween(hideItemTweenName);

        DOVirtual.DelayedCall(itemAnimDuration, () =>
        {

            PlayItemAnimFinish();
        });

    }

    protected virtual void PlayItemAnimFinish()
    {
        CloseTip();
    }

    public void CloseTip()
    {
        WidgetManager.Instance.Pop(true);
    }

}
