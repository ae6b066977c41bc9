// The host's part: builds the game's scenes in code, as the editor's scenes would, and wires each
// script's fields. The level is around x = 0 from y = 0 up; the menu sits apart, around y = -100.
using UnityEngine;

/// <summary>
/// Each instance builds the whole game scene when constructed and keeps every built object in its
/// public fields, so the host can read positions and press buttons. The constructor is private, so
/// only the level builders registered in AddScenes create one.
/// </summary>
public class GameScene
{
	/// <summary>The game scene built last.</summary>
	public static GameScene current;

	/// <summary>
	/// Each of these is assigned once, by the build steps the constructor runs. The host reads some
	/// of them directly: play to press it, and ball, thorns and steeringTarget to steer.
	/// </summary>
	public GameObject levelCam, menuCam, menu, play, settings, highScores, back, title, highScoreText, soundOn, soundOff,
		tipsOn, tipsOff, switchOn, switchOff, menuWoodSwing, menuBall, menuSpray, ball, steeringTarget, ballSprite, armor,
		goldArmor, hose, hoseRig, water, grid, cloud, circlingCloud, gameOverPanel, playAgain, menuButton, fullVersionBox, tips, cloudLayer,
		thorns, woodSwing, swingBlade, doubleWoodSwing, brokenPipe, pipeSpray, paddlePool, clayPots, fences, armorPickup,
		goldArmorPickup;
	/// <summary>
	/// Each label is a GUIText on its own parentless object made by Label. highScoreLabel is set in
	/// BuildMenu, scoreLabel in BuildBall, and the run and best labels in BuildLevel.
	/// </summary>
	public GUIText scoreLabel, highScoreLabel, runScoreLabel, bestScoreLabel;
	/// <summary>
	/// Twelve slots: three fences with four colliders each. Collider c of fence f goes at index f *
	/// 4 + c, so the size must match both loop counts in BuildHazards.
	/// </summary>
	public GameObject[] fenceColliders = new GameObject[12];

	/// <summary>Scene 0 is the load screen; "Level" and "Test_Level" are both the game scene.</summary>
	public static void AddScenes()
	{
		// Index 0 builds only a LoadScreen object and no GameScene, so current keeps its previous
		// value, which is null before any game scene has been built.
		Application.levels.Add(("LoadScreen", () => new GameObject("LoadScreen").AddComponent<LoadScreen>()));
		// The engine runs these builders only after it has removed every object, so each load of
		// index 1 or 2 builds a fresh GameScene and replaces current. Both entries build the same
		// scene.
		Application.levels.Add(("Level", () => current = new GameScene()));
		Application.levels.Add(("Test_Level", () => current = new GameScene()));
	}

	/// <summary>
	/// Every object gets a Renderer, so Hide and renderer.enabled work on any of them. Only solid
	/// ones get a Collider, whose box is sized by the lossyScale, so width and height also size the
	/// collision box. Position and scale are local to the parent, and the position is multiplied by
	/// the parent's lossyScale.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z, float width = 1, float height = 1, string tag = "Untagged", bool solid = false)
	{
		GameObject o = new GameObject(name) { tag = tag };
		// A null parent leaves the object at the root of the hierarchy.
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(width, height, 1);
		o.AddComponent<Renderer>();
		if (solid)
			o.AddComponent<Collider>();
		return o;
	}

	static AudioSource Sound(GameObject o)
	{
		AudioSource sound = o.AddComponent<AudioSource>();
		// Each sound source made here starts disabled, and nothing in this class enables one.
		sound.enabled = false;
		return sound;
	}

	/// <summary>
	/// Each label gets a root object of its own, so it follows no parent.
	/// </summary>
	static GUIText Label(string name) => new GameObject(name).AddComponent<GUIText>();

	static ParticleEmitter Emitter(GameObject o, float velocityY)
	{
		ParticleEmitter emitter = o.AddComponent<ParticleEmitter>();
		// Emitting is on from the start. Only y is set, so the water goes straight up for a
		// positive velocityY and straight down for a negative one, at a speed of |velocityY|.
		emitter.emit = true;
		emitter.localVelocity = new Vector3(0, velocityY, 0);
		return emitter;
	}

	static void Hide(GameObject o)
	{
		o.renderer.enabled = false;
		// Non-solid objects have no collider, so the getter returns null, and reading .enabled on
		// it without this check would throw. The object stays in the scene and its scripts keep
		// running.
		if (o.collider)
			o.collider.enabled = false;
	}

	/// <summary>
	/// The order matters. The cameras come first because the build methods read menuCam and
	/// levelCam. BuildMenu must run before the two lines that read menuSpray and menuBall.
	/// BuildBall must run before BuildLevel and BuildHazards, which both read ball.
	/// </summary>
	GameScene()
	{
		RenderCamera cameras = new GameObject("Cameras").AddComponent<RenderCamera>();
		// Both cameras are tagged MainCamera. Camera.main returns the first enabled one in
		// creation order, so the level camera wins whenever both are enabled.
		cameras.LevelCam = levelCam = Make("LevelCamera", null, 0, 8.64f, -6, tag: "MainCamera");
		cameras.menuCam = menuCam = Make("MenuCamera", null, 0, -100, -10, tag: "MainCamera");
		levelCam.AddComponent<Camera>();
		menuCam.AddComponent<Camera>();
		BuildMenu();
		cameras.menuParticles = menuSpray;
		cameras.menuBall = menuBall;
		BuildBall();
		BuildLevel();
		BuildHazards();
	}

	void BuildMenu()
	{
		// The menu root sits at y = -100 under the menu camera, and every menu part is placed
		// relative to it.
		menu = Make("Menu", null, 0, -100, 0);
		ButtonSelection buttons = menu.AddComponent<ButtonSelection>();
		menu.AddComponent<Buttons_OnOff>();
		// Each parenthesised assignment both stores the object in a GameScene field and hands its
		// transform to ButtonSelection.
		buttons.playButton = (play = Make("PlayButton", menu, -2, 1, 0, 1.6f, 0.8f, "PlayButton", true)).transform;
		buttons.settingsButton = (settings = Make("SettingsButton", menu, 0.8f, -0.5f, 0, 1.6f, 0.8f, "SettingsButton", true)).transform;
		buttons.highScoresButton = (highScores = Make("HighScoresButton", menu, -0.6f, -2, 0, 1.6f, 0.8f, "HighScoresButton", true)).transform;
		buttons.backButton = (back = Make("BackButton", menu, 2, 5.878013f, 0, 1.6f, 0.8f, "BackButton", true)).transform;
		buttons.hose = Make("MenuHose", menu, 0, -4.99626f, 1).transform;
		buttons.woodSwing = (menuWoodSwing = Make("MenuWoodSwing", menu, 4.5f, -3, 2, 1, 0.3f, "KillPlayer", true)).transform;
		buttons.waterBallTitleText = (title = Make("Title", menu, -1.09f, 3.5f, 0)).transform;
		buttons.highScoreText = (highScoreText = Make("HighScoreText", menu, -8.5f, 1, 0)).transform;
		buttons.startupTipsText = Make("StartupTipsText", menu, -7, 1.5f, 0).transform;
		buttons.soundText = Make("SoundText", menu, -7, -0.5f, 0).transform;
		// Each on/off pair shares one spot at local x 3 under its text object. For example,
		// TipsOnButton lands at world (-4, -98.5, 0).
		buttons.startupHitsOnButton = tipsOn = Make("TipsOnButton", buttons.startupTipsText.gameObject, 3, 0, 0, 1, 0.8f, solid: true);
		buttons.startupHitsOffButton = tipsOff = Make("TipsOffButton", buttons.startupTipsText.gameObject, 3, 0, 0, 1, 0.8f, solid: true);
		buttons.soundOnButton = soundOn = Make("SoundOnButton", buttons.soundText.gameObject, 3, 0, 0, 1, 0.8f, solid: true);
		buttons.soundOffButton = soundOff = Make("SoundOffButton", buttons.soundText.gameObject, 3, 0, 0, 1, 0.8f, solid: true);
		// Hiding also disables the collider, so only the On button of each pair can be seen or hit
		// at the start.
		Hide(tipsOff);
		Hide(soundOff);
		buttons.clickSound = Sound(menu);
		buttons.topHighScoreGUI = highScoreLabel = Label("HighScoreLabel");
		buttons.menuCam = menuCam;

		ON_OFF pair = Make("OnOffPair", menu, 0, -3.5f, 0).AddComponent<ON_OFF>();
		pair.onButton = switchOn = Make("SwitchOn", pair.gameObject, -0.6f, 0, 0, 1, 0.8f, solid: true);
		pair.offButton = switchOff = Make("SwitchOff", pair.gameObject, 0.6f, 0, 0, 1, 0.8f, solid: true);
		// Unlike Hide, this turns off only SwitchOff's renderer; its collider stays enabled.
		switchOff.renderer.enabled = false;

		// The menu ball gets the same body settings as the game ball: mass 0.2 and drag 1.
		menuBall = Make("MenuBall", menu, 0, 1.5f, 2, 0.8f, 0.8f, solid: true);
		Rigidbody body = menuBall.AddComponent<Rigidbody>();
		body.mass = 0.2f;
		body.drag = 1;
		PlayerScriptGUI menuPlayer = menuBall.AddComponent<PlayerScriptGUI>();
		menuPlayer.cameraPos = menuCam.transform;
		menuPlayer.accelerometerObject = Make("MenuBallTarget", menu, 0, 1.5f, 2).transform;
		menuPlayer.ballTex = Make("MenuBallSprite", menuBall, 0, 0, -1).transform;
		// Renderer.material creates its Material on first read, so the script and the sprite's
		// renderer hold the same instance.
		menuPlayer.ballTexurePOP = menuPlayer.ballTex.renderer.material;
		menuSpray = Make("MenuSpray", menu, 0, -4, 2);
		Emitter(menuSpray, 5);
		menuSpray.AddComponent<ParticleScriptGUI>().playerPos = menuBall.transform;
	}

	void BuildBall()
	{
		// The ball starts at (0, 7, 0). The steering target starts at the same point but is a
		// separate root, so it does not move with the ball.
		ball = Make("Ball", null, 0, 7, 0, solid: true);
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.mass = 0.2f;
		body.drag = 1;
		steeringTarget = Make("SteeringTarget", null, 0, 7, 0);
		ballSprite = Make("BallSprite", ball, 0, 0, -1);
		armor = Make("ArmorSprite", ball, 0, 0, -1);
		goldArmor = Make("GoldArmorSprite", ball, 0, 0, -1);
		// The two armor sprites start hidden, with renderer and collider off.
		Hide(armor);
		Hide(goldArmor);
		armor.AddComponent<BallArmor>();
		goldArmor.AddComponent<GoldBallArmor>();
		PlayerScript player = ball.AddComponent<PlayerScript>();
		player.cameraPos = levelCam.transform;
		player.accelerometerObject = steeringTarget.transform;
		player.ballTex = ballSprite.transform;
		player.ballTexurePOP = ballSprite.renderer.material;
		player.armorObj = armor;
		player.armorGoldObj = goldArmor;
		player.topScoreGUI = scoreLabel = Label("ScoreLabel");
		// All four sources sit on the ball, and each starts disabled. The ball's audio property
		// returns only the first of them, popAudio.
		player.popAudio = Sound(ball);
		player.armorClose = Sound(ball);
		player.armorGoldClose = Sound(ball);
		player.armorOpen = Sound(ball);
	}

	void BuildLevel()
	{
		// The hose is a child of the level camera, so it moves with it. With the camera at (0,
		// 8.64, -6), the hose starts at world (0, 4.64, 0).
		hose = Make("Hose", levelCam, 0, -4, 6);
		hoseRig = Make("HoseRig", hose, 0, -0.5f, 0);
		HoseRig rig = hoseRig.AddComponent<HoseRig>();
		rig.child1 = Make("HoseBend1", hoseRig, 0, -0.5f, 0);
		rig.child2 = Make("HoseBend2", hoseRig, 0, -1, 0);
		water = Make("Water", hose, 0, 0.5f, 0);
		// The water starts at world y 5.14. Its upward ray of length 1.5 enters the ball's box at
		// y 6.5, which is 1.36 away, so the water's scripts get OnParticleCollision with the ball.
		Emitter(water, 1.5f);
		ParticleScript spray = water.AddComponent<ParticleScript>();
		spray.objectToControl = water;
		spray.hose = hose;
		spray.lookAt = ball;
		spray.camPos = levelCam.transform;
		spray.playerPos = ball.transform;
		spray.waterAudio = Sound(water);
		spray.waterAudioSecondary = Sound(water);

		// The grid's box spans z 9.5 to 10.5, behind the ball's plane at z 0, so the ball never
		// overlaps it. A screen ray along +z that meets nothing nearer ends on the grid.
		grid = Make("Grid", levelCam, 0, 0, 16, 8, 12, solid: true);
		GridScroll scroll = grid.AddComponent<GridScroll>();
		scroll.camPos = levelCam.transform;
		scroll.colorStart = new Color(0.55f, 0.8f, 1);
		scroll.colorEnd = new Color(0.05f, 0.05f, 0.2f);

		// At the default orthographic size 5 and a 480 by 800 screen, the level camera sees y 3.64
		// to 13.64 and x -3 to 3. So this panel (y 17.64), the full-version box (y 20.64) and the
		// tips (x 9) all start outside its view.
		gameOverPanel = Make("GameOverPanel", levelCam, 0, 9, 1);
		GameOverScript gameOver = gameOverPanel.AddComponent<GameOverScript>();
		gameOver.playAgainButton = (playAgain = Make("PlayAgainButton", gameOverPanel, -1, 0, 0, 1.5f, 0.8f, "PlayAgainButton", true)).transform;
		gameOver.MenuButton = (menuButton = Make("MenuButton", gameOverPanel, 1, 0, 0, 1.5f, 0.8f, "MenuButton", true)).transform;
		gameOver.topScore = runScoreLabel = Label("RunScoreLabel");
		gameOver.bestTopScore = bestScoreLabel = Label("BestScoreLabel");
		gameOver.gameCam = levelCam;

		fullVersionBox = Make("FullVersionBox", levelCam, 0, 12, 1, 4, 2, "FullVersionBox", true);
		fullVersionBox.AddComponent<FullVersionBoxScript>();
		tips = Make("Tips", levelCam, 9, 0, 2, 5, 8);
		tips.AddComponent<TipsScript>();

		// The cloud layer is a root object, not a child of the camera, so CloudScript is given the
		// camera's transform to read.
		cloudLayer = Make("CloudLayer", null, 0, 0, 8);
		cloudLayer.AddComponent<CloudScript>().camPos = levelCam.transform;
		cloud = Make("Cloud1", cloudLayer, -2, 10, 0, 2, 0.3f);
		circlingCloud = Make("Cloud2", cloudLayer, 1, 16, 0, 2, 0.3f);
		// Only the second cloud gets CloudMovement.
		circlingCloud.AddComponent<CloudMovement>().movementAmmount = 0.01f;
	}

	void BuildHazards()
	{
		KillerObjectsGeneratorDyn hazards = new GameObject("HazardGenerator").AddComponent<KillerObjectsGeneratorDyn>();
		hazards.playerPos = ball.transform;
		// Each hazard starts at its own y between -80 and -10, far below the ball's start at 7.
		// The generator reaches them through thornsArray and the fence collider fields.
		thorns = Make("Thorns", null, 0, -80, 0, 2.5f, 0.5f, "KillPlayer", true);
		clayPots = Make("ClayPots", null, 0, -70, 0, 0.5f, 0.5f, solid: true);
		clayPots.AddComponent<ClayPotsCollidable>();
		// The pots are children of a root scaled 0.5, so each lands at world x ±0.8 with a 0.8 by
		// 0.8 box.
		Make("ClayPot1", clayPots, -1.6f, 0, 0, 1.6f, 1.6f, "KillPlayer", true);
		Make("ClayPot2", clayPots, 1.6f, 0, 0, 1.6f, 1.6f, "KillPlayer", true);
		woodSwing = Make("WoodSwing", null, 0, -60, 0, 0.3f, 0.3f, "WoodSwing", true);
		// This collider root is separate from WoodSwing but starts at the same point. SwingWood
		// gets the swing's transform and the blade's collider.
		SwingWood swing = Make("WoodSwingColliders", null, 0, -60, 0).AddComponent<SwingWood>();
		swing.woodSwing = woodSwing.transform;
		swingBlade = Make("SwingBlade", swing.gameObject, 0, 0, 0, 2.4f, 0.3f, "KillPlayer", true);
		swing.collideObjects = new[] { swingBlade.collider };

		fences = Make("ElectricFences", null, 0, -50, 0, 0.3f, 0.3f, solid: true);
		GameObject[] fence = new GameObject[3];
		for (int f = 0; f < 3; f++)
		{
			// Under the fences root, scaled 0.3, local x -3.3, 0 and 3.3 give world x -0.99, 0 and
			// 0.99. Each fence's lossy scale is 0.9 by 0.99. This AudioSource is added directly
			// rather than through Sound, so it stays enabled.
			fence[f] = Make("Fence" + (f + 1), fences, (f - 1) * 3.3f, 0, 0, 3, 3.3f);
			fence[f].AddComponent<AudioSource>();
			for (int c = 0; c < 4; c++)
				fenceColliders[f * 4 + c] = Make("FenceCollider", fence[f], 0, -0.375f + c * 0.25f, 0, 0.3f, 0.2f, "ElectricZap", true);
		}
		ElectricFence electric = fence[0].AddComponent<ElectricFence>();
		electric.fence2 = fence[1];
		electric.fence3 = fence[2];
		// Fence N, collider M comes from index (N - 1) * 4 + M - 1.
		hazards.fence1Collider1 = fenceColliders[0];
		hazards.fence1Collider2 = fenceColliders[1];
		hazards.fence1Collider3 = fenceColliders[2];
		hazards.fence1Collider4 = fenceColliders[3];
		hazards.fence2Collider1 = fenceColliders[4];
		hazards.fence2Collider2 = fenceColliders[5];
		hazards.fence2Collider3 = fenceColliders[6];
		hazards.fence2Collider4 = fenceColliders[7];
		hazards.fence3Collider1 = fenceColliders[8];
		hazards.fence3Collider2 = fenceColliders[9];
		hazards.fence3Collider3 = fenceColliders[10];
		hazards.fence3Collider4 = fenceColliders[11];

		brokenPipe = Make("BrokenPipe", null, 0, -40, 0, 1.5f, 0.4f, "BrokenPipe", true);
		// The spray sits at the pipe's x and y and at world z 4.807862, because the pipe's z scale
		// is 1.
		pipeSpray = Make("PipeSpray", brokenPipe, 0, 0, 4.807862f);
		Emitter(pipeSpray, 3);
		pipeSpray.AddComponent<BrokenPipe>().pipeRig = brokenPipe.transform;
		paddlePool = Make("PaddlePool", null, 0, -30, 0, 1.5f, 0.4f, solid: true);
		// A negative velocity makes this emitter's ray point down, 4 units long.
		Emitter(paddlePool, -4);
		paddlePool.AddComponent<PaddlePool>();
		doubleWoodSwing = Make("DoubleWoodSwing", null, 0, -20, 0, 1, 0.3f, "DoubleWoodSwing", true);
		// Seven templates, in this order. The clay pots and fences are given as their root
		// objects, not their children.
		hazards.thornsArray = new[] { thorns.transform, clayPots.transform, woodSwing.transform, fences.transform, brokenPipe.transform, paddlePool.transform, doubleWoodSwing.transform };

		PowerUpsObjectsGenerator powerUps = new GameObject("PowerUpGenerator").AddComponent<PowerUpsObjectsGenerator>();
		powerUps.playerPos = ball.transform;
		armorPickup = Make("ArmorPickup", null, 0, -20, 0, 0.6f, 0.6f, "Armor", true);
		goldArmorPickup = Make("GoldArmorPickup", null, 0, -10, 0, 0.6f, 0.6f, "GoldArmor", true);
		armorPickup.AddComponent<PowerUpMovement>();
		goldArmorPickup.AddComponent<PowerUpMovement>();
		// The two pickups, armor first.
		powerUps.PowerUpsArray = new[] { armorPickup.transform, goldArmorPickup.transform };
	}
}
