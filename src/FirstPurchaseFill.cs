/*
 * Editor tool that copies parallel lists of purchase keys, prices, icons and header texts onto
 * child purchase items, matched by position after sorting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstPurchaseFill : MonoBehaviour
{
    public List<FirstPurchaseItem> cashButtons = new List<FirstPurchaseItem>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<string> headerInfo = new List<string>();

    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<FirstPurchaseItem>());    // children

        // Sibling index only reflects order among children of the same parent, so the sort follows
        // scene order only for items sharing one parent.
        cashButtons.Sort((a, b) => a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex());
    }


    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Entry i of every list goes to button i, so each list needs at least as many entries as
        // cashButtons. A price of 3 is shown as "$3.00".
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].purchaseId = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].priceText.text = "$" + itemsPurchasePrice[i].ToString("f2");
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            cashButtons[i].addText.text = headerInfo[i];
        }
    }
}
