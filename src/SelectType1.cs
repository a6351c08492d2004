using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Pages by showing only pages[nowPage]; maxPage is the number of pages. A horizontal swipe of at
/// least swipeDistance pixels between press and release turns the page: leftwards to the next,
/// rightwards to the previous, within 0 .. maxPage - 1.
/// </summary>
public class SelectType1 : PageSelect, IPointerDownHandler, IPointerUpHandler
{
    public List<GameObject> pages = new List<GameObject>();
    public float swipeDistance = 50f;

    private float pressX;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressX = eventData.position.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float move = eventData.position.x - pressX;
        if (move <= -swipeDistance && nowPage < maxPage - 1)
        {
            nowPage++;
        }
        else if (move >= swipeDistance && nowPage > 0)
        {
            nowPage--;
        }
    }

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
