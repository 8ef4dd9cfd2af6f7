using UnityEngine;
using System;

/// <summary>
/// Shows the impact effect where a bullet hits, facing out of the surface.
/// </summary>
[Serializable]
public class O_HandleImpact
{
	public Transform impactObj;

	public void Impact(RaycastHit hit)
	{
		if (impactObj != null)
		{
			S_ObjectSpawner<Transform>.SpawnObject(impactObj, hit.point, Quaternion.LookRotation(hit.normal));
		}
	}
}
