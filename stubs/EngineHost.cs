// Stand-in for the Unity player itself (the host side): it steps frames, delivers a click, starts
// a new empty scene and quits. The example and the tests drive the game through it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class EngineHost
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static float time;

    /// <summary>What left the game: links opened, quits, movies, sign-in and achievements.</summary>
    public static readonly List<string> Effects = new List<string>();

    static IEnumerable<MonoBehaviour> Running()
    {
        return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
    }

    static bool Alive(MonoBehaviour b)
    {
        return b != null && b.enabled && b.gameObject.activeInHierarchy;
    }

    /// <summary>One frame: Start where due, FixedUpdate, Update, then coroutines.</summary>
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        foreach (MonoBehaviour b in Running().Where(b => !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        foreach (string message in new[] { "FixedUpdate", "Update" })
        {
            foreach (MonoBehaviour b in Running().Where(b => b.started))
            {
                if (Alive(b)) b.Send(message);
            }
        }
        foreach (Coroutine c in coroutines.ToList())
        {
            if (!Alive(c.owner)) coroutines.Remove(c);
            else if (time >= c.resumeAt && !c.Advance()) coroutines.Remove(c);
        }
        Input.clicked = false;
    }

    public static void Run(float seconds, float deltaTime = 1f / 30f)
    {
        for (float t = 0f; t < seconds; t += deltaTime) Step(deltaTime);
    }

    /// <summary>Input.GetMouseButtonDown(0) is true for the next step, at this point.</summary>
    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0f);
        Input.clicked = true;
    }

    /// <summary>Destroys every object.</summary>
    public static void NewScene()
    {
        foreach (GameObject o in objects.ToList()) Object.Destroy(o);
        coroutines.Clear();
        Effects.Clear();
        Input.clicked = false;
    }

    public static void Quit()
    {
        foreach (MonoBehaviour b in Running()) b.Send("OnApplicationQuit");
    }
}
