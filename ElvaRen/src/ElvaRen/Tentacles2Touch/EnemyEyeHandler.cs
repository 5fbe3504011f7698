/*
 * A singleton table of eye meshes and materials, with one array per eye position and each array
 * indexed by eye state. The nested Creator gives the singleton base its resource path through the
 * type parameter.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class EnemyEyeHandler : MonoRSCSingleton<EnemyEyeHandler, EnemyEyeHandler.Creator>
	{
		[SerializeField]
		protected EnemyEyeData[] leftEyes;
		[SerializeField]
		protected EnemyEyeData[] centerEyes;
		[SerializeField]
		protected EnemyEyeData[] rightEyes;
		
		protected override void Awake()
		{
			base.Awake();
            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		public EnemyEyeData GetEyeData(EyePosition eyePosition, EnemyEyeState state)
		{
			switch (eyePosition)
			{
				case EyePosition.Left:
					// Each array must list its entries in EnemyEyeState order, because the state's
					// integer value is the index; an array that is too short throws
					// IndexOutOfRangeException.
					return leftEyes[(int) state];
				case EyePosition.Center:
					return centerEyes[(int) state];
				case EyePosition.Right:
					return rightEyes[(int) state];
			}

			throw new ArgumentException("Incorrect EyePosition");
		}
		
		public struct Creator : SingletonCreator {
			string SingletonCreator.ResourcePath { get { return "Core/RSC_EnemyEyeHandler"; } }
		}
	}

	[System.Serializable]
	public class EnemyEyeData
	{
		public string name;
		public Mesh eyeMesh;
		public Material eyeMaterial;
	}
}
