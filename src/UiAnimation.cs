using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pop-in: StartPlay shows the object and scales it up from nothing over duration, on unscaled
/// time.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public float duration = 0.5f;

    public void StartPlay()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, duration).SetUpdate(true);
    }
}
