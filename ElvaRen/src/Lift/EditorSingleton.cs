/*
 * A base class for components that keep one shared instance of T, in edit mode as well as play
 * mode. Instance searches with FindObjectOfType whenever the cached reference is null, so it is
 * still null when no T exists. Awake claims the slot or destroys duplicates, and OnDisable or
 * OnDestroy clears it for the next lookup.
 */
namespace Lift
{
    using UnityEngine;

    [AddComponentMenu("")]
    [ExecuteInEditMode]
    public class EditorSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public bool DestroyOnSceneChange;
        private static T _Instance;

        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    Attach();
                }
                return _Instance;
            }
        }

        public static void Attach()
        {
            _Instance = (FindObjectOfType(typeof(T))) as T;
        }

        public static bool Exists()
        {
            return _Instance != null;
        }

        /// <summary>
        /// An object that Attach has already cached returns here early, skipping DontDestroyOnLoad
        /// and OnSingletonCreate; any later object destroys its whole GameObject.
        /// </summary>
        public virtual void Awake()
        {
            if (_Instance == this)
            {
                return;
            }
            else if (_Instance != null)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                _Instance = this as T;

                if (!DestroyOnSceneChange)
                {
                    DontDestroyOnLoad(gameObject);
                }

                OnSingletonCreate();
            }
        }

        public virtual void OnDisable()
        { 
            if (_Instance == this) _Instance = null;
        }

        public virtual void OnDestroy()
        { 
            if (_Instance == this) _Instance = null;
        }

        public virtual void OnSingletonCreate()
        { 
            
        }
    }
}
