// Stand-in for Unity's Transform: hierarchy and local/world pose with real vector math (Unity engine, not rebuilt).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform par;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = Quaternion.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 position
        {
            get { return par is null ? lp : par.TransformPoint(lp); }
            set { lp = par is null ? value : par.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return par is null ? lr : par.rotation * lr; }
            set { lr = Quaternion.Normalize(par is null ? value : Quaternion.Inverse(par.rotation) * value); }
        }

        public Vector3 lossyScale { get { return par is null ? ls : Vector3.Scale(par.lossyScale, ls); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent
        {
            get { return par; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return par is null ? this : par.root; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, while Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// This iterates a copy of the child list taken when the loop starts, so children
        /// reparented during a foreach are still visited. Unity's enumerator reads the live list by
        /// index, so there such moves skip children.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, par))
                return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            if (!(par is null))
                par.children.Remove(this);
            par = p;
            if (!(p is null))
                p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p is null ? ws : Div(ws, p.lossyScale);
            }
            if (was != go.activeInHierarchy)
                Engine.ActivationChanged(go, !was);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return par is null ? v : par.TransformPoint(v);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = par is null ? p : par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (v - lp), ls);
        }

        // Direction with scale, world to local (used by the ray casts).
        internal Vector3 InverseTransformVector(Vector3 v)
        {
            Vector3 w = par is null ? v : par.InverseTransformVector(v);
            return Div(Quaternion.Inverse(lr) * w, ls);
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero)
                rotation = Quaternion.LookRotation(d, worldUp);
        }

        // Rotation about an axis in local space (Space.Self, Unity's default).
        public void Rotate(Vector3 axis, float angle) { localRotation = lr * Quaternion.AngleAxis(angle, axis); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next is null)
                    return null;
                t = next;
            }
            return t;
        }
    }
}
