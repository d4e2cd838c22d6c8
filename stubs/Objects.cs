// Stand-in for the Unity engine's objects: GameObject, components, Transform, MonoBehaviour,
// and the renderers, colliders, audio and assets kept as plain fields. Only what the game and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this one does not override == or its bool conversion, so a destroyed
    /// object still compares unequal to null.
    /// </summary>
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objectName;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            // On a component, this stores a name that the getter never reads, while Unity renames
            // the component's GameObject.
            set { objectName = value; }
        }

        public int GetInstanceID() { return id; }

        /// <summary>
        /// A component passed here fails the GameObject cast, while Unity's Destroy removes just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.destroys.Add((GameObject)obj); }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // A component given as the original turns into null here, while Unity clones its
            // GameObject and returns the copied component.
            GameObject copy = (original as GameObject).Clone(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject go in copy.Tree()) foreach (Component c in go.components) Engine.Awaken(c);
            return copy as T;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active().SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool kept, destroyed, prefab;
        internal List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, while Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (transform != null) Engine.Awaken(c);
            return c;
        }

        public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(go => go.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().FirstOrDefault(go => go.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(go => go.tag == tag).ToArray(); }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        // A copy with copies of the components and the children, live in the scene.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component clone = c.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is Transform t) { copy.transform = t; t.children = new List<Transform>(); t.parent = null; }
            }
            copy.transform.parent = parent;
            foreach (Transform child in transform) child.gameObject.Clone(copy.transform).transform.localPosition = child.localPosition;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Like Unity, a new parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, where they turn and scale
            // the local offset.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null);
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) { textures[name] = value; }

        public Texture GetTexture(string name) { return textures.GetValueOrDefault(name); }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // Keeps its points when positionCount changes.
    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[0];
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }

        public Vector3 GetPosition(int index) { return points[index]; }

        public void SetPositions(Vector3[] positions) { Array.Copy(positions, points, Math.Min(positions.Length, points.Length)); }

        public int GetPositions(Vector3[] positions)
        {
            int count = Math.Min(positions.Length, points.Length);
            Array.Copy(points, positions, count);
            return count;
        }
    }

    // Draws nothing here, so it has no points to clear.
    public class TrailRenderer : Component
    {
        public void Clear() { }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true after this and no sound plays, while in Unity it is read-only and
        /// turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // Looking along +z, the box holds the point when x and y fall inside it.
        internal bool Holds(Vector3 point)
        {
            Vector3 middle = transform.position + center;
            return Math.Abs(point.x - middle.x) <= size.x / 2 && Math.Abs(point.y - middle.y) <= size.y / 2;
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal bool Holds(Vector3 point, float margin)
        {
            Vector3 d = point - transform.position;
            return d.x * d.x + d.y * d.y < (radius + margin) * (radius + margin);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Always one camera with no GameObject here, while Unity returns the enabled camera tagged
        /// MainCamera, or null.
        /// </summary>
        public static Camera main { get; } = new Camera();

        // A screen point (x, y) is the world point (x, y), looking along +z.
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10), Vector3.forward); }
    }
}
