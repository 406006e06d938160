using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// The host's part: `dotnet run --project example -- GAME` builds that game's scene as Unity would
/// load it and plays it, printing what the game shows.
/// </summary>
public static class Program
{
    private static readonly Dictionary<string, (Func<GameObject> build, Action play)> Games = new Dictionary<string, (Func<GameObject>, Action)>
    {
        ["circles"] = (CirclesScene.Build, CirclesScene.Play),
        ["b1"] = (B1Scene.Build, B1Scene.Play),
        ["g1"] = (G1Scene.Build, G1Scene.Play),
        ["rocks"] = (RocksScene.Build, RocksScene.Play),
        ["y1"] = (Y1Scene.Build, Y1Scene.Play),
        ["quiz"] = (QuizScene.Build, QuizScene.Play),
    };

    public static int Main(string[] args)
    {
        if (args.Length != 1 || !Games.TryGetValue(args[0], out var game))
        {
            Console.WriteLine("usage: dotnet run --project example -- <game>; games: " + string.Join(", ", Games.Keys));
            return 1;
        }
        Engine.Reset();
        Random.InitState(7);
        game.build();
        game.play();
        return 0;
    }

    /// <summary>A new object under the parent; a scene's root is kept inactive until it is built.</summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Adds a component and sets its serialized fields by name, as Unity's loader does.</summary>
    public static T Add<T>(this GameObject go, params (string field, object value)[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        foreach (var (field, value) in fields) component.Set(field, value);
        return component;
    }

    /// <summary>Sets a field, private ones too, converting numbers to the field's type.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        FieldInfo info = null;
        for (var t = target.GetType(); info == null; t = t.BaseType)
            info = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info.SetValue(target, value is IConvertible && info.FieldType.IsPrimitive ? Convert.ChangeType(value, info.FieldType) : value);
        return target;
    }

    /// <summary>The live objects with the given name.</summary>
    public static List<GameObject> Named(string name) => Engine.Objects.Where(o => o.name == name).ToList();
}
