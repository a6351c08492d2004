using UnityEngine;
using DG.Tweening;

/// <summary>
/// A reward's "+n" effect: PlayAnim shows the object for animTime seconds of unscaled time.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1f;

    public void PlayAnim()
    {
        gameObject.SetActive(true);
        DOVirtual.DelayedCall(animTime, () =>
        {
            if (this != null)
            {
                gameObject.SetActive(false);
            }
        }, true);
    }
}
