using UnityEngine;
using System;

public class O_Spring
{
	/// <summary>
	/// Kicks its transform back on each weapon fire and springs it back toward its rest place.
	/// </summary>
	[Serializable]
	public class SimpleSpring
	{
		public Transform springObj;
		public float kickBack = 0.05f;
		public float springSpeed = 10f;
		Vector3 restPosition;

		public void Init()
		{
			restPosition = springObj.localPosition;
		}

		public void Enable()
		{
			FPS_Events.OnWeaponFire += Kick;
		}

		public void Disable()
		{
			FPS_Events.OnWeaponFire -= Kick;
		}

		void Kick()
		{
			springObj.localPosition -= Vector3.forward * kickBack;
		}

		/// Called each frame.
		public void FixPosition()
		{
			springObj.localPosition = Vector3.Lerp(springObj.localPosition, restPosition, springSpeed * Time.deltaTime);
		}
	}
}
