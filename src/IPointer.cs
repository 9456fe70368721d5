/*
 * Records a click's offset from this object's position, scaled to a 720×1280 reference layout,
 * then invokes onClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
/// <summary>
/// 位置
/// </summary>
public class IPointer : MonoBehaviour,IPointerClickHandler {

    /// <summary>
    /// 位置(只读）
    /// </summary>
    public Vector2 position;

    public Action onClick;

    //实现IPointerClickHandler接口，记过代码相当于button的onClick事件，你可以在代码中编写响应
    public void OnPointerClick(PointerEventData eventData)
    {
        position = eventData.position - (Vector2)transform.position;
        // Scales pixels to the reference width. On a 1080-wide screen, an offset of 540 becomes
        // 540 × 720/1080 = 360.
        position.x = position.x * (720f / Screen.width);
        position.y = position.y * (1280f / Screen.height);

        if (onClick != null)
        {
            onClick();
        }
    }

}
