// Stand-in for the Unity engine's scene objects and components: not the engine. A GameObject made
// with new joins the scene that Frame steps; the only collider is flat ground at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference tests false here; in Unity an object that has been destroyed does
        /// too.
        /// </summary>
        public static implicit operator bool(Object exists) { return exists != null; }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; private set; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        /// <summary>
        /// Matches the exact name, first made first; Unity's Find skips inactive objects and reads
        /// a name containing '/' as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) { return scene.Find(g => g.name == name); }

        /// <summary>Adds first what the type's [RequireComponent] attributes name and the object lacks.</summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.requiredType) == null) AddComponent(required.requiredType);
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>Calls the named method, public or not, on each script of this object that has one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script here accepts is ignored, where Unity's default option logs
            // an error that it has no receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName, value);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type requiredType;

        public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            position = position + relativeTo.TransformDirection(translation);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public sealed class LensFlare : Behaviour
    {
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Material : Object
    {
        public Color color;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public void Lerp(Material start, Material end, float t) { color = Color.Lerp(start.color, end.color, t); }
    }

    public sealed class Renderer : Component
    {
        private Material[] m_materials = new Material[1];
        private bool m_instanced;

        /// <summary>The first read after a set clones the material, so changing it never changes the asset.</summary>
        public Material material
        {
            get
            {
                if (!m_instanced && m_materials[0])
                {
                    m_materials[0] = new Material(m_materials[0]) { name = m_materials[0].name + " (Instance)" };
                    m_instanced = true;
                }
                return m_materials[0];
            }
            set { materials = new[] { value }; }
        }

        public Material[] materials
        {
            // Returns the stored array itself and clones nothing; in Unity this getter returns a
            // copy of the array with each material instanced for this renderer.
            get { return m_materials; }
            set { m_materials = value; m_instanced = false; }
        }
    }

    public sealed class ControllerColliderHit
    {
        public Vector3 moveDirection;
    }

    /// <summary>Moves against flat ground at y = 0, which stops a move below it.</summary>
    public sealed class CharacterController : Component
    {
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        /// <summary>
        /// Returns nothing, where Unity's Move returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            Vector3 to = from + motion;
            isGrounded = to.y <= 0f;
            if (isGrounded) to.y = 0f;
            transform.position = to;
            velocity = (to - from) * (1f / Time.deltaTime);
            if (isGrounded) gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { moveDirection = motion.normalized });
        }
    }
}
