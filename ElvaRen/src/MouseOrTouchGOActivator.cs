/*
 * Keeps two groups of scene objects in step with the active input scheme: the mouse-and-keyboard
 * group is active in mouse mode and the touch group in touch mode, each deactivated otherwise.
 * Start registers for the scheme-switch messages and then applies the scheme the handler singleton
 * currently reports, so a switch that happened before registration is still reflected. The two
 * arrays are serialized as a count followed by each reference, and read back in that same order.
 */
using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;

public class MouseOrTouchGOActivator : MonoBehaviour, IUnitySerializable
{
	public MouseOrTouchGOActivator()
	{
	}

	protected internal MouseOrTouchGOActivator(System.UIntPtr dummy) : base(dummy)
	{
	}

	public GameObject[] MouseAndKeyboardObjects;
	public GameObject[] TouchObjects;

	void Start()
	{
		MessageSystem.Register<MouseKeyboardMessages.SwitchedToTouchInput>(SwitchToTouch, this);
		MessageSystem.Register<MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput>(SwitchToMouseAndKeyboard, this);

		// Calls the handlers directly with fresh messages, since no switch message is sent unless
		// the scheme changes later.
		if (TouchVSMouseHandler.Instance.ActivInputScheme == TouchVSMouseHandler.InputScheme.MouseAndKeyboard)
		{
			SwitchToMouseAndKeyboard(new MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput());
		}
		else if (TouchVSMouseHandler.Instance.ActivInputScheme == TouchVSMouseHandler.InputScheme.Touch)
		{
			SwitchToTouch(new MouseKeyboardMessages.SwitchedToTouchInput());
		}
	}

	void SwitchToMouseAndKeyboard( MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput message )
	{
		// Null entries are skipped, so empty slots are tolerated, but both arrays themselves must
		// be non-null for these loops.
		for (int i = 0; i < MouseAndKeyboardObjects.Length; i++)
		{
			if( MouseAndKeyboardObjects[i] != null )
			{
				MouseAndKeyboardObjects[i].SetActive( true );
			}
		}

		for (int i = 0; i < TouchObjects.Length; i++)
		{
			if (TouchObjects[i] != null)
			{
				TouchObjects[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Mirror of SwitchToMouseAndKeyboard: deactivates the mouse group and activates the touch
	/// group.
	/// </summary>
	void SwitchToTouch(MouseKeyboardMessages.SwitchedToTouchInput message)
	{
		for (int i = 0; i < MouseAndKeyboardObjects.Length; i++)
		{
			if (MouseAndKeyboardObjects[i] != null)
			{
				MouseAndKeyboardObjects[i].SetActive(false);
			}
		}

		for (int i = 0; i < TouchObjects.Length; i++)
		{
			if (TouchObjects[i] != null)
			{
				TouchObjects[i].SetActive(true);
			}
		}
	}


	#region IUnitySerializable implementation

	public override void Unity_Serialize( )
	{
		// A null array is written as a zero count, so it deserializes as an empty array rather
		// than null.
		if( MouseAndKeyboardObjects == null )
		{
			global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( 0 );
		}
		else
		{
			global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( this.MouseAndKeyboardObjects.Length );
			for( int i = 0; i < this.MouseAndKeyboardObjects.Length; i++ )
			{
				global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( this.MouseAndKeyboardObjects[ i ] );
			}
		}	
		if( TouchObjects == null )
		{
			global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( 0 );
		}
		else
		{
			global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( this.TouchObjects.Length );
			for( int i = 0; i < this.TouchObjects.Length; i++ )
			{
				global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( this.TouchObjects[ i ] );
			}
		}	
	}

	public override void Unity_Deserialize( )
	{
		// The count read first sizes the array, then exactly that many references are read; a
		// reference that is not a GameObject becomes null.
		this.MouseAndKeyboardObjects = new GameObject[ global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
		for( int i = 0; i < this.MouseAndKeyboardObjects.Length; i++ )
		{
			this.MouseAndKeyboardObjects[ i ] = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		}	
		this.TouchObjects = new GameObject[ global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32() ];
		for( int i = 0; i < this.TouchObjects.Length; i++ )
		{
			this.TouchObjects[ i ] = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		}	
	}

	public override void Unity_RemapPPtrs( )
	{
		// Only a null array is skipped; every entry, including null ones, is passed to the
		// remapper and replaced with its result.
		if( this.MouseAndKeyboardObjects != null )
		{
			for( int i = 0; i < this.MouseAndKeyboardObjects.Length; i++ )
			{
				this.MouseAndKeyboardObjects[ i ] = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( this.MouseAndKeyboardObjects[ i ] ) as GameObject;
			}
		}	
		if( this.TouchObjects != null )
		{
			for( int i = 0; i < this.TouchObjects.Length; i++ )
			{
				this.TouchObjects[ i ] = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( this.TouchObjects[ i ] ) as GameObject;
			}
		}	
	}

	#endregion
}
