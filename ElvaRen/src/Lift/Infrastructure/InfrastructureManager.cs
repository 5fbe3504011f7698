/*
 * Builds one process-wide set of shared services and exposes it through the static Instance: user
 * profile, event plumbing, config stores, task system and service-request manager. Create
 * constructs it on the first call and returns the same object afterwards. Construction wires the
 * ApplicationEvents component of a persistent GameObject into the EventManager. Dispose destroys
 * that object and disposes the EventManager.
 */
using UnityEngine;
using Lift.Infrastructure.XboxLive;

namespace Lift.Infrastructure
{
	public class InfrastructureManager : System.IDisposable 
	{
		public static IFullScreenMoviePlayer FullScreenMoviePlayer = new NullMoviePlayer();
		private GameObject ApplicationEventsGO = null;


		/// <summary>
		/// Protected, so outside code goes through Create. VersionData stays null when vd is
		/// omitted and must be set through its setter before LoadSaveCloud reads it.
		/// </summary>
		protected InfrastructureManager(VersionDataBase vd = null)
		{
			UserProfile = new UserProfile();
			EventManager = null;
			#region Setup Application Events
			ApplicationEventsGO = new GameObject( "ApplicationEvents object" );
			// Keeps the events object alive across scene loads, because the EventManager built
			// below is constructed from its component.
			GameObject.DontDestroyOnLoad( ApplicationEventsGO );
			this.ApplicationEvents = ApplicationEventsGO.AddComponent<ApplicationEvents>( );
			ApplicationEventsGO.SetActive( true );
			#endregion
			this.EventManager = new EventManager(this.ApplicationEvents);
			SysConfig = new KeyValueStorage();
			ServiceConfig = new KeyValueStorage();
			TaskSystem = new TaskSystem();
			new SaveLoadEncrypted(false);
			if (vd != null)
				VersionData = vd;
			Dbg.SetSafeThread();
			CertificatePolicyHandler.Install();
			SRManager = new ServiceRequestManager();
			// Published statically so ServiceRequest objects created elsewhere, such as in
			// LoadSaveCloud, can reach this manager.
			ServiceRequest.SRManager = SRManager;
		}

		public static InfrastructureManager Instance { get; private set; }
		public UserProfile UserProfile { get; private set; }
		public EventManager EventManager  { get; private set; }
		public ApplicationEvents ApplicationEvents { get; private set; }
		public TaskSystem TaskSystem { get; private set; }
		public VersionDataBase VersionData { get; set; }
		public KeyValueStorage SysConfig { get; set; } // game specific key/value store not persisted beyone the current run
		public KeyValueStorage ServiceConfig { get; set; } // game specific key/value store not persisted beyone the current run
		public ServiceRequestManager SRManager { get; set; }

		

		public static InfrastructureManager Create(VersionDataBase vd = null)
		{
			// A later call returns the existing instance and ignores its vd argument.
			if (Instance == null)
				Instance = new InfrastructureManager(vd);
			return Instance;
		}

		public void Dispose()
		{

			GameObject.Destroy(ApplicationEventsGO);
			ApplicationEventsGO = null;
			this.ApplicationEvents = null;
			if (this.EventManager != null)
			{
				this.EventManager.Dispose();
				this.EventManager = null;
			}
		}
	}
}
