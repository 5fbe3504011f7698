using UnityEngine;

/// <summary>
/// A structure to hold data about incoming damage to Lemmy.
/// Normal is the surface normal of the object it's colliding with - this is how most damage should set its normal so that
/// lemm's pushbacks are consistent.
/// ignoreNormalPush and extraPush allow the normal vector used for Lemmy's push direction to be modified.
/// agressor is the object that's hurting lemmy
/// </summary>
public struct DamageData : IDamageData {
	
	public float damage, push;
	public Vector3 extraPush;
	public bool ignoreNormalPush;
	public GameObject agressor;
	
	public DamageData(GameObject agressor) : this()
	{
		this.agressor = agressor;
		// this() has already zeroed every field, so extraPush is zero and ignoreNormalPush is
		// false unless given.
		this.m_normal = Vector3.zero;
		this.damage = 1;
		this.push = 1000;
	}
	
	public DamageData(GameObject agressor, float _damage) : this()
	{
		this.agressor = agressor;
		this.m_normal = Vector3.zero;
		this.damage = _damage;
		this.push = 1000;
	}
	
	public DamageData(GameObject agressor, Vector3 _normal) : this()
	{
		this.agressor = agressor;
		this.m_normal = _normal;
		this.damage = 1;
		this.push = 1000;
	}
	
	public DamageData(GameObject agressor, Vector3 _normal, Vector3 _extraPush, bool _ignoreNormalPush) : this()
	{
		this.ignoreNormalPush = _ignoreNormalPush;
		this.extraPush = _extraPush;
		this.agressor = agressor;
		this.m_normal = _normal;
		this.damage = 1;
		this.push = 1000;
	}

	public DamageData(GameObject agressor, Vector3 _normal, float _damage) : this()
	{
		this.agressor = agressor;
		this.m_normal = _normal;
		this.damage = _damage;
		this.push = 1000;
	}

	private Vector3 m_normal;

	public Vector3 Normal {
		get { return m_normal; }
		set { m_normal = value; }
	}
}
