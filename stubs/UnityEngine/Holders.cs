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
        public Vector3 centerOfMass { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider : Component
    {
    }
    public class BoxCollider : Collider { }

    [Serializable]
    public struct SoftJointLimit
    {
        public float limit;
    }
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }
    public class CharacterJoint : Joint
    {
        public SoftJointLimit lowTwistLimit { get; set; } = new SoftJointLimit { limit = -20f };
        public SoftJointLimit highTwistLimit { get; set; } = new SoftJointLimit { limit = 70f };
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
    }

    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
    }

    public static class RenderSettings
    {
        static RenderSettings() { EngineHost.WorldReset += Clear; Clear(); }
        static void Clear()
        {
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f); ambientIntensity = 1f; skybox = null;
        }
        public static Color ambientSkyColor { get; set; }
        public static float ambientIntensity { get; set; }
        public static Material skybox { get; set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object> { ["_Color"] = Color.white };
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : default;
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
    }

    public class Mesh : Object { }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        // The game only reads material where it set it, so no per-renderer copy is made.
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }
    public class MeshRenderer : Renderer { }

    public class Projector : Behaviour { }

    public struct AnimatorStateInfo
    {
        internal string state, layer;
        // Matches the state's name alone or prefixed by its layer's name ("Base Layer.Idle").
        public bool IsName(string name) => state != null && (name == state || name == layer + "." + state);
    }
    // Records the state CrossFade entered (no clips are played).
    public class Animator : Behaviour
    {
        AnimatorStateInfo current;
        // The game only crossfades on the base layer.
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            current = new AnimatorStateInfo { state = stateName, layer = "Base Layer" };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;
    }

    // There is no renderer: gizmos draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    // Batching only saves draw calls; there are none to save.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }
}
