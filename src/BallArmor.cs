/*
 * Drives a sprite-sheet animation on this object's material, with the static playOnce as the
 * switch that other scripts set and clear. Update derives a frame index from Time.time and turns
 * it into a UV offset and scale. It writes them to the material only while a forward or backward
 * run is under way.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays a 24-frame one-row strip forward to column 13 while playOnce is set, and holds it there.
/// Once playOnce clears it plays the strip backwards until column 0, then re-arms.
/// </summary>
[Serializable]
public class BallArmor : MonoBehaviour
{
	public int uvAnimationTileX;

	public int uvAnimationTileY;

	private int framesPerSecond;

	public static bool playOnce;

	private bool played;

	private bool backwards;

	public BallArmor()
	{
		uvAnimationTileX = 24;
		uvAnimationTileY = 1;
		framesPerSecond = 24;
	}

	public virtual void Update()
	{
		int num = 0;
		if (!backwards)
		{
			// The frame follows the global clock: at Time.time 2.5 s and 24 fps, 60 % 24 gives
			// frame 12.
			num = checked((int)(Time.time * framesPerSecond));
			num %= checked(uvAnimationTileX * uvAnimationTileY);
		}
		else
		{
			if (backwards)
			{
				num = checked((int)(Time.time * framesPerSecond));
				// In C#, -60 % 24 is -12, and adding 23 gives 11, so the index counts down from 23
				// to 0 as time advances.
				num = checked(-num % (uvAnimationTileX * uvAnimationTileY) + uvAnimationTileX - 1);
			}
		}
		Vector2 vector = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		int num3 = num % uvAnimationTileX;
		int num4 = num / uvAnimationTileX;
		// The x offset steps by 1/24 per column. The y term puts row 0 at the top of the texture,
		// because UV space starts at the bottom; with one row y is 0.
		Vector2 vector2 = new Vector2(num3 * vector.x, 1f - vector.y - num4 * vector.y);
		if (playOnce && !played)
		{
			backwards = false;
			if (num3 == 13)
			{
				played = true;
			}
			base.renderer.material.SetTextureOffset("_MainTex", vector2);
			base.renderer.material.SetTextureScale("_MainTex", vector);
		}
		else
		{
			if (!playOnce && played)
			{
				backwards = true;
				base.renderer.material.SetTextureOffset("_MainTex", vector2);
				base.renderer.material.SetTextureScale("_MainTex", vector);
				if (num3 == 0)
				{
					played = false;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
