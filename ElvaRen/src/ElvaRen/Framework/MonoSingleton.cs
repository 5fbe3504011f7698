/*
 * Lazily creates one component of type T on a new GameObject kept across scene loads, and Awake
 * records it; after any instance is destroyed, creation stops with a warning.
 */
using UnityEngine;

namespace ElvaRen.Framework
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public MonoSingleton() { }

        protected internal MonoSingleton(System.UIntPtr dummy) : base(dummy) { }
		/// <summary>
		/// Static per closed generic type, so each T has its own flag; only OnDestroy sets it and
		/// nothing resets it.
		/// </summary>
		private static bool hasBeenDestroyed = false;

		public static bool IsLoaded
        {
            get { return instance != null; }
        }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    CreateSingleton();
                }
                return instance;
            }
        }

		protected virtual void OnDestroy()
		{
			hasBeenDestroyed = true;
		}

        public static void Create()
        {
            if (instance != null)
            {
                return;
            }
            CreateSingleton();
        }

		private static void CreateSingleton()
		{
			if (hasBeenDestroyed)
			{
				Debug.LogWarning("Something is trying to use the " + typeof(T).Name + " AFTER it has been destroyed!!");
				return;
			}
			
			GameObject go = new GameObject();
			// Unity runs Awake inside AddComponent, which also assigns instance.
			instance = go.AddComponent<T>();
			go.name = "_" + typeof(T).Name;
			DontDestroyOnLoad(go);
		}

        protected virtual void Awake()
        {
            // Null when the subclass is not T.
            instance = this as T;
        }
    }
}
