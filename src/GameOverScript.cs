using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Game-over panel: slides in, shows this run's score and the best score, and handles the two
/// buttons.
/// </summary>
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
		bool flag = true;
		// Runs only outside the menu after game over. Buttons starts as a new coroutine every
		// frame.
		if (!RenderCamera.menuOn && gameOver == flag)
		{
			Movement();
			GUIScore();
			StartCoroutine(Buttons());
		}
	}

	public virtual void Movement()
	{
		// After a press the panel slides up to y = 9, otherwise it slides down to y = 1, at 0.2
		// per frame.
		if (menuPressed || playAgainPressed)
		{
			float num = Mathf.MoveTowards(base.transform.localPosition.y, 9f, 0.2f);
			Vector3 localPosition = base.transform.localPosition;
			Vector3 vector = localPosition;
			float num2;
			vector.y = num2 = num;
			localPosition = (base.transform.localPosition = vector);
		}
		else
		{
			float num3 = Mathf.MoveTowards(base.transform.localPosition.y, 1f, 0.2f);
			Vector3 localPosition2 = base.transform.localPosition;
			Vector3 vector2 = localPosition2;
			float num4;
			vector2.y = num4 = num3;
			localPosition2 = (base.transform.localPosition = vector2);
		}
	}

	public virtual void GUIScore()
	{
		bool flag = true;
		if (gameOver == flag)
		{
			Vector3 position = base.transform.position;
			Vector3 vector = position;
			Vector3 pos = vector;
			// The labels sit 200 and 250 px below the panel's screen height, so they follow its
			// slide.
			Vector3 position2 = gameCam.camera.WorldToScreenPoint(pos);
			float y = position2.y;
			string text = PlayerScript.globalTopScore.ToString();
			// The best score is saved about 0.1 s after gameOver is set. Re-reading it every frame
			// picks up the new value.
			string text2 = PlayerPrefs.GetInt("TopScore").ToString();
			float num = y - 200;
			Vector2 pixelOffset = topScore.guiText.pixelOffset;
			Vector2 vector2 = pixelOffset;
			float num2;
			vector2.y = num2 = num;
			pixelOffset = (topScore.guiText.pixelOffset = vector2);
			int num3 = -5;
			Vector2 pixelOffset2 = topScore.guiText.pixelOffset;
			Vector2 vector4 = pixelOffset2;
			float num4;
			vector4.x = num4 = num3;
			pixelOffset2 = (topScore.guiText.pixelOffset = vector4);
			topScore.guiText.enabled = flag;
			topScore.guiText.text = text;
			topScore.guiText.material.color = Color.white;
			float num5 = y - 250;
			Vector2 pixelOffset3 = bestTopScore.guiText.pixelOffset;
			Vector2 vector6 = pixelOffset3;
			float num6;
			vector6.y = num6 = num5;
			pixelOffset3 = (bestTopScore.guiText.pixelOffset = vector6);
			int num7 = -5;
			Vector2 pixelOffset4 = bestTopScore.guiText.pixelOffset;
			Vector2 vector8 = pixelOffset4;
			float num8;
			vector8.x = num8 = num7;
			pixelOffset4 = (bestTopScore.guiText.pixelOffset = vector8);
			bestTopScore.guiText.enabled = flag;
			bestTopScore.guiText.text = text2;
			bestTopScore.guiText.material.color = Color.white;
		}
	}

	public virtual IEnumerator Buttons()
	{
		bool flag = true;
		Vector3 mousePosition = Input.mousePosition;
		Vector3 inputScreenPos = mousePosition;
		Ray ray = Camera.main.ScreenPointToRay(inputScreenPos);
		RaycastHit hit;
		// GetMouseButton is the held state, so a press lasting several frames registers every
		// frame.
		if (Physics.Raycast(ray, out hit, 100) == flag && Input.GetMouseButton(0) == flag)
		{
			if (hit.collider.tag == "PlayAgainButton")
			{
				playAgainPressed = flag;
				ButtonSelection.globalClickSound.enabled = flag;
				// The wait is 30 times the current frame time, for example 0.5 s at 60 fps.
				yield return new WaitForSeconds(30 * Time.deltaTime);
				ButtonSelection.globalClickSound.enabled = false;
				// Statics survive LoadLevel, so both flags are set before the reload.
				RenderCamera.menuOn = false;
				playAgainPressed = false;
				gameOver = false;
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				if (hit.collider.tag == "MenuButton")
				{
					menuPressed = flag;
					ButtonSelection.globalClickSound.enabled = flag;
					yield return new WaitForSeconds(30 * Time.deltaTime);
					ButtonSelection.globalClickSound.enabled = false;
					menuPressed = false;
					gameOver = false;
					// menuOn set to true makes the reloaded scene open on the menu.
					RenderCamera.menuOn = flag;
					Application.LoadLevel(Application.loadedLevel);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
