// Unity engine stand-in (not the engine): the plain physics components and the state that a
// renderer, animator, audio player or UI would draw, kept so that the host can print it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    /// <summary>No gravity and no collision solving: velocity moves the object each FixedUpdate
    /// unless it is kinematic.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;
        /// <summary>
        /// drag and angularDrag are only stored. Velocity never decays here, unlike Unity, where
        /// drag slows the body each physics step.
        /// </summary>
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public CollisionDetectionMode collisionDetectionMode { get; set; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // Force and Acceleration scale by Time.deltaTime of the frame in which they are
            // called, where Unity applies them over the fixed physics timestep.
            velocity += mode switch
            {
                ForceMode.Force => force * (Time.deltaTime / mass),
                ForceMode.Acceleration => force * Time.deltaTime,
                ForceMode.Impulse => force / mass,
                _ => force,
            };
        }

        /// <summary>
        /// Sets the transform at once, where Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public class Mesh : Object
    {
        public Mesh() { name = ""; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool instanced;

        /// <summary>The first read makes this object's own copy, named "&lt;name&gt; Instance".</summary>
        public Mesh mesh
        {
            get
            {
                if (!instanced && sharedMesh != null) sharedMesh = new Mesh { name = sharedMesh.name + " Instance" };
                instanced = true;
                return sharedMesh;
            }
            set { sharedMesh = value; instanced = false; }
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }

        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : default;
        public void SetColor(string property, Color color) => colors[property] = color;
        public void SetFloat(string property, float value) => floats[property] = value;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool loop { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and Stop only flip isPlaying: nothing is emitted and child systems are untouched,
        /// unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class Animation : Behaviour
    {
        public int plays { get; private set; }
        public void Play() => plays++;
    }

    public class AudioSource : Behaviour
    {
        public int plays { get; private set; }
        public void Play() => plays++;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The last label each object drew in OnGUI.</summary>
        public static readonly Dictionary<GameObject, string> labels = new Dictionary<GameObject, string>();
        internal static GameObject drawing;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (drawing != null) labels[drawing] = text;
        }
    }

    namespace Rendering
    {
        public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    }

    namespace Events
    {
        public class UnityEvent<T>
        {
            readonly List<Action<T>> listeners = new List<Action<T>>();
            public void AddListener(Action<T> call) => listeners.Add(call);
            public void Invoke(T arg)
            {
                foreach (var call in listeners.ToArray()) call(arg);
            }
        }
    }

    namespace UI
    {
        public class Graphic : Behaviour
        {
            public Color color { get; set; } = Color.white;
        }

        public class Text : Graphic
        {
            public string text { get; set; } = "";
        }

        public class Image : Graphic
        {
            public Sprite sprite { get; set; }
            public float fillAmount { get; set; } = 1;
            /// <summary>
            /// Does nothing here. Unity resizes the image to its sprite's pixel size.
            /// </summary>
            public void SetNativeSize() { }
        }

        public class Slider : Behaviour
        {
            /// <summary>
            /// A plain value here: Unity clamps it to the slider's range and fires onValueChanged
            /// when it changes.
            /// </summary>
            public float value { get; set; }
        }
    }

    namespace Purchasing
    {
        public interface IStoreController { }
        public interface IExtensionProvider { }
        public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
        public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text { get; set; } = "";
    }
}
