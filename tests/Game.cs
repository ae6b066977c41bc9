using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Resets the scripts' and the engine's static state and loads the example's game scene.</summary>
public abstract class Game
{
	protected GameScene scene => GameScene.current;
	protected GameObject ball => scene.ball;

	protected Game()
	{
		if (Application.levels.Count == 0)
			GameScene.AddScenes();
		Reset();
	}

	static void Reset()
	{
		RenderCamera.menuOn = true;
		GameOverScript.gameOver = TipsScript.Tipsdone = TipsScript.avoid = TipsScript.hit = TipsScript.controls = false;
		TipsScript.tipsOn = KillerObjectsGeneratorDyn.collidable = ButtonSelection.soundOn = ButtonSelection.startupTipsOn = ON_OFF.switchOn = true;
		ElectricFence.electrictyOn = BallArmor.playOnce = GoldBallArmor.playOnce = AudioListener.pause = false;
		ButtonSelection.addVelocity = PlayerScript.globalTopScore = HoseRig.bendHose = 0;
		Time.timeScale = 1;
		Input.mouseHeld[0] = false;
		Input.axes.Clear();
		Input.acceleration = Input.mousePosition = Vector3.zero;
		PlayerPrefs.DeleteAll();
		Application.openedURL = null;
	}

	/// <summary>Loads the game scene with a stored best; in play, as Play Again leaves it after the tips were seen.</summary>
	protected void Load(bool menu = true, int best = 0)
	{
		Application.LoadLevel("Level");
		Run(1);
		Reset();
		RenderCamera.menuOn = menu;
		TipsScript.Tipsdone = !menu;
		PlayerPrefs.SetInt("TopScore", best);
		Run(1);
	}

	protected static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	protected static void Seconds(float seconds) => Run((int)(seconds * 60 / Time.timeScale));

	/// <summary>A tap: the pointer held on the object for the frames, then let go for a frame.</summary>
	protected static void Tap(GameObject o, int frames = 1)
	{
		Program.Press(o, frames);
		Input.mouseHeld[0] = false;
		Run(1);
	}

	protected void Spray(float screenFraction = 0.9f)
	{
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height * screenFraction, 0);
		Input.mouseHeld[0] = true;
	}

	protected void Move(float y) => ball.transform.position = new Vector3(0, y, 0);

	/// <summary>Holds the ball at the height, out of the physics step.</summary>
	protected void Hold(float y)
	{
		ball.rigidbody.isKinematic = true;
		Move(y);
	}

	protected void Place(GameObject o, GameObject at) => o.transform.position = at.transform.position;

	/// <summary>Moves the pickup off the ball and back onto it, so the ball takes it again.</summary>
	protected void PickUpAgain(GameObject pickup)
	{
		pickup.transform.position = new Vector3(9, 0, 0);
		Run(2);
		Place(pickup, ball);
	}
}
