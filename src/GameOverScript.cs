/*
 * Runs the game-over panel while the menu is off and the static gameOver flag is set. Each frame
 * it slides the panel, places two score texts below it and starts a coroutine that checks a held
 * mouse press against the panel's buttons. A button press plays the shared click sound for about
 * 30 frames and sends the panel upward. It then clears gameOver and reloads the current level, and
 * RenderCamera.menuOn decides whether the reloaded level opens in the menu or in play.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameOverScript : MonoBehaviour
{
	public Transform playAgainButton;

	public Transform MenuButton;

	public GUIText topScore;

	public GUIText bestTopScore;

	public GameObject gameCam;

	private bool menuPressed;

	private bool playAgainPressed;

	public static bool gameOver;

	public GameOverScript()
	{
	}

	public virtual void Update()
	{
		// PlayerScript sets gameOver when the ball pops, and RenderCamera reads menuOn to choose
		// which camera is active.
		if (!RenderCamera.menuOn && gameOver)
		{
			Movement();
			GUIScore();
			// A new coroutine starts every frame, so a held press can start more than one.
			StartCoroutine(Buttons());
		}
	}

	public virtual void Movement()
	{
		if (menuPressed || playAgainPressed)
		{
			// After either button press the panel rises toward y 9 at 0.2 units per frame;
			// otherwise it settles toward y 1.
			float num = Mathf.MoveTowards(base.transform.localPosition.y, 9f, 0.2f);
			Vector3 localPosition = base.transform.localPosition;
			localPosition.y = num;
			base.transform.localPosition = localPosition;
		}
		else
		{
			float num3 = Mathf.MoveTowards(base.transform.localPosition.y, 1f, 0.2f);
			Vector3 localPosition2 = base.transform.localPosition;
			localPosition2.y = num3;
			base.transform.localPosition = localPosition2;
		}
	}

	public virtual void GUIScore()
	{
		if (gameOver)
		{
			Vector3 position = base.transform.position;
			// The score texts are pinned below the panel's screen position: a panel at screen y
			// 600 puts this run's score at 400 and the stored best at 350 pixels.
			Vector3 position2 = gameCam.camera.WorldToScreenPoint(position);
			float y = position2.y;
			string text = PlayerScript.globalTopScore.ToString();
			// GetInt returns 0 when no TopScore has been saved yet.
			string text2 = PlayerPrefs.GetInt("TopScore").ToString();
			float num = y - 200;
			Vector2 pixelOffset = topScore.guiText.pixelOffset;
			pixelOffset.y = num;
			topScore.guiText.pixelOffset = pixelOffset;
			Vector2 pixelOffset2 = topScore.guiText.pixelOffset;
			pixelOffset2.x = -5;
			topScore.guiText.pixelOffset = pixelOffset2;
			topScore.guiText.enabled = true;
			topScore.guiText.text = text;
			topScore.guiText.material.color = Color.white;
			float num5 = y - 250;
			Vector2 pixelOffset3 = bestTopScore.guiText.pixelOffset;
			pixelOffset3.y = num5;
			bestTopScore.guiText.pixelOffset = pixelOffset3;
			Vector2 pixelOffset4 = bestTopScore.guiText.pixelOffset;
			pixelOffset4.x = -5;
			bestTopScore.guiText.pixelOffset = pixelOffset4;
			bestTopScore.guiText.enabled = true;
			bestTopScore.guiText.text = text2;
			bestTopScore.guiText.material.color = Color.white;
		}
	}

	public virtual IEnumerator Buttons()
	{
		Vector3 inputScreenPos = Input.mousePosition;
		Ray ray = Camera.main.ScreenPointToRay(inputScreenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100) && Input.GetMouseButton(0))
		{
			if (hit.collider.tag == "PlayAgainButton")
			{
				playAgainPressed = true;
				ButtonSelection.globalClickSound.enabled = true;
				// The wait is 30 times the current frame's length, about half a second at 60 fps,
				// and it counts scaled time.
				yield return new WaitForSeconds(30 * Time.deltaTime);
				ButtonSelection.globalClickSound.enabled = false;
				RenderCamera.menuOn = false;
				playAgainPressed = false;
				gameOver = false;
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				if (hit.collider.tag == "MenuButton")
				{
					menuPressed = true;
					ButtonSelection.globalClickSound.enabled = true;
					yield return new WaitForSeconds(30 * Time.deltaTime);
					ButtonSelection.globalClickSound.enabled = false;
					menuPressed = false;
					gameOver = false;
					// menuOn stays set across the reload, so the next level opens on the menu
					// camera; the PlayAgain branch clears it so the next level goes straight to
					// play.
					RenderCamera.menuOn = true;
					Application.LoadLevel(Application.loadedLevel);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
