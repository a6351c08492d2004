using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pages by showing only pages[nowPage]; maxPage is the number of pages.
/// </summary>
public class SelectType1 : PageSelect
{
    public List<GameObject> pages = new List<GameObject>();

    void Awake()
    {
        FreshPage();
    }

    void Update()
    {
        FreshPage();
    }

    void FreshPage()
    {
        if (pages.Count > 0)
        {
            maxPage = pages.Count;
        }
        for (int i = 0; i < pages.Count; i++)
        {
            if (pages[i].activeSelf != (i == nowPage))
            {
                pages[i].SetActive(i == nowPage);
            }
        }
    }
}
