/*
 * Generic base for MonoBehaviour singletons. The first read of Instance creates a GameObject named
 * after T that persists across scene loads, adds T to it, and runs OnSingletonCreate on it.
 */
using System;
using UnityEngine;
using Lift;

namespace Lift {
	// A copy of the Unity component Singleton
    [AddComponentMenu("")]
        public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
            public Singleton()
            {
            }

            protected internal Singleton(System.UIntPtr dummy) : base(dummy)
            {
            }

            static T _Instance;
            public static T Instance {
                get {
                    // A destroyed Unity object also compares equal to null here, so a destroyed
                    // instance is recreated on the next read.
                    if (_Instance == null) {
                        Type type = typeof(T);
                        GameObject gameObject = new GameObject(type.Name);
                        DontDestroyOnLoad(gameObject);
                        _Instance = gameObject.AddComponent(type) as T;
                        // Reading Instance here re-enters the getter, which now returns the stored
                        // component instead of creating another.
                        var singleton = (Instance as Singleton<T>);
                        singleton.OnSingletonCreate();
                    }
                    return _Instance;
                }
                private set {
                    _Instance = value;
                }
            }
		
            /// <summary>
            /// Checks for an instance without triggering its creation.
            /// </summary>
            public static bool Exists() {
                return _Instance != null;
            }
			
            // just in case you need to overload this in subclasses
            public virtual void OnSingletonCreate() {

            }
        }
}
