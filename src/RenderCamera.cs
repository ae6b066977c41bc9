/*
 * Switches the scene between menu and play each frame from the static menuOn, which starts true
 * and is set by the game-over and full-version scripts. In the menu state it enables the menu
 * camera and particles and hands the menu ball to physics; in play it reverses all four.
 */
using System;
using UnityEngine;

[Serializable]
public class RenderCamera : MonoBehaviour
{
	public GameObject menuCam;

	public GameObject LevelCam;

	public GameObject menuParticles;

	public GameObject menuBall;

	public static bool menuOn = true;

	public RenderCamera()
	{
	}

	public virtual void Update()
	{
		if (menuOn)
		{
			menuCam.camera.enabled = true;
			LevelCam.camera.enabled = false;
			menuParticles.particleEmitter.enabled = true;
			menuBall.rigidbody.isKinematic = false;
		}
		else
		{
			menuCam.camera.enabled = false;
			LevelCam.camera.enabled = true;
			menuParticles.particleEmitter.enabled = false;
			menuBall.rigidbody.isKinematic = true;
		}
	}

	public virtual void Main()
	{
	}
}
