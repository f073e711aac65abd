// Stand-in for Unity's physics, camera, lighting and rendering components (not Unity itself): plain holders of what the game reads and writes; nothing is simulated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 centerOfMass { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
    }

    [Serializable]
    public struct SoftJointLimit
    {
        public float limit, bounciness, contactDistance;
    }
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public Vector3 axis { get; set; } = Vector3.right;
        public float breakForce { get; set; } = Mathf.Infinity;
        public float breakTorque { get; set; } = Mathf.Infinity;
    }
    public class CharacterJoint : Joint
    {
        public Vector3 swingAxis { get; set; } = Vector3.up;
        public SoftJointLimit lowTwistLimit { get; set; } = new SoftJointLimit { limit = -20f };
        public SoftJointLimit highTwistLimit { get; set; } = new SoftJointLimit { limit = 70f };
        public SoftJointLimit swing1Limit { get; set; } = new SoftJointLimit { limit = 40f };
        public SoftJointLimit swing2Limit { get; set; } = new SoftJointLimit { limit = 40f };
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
    }

    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        static RenderSettings() { EngineHost.WorldReset += Clear; }
        static void Clear()
        {
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f); ambientIntensity = 1f; skybox = null; sun = null;
            fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); fogMode = FogMode.ExponentialSquared; fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f;
        }
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Color ambientLight { get => ambientSkyColor; set => ambientSkyColor = value; }
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    // Property tables and arrays are replaced, not changed in place, so a copied holder never shares later changes.
    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object> { ["_Color"] = Color.white };
        internal Renderer owner;
        public Material() { }
        public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public bool HasProperty(string name) => props.ContainsKey(name);
        void Set(string name, object v) { props = new Dictionary<string, object>(props) { [name] = v }; }
        public void SetColor(string name, Color value) { Set(name, value); }
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : default;
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) { Set(name, (float)value); }
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetTexture(string name, Texture value) { Set(name, value); }
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
        public void CopyPropertiesFromMaterial(Material m) { props = new Dictionary<string, object>(m.props); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public class Mesh : Object
    {
        internal MeshFilter owner;
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;
        public Mesh() { }
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        // Reading mesh gives this filter its own copy of the shared mesh, as Unity does.
        public Mesh mesh
        {
            get
            {
                Mesh m = sharedMesh;
                if (m != null && m.owner != this) sharedMesh = m = new Mesh { name = m.name + " Instance", vertices = (Vector3[])m.vertices.Clone(), triangles = (int[])m.triangles.Clone(), owner = this };
                return m;
            }
            set { sharedMesh = value; if (value != null) value.owner = this; }
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        public bool enabled { get; set; } = true;
        public bool isVisible => false;
        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set { var a = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1]; a[0] = value; shared = a; }
        }
        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set => shared = (Material[])(value ?? new Material[0]).Clone(); }
        // Reading material(s) gives this renderer its own copies of the shared materials, as Unity does.
        public Material material
        {
            get { Own(); return sharedMaterial; }
            set { sharedMaterial = value; if (value != null) value.owner = this; }
        }
        public Material[] materials
        {
            get { Own(); return sharedMaterials; }
            set { sharedMaterials = value; foreach (var m in shared) if (m != null) m.owner = this; }
        }
        void Own()
        {
            var a = (Material[])shared.Clone();
            for (int i = 0; i < a.Length; i++)
                if (a[i] != null && a[i].owner != this) a[i] = new Material(a[i]) { name = a[i].name + " (Instance)", owner = this };
            shared = a;
        }
    }
    public class MeshRenderer : Renderer { }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
    }

    public struct AnimatorStateInfo
    {
        internal string state, layer;
        public float normalizedTime;
        // Matches the state's name alone or prefixed by its layer's name ("Base Layer.Idle").
        public bool IsName(string name) => state != null && (name == state || name == layer + "." + state);
    }
    // Records the state Play/CrossFade entered (no clips are played) and the parameters set.
    public class Animator : Behaviour
    {
        Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(stateName, layer, normalizedTime);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Enter(stateName, layer, normalizedTimeOffset);
        void Enter(string state, int layer, float time)
        {
            if (layer < 0) layer = 0;
            var info = new AnimatorStateInfo { state = state, layer = layer == 0 ? "Base Layer" : "Layer " + layer, normalizedTime = float.IsNegativeInfinity(time) ? 0f : time };
            states = new Dictionary<int, AnimatorStateInfo>(states) { [layer] = info };
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => states.TryGetValue(layerIndex, out var s) ? s : default;
        void Set(string name, object v) { parameters = new Dictionary<string, object>(parameters) { [name] = v }; }
        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetTrigger(string name) { Set(name, true); }
        public void ResetTrigger(string name) { Set(name, false); }
    }

    // There is no renderer: gizmos draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    // Batching only saves draw calls; there are none to save.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }
}
