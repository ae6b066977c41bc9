/*
 * Once the shared top score passes scoreLimit, this script nearly freezes game time and slides the
 * box toward y 1. Every frame it also starts a coroutine that checks for a held mouse press. A hit
 * on the box opens a URL and stops the loop; a hit on any other collider turns the menu off,
 * restores normal time and reloads the current level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FullVersionBoxScript : MonoBehaviour
{
	public int scoreLimit;

	private bool limitReached;

	private bool linkPressed;

	public FullVersionBoxScript()
	{
		scoreLimit = 1000;
	}

	public virtual void Update()
	{
		bool flag = true;
		if (PlayerScript.globalTopScore > scoreLimit)
		{
			limitReached = flag;
			// WaitForSeconds in MarketLink counts scaled time, so at this time scale its 0.0001 s
			// wait lasts about one real second.
			Time.timeScale = 0.0001f;
		}
		if (limitReached == flag && !linkPressed)
		{
			BoxAnimation();
			// A new coroutine starts every frame until linkPressed is set, so several can be
			// waiting at once.
			StartCoroutine(MarketLink());
		}
	}

	public virtual IEnumerator MarketLink()
	{
		bool flag = true;
		base.collider.enabled = false;
		base.collider.enabled = true;
		yield return new WaitForSeconds(0.0001f);
		Vector3 mousePosition = Input.mousePosition;
		Vector3 inputScreenPos = mousePosition;
		Ray ray = Camera.main.ScreenPointToRay(inputScreenPos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100) == flag && Input.GetMouseButton(0) == flag)
		{
			if (hit.collider.tag == "FullVersionBox")
			{
				Application.OpenURL("market://details?id=CalteLix.WaterBall");
				linkPressed = true;
			}
			else
			{
				RenderCamera.menuOn = false;
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	public virtual void BoxAnimation()
	{
		// MoveTowards moves at most 0.2 units per frame, so a box at y 5 reaches y 1 after 20
		// frames.
		float num = Mathf.MoveTowards(base.transform.localPosition.y, 1f, 0.2f);
		Vector3 localPosition = base.transform.localPosition;
		Vector3 vector = localPosition;
		float num2;
		vector.y = num2 = num;
		localPosition = (base.transform.localPosition = vector);
	}

	public virtual void Main()
	{
	}
}
