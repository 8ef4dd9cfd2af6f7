/*
 * Exercises the weapon registry and the rifle and pistol on the game scene: drawing and switching
 * animations, rate of fire, magazine and reserve counts, reload timing, and where bullets, impacts
 * and muzzle flashes end up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
	[Fact]
	public void DrawingAGunPlaysMoveInAndFiresOnlyAfterIt()
	{
		// Only one frame passes after drawing, so MoveIn is still playing and the first Fire
		// spends nothing.
		FPS_Weapons.ForceSwitchWeapon(0);
		Engine.Frame();
		Gun_Regular rifle = Gun("rifle");
		Assert.True(rifle.gameObject.activeSelf);
		Assert.Equal("MoveIn", Find("rifle model").animation.playing);
		Assert.Equal("Bullets: 65/350", Ammo);
		Assert.Equal("rifle crosshair", Find("Crosshair").renderer.material.name);
		Fire();
		Assert.Equal(65, rifle.weaponInfo.bulletCounter);
		Wait(0.5f);
		Fire();
		Assert.Equal(64, rifle.weaponInfo.bulletCounter);
	}

	[Fact]
	public void FiringSpendsABulletKicksTheGunAndParentsAMuzzleFlash()
	{
		Draw();
		Fire();
		Assert.Equal("Bullets: 64/350", Ammo);
		Assert.Equal("Fire", Find("rifle model").animation.playing);
		Assert.True(Find("rifle model").transform.localPosition.z < 0);
		Assert.Equal(Find("rifle muzzle").transform, Find("MuzzleFlash(Clone)").transform.parent);
	}

	[Fact]
	public void FireKeepsTheRateGapAndReloadsAnEmptyMagazineOnlyFromReserve()
	{
		Draw();
		Gun_Regular.WeaponInfo info = Gun("rifle").weaponInfo;
		Fire();
		// A second Fire one frame later falls inside the rate gap and leaves the counter at 64.
		Fire();
		Assert.Equal(64, info.bulletCounter);
		Wait(0.2f);
		Fire();
		Assert.Equal(63, info.bulletCounter);
		info.bulletCounter = 0;
		Fire();
		Wait(1.5f);
		// The empty magazine reloads on Fire: 65 rounds move from the reserve, 350 - 65 = 285.
		Assert.Equal("Bullets: 65/285", Ammo);
		info.bulletCounter = info.bulletsTotal = 0;
		Fire();
		Wait(1.5f);
		// The log holds one [sound] line, so Fire with magazine and reserve both empty adds no
		// sound.
		Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("[sound]"));
	}

	[Fact]
	public void ReloadBlocksFiringForItsClipThenTopsUpFromReserve()
	{
		Draw();
		Gun_Regular.WeaponInfo info = Gun("rifle").weaponInfo;
		info.bulletCounter = 20;
		info.bulletsTotal = 30;
		FPS_Weapons.GetCurrentWeapon().Reload();
		Assert.Contains("[sound] rifle reload after 0.5 s", output.ToString());
		Wait(0.7f);
		FPS_Weapons.GetCurrentWeapon().Reload();
		Wait(0.7f);
		Fire();
		// A Fire about 1.4 s after the first Reload still spends nothing, as the reload is still
		// running.
		Assert.Equal(20, info.bulletCounter);
		Wait(0.1f);
		// The top-up is capped by the reserve: 20 + 30 = 50, short of a full 65.
		Assert.Equal("Bullets: 50/0", Ammo);
	}

	[Fact]
	public void SwitchingHidesTheGunThenDrawsTheChosenOneWrapsToTheFirstAndRedrawsItself()
	{
		Draw();
		FPS_Weapons.SwitchWeapon(1);
		Engine.Frame();
		Assert.Equal("MoveOut", Find("rifle model").animation.playing);
		Wait(0.6f);
		Assert.False(Gun("rifle").gameObject.activeSelf);
		Assert.True(Gun("pistol").gameObject.activeSelf);
		Assert.Equal("Bullets: 12/60", Ammo);
		FPS_Weapons.SwitchWeapon("rifle");
		Wait(0.6f);
		Assert.Equal("rifle", FPS_Weapons.GetCurrentWeapon().name);
		// With no argument the switch moves to the next gun and wraps from the pistol back to the
		// rifle.
		FPS_Weapons.SwitchWeapon();
		Wait(0.6f);
		Assert.Equal("pistol", FPS_Weapons.GetCurrentWeapon().name);
		FPS_Weapons.SwitchWeapon();
		Wait(0.6f);
		Assert.True(Gun("rifle").gameObject.activeSelf);
		FPS_Weapons.SwitchWeapon(0);
		// Switching to the gun already held plays it out and in again, so 1.1 s passes before Fire
		// works.
		Wait(1.1f);
		Fire();
		Assert.Equal("Bullets: 64/350", Ammo);
	}

	[Fact]
	public void TheRegistryDropsADestroyedGunAndThrowsWhenNoneIsLeft()
	{
		Assert.Equal(new[] { "rifle", "pistol" }, FPS_Weapons.GetWeaponList().Select(w => w.name));
		Object.Destroy(Gun("pistol").gameObject);
		Engine.Frame();
		Assert.Equal("rifle", FPS_Weapons.GetWeaponList().Single().name);
		Object.Destroy(Gun("rifle").gameObject);
		Engine.Frame();
		// With no gun left, asking for the current one throws.
		Assert.Throws<System.ArgumentOutOfRangeException>(() => FPS_Weapons.GetCurrentWeapon());
	}

	[Fact]
	public void ABulletHitsWhatTheCameraFacesPushesItsBodyAndIsReused()
	{
		Draw();
		GameObject crate = Find("Crate");
		ShootAt(crate, 2);
		Assert.True(M_RegularBullet.isShoot);
		Assert.Equal(crate.transform, M_RegularBullet.hitInfo.transform);
		Assert.True(crate.GetComponent<Rigidbody>().velocity.magnitude > 0);
		// Index 1 is the second shot's impact, which sits at the latest hit point.
		Assert.Equal(M_RegularBullet.hitInfo.point, All("Impact(Clone)")[1].transform.position);
		// Two shots left a single bullet object, now inactive, so it was reused.
		Assert.False(All("Bullet(Clone)").Single().activeSelf);
	}
}
