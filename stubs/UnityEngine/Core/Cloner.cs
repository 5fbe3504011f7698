// Stand-in for the Unity 4 engine: what Instantiate does. Clones an object with its children and components,
// copying the serialized fields (public or [SerializeField], not [NonSerialized]) the way the engine's
// serializer would: lists, arrays and [Serializable] classes are copied deep, references to objects inside the
// cloned hierarchy point at their clones, other engine objects are shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static object CreateInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                try { return ctor.Invoke(null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(UIntPtr) }, null);
            if (ctor != null) return ctor.Invoke(new object[] { UIntPtr.Zero });
            object o = RuntimeHelpers.GetUninitializedObject(type);
            if (o is ScriptableObject) PlayerLoop.Register((ScriptableObject)o);
            return o;
        }

        internal static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name, false);
                if (t != null) return t;
                foreach (Type candidate in SafeTypes(assembly)) if (candidate.Name == name) return candidate;
            }
            return null;
        }

        static Type[] SafeTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); }
        }

        internal static Object Clone(Object original, Pose? pose)
        {
            lock (PlayerLoop.Sync)
            {
                Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
                if (sourceGo == null)
                {
                    Object copy = (Object)CreateInstance(original.GetType());
                    map[original] = copy;
                    CopyFields(original, copy, map);
                    copy.name = original.name + "(Clone)";
                    if (copy is ScriptableObject) PlayerLoop.ScriptableObjectCreated((ScriptableObject)copy);
                    return copy;
                }
                // First the bare objects (inactive so that nothing wakes before its fields are copied).
                GameObject root = CreateTree(sourceGo, map);
                root.name = sourceGo.name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                {
                    Component from = pair.Key as Component;
                    if (from == null) continue;
                    if (from is Transform)
                    {
                        Transform t = (Transform)pair.Value, f = (Transform)from;
                        t.localPosition = f.localPosition;
                        t.localRotation = f.localRotation;
                        t.localScale = f.localScale;
                    }
                    else CopyFields(from, pair.Value, map);
                }
                if (pose.HasValue)
                {
                    root.transform.position = pose.Value.position;
                    root.transform.rotation = pose.Value.rotation;
                }
                else
                {
                    root.transform.position = sourceGo.transform.position;
                    root.transform.rotation = sourceGo.transform.rotation;
                }
                // Then wake them, as the engine does once the copy is complete.
                Activate(root.transform, sourceGo.transform, map);
                return (Object)map[original];
            }
        }

        static GameObject CreateTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = false;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.isStatic = source.isStatic;
            copy.m_IsPlaceholder = source.m_IsPlaceholder;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform) continue;
                Component component = (Component)CreateInstance(c.GetType());
                component.m_GameObject = copy;
                if (c is Behaviour) ((Behaviour)component).m_Enabled = ((Behaviour)c).m_Enabled;
                copy.m_Components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CreateTree(child.m_GameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        static void Activate(Transform copy, Transform source, Dictionary<object, object> map)
        {
            RestoreTree(copy, source);
            copy.m_GameObject.SetActive(source.m_GameObject.m_ActiveSelf || source.m_GameObject.m_IsAsset);
        }

        static void RestoreTree(Transform copy, Transform source)
        {
            // The root stays inactive meanwhile, so nothing wakes yet.
            foreach (Component c in copy.m_GameObject.m_Components)
                if (c is MonoBehaviour) PlayerLoop.ComponentAdded(c);
            for (int i = 0; i < copy.m_Children.Count; i++)
            {
                copy.m_Children[i].m_GameObject.m_ActiveSelf = source.m_Children[i].m_GameObject.m_ActiveSelf;
                RestoreTree(copy.m_Children[i], source.m_Children[i]);
            }
        }

        // ---- field copy ----

        static readonly object Skip = new object();

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)) continue;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || (!engineType && !IsSerialized(field))) continue;
                    object value = CopyValue(field.GetValue(from), map, engineType, 0);
                    if (value != Skip) field.SetValue(to, value);
                }
            }
        }

        /// <summary>What a loaded asset holds where its data is blank: the engine's serializer gives each field of a
        /// [Serializable] class an instance (one level deep here).</summary>
        internal static void FillSerializable(object o)
        {
            for (Type t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = field.FieldType;
                    if (field.IsInitOnly || !IsSerialized(field) || field.GetValue(o) != null || !type.IsClass || type.IsAbstract
                        || !type.IsDefined(typeof(SerializableAttribute), false) || typeof(Object).IsAssignableFrom(type)
                        || typeof(IEnumerable).IsAssignableFrom(type)) continue;
                    field.SetValue(o, CreateInstance(type));
                }
            // The art is not shipped: an animation the asset refers to is a blank one on the asset itself.
            Component component = o as Component;
            if ((object)component == null) return;
            // Unlike Unity, where an unset reference stays null, each such Animation field is set
            // to the GameObject's own Animation, and one is added where there is none, so the
            // object gains a component its data never named.
            for (Type t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.FieldType == typeof(Animation) && IsSerialized(field) && field.GetValue(o) == null)
                        field.SetValue(o, component.gameObject.GetComponent<Animation>() ?? component.gameObject.AddComponent<Animation>());
        }

        internal static bool IsSerialized(FieldInfo field)
        {
            if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsDefined(typeof(CompilerGeneratedAttribute), false)) return false;
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        /// <summary>The value a clone gets for a field, or Skip where the engine would not serialize it (the
        /// clone keeps what its constructor gave). Engine types keep their unserializable references shared.</summary>
        static object CopyValue(object value, Dictionary<object, object> map, bool engineType, int depth)
        {
            if (value == null) return null;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            Object uo = value as Object;
            if ((object)uo != null)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            object shared = engineType ? value : Skip;
            if (depth > 7 || value is Delegate) return shared;
            if (type.IsArray)
            {
                Array source = (Array)value;
                // A multidimensional array gets a shallow copy here, even in a script's field;
                // Unity's serializer does not serialize such arrays, so its clone keeps whatever
                // the script's own initializer set.
                if (source.Rank != 1) return source.Clone();
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item = CopyValue(source.GetValue(i), map, engineType, depth + 1);
                    copy.SetValue(item == Skip ? null : item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item = CopyValue(element, map, engineType, depth + 1);
                    copy.Add(item == Skip ? null : item);
                }
                return copy;
            }
            if (type.IsValueType)
            {
                if (type.Assembly == typeof(Object).Assembly) return value;
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo field in AllFields(type))
                {
                    object item = CopyValue(field.GetValue(value), map, true, depth + 1);
                    field.SetValue(copy, item == Skip ? null : item);
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(type) && !type.IsAbstract)
            {
                object copy = CreateInstance(type);
                foreach (FieldInfo field in AllFields(type))
                {
                    if (field.IsInitOnly || (!engineType && !IsSerialized(field))) continue;
                    object item = CopyValue(field.GetValue(value), map, engineType, depth + 1);
                    if (item != Skip) field.SetValue(copy, item);
                }
                return copy;
            }
            return shared;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }
}
