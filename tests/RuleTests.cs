/*
 * Checks single rules behind the play tests by calling game methods directly or driving edge cases
 * on the loaded scene. Covered here: score rounding, the on/off switch's return, tips being off,
 * fence timing, gold armor's triggers, hazard mirroring and spacing, the pickup ceiling, jump keys
 * and an overturned hose.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the play tests rest on.</summary>
public class RuleTests : Game
{
	[Fact]
	public void ScoreIsFlooredAtZeroNeverLoweredAndHiddenOnTheMenu()
	{
		Load(false);
		PlayerScript player = ball.GetComponent<PlayerScript>();
		// The pairs fit ten points per unit above 8: 20 gives 120 and 21.5 gives 135. Moving down
		// to 10 keeps 120, and heights of 8 or below give 0.
		foreach ((float y, int score) in new[] { (5f, 0), (8f, 0), (20f, 120), (10f, 120), (21.5f, 135) })
		{
			Move(y);
			player.TopScore();
			Assert.Equal(score, PlayerScript.globalTopScore);
		}
		RenderCamera.menuOn = true;
		player.TopScore();
		Assert.False(scene.scoreLabel.enabled);
	}

	[Fact]
	public void OnOffSwitchActsOnlyOnTheSettingsPageAndAMissKeepsTheState()
	{
		Load();
		ButtonSelection buttons = scene.menu.GetComponent<ButtonSelection>();
		// With the last argument false, the call returns true and leaves the switch visible. With
		// true, a hit on it hides it and returns false, and a hit on Play returns false and leaves
		// it hidden.
		Assert.True(buttons.OnOffSwitch(new RaycastHit { collider = scene.soundOn.collider }, scene.soundOn, scene.soundOff, false));
		Assert.True(scene.soundOn.renderer.enabled);
		Assert.False(buttons.OnOffSwitch(new RaycastHit { collider = scene.soundOn.collider }, scene.soundOn, scene.soundOff, true));
		Assert.False(buttons.OnOffSwitch(new RaycastHit { collider = scene.play.collider }, scene.soundOn, scene.soundOff, true));
		Assert.False(scene.soundOn.renderer.enabled);
	}

	[Fact]
	public void StartupTipsSwitchedOffStayOffWhenPlayIsPressed()
	{
		Load();
		Tap(scene.settings, 30);
		Run(10);
		// With startup tips turned off, Play no longer slows time, and the tips stay parked at x
		// 9.
		Tap(scene.tipsOn);
		Tap(scene.back, 45);
		Tap(scene.play, 32);
		Run(60);
		Assert.False(RenderCamera.menuOn);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(9, scene.tips.transform.position.x);
	}

	[Fact]
	public void FenceKillsOnlyWhileElectricityIsOn()
	{
		Load(false);
		Move(30);
		GameObject fence = scene.fenceColliders[0];
		Run(1);
		// Waits until the electricity is off, so the first touch shows the fence is harmless.
		if (ElectricFence.electrictyOn)
			Seconds(2);
		Place(fence, ball);
		Run(2);
		Assert.False(GameOverScript.gameOver);
		// Moves the fence off the ball so the later placement counts as a new touch.
		fence.transform.position = new Vector3(9, 0, 0);
		Seconds(2);
		Assert.True(ElectricFence.electrictyOn);
		Place(fence, ball);
		Run(2);
		Assert.True(GameOverScript.gameOver);
	}

	[Fact]
	public void GoldArmorTurnsHazardsToTriggersForSixSecondsWithoutTheArmorTag()
	{
		Load(false);
		Spray();
		Place(scene.goldArmorPickup, ball);
		Run(2);
		Assert.Equal("Untagged", ball.tag);
		Assert.True(scene.goldArmor.renderer.enabled);
		// Samples one collider from each kind of hazard: the thorns, the swing blade, a fence
		// collider and the last clay pot.
		Collider[] hazards = { scene.thorns.collider, scene.swingBlade.collider, scene.fenceColliders[11].collider, scene.clayPots.GetComponentsInChildren(typeof(Collider)).Cast<Collider>().Last() };
		Assert.All(hazards, c => Assert.True(c.isTrigger));
		Place(scene.thorns, ball);
		Seconds(1);
		Assert.False(GameOverScript.gameOver);
		// The thorns were placed at 0 s, checked at 1 s, and the colliders return to solid after
		// 6.1 s.
		Seconds(5.1f);
		Assert.All(hazards, c => Assert.False(c.isTrigger));

		// A second pickup while gold-armored lasts its own 6 s.
		PickUpAgain(scene.goldArmorPickup);
		Seconds(3);
		PickUpAgain(scene.goldArmorPickup);
		Seconds(3);
		// The colliders are still triggers 6.5 s after the first pickup, so the second pickup
		// restarted the 6 s. They are solid again 6.5 s after the second.
		Seconds(0.5f);
		Assert.All(hazards, c => Assert.True(c.isTrigger));
		Seconds(3);
		Assert.All(hazards, c => Assert.False(c.isTrigger));
	}

	[Fact]
	public void HazardsMirrorByTagAndTheGapStopsShrinkingAtItsFloor()
	{
		Load(false);
		GameObject[] pool = { scene.thorns, scene.clayPots, scene.woodSwing, scene.fences, scene.brokenPipe, scene.paddlePool, scene.doubleWoodSwing };
		var slots = new System.Collections.Generic.SortedSet<float>();
		for (float y = 7; y < 400; y += 0.5f)
		{
			Hold(y);
			Run(1);
			foreach (Transform hazard in pool.Select(o => o.transform))
			{
				slots.Add(hazard.position.y);
				Vector3 at = hazard.position, scale = hazard.localScale;
				// Hazards below 0 have not been placed yet and are skipped.
				if (at.y < 0)
					continue;
				Assert.Equal(hazard.tag == "BrokenPipe" ? -4.807862f : hazard.tag == "DoubleWoodSwing" ? -1.5f : -0.18f, at.z, 4);
				if (hazard.tag == "DoubleWoodSwing")
					Assert.True(at.x == 0 && scale.x == 1);
				else
					Assert.Equal(-Math.Sign(at.x), Math.Sign(hazard.tag == "WoodSwing" ? scale.z : scale.x));
				if (hazard.tag == "BrokenPipe")
					Assert.Equal(-3 * Math.Sign(at.x), scene.pipeSpray.particleEmitter.localVelocity.y);
			}
		}
		// Differences between consecutive distinct slot heights above 0. They start at 7, and the
		// shrinking stops at 3.9, which still holds for the last gap.
		float[] gaps = slots.Where(s => s > 0).Zip(slots.Where(s => s > 0).Skip(1), (a, b) => b - a).ToArray();
		Assert.Equal(7, gaps[0], 2);
		Assert.Equal(3.9f, gaps.Min(), 1);
		Assert.Equal(3.9f, gaps[^1], 1);
	}

	[Fact]
	public void PowerUpsAreNoLongerPlacedPastFiveThousand()
	{
		Load(false);
		for (float y = 20; y < 6000; y += 5)
		{
			Hold(y);
			Run(1);
		}
		float highest = Math.Max(scene.armorPickup.transform.position.y, scene.goldArmorPickup.transform.position.y);
		// Stepping the ball up to 6000 leaves the highest pickup between 4900 and 5090.
		Assert.InRange(highest, 4900, 5090);
	}

	[Fact]
	public void JumpSpraysWhenKeysAreOn()
	{
		Load(false);
		scene.water.GetComponent<ParticleScript>().keyboardOn = true;
		Input.axes["Jump"] = 1;
		Run(2);
		Assert.True(scene.water.particleEmitter.emit);
	}

	[Fact]
	public void AnOverturnedHoseEndsTheRunSavesTheScoreAndReloads()
	{
		Load(false);
		Hold(20);
		Run(3);
		GameScene played = scene;
		// At (1.5, 5.5) the ball counts as an overturned hose. Within two frames the run ends, 120
		// is saved, and the scene reloads.
		ball.transform.position = new Vector3(1.5f, 5.5f, 0);
		Run(2);
		Assert.True(GameOverScript.gameOver);
		Assert.Equal(120, PlayerPrefs.GetInt("TopScore"));
		Assert.NotSame(played, scene);
	}
}
