/*
 * Draws one page dot for each page of the linked PageSelect and rebuilds the dots shortly after
 * start. Every frame it gives the dot for selector.nowPage the chosen sprite. Dot positions step
 * evenly from positionOffset and can be recomputed each frame while tuning.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour {

    public Sprite choosePoint;
    public Sprite noChoosePoint;

    public List<Image> points = new List<Image>();



    public float xDistance = 10;
    public float yDistance ;
    public Vector2 positionOffset;

    public PageSelect selector;



    public bool freashPositionInRuntime;
    // Use this for initialization
    void Start () {
        points.Clear();
        // Creat runs after a 0.1 s delay rather than in Start, so selector.maxPage is read at that
        // later moment.
        Invoke("Creat", 0.1f);
	}


    public void Creat() {

        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }
        }
        points.Clear();
        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject go = new GameObject();
            Image im = go.AddComponent<Image>();
            // Each dot starts at zero size; FreashPoint's SetNativeSize later sizes it to its
            // sprite.
            im.rectTransform.sizeDelta = Vector2.zero;
            go.name = "point" + i;
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            points.Add(go.GetComponent<Image>());

        }



        FreashPosition();
    }

    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // With xDistance 10, dot 3 sits at (30, 3 × yDistance) plus the offset.
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }

    void FreashPoint()
    {
        if (points.Count != 0)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i].sprite = noChoosePoint;
                points[i].SetNativeSize();
            }
            // selector.nowPage must lie between 0 and points.Count − 1.
            points[selector.nowPage].sprite = choosePoint;
            points[selector.nowPage].SetNativeSize();
        }
    }

	// Update is called once per frame
	void Update () {
        if (freashPositionInRuntime) { FreashPosition(); }
        FreashPoint();
	}
}
