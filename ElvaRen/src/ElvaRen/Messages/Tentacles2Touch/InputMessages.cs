using UnityEngine;
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	/// <summary>
	/// Groups the input-related message types; the outer struct only serves as a namespace and is
	/// never instantiated.
	/// </summary>
	public partial struct InputMessages
	{
		public partial struct DeviceOrientationChanged : Message
		{
			public readonly DeviceOrientation Orientation;

			public DeviceOrientationChanged(DeviceOrientation orientation)
			{
				Orientation = orientation;
			}
		}
		
		/// <summary>
		/// Activates shooting for the player
		/// </summary>
		public partial struct EnableShootingInput : Message
		{
			/// <summary>
			/// Disabler who requests this activation
			/// </summary>
			public string Disabler;

			public EnableShootingInput(string disabler)
			{
				Disabler = disabler;
			}
		}
		
		/// <summary>
		/// Deactivates shooting for the player
		/// </summary>
		public partial struct DisableShootingInput : Message
		{
			/// <summary>
			/// Disabler who requests this deactivation
			/// </summary>
			public string Disabler;
			
			public DisableShootingInput(string disabler)
			{
				Disabler = disabler;
			}
		}

		/// <summary>
		/// Carries the charge of all three power swipes in one message, so listeners get a
		/// consistent snapshot each update.
		/// </summary>
		public partial struct PowerSwipeUpdated : Message
		{
			/// <summary>
			/// Fraction between 0f and 1f
			/// </summary>
			public readonly float bombFraction;
			/// <summary>
			/// Fraction between 0f and 1f
			/// </summary>
			public readonly float shieldFraction;
			/// <summary>
			/// Fraction between 0f and 1f
			/// </summary>
			public readonly float bezerkFraction;

			/// <summary>
			/// Values are stored as passed; nothing here clamps them to the 0 to 1 range.
			/// </summary>
			public PowerSwipeUpdated(float bombFraction, float shieldFraction, float bezerkFraction)
			{
				this.bombFraction = bombFraction;
				this.shieldFraction = shieldFraction;
				this.bezerkFraction = bezerkFraction;
			}
		}
		public struct AnyInput : Message
		{
		}
	}
}
