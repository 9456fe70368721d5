// Stand-in for the Unity engine (UnityEngine): Instantiate. Copies a hierarchy with its
// serialized fields and re-points every reference into the copied hierarchy at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies an object the way Unity's Instantiate does, but by reflection: a plain object has its
    /// fields copied, while a GameObject or component has its whole hierarchy rebuilt first and its
    /// component fields copied after, so references into the copied tree point at the copies.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool building = Player.Building;
            Player.Building = true;
            GameObject root;
            try
            {
                root = CloneTree(srcGo.transform, map).gameObject;
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally { Player.Building = building; }
            if (!building) Player.ActiveChanged(root, new Dictionary<GameObject, bool>());
            return original is Component ? (Object)map[original] : root;
        }

        static Transform CloneTree(Transform src, Dictionary<object, object> map)
        {
            var sg = src.gameObject;
            var go = new GameObject(sg.name, src is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = sg.tag;
            go.layer = sg.layer;
            go.activeFlag = sg.activeFlag;
            var t = go.transform;
            t.localPosition = src.localPosition;
            t.localEulerAngles = src.localEulerAngles;
            t.localScale = src.localScale;
            // Only local position, rotation, scale and, for a RectTransform, sizeDelta are copied
            // here, whereas Unity's Instantiate copies every transform property, such as anchors
            // and pivot.
            if (src is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            map[sg] = go;
            map[src] = t;
            foreach (var c in sg.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.children)
                CloneTree(child, map).SetParent(t, false);
            return t;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in FieldsResolver.Fields(src.GetType(), true))
                if (Serializable(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            var e = FieldsResolver.ElementType(t);
            if (e != null) return Serializable(e);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is UnityEventBase ev) return ev.CloneFor(map);
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            var obj = Activator.CreateInstance(t, true);
            CopyFields(v, obj, map);
            return obj;
        }
    }
}
