// Stand-in for the Unity engine, written from what the game's scripts call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Gives only the name here; Unity's ToString adds the type in brackets after it.
    /// </summary>
    public override string ToString() => name;

    // Copies the whole object tree; references inside it point at the copy.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        GameObject copy = Copy(original as GameObject ?? (original as Component).gameObject, map);
        foreach (var pair in map)
        {
            for (Type type = pair.Key.GetType(); pair.Key is Component && !(pair.Key is Transform) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object known && map.ContainsKey(known) ? map[known] : value);
                }
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return (T)map[original];
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(original.name);
        copy.tag = original.tag;
        map[original] = copy;
        foreach (Component component in original.components)
        {
            Component made = component.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(component.GetType());
            made.enabled = component.enabled;
            map[component] = made;
        }
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.localScale = original.transform.localScale;
        foreach (Transform child in original.transform.children)
        {
            Copy(child.gameObject, map).transform.parent = copy.transform;
        }
        return copy;
    }

    // Removes a GameObject, with its children, at the end of the frame t seconds on.
    public static void Destroy(Object obj, float t = 0) => Engine.removals.Add(((GameObject)obj, Time.time + t));
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform { get; private set; }
    internal readonly List<Component> components = new List<Component>();
    internal bool destroyed;

    // A new object stands at the scene's root.
    public GameObject(string name)
    {
        this.name = name;
        AddComponent(typeof(Transform));
    }

    public GameObject gameObject => this;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // A RectTransform takes the place of the Transform: add it before parenting.
    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        if (component is Transform made)
        {
            components.Remove(transform);
            Engine.roots.Remove(transform);
            Engine.roots.Add(made);
            transform = made;
        }
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

    public T GetComponentInChildren<T>() where T : Component
    {
        T found = GetComponent<T>();
        transform.children.ForEach(child => found = found ?? child.GetComponentInChildren<T>());
        return found;
    }

    /// <summary>
    /// A tag that is not defined gives null in this stub, while Unity throws for it.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects().Find(o => o.tag == tag);
}

public class Component : Object
{
    public bool enabled = true;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal readonly List<Transform> children = new List<Transform>();
    Transform up;

    public Transform parent
    {
        get { return up; }
        // Only the lists change and localPosition stays, so the world position moves with the new
        // parent; Unity's parent setter keeps the world position instead.
        set
        {
            (up == null ? Engine.roots : up.children).Remove(this);
            up = value;
            (up == null ? Engine.roots : up.children).Add(this);
        }
    }

    public Vector3 position
    {
        // Parent scale is left out here, while Unity's world position is also scaled by it.
        get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
        set { localPosition = up == null ? value : up.rotation.Inverse() * (value - up.position); }
    }

    public Quaternion rotation
    {
        get { return up == null ? localRotation : up.rotation * localRotation; }
        set { localRotation = up == null ? value.Normalized() : up.rotation.Inverse() * value.Normalized(); }
    }

    public Vector3 eulerAngles => rotation.eulerAngles;

    public Vector3 right => rotation * new Vector3(1, 0, 0);

    /// <summary>
    /// Matches only a direct child's name; Unity's Find also takes a path such as a/b.
    /// </summary>
    public Transform Find(string name) => children.Find(c => c.gameObject.name == name);

    public void Translate(Vector3 translation) => position += rotation * translation;
}

public class RectTransform : Transform
{
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

    internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}


// A blank placeholder, known by its name.
public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public enum ForceMode2D
{
    Impulse
}

// A body of mass 1, moved by its velocity and pulled down by gravity each frame.
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;

    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

// An axis-aligned box about its object's position.
public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    internal bool Overlaps(BoxCollider2D other)
    {
        Vector3 a = transform.position;
        Vector3 b = other.transform.position;
        // Scale and rotation are not taken into account here, unlike Unity's collider.
        return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
    }
}
