/*
 * Lazily loads panel prefabs from Resources, parents them under the Canvas/Panel object and caches
 * one instance per PanelType, so later GetPanel calls return the same panel; ClosePanel then runs
 * OnExit on every cached panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UIManager {
    // 单例
    private static UIManager _instance;
    public static UIManager Instance {
        get {
            if (_instance == null) {
                _instance = new UIManager();
            }

            return _instance;
        }
    }

    private Transform canvasTransform;
    private Transform CanvasTransform {
        get {
            if (canvasTransform == null) {
                // Looked up once and cached; it is searched again only if that object has been
                // destroyed.
                canvasTransform = GameObject.Find("Canvas/Panel").transform;
            }

            return canvasTransform;
        }
    }

    // panel名称
    private Dictionary<PanelType, BasePanel> panelDic;

    // panel路径
    private Dictionary<PanelType, string> panelPath;

    // 构造函数
    public UIManager() {
        //初始panel路径，和panel的名字一样
        panelPath = new Dictionary<PanelType, string>();
        foreach (var item in Enum.GetValues(typeof(PanelType))) {
            // Paths come from the enum names, so a member named X loads the prefab at
            // Resources/UI/X.
            panelPath.Add((PanelType)item, "UI/" + item.ToString());
        }
    }

    public bool IsGetPanel(PanelType paneltype) {
        // Returns false before any panel has been loaded, since the cache is only created on first
        // GetPanel.
        if (panelDic == null) return false;
        return panelDic.ContainsKey(paneltype);
    }

    // 获取panel
    public BasePanel GetPanel(PanelType paneltype) {
        if (panelDic == null) {
            panelDic = new Dictionary<PanelType, BasePanel>();
        }

        BasePanel basePanel = panelDic.TryGetValue(paneltype);

        if (basePanel == null) {
            Debug.Log(panelPath.TryGetValue(paneltype));
            GameObject prefab = Object.Instantiate(
                Resources.Load(panelPath.TryGetValue(paneltype))) as GameObject;
            // Passing false keeps the prefab's local layout instead of its world position.
            prefab.transform.SetParent(CanvasTransform, false);
            basePanel = prefab.GetComponent<BasePanel>();
            //加入字典
            panelDic.Add(paneltype, basePanel);
            return basePanel;
        } else {
            return basePanel;
        }
    }

    /// <summary>
    /// 关闭panel
    /// </summary>
    public void ClosePanel() {
        if (panelDic == null) {
            panelDic = new Dictionary<PanelType, BasePanel>();
        }

        foreach (var item in panelDic.Keys) {
            BasePanel basePanel = panelDic.TryGetValue(item);
            if (basePanel != null) {
                // OnExit's Closing check makes panels that are already closed return at once.
                basePanel.OnExit();
            }
        }
    }
}
