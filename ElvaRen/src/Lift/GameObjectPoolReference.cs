using UnityEngine;

namespace Lift
{
	/// <summary>
	/// Handle that stays valid while its object moves in and out of the pool.
	/// </summary>
	public class GameObjectPoolReference
	{
		public GameObjectPoolReference(GameObject go, int templateID)
		{
			_GO = go;
			_InPool = false;
			_TemplateID = templateID;
		}

		
		/////////////////////
		/// PUBLIC
		/////////////////////
		public bool InPool { get { return _InPool; } }
		public int TemplateID { get { return _TemplateID; } }

		// Returns null if the gameobject is currently in the pool
		public GameObject Get()
		{
			// Stale handles get null rather than an object another caller may have been given.
			if(InPool) return null;
			return _GO;
		}

		/////////////////////
		/// INTERNAL (USE GAMEOBJECTPOOL ONLY)
		/////////////////////
		public GameObject InternalGet()
		{
			return _GO;
		}

		public void InternalSetInPool(bool on)
		{
			_InPool = on;
		}

		private GameObject	_GO;
		private bool		_InPool;
		private int			_TemplateID;
	}
}
