/*
 * Fills components by reflection so they work without a hand-made scene. UI adds or reuses a
 * component and walks its class chain. It gives each null public or [SerializeField] field a child
 * object, a loaded sprite or a button, then adds a button for each remaining OnCl method. Child
 * and NewButton create the named children it uses, and Set and Get reach private fields by name to
 * wire what UI leaves alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds objects as a scene or prefab would hold them: a child for each null serialized engine field,
/// a placeholder for each sprite, and a button, named after the method, for each OnClick method.
/// </summary>
public static class Build
{
    /// <summary>
    /// DeclaredOnly makes each GetFields call return one class's own fields, so the loops below
    /// must walk BaseType themselves.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    public static T Child<T>(Transform parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

    public static Button NewButton(Transform parent, string name, UnityAction onClick)
    {
        var b = Child<Button>(parent, name);
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>Adds T and fills it; each (field, method) pair makes that GameObject field a button calling the method.</summary>
    public static T UI<T>(GameObject go, params (string field, string method)[] buttons) where T : Component
    {
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        var bound = new HashSet<string>();
        // Stops before MonoBehaviour, so engine base-class fields are left alone. Fields the
        // caller has already set fail the null check below, which is how Scenes pre-wires some of
        // them.
        for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (var f in t.GetFields(Fields).Where(f => f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
            {
                // A field named in a pair becomes a button whose GameObject is named after the
                // method, so Host's click command finds it by that name.
                var (_, method) = buttons.FirstOrDefault(b => b.field == f.Name);
                if (method != null)
                {
                    f.SetValue(c, NewButton(go.transform, method, Handler(c, method)).gameObject);
                    bound.Add(method);
                }
                else if (f.FieldType == typeof(Sprite)) f.SetValue(c, Resources.Load<Sprite>(f.Name));
                else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(go.transform, f.Name));
                else if (typeof(Transform).IsAssignableFrom(f.FieldType)) f.SetValue(c, Child(go.transform, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Namespace?.StartsWith("UnityEngine") == true)
                {
                    // Only engine component types get a child; fields of the game's own script
                    // types stay null. An Image child also gets the sprite named after the field.
                    var child = Child(go.transform, f.Name).AddComponent(f.FieldType);
                    if (child is Image image) image.sprite = Resources.Load<Sprite>(f.Name);
                    f.SetValue(c, child);
                }
            }
        }
        // GetMethods sees only public methods, inherited ones included; a method already bound to
        // a field above gets no second button.
        foreach (var m in c.GetType().GetMethods().Where(m => m.Name.StartsWith("OnCl") && m.GetParameters().Length == 0 && !bound.Contains(m.Name)))
        {
            NewButton(go.transform, m.Name, Handler(c, m.Name));
        }
        return c;
    }

    /// <summary>
    /// The named method must be public, take no arguments and return void, or CreateDelegate
    /// throws.
    /// </summary>
    static UnityAction Handler(Component c, string method) =>
        (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c, c.GetType().GetMethod(method));

    public static void Set(object target, string field, object value)
    {
        // Walks up to object, so a private field declared in any base class is found; the most
        // derived declaration wins when names repeat.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, Fields);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        // When no class declares the field, the exception names the runtime type and the field.
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static T Get<T>(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, Fields);
            // The cast throws if the stored value is not a T.
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
