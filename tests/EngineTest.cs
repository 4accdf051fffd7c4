// Test helpers: every test starts from a fresh stand-in engine (empty scene, empty prefs) and
// builds the objects its scene would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
    }

    // A prefab, tagged with its own name unless told otherwise, so that its copies can be counted.
    protected static GameObject Prefab(string name, string tag = null)
    {
        var prefab = Engine.Prefab(name);
        prefab.tag = tag ?? name;
        return prefab;
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    // Loads a scene through Application's builder, as LoadLevel does.
    protected static void Load(string scene, Action build)
    {
        Engine.scenes[scene] = build;
        Engine.LoadLevel(scene);
    }

    // A pgs button (default layout: 270 x 90 in the middle of a 1280 x 720 screen) with its script.
    protected static T Button<T>(string name = "button", GameObject parent = null) where T : MonoBehaviour
    {
        var button = new GameObject(name);
        if (parent != null) button.transform.SetParent(parent.transform, false);
        button.AddComponent<pgs>();
        return button.AddComponent<T>();
    }

    protected static void MouseAt(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

    // One frame with the left button going down at (x, y), then released.
    protected static void Click(float x = 640, float y = 360)
    {
        MouseAt(x, y);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMouseButton(0, false);
    }

    // What act writes to standard output.
    protected static string Printed(Action act)
    {
        var output = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static List<string> Labels() => GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToList();

    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
}
