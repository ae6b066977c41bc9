/*
 * Scrolls this object's texture one repeat for every 9.75 units the camera climbs. It also blends
 * the material colour from colorStart toward colorEnd and reaches colorEnd at camera y 1000,
 * because Lerp clamps beyond that.
 */
using System;
using UnityEngine;

[Serializable]
public class GridScroll : MonoBehaviour
{
	public float scrollSpeed;

	public Transform camPos;

	public Color colorStart;

	public Color colorEnd;

	public GridScroll()
	{
		scrollSpeed = 0.5f;
	}

	public virtual void FixedUpdate()
	{
		float num = -camPos.position.y / 9.75f;
		base.renderer.material.mainTextureOffset = new Vector2(0, num);
		base.renderer.material.color = Color.Lerp(colorStart, colorEnd, camPos.position.y / 1000);
	}

	public virtual void Main()
	{
	}
}
