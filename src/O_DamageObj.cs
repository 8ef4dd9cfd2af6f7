using UnityEngine;
using System;

/// <summary>
/// The damage record that a bullet sends with TakeDamage.
/// </summary>
[Serializable]
public class O_DamageObj
{
	public float damage = 10f;
	[HideInInspector]
	public Vector3 hitPoint;
	[HideInInspector]
	public Transform shooter;

	public O_DamageObj SetObject(RaycastHit hit, Transform shooter)
	{
		hitPoint = hit.point;
		this.shooter = shooter;
		return this;
	}
}
