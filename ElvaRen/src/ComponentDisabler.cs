/*
 * Temporarily switches off the enabled renderers, behaviours and Animation components found on
 * this object and its children, then later switches back on just the ones it turned off.
 * DisableComponents records each component it disables in one of three lists. EnableComponents
 * re-enables the listed components and clears the lists, so anything that was already off
 * beforehand stays off. The componentsDisabled flag makes the two calls alternate, so repeating
 * the same call does nothing until the other one runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComponentDisabler : MonoBehaviour, IUnitySerializable
{
	private bool componentsDisabled = false;
	
	private readonly List<Renderer> disabledRenderes = new List<Renderer>();
	
	private readonly List<Animation> disabledAnimations = new List<Animation>();
	
	private readonly List<MonoBehaviour> disabledMonoBehaviours = new List<MonoBehaviour>();
	
	/// <summary>
	/// Disable renderers, animations and behaviours in child objects, excluding this component.
	/// Safeguard: does nothing if components are already disabled.
	/// </summary>
	public void DisableComponents()
	{
		if(componentsDisabled)
			return;
		componentsDisabled = true;
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		MonoBehaviour[] monoBehaviours = GetComponentsInChildren<MonoBehaviour>();
		Animation[] animations = GetComponentsInChildren<Animation>();
		
		for(int i = 0; i < renderers.Length; i++)
		{
			// Renderers that are already off are not recorded, so EnableComponents leaves them
			// off.
			if(!renderers[i].enabled)
				continue;
			renderers[i].enabled = false;
			disabledRenderes.Add(renderers[i]);
		}
		
		for(int i = 0; i < monoBehaviours.Length; i++)
		{
			// The search also returns this component, so it is skipped to keep it enabled and able
			// to restore the others.
			if(monoBehaviours[i] != this && monoBehaviours[i].enabled)
			{
				monoBehaviours[i].enabled = false;
				disabledMonoBehaviours.Add(monoBehaviours[i]);
			}
		}
		
		for(int i = 0; i < animations.Length; i++)
		{
			if(!animations[i].enabled)
				continue;
			animations[i].enabled = false;
			disabledAnimations.Add(animations[i]);
		}
	}
	
	private void OnDestroy()
	{
	}
	
	/// <summary>
	/// Enables disabled child game object components after a preceding DisableComponents call, does nothing if components are already enabled.
	/// </summary>
	public void EnableComponents()
	{
		if(!componentsDisabled)
			return;
		componentsDisabled = false;
		
		for(int i = 0; i < disabledRenderes.Count; i++)
		{
			// Each entry is checked for null because a recorded component may have been destroyed
			// while it was disabled, and Unity's overloaded comparison treats a destroyed object
			// as null.
			if(disabledRenderes[i] != null)
			{
				disabledRenderes[i].enabled = true;
			}
		}
		
		for(int i = 0; i < disabledMonoBehaviours.Count; i++)
		{
			if(disabledMonoBehaviours[i] != null)
			{
				disabledMonoBehaviours[i].enabled = true;
			}
		}
		
		for(int i = 0; i < disabledAnimations.Count; i++)
		{
			if(disabledAnimations[i] != null)
			{
				disabledAnimations[i].enabled = true;
			}
		}
		
		disabledRenderes.Clear();
		disabledMonoBehaviours.Clear();
		disabledAnimations.Clear();
	}
	
	public override void Unity_Serialize()
	{
	}
	
	public override void Unity_Deserialize()
	{
	}
	
	public override void Unity_RemapPPtrs()
	{
	}
}
