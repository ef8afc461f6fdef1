// Stand-in for Unity's engine API: animator, audio, renderers, materials, shaders, particles, rigidbody, text mesh, textures and Android calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Keeps what the scripts set so the host can see it; the state changes only by Play.
    public class Animator : Behaviour
    {
        public List<string> Triggers = new List<string>();
        public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        public string State = "";
        public float speed = 1;
        public void SetTrigger(string name) => Triggers.Add(name);
        public void SetBool(string name, bool value) => Bools[name] = value;
        public bool GetBool(string name) => Bools.TryGetValue(name, out var v) && v;
        public void Play(string stateName) => State = stateName;
        /// <summary>
        /// The layer index is ignored, unlike Unity, which reports the state of the given layer;
        /// the result is only the name Play last set, and is empty before any Play.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = State };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1, time;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even without a clip, unlike Unity, where it turns false
        /// when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
        internal void OwnMaterial() { if (mat is object) mat = new Material(mat); }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public class Material : Object
    {
        Dictionary<int, float> floats = new Dictionary<int, float>();
        public Shader shader;
        public Color color = Color.white;
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; floats = new Dictionary<int, float>(source.floats); }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0;
    }

    // Find knows only the names the host registered.
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        Shader() { }
        public static Shader Find(string name) => known.TryGetValue(name, out var s) ? s : null;
        public static Shader Register(string name) => known.TryGetValue(name, out var s) ? s : known[name] = new Shader { name = name };
        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
        internal static void Clear() => known.Clear();
    }

    public class ParticleSystem : Component { public float time, playbackSpeed = 1; }

    public enum ForceMode { Acceleration = 5 }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode argument is ignored, so every call acts as ForceMode.Acceleration: the
            // torque is turned into world space, added for one frame's time and capped at
            // maxAngularVelocity at once.
            var w = angularVelocity + transform.rotation * torque * Time.deltaTime;
            angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    // A device whose installed packages are Host.InstalledPackages.
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("android.app.Activity") : throw Missing(fieldName);

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager": return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "getLaunchIntentForPackage": return Host.InstalledPackages.Contains((string)args[0]) ? (T)(object)new AndroidJavaObject("android.content.Intent") : default;
                default: throw Missing(methodName);
            }
        }

        Exception Missing(string member) => new InvalidOperationException("no " + member + " on " + className);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
