using UnityEngine;

/// <summary>
/// Base of the bullets that a weapon spawns from its pool and shoots.
/// </summary>
public abstract class M_GenericBullet : MonoBehaviour, I_Shoot
{
	public abstract void Shoot();
}
