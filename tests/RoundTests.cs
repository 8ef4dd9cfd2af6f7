/*
 * Drives the round's flow through the scenes loaded by index (0 game, 1 gameOver, 2 gameVictory),
 * checking the captured console log for ad and scene lines and Engine.screen for what is drawn.
 */
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
	[Fact]
	public void ARoundStartsClearedWithItsHudAndTheStartButtonPlacesThePlayer()
	{
		// Set to a stale count so the reload shows that loading scene 0 clears it.
		Enemys2.killZombieNum = 7;
		Load(0);
		Assert.Equal(0, Enemys2.killZombieNum);
		Assert.EndsWith("[ad] init\n[ad] small banner 2\n", output.ToString());
		Assert.Equal(new[] { "texture blackBg (0, 0, 150, 30)", "texture redBg (0, 0, 150, 28)", "label \"Your current score is 0\" (0, 30, 200, 50)", "button start (300, 210, 200, 60)" }, Engine.screen);
		// The tap at (400, 240) lands inside the start button's rect, x 300 to 500 and y 210 to
		// 270.
		Tap(400, 240);
		Assert.EndsWith("[ad] full-screen ad\n", output.ToString());
		Engine.Frame();
		Assert.Equal(3, Engine.screen.Count);
		Assert.Equal(new Vector3(-60.5f, -5.06f, -162.4f), Find("FPS Player Mobile").transform.position);
	}

	[Fact]
	public void ZombiesDrainingTheHealthEndTheRound()
	{
		Tap(400, 240);
		// Runs at most 3600 frames, stopping as soon as an AdsController object exists.
		for (int i = 0; i < 60 * 60 && Find("AdsController") == null; i++)
		{
			Engine.Frame();
		}
		Assert.Contains("[ad] full-screen ad\n[scene] gameOver loaded", output.ToString());
	}

	[Fact]
	public void FortyKillsOfAnyKindsWinTheRound()
	{
		// Kills are summed across kinds: 20 + 19 = 39 leaves the round going, and one more makes
		// 40.
		Enemys.killZombieNum = 20;
		Enemys1.killZombieNum = 19;
		Engine.Frame();
		Engine.Frame();
		Assert.DoesNotContain("gameVictory", output.ToString());
		Enemys2.killZombieNum = 1;
		Engine.Frame();
		Assert.Contains("[ad] full-screen ad\n[scene] gameVictory loaded", output.ToString());
	}

	[Fact]
	public void TheVictoryScreenStartsAFreshRoundOrQuits()
	{
		Load(2);
		Assert.EndsWith("[ad] small banner\n", output.ToString());
		Assert.Contains("texture winPic (500, 60, 200, 40)", Engine.screen);
		Tap(600, 150);
		Assert.NotNull(Find("GUI"));
		Assert.Contains("[ad] full-screen ad\n[scene] game loaded", output.ToString());
		Load(2);
		Tap(600, 230);
		Assert.True(Engine.quit);
		// Engine state is static, so the quit flag is cleared for the tests that follow.
		Engine.quit = false;
	}

	[Fact]
	public void TheAdScreenShowsTheSmallBanner2()
	{
		output.GetStringBuilder().Clear();
		Load(1);
		Assert.Equal("[scene] gameOver loaded\n[ad] init\n[ad] small banner 2\n", output.ToString());
	}
}
