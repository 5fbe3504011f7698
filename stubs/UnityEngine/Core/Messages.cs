// Stand-in for the Unity 4 engine: finds and calls the message methods of scripts (Awake, Update, SendMessage
// targets...) by name, public or private, through the class hierarchy; a thrown exception is logged, as the
// engine does, and the frame goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

        /// <summary>The method named <paramref name="name"/> taking <paramref name="argCount"/> arguments (0 or 1),
        /// else, for one argument, one taking none.</summary>
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + argCount;
            lock (s_Cache)
            {
                MethodInfo found;
                if (s_Cache.TryGetValue(key, out found)) return found;
                found = Search(type, name, argCount);
                if (found == null && argCount == 1) found = Search(type, name, 0);
                s_Cache[key] = found;
                return found;
            }
        }

        static MethodInfo Search(Type type, string name, int argCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) return m;
            return null;
        }

        /// <summary>Calls the message if the object has it; returns what it returned.</summary>
        internal static object Call(object target, string name) { return Call(target, name, null, false); }

        internal static object Call(object target, string name, object arg) { return Call(target, name, arg, true); }

        static object Call(object target, string name, object arg, bool hasArg)
        {
            MethodInfo method = Find(target.GetType(), name, hasArg ? 1 : 0);
            if (method == null) return null;
            return Invoke(target, method, arg);
        }

        static object Invoke(object target, MethodInfo method, object arg)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>SendMessage to every script of an active object; true if one had the method.</summary>
        internal static bool Send(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo method = Find(c.GetType(), name, 1);
                if (method == null) continue;
                received = true;
                Invoke(c, method, arg);
            }
            return received;
        }
    }
}
