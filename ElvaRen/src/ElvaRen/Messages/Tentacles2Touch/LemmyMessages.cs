namespace ElvaRen.Messages.Tentacles2Touch
{
	using ElvaRen.Framework;
	using UnityEngine;
	
	/// <summary>
	/// Message types about Lemmy, the player character.
	/// </summary>
	public struct LemmyMessages
	{
		public struct GrabbedEye : Message
		{
			public readonly EnemyEye Eye;
			
			public GrabbedEye(EnemyEye eye)
			{
				Eye = eye;
			}
		}
		
		public struct ChewedEye : Message
		{
			public readonly EnemyEye Eye;
			
			public ChewedEye(EnemyEye eye)
			{
				Eye = eye;
			}
		}
		
		/// <summary>
		/// Sent when Lemmy's equipped gear changes
		/// </summary>
		public struct EquippedGearChanged : Message
		{
			/// <summary>
			/// Previously equipped gear
			/// May be null if there was no previously equipped gear
			/// </summary>
			public readonly ItemTypeGear OldItem;
			/// <summary>
			/// New gear which was just equipped
			/// May be null if no gear should be equipped
			/// </summary>
			public readonly ItemTypeGear NewItem;
			
			/// <summary>
			/// Either argument may be null, as documented on the fields.
			/// </summary>
			public EquippedGearChanged(ItemTypeGear oldItem, ItemTypeGear newItem)
			{
				OldItem = oldItem;
				NewItem = newItem;
			}
		}
		
		public struct LemmyHealthChange : Message
		{
			public readonly float Health;

			/// <summary>
			/// Carries the resulting health value, not the amount of change.
			/// </summary>
			public LemmyHealthChange(float health)
			{
				Health = health;
			}
		}

		/// <summary>
		/// Happens when lemmy gets a mini heart
		/// </summary>
		public struct LemmyFullHeart : Message
		{
			public readonly float Health;
			
			public LemmyFullHeart(float health)
			{
				Health = health;
			}
		}

		public struct LemmyDamage : Message
		{
			public readonly DamageData Damage;
			
			/// <summary>
			/// The damage is passed by ref only to avoid a copy at the call; the field still stores
			/// its own copy.
			/// </summary>
			public LemmyDamage(ref DamageData damage)
			{
				Damage = damage;
			}
		}

		public struct MakeLemmyInvincible : Message
		{
			public readonly float Duration;

			/// <summary>
			/// Duration is taken as given; no check rejects zero or negative values here.
			/// </summary>
			public MakeLemmyInvincible(float duration)
			{
				Duration = duration;
			}
		}

		public struct SpawnLemmyImmediate : Message
		{
			public readonly CheckPoint CheckPoint;

			public SpawnLemmyImmediate(CheckPoint checkpoint)
			{
				CheckPoint = checkpoint;
			}
		}

		public struct AddLemmyDamageFilter : Message
		{
			public readonly LemmyDamageFilter DamageFilter;

			public AddLemmyDamageFilter(LemmyDamageFilter damageFilter)
			{
				DamageFilter = damageFilter;
			}
		}
		
		/// <summary>
		/// This message is sent if lemmy should shoot his tentacles directly at some given transforms
		/// </summary>
		public struct ShootTentaclesAtTransforms : Message
		{
			public readonly Transform[] Tentacles;

			/// <summary>
			/// The array reference is stored, so later changes to the caller's array show through
			/// the message.
			/// </summary>
			public ShootTentaclesAtTransforms(Transform[] tentacles){
				Tentacles = tentacles;
			}
		}
		
		
		public struct TentacleConnected : Message
		{
			/// <summary>
			/// Position where the Tentacle is connected
			/// </summary>
			public readonly Vector3 Position;

			public TentacleConnected(Vector3 position){
				Position = position;
			}
		}	
		
		public struct BeforeLemmySpawned : Message
		{
		}
		public struct EnableGodMode : Message
		{
		}
		public struct EquipmentSet : Message
		{
		}
		public struct KillLemmy : Message
		{
		}
		public struct LemmyDeath : Message
		{
		}
		public struct LemmyInLimbo : Message
		{
		}
		public struct LemmyRevive : Message
		{
		}
		public struct LemmySpawned : Message
		{
		}
		public struct MaterializeAfterRespawn : Message
		{
		}
		public struct OnLemmyShoot : Message
		{
		}
		public struct ReleaseAllTentacles : Message
		{
		}
		public struct StartReviveSequence : Message
		{
		}
	}
}
