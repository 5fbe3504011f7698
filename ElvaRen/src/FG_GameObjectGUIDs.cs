using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Attach this script as a parent of some gameObjects. 
/// Then add the gameObjects you want into the objects array to popuplate the guids.
/// </summary>
public class FG_GameObjectGUIDs : MonoBehaviour 
{
    /// <summary>
    /// We need this flag to mark that the awake script is running. 
    /// The reason that we need it is because the initialization that occurs in the probes 
    /// should be done when it is initializing the first time. 
    /// </summary>
    [NonSerialized]
    public static bool _dirty = true;
    
    /// <summary>
    /// _dirty is static, so Awake, OnDisable or OnDestroy on any instance marks it for all
    /// instances. Nothing in this class clears it.
    /// </summary>
    private void Awake()
    {
        _dirty = true;
    }
    
    private void OnDisable()
    {
        _dirty = true;
    }
    
    private void OnDestroy()
    {
        _dirty = true;
    }

    // Persistent vars _________________________________________
		[HideInInspector]
 		public string[] guids = new string[0];

		/// <summary>
		/// This array is written and read independently of guids. Nothing here keeps the two arrays
		/// the same length.
		/// </summary>
		[HideInInspector]
 		public UnityEngine.Object[] objects = new UnityEngine.Object[0];

		// Serialization ___________________________________________
 		public override void Unity_Serialize()
		{
  			// A null array is written as count 0, so after deserializing it comes back as an empty
  			// array, not null.
  			if ( this.guids == null )
    			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( 0 );
  			else
  			{
    			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( this.guids.Length );
    			for ( int i=0; i<this.guids.Length; i++ ) {
      				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString( this.guids[i] );
    			}
  			}
  	
  			if ( this.objects == null )
   	 			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( 0 );
  			else
  			{
   				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( this.objects.Length );
    			for ( int i=0; i<this.objects.Length; i++ ) {
      				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( this.objects[i] );
    			}
  			}
		}

		/// <summary>
		/// This must read in exactly the order Unity_Serialize wrote: guids count, the strings,
		/// objects count, then the objects.
		/// </summary>
		public override void Unity_Deserialize()
		{
  			this.guids = new string[ UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
  			for ( int i=0; i<this.guids.Length; i++ ) {
    			this.guids[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
  			}
  	
  			this.objects = new UnityEngine.Object[ UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
  			for ( int i=0; i<this.objects.Length; i++ ) {
    			this.objects[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Object;
  			}
		}

		/// <summary>
		/// Each stored reference is swapped for its remapped instance. A null array is left as is.
		/// </summary>
		public override void Unity_RemapPPtrs()
		{
  			if ( this.objects != null )
  			{
    			for ( int i=0; i<this.objects.Length; i++ )
      				this.objects[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( this.objects[i] ) as UnityEngine.Object;
  			}
		}
}
