/*
 * Plays the zombies on the game scene: chasing and attacking the placed player, flinching and
 * dying to rifle hits, each spawner's cap per kind, and the removal of one that falls.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : Play
{
	[Fact]
	public void ZombiesComeAtThePlayerAndTheirAttacksDrainTheHealthBar()
	{
		Tap(400, 240);
		Wait(12);
		GameObject fat = Find("zombie_fat(Clone)");
		Assert.True(Vector3.Distance(fat.transform.position, Find("FPS Player Mobile").transform.position) < 1.8f);
		// It stands at the player's ground height of -5.06, to three decimals.
		Assert.Equal(-5.06f, fat.transform.position.y, 3);
		Assert.Equal("attack1", fat.transform.GetChild(0).gameObject.animation.playing);
		// The full red bar is no longer drawn, so the attacks took health.
		Assert.DoesNotContain("texture redBg (0, 0, 150, 28)", Engine.screen);
	}

	[Fact]
	public void AHitMakesAZombieFlinchAndFiveKillItWithBloodAndScore()
	{
		Tap(400, 240);
		Draw();
		GameObject fat = Find("zombie_fat(Clone)");
		ShootAt(fat, 3);
		Find("Main Camera").transform.LookAt(fat.transform);
		Fire();
		// A fourth hit, one frame on, finds the flinch playing, and the zombie still lives until
		// the fifth.
		Engine.Frame();
		Assert.Equal("hit", fat.transform.GetChild(0).gameObject.animation.playing);
		Wait(0.2f);
		Assert.Contains(fat, Engine.objects);
		ShootAt(fat, 1);
		Assert.DoesNotContain(fat, Engine.objects);
		Assert.Equal(M_RegularBullet.hitInfo.point, Find("Blood(Clone)").transform.position);
		// The kill frees a slot in its spawner and adds 25 to the score.
		Assert.Equal(0, Find("EnemySpawn").GetComponent<EnemySpawn>().m_enemyCount);
		Assert.Contains("label \"Your current score is 25\" (0, 30, 200, 50)", Engine.screen);
	}

	[Fact]
	public void EachSpawnerKeepsItsOwnKindUpToItsMaximum()
	{
		// Sixteen seconds without starting the round is enough for each spawner to reach its cap
		// of three.
		Wait(16);
		Assert.Equal(3, Find("EnemySpawn").GetComponent<EnemySpawn>().m_enemyCount);
		Assert.Equal(3, Find("EnemySpawn1").GetComponent<EnemySpawn1>().m_enemyCount);
		Assert.Equal(3, Find("EnemySpawn2").GetComponent<EnemySpawn2>().m_enemyCount);
		Assert.Equal(3, All("zombie_fat(Clone)").Length);
		Assert.Equal(3, All("zombie_regular(Clone)").Length);
		Assert.Equal(3, All("zombie_strong(Clone)").Length);
	}

	[Fact]
	public void AFarZombieDoesNotChaseAHitCountsOnlyOnItsTargetAndAFallingOneGoes()
	{
		Wait(5.5f);
		GameObject[] fat = All("zombie_fat(Clone)");
		Assert.True(Vector3.Distance(fat[0].transform.position, Find("EnemySpawn").transform.position) < 1.5f);
		Draw();
		// Moving fat[0] 3 along z keeps it out of the shots aimed at fat[1].
		fat[0].transform.position += new Vector3(0, 0, 3);
		ShootAt(fat[1], 5);
		Assert.DoesNotContain(fat[1], Engine.objects);
		Assert.Contains(fat[0], Engine.objects);
		fat[0].transform.position = new Vector3(0, -5.06f, 0);
		// Placed at the origin, this zombie is gone within 3 s.
		Wait(3);
		Assert.DoesNotContain(fat[0], Engine.objects);
	}
}
