/*
 * Ad-removal confirmation widget: half a second after Start it plays uiAnimation, then two seconds
 * later starts each GetRewardAnim, deactivates its object, hides the Congratulation tween, and
 * pops the top widget after the first anim's animTime.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using eeGames.Widget;

public class RemoveAdTipW : Widget
{

    public GetRewardAnim[] anims;
    public float itemAnimDelay = 0.5f;

    public UiAnimation uiAnimation;

    protected override void Awake()
    {


    }

    void Start()
    {
        DOVirtual.DelayedCall(itemAnimDelay, PlayAnim);
    }

   

    void OnDestroy()
    {
        DestroyWidget();
    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        uiAnimation.StartPlay();

        DOVirtual.DelayedCall(2f, () =>
        {
            
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].PlayAnim();
                anims[i].gameObject.SetActive(false);
            }
            UITween.HideTween("Congratulation");
            // anims needs at least one entry, because its first element sets the closing delay.
            DOVirtual.DelayedCall(anims[0].animTime, () =>
            {
                WidgetManager.Instance.Pop(true); 
            });
        });
    }

}
