// Stand-in for Unity's built-in components and assets: camera, renderer, material, textures, colliders, physics ray casts, animation (Unity engine, not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors;
        readonly Dictionary<string, Texture> textures;

        public int renderQueue = -1;

        public Material()
        {
            colors = new Dictionary<string, Color>();
            textures = new Dictionary<string, Texture>();
        }

        public Material(Material source)
        {
            objName = source.objName;
            renderQueue = source.renderQueue;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        internal override Object CloneAsset() { return new Material(this); }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    // As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool own;

        public bool enabled = true;

        public Material[] materials
        {
            get
            {
                if (!own)
                {
                    mats = Array.ConvertAll(mats, m => m is null ? null : new Material(m) { name = m.name + " (Instance)" });
                    own = true;
                }
                return mats;
            }
            set
            {
                mats = value;
                own = false;
            }
        }

        public Material material
        {
            get
            {
                if (mats.Length == 0)
                    materials = new[] { new Material { name = go.name } };
                return materials[0];
            }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] data;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Takes PNG or JPEG data; the size is read from a PNG header.
        public bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
            bool jpg = data != null && data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
            if (!png && !jpg)
                return false;
            this.data = data;
            if (png)
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public sealed class AudioClip : Object
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool Cast(Vector3 origin, Vector3 dir, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Slab test in the collider's local space; the ray parameter stays the world distance.
        internal override bool Cast(Vector3 origin, Vector3 dir, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center, d = transform.InverseTransformVector(dir);
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { size.x / 2f, size.y / 2f, size.z / 2f };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float h = Math.Abs(hh[i]);
                if (Math.Abs(dd[i]) < 1e-12f)
                {
                    if (oo[i] < -h || oo[i] > h)
                        return false;
                    continue;
                }
                float t1 = (-h - oo[i]) / dd[i], t2 = (h - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near < 0f || near > far)
                return false;
            distance = near;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Cast(Vector3 origin, Vector3 dir, out float distance)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 m = origin - transform.TransformPoint(center);
            float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - r * r;
            float disc = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(disc, 0f));
            return c > 0f && disc >= 0f && distance >= 0f;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider?.transform; } }
    }

    public static class Physics
    {
        // Nearest hit among the enabled colliders of active objects (the Ignore Raycast layer is skipped).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (maxDistance < 0f || dir == Vector3.zero)
                return false;
            bool found = false;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || go.layer == 2)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled && col.Cast(origin, dir, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
                    {
                        found = true;
                        hitInfo = new RaycastHit { point = origin + dir * d, distance = d, collider = col };
                    }
                }
            }
            return found;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "BonusGold", "BonusCash" };

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    [Serializable]
    public sealed class AnimationState
    {
        internal AnimationClip clip;

        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return clip is null ? 0f : clip.length; } }
    }

    // Legacy animation: clips with their length, and the state the scripts set (no pose is computed).
    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip;

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName });
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool Play()
        {
            return !(clip is null) && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s is null)
                return false;
            foreach (AnimationState other in states)
                other.enabled = other == s;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Sample()
        {
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return state == name; }
    }

    // Records the state played and the triggers set; no controller graph is run.
    public class Animator : Behaviour
    {
        internal string state = "";
        internal List<string> triggers = new List<string>();

        public float speed = 1f;

        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }
}
