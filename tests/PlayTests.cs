/*
 * Plays the example's game scene frame by frame through the shared `Game` helpers and checks, one
 * fact per test, what a player sees and what the game stores. Each test calls `Load` first, so
 * every test starts from a fresh scene with reset static flags. It then drives input, moves or
 * holds the ball, or places a hazard or pickup on it. Finally it asserts on transforms, renderers,
 * static flags and `PlayerPrefs`. Frame counts come from `Run` and `Seconds`, where one second is
 * 60 frames divided by `Time.timeScale`.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does for a player, played on the example's game scene.</summary>
public class PlayTests : Game
{
	[Fact]
	public void LoadScreenSwitchesToTheGameOpenOnTheMenu()
	{
		// Starts at level 0 without `Load`. The load screen is still showing after one frame and
		// has switched to level 1 by frame three.
		Application.LoadLevel(0);
		Run(1);
		Assert.Equal(0, Application.loadedLevel);
		Run(2);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(scene.menuCam.camera.enabled && scene.menuSpray.particleEmitter.enabled);
		Assert.False(scene.levelCam.camera.enabled || scene.menuBall.rigidbody.isKinematic);
		// Clearing the flag directly stands in for leaving the menu. One frame is then enough for
		// the cameras, the menu spray and the menu ball to swap state.
		RenderCamera.menuOn = false;
		Run(1);
		Assert.True(scene.levelCam.camera.enabled && scene.menuBall.rigidbody.isKinematic);
		Assert.False(scene.menuCam.camera.enabled || scene.menuSpray.particleEmitter.enabled);
	}

	[Fact]
	public void MenuPagesSlideTheWidgetsAndPlayLeavesTheMenu()
	{
		Load(best: 42);
		AudioSource click = scene.menu.GetComponent<AudioSource>();
		Program.Press(scene.settings, 10);
		// Ten frames into a press on Settings, Play has slid left of -3, Back has come down below
		// 5.8, and the click audio is playing.
		Assert.True(scene.play.transform.localPosition.x < -3 && scene.back.transform.localPosition.y < 5.8f && click.enabled);
		Input.mouseHeld[0] = false;
		Run(30);
		Assert.False(click.enabled);
		Assert.True(RenderCamera.menuOn);
		Assert.Equal("42", scene.highScoreLabel.text);

		// Escape acts as Back while the pointer is held on anything.
		Input.keysDown.Add(KeyCode.Escape);
		Program.Press(scene.menuBall, 1);
		// Pressing Escape while the pointer is held on the menu ball gives 5, the same value that
		// a bare Escape gives below.
		Assert.Equal(5, ButtonSelection.addVelocity);
		Input.mouseHeld[0] = false;
		Run(60);
		// After 60 frames the widgets are back in place, with Play at x -2, and the velocity value
		// has fallen back to 0.
		Assert.Equal(-2, scene.play.transform.localPosition.x, 3);
		Assert.Equal(0, ButtonSelection.addVelocity);
		// and with no pointer held.
		Input.keysDown.Add(KeyCode.Escape);
		Run(1);
		Assert.Equal(5, ButtonSelection.addVelocity);
		Run(45);

		// Play has to be held for 32 frames before the menu flag drops. The menu's
		// `ButtonSelection` is disabled one frame later.
		Program.Press(scene.play, 32);
		Assert.False(RenderCamera.menuOn);
		Run(1);
		Assert.False(scene.menu.GetComponent<ButtonSelection>().enabled);
	}

	[Fact]
	public void SettingsSwitchesHideThemselvesAndSetTheirFlags()
	{
		Load();
		// Thirty frames on Settings plus ten more lets the page slide in, so the switches are in
		// place before they are tapped.
		Tap(scene.settings, 30);
		Run(10);
		Tap(scene.soundOn);
		Assert.False(scene.soundOn.renderer.enabled || scene.soundOn.collider.enabled || ButtonSelection.soundOn);
		Assert.True(scene.soundOff.renderer.enabled && AudioListener.pause);
		Tap(scene.soundOff);
		Assert.True(scene.soundOn.renderer.enabled && ButtonSelection.soundOn);
		Assert.False(scene.soundOff.collider.enabled || AudioListener.pause);
		// A pointer held on the pair switches it once.
		Tap(scene.soundOn, 2);
		Assert.False(ButtonSelection.soundOn || scene.soundOn.renderer.enabled);
		Tap(scene.soundOff);
		Tap(scene.tipsOn);
		Assert.False(ButtonSelection.startupTipsOn);
		Tap(scene.switchOff);
		Assert.False(ON_OFF.switchOn || scene.switchOn.renderer.enabled);
		Assert.True(scene.switchOff.renderer.enabled);
	}

	[Fact]
	public void TiltAndKeysSteerTheBallWhileTheCameraFollows()
	{
		Load(false);
		Hold(12);
		Input.acceleration = new Vector3(0, -1, 0);
		for (int frame = 0; frame < 30; frame++)
		{
			Vector3 before = ball.transform.position, camera = scene.levelCam.transform.position;
			Run(1);
			// Each frame the ball moves right by at most 0.351 and the camera rises by at most
			// 0.201. Within 30 frames the ball reaches the steering target at x 2.5.
			Assert.InRange(ball.transform.position.x - before.x, 0, 0.351f);
			Assert.InRange(scene.levelCam.transform.position.y - camera.y, 0, 0.201f);
		}
		Assert.Equal(2.5f, scene.steeringTarget.transform.position.x);
		Assert.Equal(2.5f, ball.transform.position.x);
		ball.GetComponent<PlayerScript>().keyboardOn = true;
		Input.axes["Horizontal"] = 1;
		ball.transform.position = new Vector3(2.5f, 4, 0);
		Run(60);
		// With keys on and the horizontal axis at 1, the ball at height 4 ends at x -2.5 and the
		// camera settles at y 8.64.
		Assert.Equal(-2.5f, ball.transform.position.x);
		Assert.Equal(8.64f, scene.levelCam.transform.position.y, 3);
	}

	[Fact]
	public void HeldPointerSpraysAndTheWaterLiftsTheBall()
	{
		Load(false);
		ParticleEmitter water = scene.water.particleEmitter;
		ParticleScript spray = scene.water.GetComponent<ParticleScript>();
		float start = ball.transform.position.y;
		Spray();
		Input.acceleration = new Vector3(0, -0.05f, 0);
		Run(2);
		Assert.True(water.emit && spray.waterAudio.enabled && spray.waterAudioSecondary.enabled);
		// The emitter's upward speed is twice the ball's height.
		Assert.Equal(ball.transform.position.y * 2, water.localVelocity.y, 3);
		// Two injected particles: one moving up, and one moving down with no rotation set.
		water.particles = new[] { new Particle { velocity = new Vector3(0, 1, 0), rotation = 90 }, new Particle { velocity = new Vector3(0, -1, 0) } };
		Run(60);
		Assert.True(ball.transform.position.y > start + 3);
		Assert.InRange(water.localVelocity.y, 5, 17.5f);
		// The rotation follows each particle's direction: 0 for the rising one, 180 for the
		// falling one.
		Assert.Equal(new[] { 0f, 180f }, water.particles.Select(p => p.rotation));
		Assert.Equal(ball.transform.position.x / 1.5f, scene.hose.transform.position.x, 3);
		// The hose sits at the ball's x divided by 1.5. The bend is the hose's negated x times 5,
		// truncated to an int.
		Assert.Equal((int)(-scene.hose.transform.position.x * 5), HoseRig.bendHose);
		Assert.True(scene.hose.transform.localEulerAngles.x is > 180 and < 300);
		Input.mouseHeld[0] = false;
		Run(2);
		Assert.False(water.emit || spray.waterAudio.enabled);
	}

	[Fact]
	public void ScoreIsTheHeightShownWhileThePlayGoesOn()
	{
		Load(false);
		Hold(20);
		Run(2);
		// At height 20 the score is 120, shown on the label.
		Assert.Equal(120, PlayerScript.globalTopScore);
		Assert.True(scene.scoreLabel.enabled);
		Assert.Equal("120", scene.scoreLabel.text);
	}

	[Fact]
	public void AThornEndsTheRunAndStoresTheBeatenBest()
	{
		Load(false, 50);
		Move(20);
		Run(3);
		Place(scene.thorns, ball);
		Run(2);
		Assert.True(GameOverScript.gameOver);
		// Right after the hit the stored best is still 50. Only after 0.15 s, which is 9 frames,
		// does it become this run's 120.
		Assert.Equal(50, PlayerPrefs.GetInt("TopScore"));
		Seconds(0.15f);
		Assert.Equal(120, PlayerPrefs.GetInt("TopScore"));
		Assert.True(ball.rigidbody.isKinematic);
		Assert.False(scene.ballSprite.renderer.enabled);
	}

	[Fact]
	public void ArmorKeepsTheBallAliveForFiveAndAHalfSeconds()
	{
		Load(false);
		Spray();
		Place(scene.armorPickup, ball);
		Run(2);
		Assert.Equal("Armor", ball.tag);
		Assert.True(scene.armor.renderer.enabled && ball.GetComponent<PlayerScript>().armorClose.enabled);
		// The thorns overlap the armored ball for 1.5 s without ending the run.
		Place(scene.thorns, ball);
		Seconds(1.5f);
		Assert.False(GameOverScript.gameOver);
		Assert.Equal(13f / 24, scene.armor.renderer.material.GetTextureOffset("_MainTex").x, 4);
		Seconds(4.1f);
		Assert.Equal("Untagged", ball.tag);
		Assert.False(scene.armor.renderer.enabled);

		// A second pickup while armored lasts its own 5.5 s.
		PickUpAgain(scene.armorPickup);
		Seconds(3);
		PickUpAgain(scene.armorPickup);
		Seconds(3);
		Assert.Equal("Armor", ball.tag);
		Seconds(2.6f);
		Assert.Equal("Untagged", ball.tag);
	}

	[Fact]
	public void TheLowestHazardMovesToTheNextSlotAboveThePlayer()
	{
		Load(false);
		// The held ball climbs from 7 to 47.5 in half-unit steps, one frame each, so every hazard
		// is moved up in turn.
		for (float y = 7; y < 48; y += 0.5f)
		{
			Hold(y);
			Run(1);
		}
		var placed = new[] { scene.thorns, scene.clayPots, scene.woodSwing, scene.fences, scene.brokenPipe, scene.paddlePool, scene.doubleWoodSwing }
			.Select(o => o.transform).OrderBy(t => t.position.y).ToList();
		Assert.Equal(new[] { "Thorns", "ClayPots", "WoodSwing", "ElectricFences", "BrokenPipe", "PaddlePool", "DoubleWoodSwing" }, placed.Select(t => t.name));
		for (int i = 0; i < placed.Count; i++)
		{
			// The gap between consecutive slots is 7 - 0.1·i. For i = 2 this gives 12 + 14 - 0.1 =
			// 25.9.
			Assert.Equal(12 + 7 * i - 0.05f * i * (i - 1), placed[i].position.y, 2);
			Assert.True(placed[i].name == "DoubleWoodSwing" ? placed[i].position.x == 0 : Math.Abs(placed[i].position.x) == 2);
		}
	}

	[Fact]
	public void TheLowestPowerUpMovesAboveAndBobsAsATrigger()
	{
		Load(false);
		Hold(20);
		Run(1);
		Vector3 placed = scene.armorPickup.transform.position;
		// With the ball at 20, the pickup is placed at height 30 with x at ±2.
		Assert.Equal(30, placed.y, 1);
		Assert.Equal(2, Math.Abs(placed.x), 1);
		Assert.Equal(-0.692785f, placed.z, 4);
		Assert.True(scene.armorPickup.collider.isTrigger);
		Run(1);
		Assert.NotEqual(placed, scene.armorPickup.transform.position);
		// At half time scale the pickup does not move over three frames.
		Time.timeScale = 0.5f;
		placed = scene.armorPickup.transform.position;
		Run(3);
		Assert.Equal(placed, scene.armorPickup.transform.position);
	}

	[Fact]
	public void FencesSwitchAndSpraysPushTheBallDown()
	{
		Load(false);
		Material fence = scene.fences.transform.GetComponentsInChildren(typeof(ElectricFence))[0].renderer.material;
		bool on = ElectricFence.electrictyOn;
		// The fence toggles its electricity within 2.05 s. If it toggled off, two more seconds
		// turn it back on, so the texture scroll and audio are checked while it is on.
		Seconds(2.05f);
		Assert.NotEqual(on, ElectricFence.electrictyOn);
		if (!ElectricFence.electrictyOn)
			Seconds(2);
		Vector2 offset = fence.GetTextureOffset("_MainTex");
		Run(5);
		Assert.NotEqual(offset, fence.GetTextureOffset("_MainTex"));
		Assert.DoesNotContain(scene.fences.transform.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>(), a => a.mute);

		scene.brokenPipe.transform.position = new Vector3(0, 40, -4.807862f);
		Run(1);
		// Comparing strings compares at the one-decimal precision of `Vector3`'s default
		// formatting.
		Assert.Equal(new Vector3(358.7f, 4.3f, 248.6f).ToString(), scene.pipeSpray.transform.eulerAngles.ToString());
		// A negative x scale mirrors the pipe, and the spray's angles change to match.
		scene.brokenPipe.transform.localScale = new Vector3(-1.5f, 0.4f, 1);
		Run(1);
		Assert.Equal(new Vector3(3.7f, 357.4f, 107.8f).ToString(), scene.pipeSpray.transform.eulerAngles.ToString());
		// Past the pipe at 40, the ball at 41.5 gets -0.7 from its spray. Past the pool at 50, the
		// ball at 48 gets -0.4.
		Assert.Equal(-0.7f, Push(41.5f), 2);
		scene.paddlePool.transform.position = new Vector3(0, 50, 0);
		Assert.Equal(-0.4f, Push(48), 2);

		scene.woodSwing.transform.position = new Vector3(2, 30, -0.18f);
		Run(1);
		Assert.Equal(scene.woodSwing.transform.position, scene.swingBlade.transform.position);
	}

	/// <summary>What a spray's hit adds in one physics step to the ball's velocity, beyond gravity and drag.</summary>
	float Push(float ballY)
	{
		Move(ballY);
		ball.rigidbody.velocity = Vector3.zero;
		Engine.Frame(0.02f);
		// One 0.02 s step of 9.81 gravity, scaled by 0.98, is added back. A step with no spray hit
		// therefore returns about 0.
		return ball.rigidbody.velocity.y + 9.81f * 0.02f * 0.98f;
	}

	[Fact]
	public void GameOverPanelShowsTheScoresAndItsButtonsReload()
	{
		Load(false, 300);
		Move(20);
		Run(3);
		Place(scene.thorns, ball);
		Run(60);
		// Sixty frames after the thorn hit, the panel has slid to local y 1. It shows this run's
		// 120 against the stored best of 300.
		Assert.Equal(1, scene.gameOverPanel.transform.localPosition.y, 3);
		Assert.Equal("120", scene.runScoreLabel.text);
		Assert.Equal("300", scene.bestScoreLabel.text);
		GameScene played = scene;
		Tap(scene.playAgain);
		Run(5);
		// Play Again first slides the panel up past 1.5. A fresh scene replaces it within about 35
		// frames, in play and with game over cleared.
		Assert.True(played.gameOverPanel.transform.localPosition.y > 1.5f);
		Run(30);
		Assert.NotSame(played, scene);
		Assert.False(RenderCamera.menuOn || GameOverScript.gameOver);

		// Game over is set directly to bring the panel back for the Menu button.
		GameOverScript.gameOver = true;
		Run(60);
		played = scene;
		Tap(scene.menuButton);
		Run(35);
		Assert.NotSame(played, scene);
		Assert.True(RenderCamera.menuOn);
		Assert.False(GameOverScript.gameOver);
	}

	[Fact]
	public void TrialLimitStopsTimeUntilTheBoxOrAnotherTap()
	{
		Load(false);
		Hold(120);
		Run(2);
		// At height 120 time is all but stopped, at 0.0001.
		Assert.Equal(0.0001f, Time.timeScale);
		Run(60);
		Assert.Equal(1, scene.fullVersionBox.transform.localPosition.y, 3);
		GameScene limited = scene;
		Tap(scene.fullVersionBox);
		Assert.StartsWith("market://", Application.openedURL);
		// Tapping elsewhere does not resume time or reload the scene.
		Tap(scene.grid);
		Run(120);
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Same(limited, scene);
	}

	[Fact]
	public void StartupTipsShowThreePagesAtSlowTime()
	{
		Load();
		Program.Press(scene.play, 32);
		Input.mouseHeld[0] = false;
		var pages = new System.Collections.Generic.List<float>();
		// Stops at 2000 frames or when the tips finish. It records each new texture offset shown
		// while the tips run, and each page must appear at 0.01 time scale at x -0.1.
		for (int frame = 0; frame < 2000 && !TipsScript.Tipsdone; frame++)
		{
			Run(1);
			float page = scene.tips.renderer.material.GetTextureOffset("_MainTex").x;
			if (!TipsScript.Tipsdone && (pages.Count == 0 || pages[^1] != page))
			{
				pages.Add(page);
				Assert.Equal(0.01f, Time.timeScale);
				Assert.Equal(-0.1f, scene.tips.transform.position.x);
			}
		}
		Assert.Equal(new[] { 0, 0.333f, 0.666f }, pages);
		// After the last page, time is back to 1 and the tips are hidden at x 9.
		Run(600);
		Assert.Equal(1, Time.timeScale);
		Assert.False(scene.tips.renderer.enabled);
		Assert.Equal(9, scene.tips.transform.position.x);
	}

	[Fact]
	public void CloudsAndGridFollowTheCamera()
	{
		Load(false);
		Hold(100);
		scene.levelCam.transform.position = new Vector3(0, 100, -6);
		Transform cloud = scene.cloud.transform, circling = scene.circlingCloud.transform;
		Run(2);
		Assert.Equal(40, scene.cloudLayer.transform.position.y, 3);
		Assert.InRange(cloud.position.y, 111, 114);
		// With the camera at 100, the grid offset is -100/9.75 and the grid's red channel is 0.55
		// - 0.05.
		Assert.Equal(-100 / 9.75f, scene.grid.renderer.material.mainTextureOffset.y, 3);
		Assert.Equal(0.55f - 0.5f * 0.1f, scene.grid.renderer.material.color.r, 3);
		float x = cloud.position.x, circlingY = circling.localPosition.y;
		Run(1);
		// A cloud drifts right by its y scale divided by 60 each frame. Past x 5.1 it wraps to -7.
		Assert.Equal(x + cloud.localScale.y / 60, cloud.position.x, 4);
		Assert.NotEqual(circlingY, circling.localPosition.y);
		cloud.position = new Vector3(5.1f, cloud.position.y, cloud.position.z);
		Run(1);
		Assert.Equal(-7, cloud.position.x);
	}

	[Fact]
	public void MenuBallRidesTheSprayTakesArmorAndDies()
	{
		Load();
		float velocity = scene.menuSpray.particleEmitter.localVelocity.y;
		Run(120);
		Assert.NotEqual(velocity, scene.menuSpray.particleEmitter.localVelocity.y);
		// On the menu, the ball rides the spray between -100 and -97.
		Assert.InRange(scene.menuBall.transform.position.y, -100, -97);
		Place(scene.goldArmorPickup, scene.menuBall);
		Run(2);
		// Gold armor on the menu ball turns off `KillerObjectsGeneratorDyn.collidable`.
		Assert.False(KillerObjectsGeneratorDyn.collidable);
		Place(scene.menuBall, scene.menuWoodSwing);
		Seconds(0.15f);
		// Hitting the menu's wood swing loads level 2 within 9 frames.
		Assert.Equal(2, Application.loadedLevel);
	}
}
