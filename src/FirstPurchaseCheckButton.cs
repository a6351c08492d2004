/*
 * Shows or hides this button by FirstPurchaseSingleton's state, half a second after start or
 * whenever CheckAllButtonState runs.
 */
using DG.Tweening;
using UnityEngine;

public class FirstPurchaseCheckButton : MonoBehaviour {

    // Use this for initialization
    void Start () {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            CheckButtonState();
        });
    }

    public void CheckButtonState()
    {
        gameObject.SetActive(FirstPurchaseSingleton.instance.CheckButtonState());
    }

    public static void CheckAllButtonState()
    {
        // FindObjectsOfType returns only active objects, so buttons already hidden are not
        // rechecked here.
        FirstPurchaseCheckButton[] allButtons = FindObjectsOfType<FirstPurchaseCheckButton>();

        for (int i = 0; i < allButtons.Length; i++)
        {
            allButtons[i].CheckButtonState();
        }
    }
    
}
