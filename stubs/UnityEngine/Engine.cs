// Stand-in for the Unity engine, written from what the game's scripts call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

// The host's side: what the example calls to keep prefabs out of the scene, read the scene and play frames.
public static class Engine
{
    internal static readonly List<Transform> roots = new List<Transform>();
    internal static readonly List<(GameObject target, float at)> removals = new List<(GameObject, float)>();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
    static double clock;

    // A prefab is an asset: only its clones are in the scene.
    public static void KeepOut(GameObject prefab) => roots.Remove(prefab.transform);

    public static List<GameObject> Objects()
    {
        var found = new List<GameObject>();
        void Add(Transform t)
        {
            found.Add(t.gameObject);
            t.children.ForEach(Add);
        }
        roots.ForEach(Add);
        return found;
    }

    // One frame: a pending level load, bodies, triggers, Start and Update, coroutines, removals.
    public static void Play(float deltaTime)
    {
        if (Application.next >= 0)
        {
            Load();
        }
        Time.deltaTime = deltaTime;
        Time.time = (float)(clock += deltaTime);
        List<GameObject> objects = Objects();
        Move(objects);
        Touch(objects);
        foreach (GameObject o in objects)
        {
            foreach (Component c in o.components.ToArray())
            {
                if (c is MonoBehaviour b && b.enabled)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        b.Send("Start");
                    }
                    b.Send("Update");
                }
            }
        }
        foreach (var c in coroutines.ToArray())
        {
            bool alive = !c.owner.gameObject.destroyed;
            if (!alive || Due(c.at))
            {
                coroutines.Remove(c);
                if (alive)
                {
                    Resume(c.owner, c.routine);
                }
            }
        }
        foreach (var r in removals.ToArray())
        {
            if (Due(r.at))
            {
                removals.Remove(r);
                (r.target.transform.parent?.children ?? roots).Remove(r.target.transform);
                Mark(r.target.transform);
            }
        }
        Input.before = new HashSet<string>(Input.held);
    }

    // Times are sums of fixed steps: a wait is over within rounding of its end.
    static bool Due(float at) => Time.time + 0.0001f >= at;

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Other yields wait no time, so a routine started in Update resumes that same frame,
            // where Unity waits a frame.
            coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static void Mark(Transform removed)
    {
        removed.gameObject.destroyed = true;
        removed.children.ForEach(Mark);
    }

    static void Load()
    {
        roots.ForEach(Mark);
        roots.Clear();
        Application.loadedLevel = Application.next;
        Application.next = -1;
        Application.levels[Application.loadedLevel]();
    }

    // Gravity, then a body moving down onto a static solid box stops on top of it.
    static void Move(List<GameObject> objects)
    {
        // Unlike Unity's physics, bodies pass through each other; only landing on a static solid
        // box is resolved.
        foreach (GameObject o in objects)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            if (body == null)
            {
                continue;
            }
            body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
            o.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            BoxCollider2D box = o.GetComponent<BoxCollider2D>();
            if (!Solid(box) || body.velocity.y > 0)
            {
                continue;
            }
            foreach (GameObject other in objects)
            {
                BoxCollider2D ground = other.GetComponent<BoxCollider2D>();
                if (Solid(ground) && other.GetComponent<Rigidbody2D>() == null && box.Overlaps(ground))
                {
                    Vector3 at = o.transform.position;
                    o.transform.position = new Vector3(at.x, ground.transform.position.y + (ground.size.y + box.size.y) / 2, at.z);
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
            }
        }
    }

    static bool Solid(BoxCollider2D box) => box != null && box.enabled && !box.isTrigger;

    // Enter on the first frame two boxes overlap, at least one a trigger; Stay on the frames after.
    static void Touch(List<GameObject> objects)
    {
        List<BoxCollider2D> boxes = objects.ConvertAll(o => o.GetComponent<BoxCollider2D>()).FindAll(b => b != null && b.enabled);
        var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        for (int i = 0; i < boxes.Count; i++)
        {
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider2D a = boxes[i];
                BoxCollider2D b = boxes[j];
                // Unlike Unity, no Rigidbody2D is needed for trigger messages, and OnTriggerExit2D
                // is never sent.
                if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                {
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    now.Add((a, b));
                    Tell(a, message, b);
                    Tell(b, message, a);
                }
            }
        }
        touching = now;
    }

    static void Tell(Component to, string message, Collider2D other)
    {
        foreach (Component c in to.gameObject.components.ToArray())
        {
            (c as MonoBehaviour)?.Send(message, other);
        }
    }
}

public static class Time
{
    public static float time { get; internal set; }

    public static float deltaTime { get; internal set; }
}

public static class Input
{
    // Set by the host: the keys held this frame, "mouse" for the left button.
    public static HashSet<string> held = new HashSet<string>();
    internal static HashSet<string> before = new HashSet<string>();

    public static bool GetKey(string name) => held.Contains(name);

    /// <summary>
    /// Only button 0 exists here; Unity also reports 1 and 2.
    /// </summary>
    public static bool GetMouseButton(int button) => button == 0 && held.Contains("mouse");

    public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !before.Contains("mouse");
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    // Set by the host: each level's build code, by index.
    public static readonly List<Action> levels = new List<Action>();
    internal static int next = -1;

    public static int loadedLevel { get; internal set; }

    // The level is built afresh when the next frame starts.
    public static void LoadLevel(int index) => next = index;
}
