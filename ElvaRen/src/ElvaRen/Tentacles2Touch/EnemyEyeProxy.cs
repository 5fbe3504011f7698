/*
 * Gives an eye-rip target as the first non-null entry in eyes, or null if every entry is null.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class EnemyEyeProxy : MonoBehaviour, IEyeRipTarget
	{
		[SerializeField]
		protected EnemyEye[] eyes = new EnemyEye[0];

		public EnemyEye GetTarget()
		{
			for (int i = 0; i < eyes.Length; i++)
			{
				if (eyes[i] != null)
					return eyes[i];
			}
			return null;
		}
	}
}
