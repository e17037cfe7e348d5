// Stand-in for Unity's built-in components and assets: camera, renderer, material, textures, colliders, physics ray casts, animation (Unity engine, not rebuilt).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Material : Object
    {
        public int renderQueue = -1;

        /// <summary>
        /// Unity's Material keeps these values under the property name, but here both methods
        /// ignore them, so nothing reads them back.
        /// </summary>
        public void SetColor(string name, Color value) { }
        public void SetTexture(string name, Texture value) { }
    }

    // The views give no renderer materials; reading material makes one.
    public class Renderer : Component
    {
        public Material[] materials { get; private set; } = new Material[0];

        public Material material
        {
            get
            {
                if (materials.Length == 0)
                    materials = new[] { new Material() };
                return materials[0];
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// Unity makes a texture of this width and height, but here the size is ignored.
        /// </summary>
        public Texture2D(int width, int height) { }

        // Takes PNG or JPEG data.
        public bool LoadImage(byte[] data)
        {
            // Unity decodes the image into the texture, but here only the signature is checked and
            // no pixels are kept.
            bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
            bool jpg = data != null && data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
            return png || jpg;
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

    public abstract class Collider : Component
    {
        internal abstract bool Cast(Vector3 origin, Vector3 dir, out float distance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        // Slab test in the collider's local space; the ray parameter stays the world distance.
        internal override bool Cast(Vector3 origin, Vector3 dir, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(origin), d = transform.InverseTransformVector(dir);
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

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// Unity gives the transform of the hit collider's attached Rigidbody when there is one,
        /// but here it is always the collider's own transform.
        /// </summary>
        public Transform transform { get { return collider?.transform; } }
    }

    public static class Physics
    {
        // Nearest hit among the colliders of active objects (the Ignore Raycast layer is skipped).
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
                    if (c is Collider col && col.Cast(origin, dir, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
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
        /// <summary>
        /// Unity advances an enabled state's time each frame by its speed, but here it changes only
        /// when set or on Stop.
        /// </summary>
        public float time { get; set; }
        public float length { get { return clip is null ? 0f : clip.length; } }
    }

    // Legacy animation: clips with their length, and the state the scripts set (no pose is computed).
    public class Animation : Behaviour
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
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return state == name; }
    }

    // Records the state played; no controller graph is run.
    public class Animator : Behaviour
    {
        internal string state = "";

        public float speed = 1f;

        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { }
        /// <summary>
        /// In Unity the state comes from the given layer, but here the layer index is ignored and
        /// the state is the last name passed to Play.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }
}
