/*
 * Bobs a pickup in a small circle while game time runs at normal speed by adding sin and cos of
 * time to its x and y each frame. It also marks its collider as a trigger, so contacts arrive as
 * trigger events.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerUpMovement : MonoBehaviour
{
	public float movementAmmount;

	public float movementSpeed;

	public PowerUpMovement()
	{
		movementAmmount = 0.01f;
		movementSpeed = 5;
	}

	public virtual void Update()
	{
		// The check is for exactly 1, so any slowed time scale, such as the one the full-version
		// box sets, stops the motion.
		if (Time.timeScale == 1)
		{
			float num = base.transform.position.x + Mathf.Sin(Time.time * movementSpeed) * movementAmmount;
			Vector3 position = base.transform.position;
			position.x = num;
			base.transform.position = position;
			float num3 = base.transform.position.y + Mathf.Cos(Time.time * movementSpeed) * movementAmmount;
			Vector3 position2 = base.transform.position;
			position2.y = num3;
			base.transform.position = position2;
			base.collider.isTrigger = true;
		}
	}

	public virtual void Main()
	{
	}
}
