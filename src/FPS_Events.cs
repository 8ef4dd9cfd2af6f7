using System;

/// <summary>
/// The weapon kit's events. Listeners add themselves to OnWeaponFire.
/// </summary>
public class FPS_Events
{
	public static event Action OnWeaponFire;

	/// Raised by a weapon on each shot.
	public static void WeaponFire()
	{
		if (OnWeaponFire != null)
		{
			OnWeaponFire();
		}
	}
}
