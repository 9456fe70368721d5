/*
 * The promo icon. Show puts an entry on it; a click opens the promoted package's store page
 * through RateApp's bridge, reports "<tag>-Click", then calls onClick with this item.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VELMENEX.Proto;

namespace VELMENEX.SDK.redsystem
{
    public class ChannelPromoItem : MonoBehaviour, IPointerClickHandler
    {
        public Text label;
        public Action<ChannelPromoItem> onClick;
        string eventTag = "";
        ChannelPromoData data;

        public void SetTag(string tag)
        {
            eventTag = tag;
        }

        public void Show(ChannelPromoData data)
        {
            this.data = data;
            label.text = data.promoPackageName;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (data == null)
            {
                return;
            }
            RateApp.RateGameAndroid(data.id, data.promoPackageName, "market://details?id=" + data.promoPackageName);
            ChannelPromoData.Event(eventTag + "-Click");
            if (onClick != null)
            {
                onClick(this);
            }
        }
    }
}
