/*
 * Activation sends DisableShootingInput and reset sends EnableShootingInput, both carrying
 * disablerName, so the two messages from one action share an identifier.
 */
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using ElvaRen.Framework;
using UnityEngine;

public class DisableShootingInputAction : BaseAction
{
	public string disablerName;
	
	protected override void DoOnActivate() 
	{
		base.DoOnActivate();
		MessageSystem.Send<DisableShootingInput>( new DisableShootingInput( disablerName ), null );
	}
	
	protected override void DoOnReset() 
	{
		base.DoOnReset();
		MessageSystem.Send<EnableShootingInput>( new EnableShootingInput( disablerName ), null );
	}
}
