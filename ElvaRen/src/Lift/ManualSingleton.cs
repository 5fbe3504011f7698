using UnityEngine;

namespace Lift
{
    /// <summary>
    /// An empty menu path keeps the generic base out of the Add Component menu.
    /// </summary>
    [AddComponentMenu("")]
	public class ManualSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		public ManualSingleton()
		{
		}

		protected internal ManualSingleton(System.UIntPtr dummy) : base(dummy)
		{
		}

		public bool DestroyOnSceneChange;
		
		/// <summary>
		/// General static direct access to the singleton object exposing its functionality to
		/// anyone.  <see cref="ManualSingleton<T>.OnSingletonCreate"/>.
		/// </summary>
		public static T Instance { get; private set; }
		
		/// <summary>
		/// Whether this singleton instance has been created.
		/// </summary>
		/// <returns>True if the instance exists</returns>
		public static bool Exists()
		{
			return Instance != null;
		}
		
		/// <summary>
		/// Initializes singleton object and its lifetime.  This should only be called by the manual
		/// instance in a higher-level Awake()/Start() sequence.
		/// </summary>
		public virtual void Awake()
		{
			// Each T has one static Instance. A later copy destroys its whole GameObject, not just
			// this component.
			if (Instance != null)
			{
				Destroy(gameObject);
			}
			else
			{
				// Set before OnSingletonCreate so derived initialization can already reach
				// Instance.
				Instance = this as T;

	 			if (!DestroyOnSceneChange)
	 			{
	 				// Unity applies this only to root GameObjects, so the singleton should sit at
	 				// the scene root.
	 				DontDestroyOnLoad(gameObject);
	 			}
				OnSingletonCreate();
			}
		}
		
		/// <summary>
		/// Called when the singleton object is ready to use.  This is designed so that derived
		/// classes can initialize, instead of overriding the Awake function.  If a class does
		/// override the Awake function, it must call the base ManaulSingleton.Awake function as well.
		/// 
		/// The reason for this is that we want to create new singletons that have an additional
		/// say in the initialization process, which is required if something depends on another
		/// singleton being properly initialized, for example.
		/// </summary>
		public virtual void OnSingletonCreate()
		{
		}
	}
}
