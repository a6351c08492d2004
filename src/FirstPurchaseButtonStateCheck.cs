/*
 * Disables a shop entry once its car or map is unlocked. CheckState fetches the data for number
 * through firstPurchaseControl, hides the entry's BuyButton and Special children and turns off its
 * Button; it changes nothing until it is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class FirstPurchaseButtonStateCheck : MonoBehaviour
{
    # region public var
    public FirstPurchaseControl firstPurchaseControl;
    public PurchaseType type;
    public int number;
    public enum PurchaseType
    {
        Car,
        Map
    }

    # endregion

    void Start()
    {
    }


    public void CheckState()
    {

        // A car entry also shows its mask child unless its FirstPurchaseItem is marked as an
        // outlet panel; map entries have no mask step.
        if (type == PurchaseType.Car)
        {
            if (GetCarData(number).isunlcok)
            {
                Debug.Log("111--" + transform.name);
                // FindChild searches only direct children by name, so BuyButton, Special and mask
                // must sit directly under this entry.
                transform.FindChild("BuyButton").gameObject.SetActive(false);
                transform.FindChild("Special").gameObject.SetActive(false);
                GetComponent<Button>().enabled = false;

                if (!gameObject.GetComponent<FirstPurchaseItem>().isOutletPanel)
                    transform.FindChild("mask").gameObject.SetActive(true);
            }
        }
        else if (type == PurchaseType.Map)
        {
            if (GetMapData(number).isunlcok)
            {
                Debug.Log("----1111");
                GetComponent<Button>().enabled = false;
                transform.FindChild("BuyButton").gameObject.SetActive(false);
                transform.FindChild("Special").gameObject.SetActive(false);
            }
        }
    }

    public GameDataEditor.GDECarData GetCarData(int number)
    {
        return firstPurchaseControl.GetCarData(number);
    }

    public GameDataEditor.GDESceneDataData GetMapData(int number)
    {
        return firstPurchaseControl.GetMapData(number);
    }


}
