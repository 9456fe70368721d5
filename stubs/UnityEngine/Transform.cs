// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform. Rotation is kept as
// Euler angles; world placement uses the z rotation only, which is enough for this 2D game.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [NonSerialized] Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 localEuler;

        public Transform parent { get { return parentT; } }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 pos = position, scale = lossyScale;
            float rot = WorldZ();
            var before = Player.ActiveStates(gameObject);
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                localEuler.z = Norm(rot - (p == null ? 0 : p.WorldZ()));
            }
            Player.Reparented(this, before);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }
        static float Norm(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

        public void SetAsLastSibling()
        {
            // A root transform keeps its place, whereas Unity moves a root object to the end of
            // the scene's root list.
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal float WorldZ() { return (parentT == null ? 0 : parentT.WorldZ()) + localEuler.z; }

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = new Vector3(Norm(value.x), Norm(value.y), Norm(value.z)); }
        }
        public Vector3 eulerAngles
        {
            get { return new Vector3(localEuler.x, localEuler.y, Norm(WorldZ())); }
            set { localEulerAngles = new Vector3(value.x, value.y, value.z - (parentT == null ? 0 : parentT.WorldZ())); }
        }
        public Quaternion rotation { set { eulerAngles = value.eulerAngles; } }

        public Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                for (var p = parentT; p != null; p = p.parentT)
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = Quaternion.RotateZ(new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z), localEuler.z) + localPosition;
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = parentT == null ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.RotateZ(v - localPosition, -localEuler.z);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return Quaternion.RotateZ(d, WorldZ()); }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Vector3 right { get { return TransformDirection(Vector3.right); } }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }
        /// <summary>
        /// The relativeTo argument is ignored, so the angles are always added to the local Euler
        /// angles, whereas Unity rotates around world axes for Space.World.
        /// </summary>
        public void Rotate(Vector3 euler, Space relativeTo = Space.Self) { localEulerAngles = localEuler + euler; }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        /// <summary>
        /// The rect is always centred on the local origin, whereas Unity offsets it by the
        /// RectTransform's pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
