// The start: loads the load screen and plays one short session as a player would, printing a line
// whenever the page, the score, game over or the best score changes.
using System;
using UnityEngine;

public static class Program
{
	static string page;
	static int score = -1, best = -1;
	static bool over;

	public static void Main()
	{
		GameScene.AddScenes();
		Application.LoadLevel(0);
		Run(3);
		Press(GameScene.current.play, 40);
		// Holds the spray in the top half of the screen and rises.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height * 0.9f, 0);
		for (int frame = 0; frame < 20000 && !GameOverScript.gameOver; frame++)
		{
			// Once the thorns are above the ball, tilts toward their side until the ball meets them.
			Transform thorns = GameScene.current.thorns.transform, target = GameScene.current.steeringTarget.transform;
			bool above = thorns.position.y > GameScene.current.ball.transform.position.y && PlayerScript.globalTopScore > 150;
			Input.acceleration = new Vector3(0, above ? Mathf.Clamp(target.position.x - thorns.position.x / 4, -1, 1) : 0, 0);
			Run(1);
		}
		Input.mouseHeld[0] = false;
		Run(120);
	}

	/// <summary>Holds the pointer on the object, as seen by the main camera, for the given frames.</summary>
	public static void Press(GameObject o, int frames)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(o.transform.position);
		Input.mouseHeld[0] = true;
		Run(frames);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame();
			Report();
		}
	}

	static void Report()
	{
		string now = Application.levels[Application.loadedLevel].name + (Application.loadedLevel == 0 ? "" : RenderCamera.menuOn ? ": menu" : ": play");
		if (now != page)
			Console.WriteLine("page: " + (page = now));
		if (PlayerScript.globalTopScore != score)
			Console.WriteLine("score: " + (score = PlayerScript.globalTopScore));
		if (GameOverScript.gameOver != over)
			Console.WriteLine("game over: " + (over = GameOverScript.gameOver));
		if (PlayerPrefs.GetInt("TopScore") != best)
			Console.WriteLine("best score: " + (best = PlayerPrefs.GetInt("TopScore")));
	}
}
