/*
 * Swipeable strip of pages (the skin shop's): each child of content is one page, pageWidth wide.
 * A drag that ends nearer another page settles there and raises onChangeEvent with its index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PageView : ScrollRect
{
    public float pageWidth = 720;
    public ChangeEvent onChangeEvent = new ChangeEvent();
    int curPage;

    public void pageTo(int index)
    {
        curPage = Mathf.Clamp(index, 0, content.childCount - 1);
        SetContentAnchoredPosition(new Vector2(-curPage * pageWidth, content.anchoredPosition.y));
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        int lastPage = curPage;
        pageTo(Mathf.RoundToInt(-content.anchoredPosition.x / pageWidth));
        if (curPage != lastPage)
        {
            onChangeEvent.Invoke(curPage);
        }
    }
}
