using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scenes as Unity's inspector would hold them, in their plainest form: a child object for
/// each object field a script reads, named after the field, and blank sprites named after theirs.
/// </summary>
public static class SceneKit
{
    /// <summary>An inactive root: the tree is wired under it, then activated once.</summary>
    public static GameObject Root(string name)
    {
        Shared.Clear();
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(Component parent, string name, bool active = true)
    {
        return Child(parent.gameObject, name, active);
    }

    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A child holding one component of type T: setup sets what the scene holds, then the fields
    /// still unset are wired.
    /// </summary>
    public static T Add<T>(Component parent, string name, bool active = true, Action<T> setup = null) where T : Component
    {
        return Add<T>(parent.gameObject, name, active, setup);
    }

    public static T Add<T>(GameObject parent, string name, bool active = true, Action<T> setup = null) where T : Component
    {
        return AddTo<T>(Child(parent, name, active), setup);
    }

    /// <summary>Adds a component to an object, runs setup, then wires its fields still unset.</summary>
    public static T AddTo<T>(GameObject go, Action<T> setup = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (c is Image image)
            image.sprite = Sprite(go.name);
        setup?.Invoke(c);
        Wire(c);
        return c;
    }

    /// <summary>Moves wired parts into the panel that holds them in the scene.</summary>
    public static void Inside(GameObject panel, params Component[] parts)
    {
        foreach (Component part in parts)
            part.transform.SetParent(panel.transform, false);
    }

    public static Sprite Sprite(string name)
    {
        Sprite s = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        s.name = name;
        return s;
    }

    public static Sprite[] Sprites(string name, int count)
    {
        var list = new Sprite[count];
        for (int i = 0; i < count; i++)
            list[i] = Sprite(name + i);
        return list;
    }

    public static T[] Many<T>(Component parent, string name, int count) where T : Component
    {
        var list = new T[count];
        for (int i = 0; i < count; i++)
            list[i] = Add<T>(parent, name + i);
        return list;
    }

    private static readonly List<Type> wiring = new List<Type>();

    /// <summary>Objects that one scene shares: a field of such a type points at this one.</summary>
    public static readonly Dictionary<Type, Component> Shared = new Dictionary<Type, Component>();

    /// <summary>
    /// Fills each public object field left unset: a GameObject or component child named after the
    /// field, or a blank sprite. Arrays and fields of a type already being wired above are left to
    /// the scene.
    /// </summary>
    public static void Wire(Component c)
    {
        wiring.Add(c.GetType());
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = f.GetValue(c);
            if (value is UnityEngine.Object o && o != null)
                continue;
            Type t = f.FieldType;
            if (Shared.TryGetValue(t, out Component shared))
                f.SetValue(c, shared);
            else if (t == typeof(GameObject))
                f.SetValue(c, Child(c, f.Name));
            else if (t == typeof(Sprite))
                f.SetValue(c, Sprite(f.Name));
            else if (t == typeof(Transform))
                f.SetValue(c, Child(c, f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(t) && !wiring.Contains(t))
                f.SetValue(c, AddTo(Child(c, f.Name), t));
        }
        wiring.RemoveAt(wiring.Count - 1);
    }

    private static Component AddTo(GameObject go, Type type)
    {
        var add = typeof(SceneKit).GetMethod(nameof(AddTo), 1, new[] { typeof(GameObject), typeof(Action<>).MakeGenericType(Type.MakeGenericMethodParameter(0)) });
        return (Component)add.MakeGenericMethod(type).Invoke(null, new object[] { go, null });
    }
}
