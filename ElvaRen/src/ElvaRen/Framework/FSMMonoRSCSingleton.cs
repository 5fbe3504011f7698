/*
 * Lazily creates one state machine of type T by cloning a prefab that Resources loads from the
 * path C supplies, and keeps that clone across scene loads. Instance and Create both build it
 * through CreateSingleton; the clone's Awake stores itself in the static field before
 * CreateSingleton renames it. Once an instance is destroyed, later requests only log a warning and
 * yield no instance.
 */
using System;
using UnityEngine;

namespace ElvaRen.Framework
{
	/// <summary>
	/// MonoRSCSingleton for a state machine: the single instance is a clone of the prefab at
	/// C.ResourcePath, kept across scene loads, and is never recreated after it was destroyed.
	/// </summary>
	public class FSMMonoRSCSingleton<T, C> : FSMMonoBehaviour
	where T : FSMMonoBehaviour
	where C : struct, SingletonCreator
	{
	    /// <summary>
	    /// Static fields belong to each closed generic type, so every T and C pair has its own
	    /// instance and destroyed flag.
	    /// </summary>
	    private static T instance;
	    private static bool hasBeenDestroyed = false;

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

	    public FSMMonoRSCSingleton()
	    {
	    }

	    protected internal FSMMonoRSCSingleton(UIntPtr dummy) : base(dummy)
	    {
	    }

	    protected override void OnDestroy()
	    {
	        base.OnDestroy();
	        // Nothing shown here clears this flag, so each later Instance access warns and returns
	        // the destroyed reference, which compares equal to null.
	        hasBeenDestroyed = true;
	    }

	    public static void Create()
	    {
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

	        // The clone's Awake assigns instance.
	        UnityEngine.Object.Instantiate(LoadFromResources());
	        instance.gameObject.name = "_" + typeof(T).Name;
	        UnityEngine.Object.DontDestroyOnLoad(instance.gameObject);
	    }

	    protected static T LoadFromResources()
	    {
	        C c = new C();
	        return Resources.Load(c.ResourcePath, typeof(T)) as T;
	    }

	    protected virtual void Awake()
	    {
	        instance = this as T;
	    }
	}
}
