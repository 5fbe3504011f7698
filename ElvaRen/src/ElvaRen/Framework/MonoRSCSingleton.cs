/*
 * Keeps one persistent copy of a T component, built from a prefab on first use. Instance or Create
 * loads the prefab from Resources at the path given by a new C, then clones it. The clone's Awake
 * stores itself in the shared static field, and the clone is then renamed and kept across scene
 * loads.
 */
using System;
namespace ElvaRen.Framework
{
	using global::System;
	using global::System.Runtime.InteropServices;
	using global::System.Security;
	using global::UnityEngine;
	
	public class MonoRSCSingleton<T, C> : MonoBehaviour
	where T : MonoBehaviour
	where C : struct, SingletonCreator
	{
	#region Instance
	    private static T instance;
	    #endregion
	    private static bool hasBeenDestroyed = false;

	    public MonoRSCSingleton() { }

	    protected internal MonoRSCSingleton(UIntPtr dummy) : base(dummy) { }
	    #region Singleton members
	    public static bool IsLoaded { get { return instance != null; } }
	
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
	        // This flag is static and never reset, so once any copy is destroyed, later Instance
	        // calls only log a warning and create no replacement.
	        hasBeenDestroyed = true;
	    }
	    public static void Create()
	    {
	        // This doesn't really do anything but trigger the awake so people can in safety set up things like loggers for the singletons.
	        if (instance != null)
	        {
	            Debug.LogWarning("Singleton Instance " + typeof(T).Name + " was allready created");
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
	
	        
	        UnityEngine.Object.Instantiate(LoadFromResources());
	        // This relies on Instantiate having already run the clone's Awake, which set instance,
	        // so subclasses overriding Awake must call the base version.
	        instance.gameObject.name = "_" + typeof(T).Name;
	        UnityEngine.Object.DontDestroyOnLoad(instance.gameObject);
	    }
	    #endregion
	    protected static T LoadFromResources()
	    {
	        C c = new C();
	        // The as cast yields null when no asset of type T exists at that path.
	        return Resources.Load(c.ResourcePath, typeof(T)) as T;
	    }
	
	    protected virtual void Awake()
	    {
	        instance = this as T;
	    }
	}
}
