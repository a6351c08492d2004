/*
 * Fills a horizontal list of ItemBuyButton entries from item records. With a template set
 * (copyobj), it clones one hidden copy per record. With no template, it loads the data into
 * buttons already in the hierarchy, which GetChildrenItemList gathers in sibling order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemListCtrl : MonoBehaviour {
    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();
    public Vector3 itemSize = Vector2.one * 100;
	public List<ItemBuyButton> itemButtonList = new List<ItemBuyButton>();

    // Use this for initialization
    void Start () {
        if (copyobj != null) {
            copyobj.SetActive(false);

        }
    }

    public void CreatList(List<GameDataEditor.GDEItemData> datas) {
        if (copyobj != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list = new List<GameObject>();

            // Content width is one itemSize.x per item, so 5 items at 100 give 500.
            plane.sizeDelta = new Vector2(datas.Count * itemSize.x, itemSize.y);
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject newgo = (GameObject)Instantiate(copyobj);
                newgo.transform.SetParent(plane);
                newgo.transform.localScale = Vector3.one;
                newgo.SetActive(true);
                // Spacing is fixed at 63 from a start of 50, so item 2 sits at x = 176 whatever
                // itemSize is.
                newgo.GetComponent<RectTransform>().anchoredPosition = new Vector2(50 + (i * 63), 0);

                newgo.GetComponent<ItemBuyButton>().LoadData(datas[i]);
                list.Add(newgo);
            }
        }else
        {

            for (int i = 0; i < datas.Count; i++)
            {
				// Needs itemButtonList to hold at least datas.Count buttons; any extra buttons
				// keep their old data.
				itemButtonList[i].LoadData(datas[i]);
            }
        }
    }

	[ContextMenu("GetChildrenItemList")]
	public void GetChildrenItemList(){
		itemButtonList.Clear ();
		itemButtonList.AddRange (this.gameObject.GetComponentsInChildren<ItemBuyButton> ());
		// Sorting by sibling index makes list index i match the i-th child.
		itemButtonList.Sort (delegate(ItemBuyButton a, ItemBuyButton b) {
			return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();

		});
	}

}
