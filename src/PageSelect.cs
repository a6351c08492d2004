using UnityEngine;

/// <summary>
/// A paged list: nowPage runs from 0 to maxPage - 1.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public int nowPage;
    public int maxPage = 1;
}
