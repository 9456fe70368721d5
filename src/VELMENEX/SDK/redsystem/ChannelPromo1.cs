/*
 * Shows one cross-promotion icon and rotates which app it promotes. Once configuration data
 * arrives, it either destroys itself or sets up a static table of weighted display counts. It then
 * shows the entry with the lowest count, and each click shows the next lowest. While active, it
 * shakes itself periodically.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.Proto;

namespace VELMENEX.SDK.redsystem
{
    /// <summary>
    /// UI入口
    /// </summary>
    public class ChannelPromo1 : ChannelPromo
    {
        public ChannelPromoItem promoItem;

        static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// 可用列表
        /// </summary>
        static Dictionary<string, float> showDic;

        /// <summary>
        /// 待加载列表
        /// </summary>
        List<ChannelPromoData> channelPromoList;

        const string eventTag = "CP1";

        private void Awake()
        {
            ChannelPromoData.Install();
            ChannelPromoData.Event("CP1-Awake");
            promoItem.SetTag(eventTag);
        }

        private void Start()
        {
            // Hiding also stops the coroutine OnEnable started; SetActive(true) in OnDataReady
            // restarts it.
            gameObject.SetActive(false);
            TJCfg.WaitForData(OnDataReady);
        }

        private void OnDataReady()
        {
            // Unity reports a destroyed component as null, so a late data callback does nothing.
            if (this == null)
                return;

            channelPromoList = ChannelPromoData.GetList();
            if (TJCfg.adOpen && TJCfg.GetModuleState(eventTag.ToLower()) && channelPromoList.Count > 0)
            {
                // Static and filled once, so counts persist across instances, ids first seen in a
                // later list never join, and duplicate ids share one count.
                if (showDic == null)
                {
                    showDic = new Dictionary<string, float>();
                    foreach (var item in channelPromoList)
                    {
                        var id = item.id;
                        if (string.IsNullOrEmpty(id))
                            id = item.promoPackageName;
                        showDic[id] = 0;
                    }
                }

                ChannelPromoData.Event("CP1-Start");
                gameObject.SetActive(true);
                ShowIcon();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void ShowIcon()
        {
            var ls = new List<KeyValuePair<string, float>>();
            foreach (var item in showDic)
            {
                ls.Add(item);
            }
            // Ascending by count; List.Sort is unstable, so tied entries come out in any order.
            ls.Sort((a, b) =>
            {
                if (a.Value > b.Value)
                    return 1;
                else if (a.Value < b.Value)
                    return -1;
                return 0;
            });

            foreach (var item in channelPromoList)
            {
                var id = item.id;
                if (string.IsNullOrEmpty(id))
                    id = item.promoPackageName;
                // If the lowest id is absent from this instance's list, nothing is shown and no
                // count changes.
                if (id == ls[0].Key)
                {
                    promoItem.Show(item);
                    promoItem.onClick = (cpi) =>
                    {
                        ShowIcon();
                    };
                    // A larger promoValue adds less per showing. With A=2 and B=1 from zero, A
                    // reaches 0.5, then B 1, then A 1, so A shows about twice as often. A value of
                    // 0 adds infinity, so that item never leads again.
                    showDic[id] += 1.0f / float.Parse(item.promoValue);
                    break;
                }
            }
        }

        IEnumerator GetSprite(string url, System.Action<Sprite> action)
        {
            // Cached sprites still arrive one frame later, like downloads; a failed download
            // passes null and caches nothing.
            if (sprites.ContainsKey(url))
            {
                yield return 1;
                action(sprites[url]);
            }
            else
            {
                WWW www = new WWW(url);
                yield return www;
                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                {
                    sprites[url] = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                    action(sprites[url]);
                }
                else
                {
                    action(null);
                }
            }
        }

        private void OnEnable()
        {
            StartCoroutine(CycleAnim());
        }

        IEnumerator CycleAnim()
        {
            while (true)
            {
                StartCoroutine(ShakeAmin());
                // Starts one 0.75 s shake every 2.5 s.
                yield return new WaitForSeconds(2.5f);
            }
        }

        IEnumerator ShakeAmin()
        {
            for (float t = 0; t <= 0.75f; t += Time.deltaTime)
            {
                // Three swings in 0.75 s, with amplitude falling linearly from 25 degrees; at t =
                // 1/12 s the angle is 25 × 8/9 ≈ 22.2 degrees. The last frame leaves a small
                // angle, which the reset after the loop clears.
                transform.localEulerAngles = Vector3.forward * (Mathf.Sin(t * 6 * Mathf.PI) * 25 * (1f - t / 0.75f));
                yield return 1;
            }
            transform.localEulerAngles = Vector3.zero;
        }
    }
}
