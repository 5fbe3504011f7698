using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static helpers that average collision contacts and probe the surroundings with ray and sphere
/// casts.
/// </summary>
public class CollisionTools
{
	/// <summary>
	/// Sampling layouts for RaycastOnSphere; RaycastOnSphere itself reads only the six-axis table.
	/// </summary>
	public enum RaycastOnSphereSamples
	{
		forwardBackUpDownRightLeft6 = 0,
		forwardBackUpDownRightLeft14,
		forwardBackUpDownRightLeft24,
		geoSphere4,
		geoSphere12,
		geoSphere36
	}
	
	private static readonly Vector3[] forwardBackUpDownRightLeft6 = new Vector3[]
	{
		new Vector3( 1, 0, 0),
		new Vector3(-1, 0, 0),
		new Vector3(0,  1, 0),
		new Vector3(0, -1, 0),
		new Vector3(0, 0,  1),
		new Vector3(0, 0, -1)
	};
	
	/// <summary>
	/// Return average of contact points and normals
	/// </summary>
	/// <param name="contacts">collision contact points to sample from</param>
	/// <param name="point">Output point</param>
	/// <param name="normal">Output normal</param>
	public static void AverageContact(ContactPoint[] contacts, out Vector3 point, out Vector3 normal)
	{
		// With an empty array the point becomes zero divided by zero, giving NaN components, and
		// the normal stays zero.
		point = Vector3.zero;
		normal = Vector3.zero;
		for(int i = 0; i < contacts.Length; i++)
		{
			point += contacts[i].point;
			normal += contacts[i].normal;
		}
		point = point / contacts.Length;
		// Normals are summed and then normalized instead of divided, so the result is unit length
		// unless opposing normals cancel to zero.
		normal.Normalize();
	}
	
	/// <summary>
	/// Raycasts through sphere to detect close by collisders.
	/// This version isn't frugal with memory.
	/// </summary>
	/// <returns>True if a collider is close by</returns>
	/// <param name="origin">world position of sphere center</param>
	/// <param name="radius">sphere radius</param>
	/// <param name="rhList">List of raycast info about detected colliders</param>
	/// <param name="samples">The sampling method used to generate raycast ray directions</param>
	/// <param name="layerMask">collider layers to look for</param>
	/// <param name="rotation">origin directions (forward and up) that can optionally be used to orient raycasts</param>
	public static bool RaycastOnSphere(Vector3 origin, float radius, List<RaycastHit> rhList, RaycastOnSphereSamples samples, LayerMask layerMask, Quaternion rotation)
	{
		bool hitOccurred = false;
		RaycastHit rh;
		// Every samples value falls through to the six axis-aligned directions.
		var rayDirections = forwardBackUpDownRightLeft6;
		
		for(int i = 0; i < rayDirections.Length; i++)
		{
			// Rotating each axis direction lets the caller orient the probe; Quaternion.identity
			// keeps world axes.
			var rayDir = rotation * rayDirections[i];
			
			if(Physics.Raycast(origin, rayDir, out rh, radius, (int)layerMask))
			{
				hitOccurred = true;
				// Hits are appended, so the caller owns rhList and must clear it between calls
				// when needed.
				rhList.Add(rh);
			}
		}
		
		return hitOccurred;
	}

	/// <summary>
	/// Onions the cast using concentric casts to detect collisions with sphere casts
	/// </summary>
	/// <returns>if cast hits collider</returns>
	/// <param name="position">transform world position</param>
	/// <param name="radius">obstruction object radius</param>
	/// <param name="direction">cast direction</param>
	/// <param name="hit">RaycastHit data</param>
	/// <param name="distance">max ccast distance</param>
	/// <param name="layerMask">collision layers to look for</param>
	/// <param name="onionLayers">number of concentric cast layers forming the onion</param>
	public static bool OnionCast(Vector3 position, float radius, Vector3 direction, out RaycastHit hit, float distance, LayerMask layerMask, int onionLayers)
	{
		RaycastHit shh = new RaycastHit();
		hit = shh;

		// A single full-radius sphere cast is a cheap early exit before any of the layered casts
		// run.
		if(!Physics.SphereCast(position, radius, direction, out shh, distance, (int)layerMask))
		{
			return false;
		}
		else
		{
			// Radii grow from the centre outward, e.g. radius 1 with 4 layers casts at 0.25, 0.5,
			// 0.75 and 1. Zero layers skips the loop and returns false.
			float onionStep = radius / onionLayers;
			
			// Starting at MaxValue makes the first hit of a layer always win the closest-hit
			// comparison.
			shh.distance = float.MaxValue;
			for(int i = 0; i < onionLayers; i++)
			{
				RaycastHit[] rh = Physics.SphereCastAll(position, onionStep * (i + 1), direction, distance, (int)layerMask);
				
				for(int k = 0; k < rh.Length; k++)
				{
					if(rh[k].distance < shh.distance)
						shh = rh[k];
				}
				
				// The first, thinnest layer with any hit ends the search and returns its nearest
				// hit.
				if(rh.Length > 0)
				{
					hit = shh;
					return true;
				}
			}
			
			return false;
		}
	}
	
	/// <summary>
	/// Casts a cone of multiple onion sphere casts in direction of camera from character to determine if there is line of sight from camera to character
	/// </summary>
	/// <returns>returns true if the cast hit a collider</returns>
	/// <param name="position">start world position of the cast</param>
	/// <param name="startRadius">start radius of the cast</param>
	/// <param name="endRadius">end radius of the cast</param>
	/// <param name="direction">cast direction</param>
	/// <param name="hit">RaycastHit set on hit</param>
	/// <param name="distance">cast distance</param>
	/// <param name="layerMask">layermask, defines objects to hit</param>
	/// <param name="checks">number of casts to check, defines how thin line is used for checking</param>
	/// <param name="onionLayers">number of concentric cast layers forming the onion</param>
	public static bool PseudoConeCast(Vector3 position, float startRadius, float endRadius, Vector3 direction, out RaycastHit hit, float distance, LayerMask layerMask, int checks, int onionLayers)
	{
		RaycastHit _hit = new RaycastHit();
		hit = _hit;
		
		// Both steps split the cone into equal segments, e.g. radius 0.1 to 0.5 over distance 4
		// with 4 checks gives radius steps of 0.1 and distance steps of 1.
		float radiusStep = (endRadius - startRadius) / (float)checks;
		float distStep = distance / (float)checks;
		Vector3 startOffset = distStep * direction.normalized;
		float onionScale = 1 / (float)onionLayers;
		bool foundLOS = false;
		
		for(int i = 0; i < checks; i++)
		{
			if(foundLOS) break;
			
			// Uses the segment's far-end radius, so even the first segment is wider than
			// startRadius.
			float currentRadius = startRadius + radiusStep * (i + 1);
			
			for(int l = 0; l < onionLayers; l++)
			{
				if(foundLOS) break;
				
				// Each segment starts distStep further along the normalized direction and casts
				// only distStep long.
				if(Physics.SphereCast(position + (startOffset*i), currentRadius * (l + 1) * onionScale, direction, out _hit, distStep, (int)layerMask))
				{
					if(!foundLOS || _hit.distance < hit.distance)
						hit = _hit;
					
					// The first hit sets foundLOS, so both loops stop after it and no later cast
					// is compared.
					foundLOS = true;
				}
			}
		}
		
		return foundLOS;
	}
}
