// Stand-in for the Unity engine's serialization: which fields a scene or prefab holds, the blank
// placeholders for references a scene builder leaves unassigned (missing art and scene parts), and
// the field copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// 107: Here the stub goes beyond Unity. An unassigned GameObject, Transform, stub component or
    /// other engine object gets a new blank under the [placeholders] child. In Unity such a
    /// reference stays null.
    /// </summary>
    internal static class Placeholders
    {
        static readonly Assembly s_Stubs = typeof(Object).Assembly;

        static bool IsStub(Type t) { return t.Assembly == s_Stubs; }

        static IEnumerable<FieldInfo> Fields(Type type, bool all)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && ((all && IsStub(t)) || IsSerialized(f))) yield return f;
        }

        // Unity keeps public fields and [SerializeField] ones of the types it can store.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return Storable(f.FieldType);
        }

        static bool Storable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Storable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Storable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static GameObject Holder(Component owner)
        {
            var t = owner.transform.Find("[placeholders]");
            if (t != null) return t.gameObject;
            var go = new GameObject("[placeholders]") { m_Placeholder = true };
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        static GameObject Blank(Component owner, string name)
        {
            var go = new GameObject(name) { m_Placeholder = true };
            go.transform.SetParent(Holder(owner).transform, false);
            return go;
        }

        // Fills each unassigned reference of a game script with a blank one.
        internal static void Fill(Component c)
        {
            if (IsStub(c.GetType()) || c.m_Destroyed) return;
            foreach (var f in Fields(c.GetType(), false))
            {
                object v = f.GetValue(c);
                if (v != null && !(v is Object o && o.m_Destroyed)) continue;
                object blank = Make(f.FieldType, c, f.Name);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        static object Make(Type t, Component owner, string name)
        {
            if (t == typeof(string)) return "";
            if (t == typeof(GameObject)) return Blank(owner, name);
            if (t == typeof(Transform)) return Blank(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (!IsStub(t)) return null;
                if (t == typeof(Collider2D)) t = typeof(BoxCollider2D);
                else if (t == typeof(Renderer)) t = typeof(SpriteRenderer);
                if (t.IsAbstract) return null;
                return Blank(owner, name).AddComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var withName = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length > 0 && c.GetParameters()[0].ParameterType == typeof(string)
                    && c.GetParameters().Skip(1).All(p => p.IsOptional));
                if (withName != null) return withName.Invoke(withName.GetParameters().Select((p, i) => i == 0 ? name : p.DefaultValue).ToArray());
                var plain = t.GetConstructor(Type.EmptyTypes);
                return plain == null ? null : plain.Invoke(null);
            }
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsClass && t.IsSerializable && !t.IsAbstract)
            {
                var plain = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                return plain == null ? null : plain.Invoke(null);
            }
            return null;
        }

        // A scene's unassigned reference to a game script gets the one such script in the scene.
        internal static void Link(Component c)
        {
            if (IsStub(c.GetType()) || c.m_Destroyed) return;
            foreach (var f in Fields(c.GetType(), false))
            {
                var t = f.FieldType;
                if (!typeof(Component).IsAssignableFrom(t) || IsStub(t)) continue;
                object v = f.GetValue(c);
                if (v != null && !((Object)v).m_Destroyed) continue;
                // Unity links no reference by itself. This stub fills the field only when exactly
                // one live script of that type exists, using Take(2) to tell one match from
                // several. Otherwise it leaves the field as it was.
                var found = Engine.s_Live.Where(g => !g.m_Destroyed)
                    .SelectMany(g => g.m_Components).Where(x => !x.m_Destroyed && t.IsInstanceOfType(x)).Take(2).ToList();
                if (found.Count == 1) f.SetValue(c, found[0]);
            }
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
            foreach (var f in Fields(from.GetType(), true))
                if (!f.IsInitOnly) f.SetValue(to, Clone(f.GetValue(from), map));
        }

        static object Clone(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Clone(a.GetValue(i), map), i);
                    return arr;
                case IDictionary dict:
                    var d = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) d[e.Key] = Clone(e.Value, map);
                    return d;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(Clone(e, map));
                    return copy;
            }
            var t = v.GetType();
            if (t.IsValueType || !t.IsSerializable || v is Delegate) return v;
            // A nested serializable object is rebuilt without running its constructor, and every
            // instance field is copied, private and [NonSerialized] ones included. Unity's
            // Instantiate copies only the fields Unity serializes.
            var clone = RuntimeHelpers.GetUninitializedObject(t);
            for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(clone, Clone(f.GetValue(v), map));
            return clone;
        }
    }
}
