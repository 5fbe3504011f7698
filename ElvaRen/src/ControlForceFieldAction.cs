/*
 * On activation, sets forceActive on each non-null CurveForceField in the array to true for Start
 * or false for Stop, and logs an error for each null slot instead. Reset only runs the base reset.
 */
using UnityEngine;

public class ControlForceFieldAction : BaseAction
{
	public enum StartOrStop
	{
		Start = 0,
		Stop = 1
	};
	
	/// <summary>
	/// Defaults to Stop, so an unconfigured action switches its fields off.
	/// </summary>
	public StartOrStop startOrStop = StartOrStop.Stop;
	public CurveForceField[] curveForceFields;
	
	protected override void DoOnActivate() {
		base.DoOnActivate();
		switch( startOrStop ) {
			case StartOrStop.Start:
			
			for( int i = 0; i < curveForceFields.Length; ++i ) {
				if( curveForceFields[i] == null ) {
					Debug.LogError( "ControlForceFieldAction " + name + " contains some null entries." );
				} else {
					curveForceFields[i].forceActive = true;
				}
			}
			break;
			
			case StartOrStop.Stop:
			
			for( int i = 0; i < curveForceFields.Length; ++i ) {
				if( curveForceFields[i] == null ) {
					Debug.LogError( "ControlForceFieldAction " + name + " contains some null entries." );
				} else {
					curveForceFields[i].forceActive = false;
				}
			}
			break;
		}
	}
	
	protected override void DoOnReset() {
		base.DoOnReset();
		
		if( !isActivated ) {
			return;
		}
	}
}
