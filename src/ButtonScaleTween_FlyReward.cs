/*
 * Scales a pressed UI element up to scaleTarget and back to oldScale when the pointer is released
 * or leaves it. Each pointer handler first runs the one-time relative-scale check and then starts
 * a DOTween scale tween that runs independent of Time.timeScale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonScaleTween_FlyReward : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public bool isRelative;
    bool hasCaculateScaleValue;
    public Transform animRoot;
    public Vector3 scaleTarget = new Vector3(1.1f, 1.1f, 1.1f);
    public float tweenTime = 0.3f;
    public Ease ease = Ease.OutExpo;
    public Vector3 oldScale = Vector3.one;
    void Start()
    {
    }

    void CheckScaleValue()
    {
        if (isRelative && !hasCaculateScaleValue)
        {
            hasCaculateScaleValue = true;
            var localScale = transform.localScale;
            // With isRelative, the pressed scale keeps the configured ratio to the object's
            // current scale. For example, a current scale of 2 with scaleTarget 1.1 and oldScale 1
            // gives a target of 2.2 and a rest scale of 2.
            var value = new Vector3(localScale.x * scaleTarget.x / oldScale.x, localScale.y * scaleTarget.y / oldScale.y,
                localScale.z * scaleTarget.z / oldScale.z);
            oldScale = localScale;
            scaleTarget = value;
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        CheckScaleValue();
        DOScale(scaleTarget);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CheckScaleValue();
        DOScale(oldScale);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CheckScaleValue();
        DOScale(oldScale);
    }

    public void DOScale(Vector3 value)
    {
        // The tween targets animRoot when it is set, and this object otherwise.
        var animtor = animRoot != null ? animRoot : transform;
        animtor.DOScale(value, tweenTime).SetEase(ease).SetUpdate(true);
    }
}
