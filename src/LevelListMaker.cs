using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the level icons from levelIcon, pageCount to a page: each page is an object under parent
/// named "Page<n>" and handed to selector; icons are named "Level<n>".
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject levelIcon;
    public Transform parent;
    public int pageCount = 10;
    public SelectType1 selector;

    /// <summary>
    /// The 0-based page holding a level, e.g. level 11 with 10 a page is on page 1.
    /// </summary>
    public int GetLevelPage(int level)
    {
        return (level - 1) / pageCount;
    }

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> icons = new List<GameObject>();
        selector.pages.Clear();
        GameObject page = null;
        for (int i = 0; i < count; i++)
        {
            if (i % pageCount == 0)
            {
                page = new GameObject("Page" + (i / pageCount + 1));
                page.transform.SetParent(parent);
                selector.pages.Add(page);
            }
            GameObject icon = (GameObject)Instantiate(levelIcon);
            icon.name = "Level" + (i + 1);
            icon.transform.SetParent(page.transform);
            icon.SetActive(true);
            icons.Add(icon);
        }
        selector.maxPage = Mathf.Max(1, selector.pages.Count);
        return icons;
    }
}
