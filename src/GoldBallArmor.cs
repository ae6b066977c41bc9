/*
 * A gold variant of the armor sprite-sheet animation, driven by its own static playOnce over the
 * same 24-column strip. It writes frames until column 13 while playOnce is set. After playOnce
 * clears, it writes frames until column 0 and then re-arms.
 */
using System;
using UnityEngine;

[Serializable]
public class GoldBallArmor : MonoBehaviour
{
	public int uvAnimationTileX;

	public int uvAnimationTileY;

	private int framesPerSecond;

	public static bool playOnce;

	private bool played;

	public GoldBallArmor()
	{
		uvAnimationTileX = 24;
		uvAnimationTileY = 1;
		framesPerSecond = 24;
	}

	public virtual void Update()
	{
		int num = checked((int)(Time.time * framesPerSecond));
		num %= checked(uvAnimationTileX * uvAnimationTileY);
		Vector2 vector = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		int num2 = num % uvAnimationTileX;
		int num3 = num / uvAnimationTileX;
		Vector2 vector2 = new Vector2(num2 * vector.x, 1f - vector.y - num3 * vector.y);
		if (playOnce && !played)
		{
			framesPerSecond = 24;
			if (num2 == 13)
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
				// A negative rate makes num and num2 run from 0 down to -23, because C# % keeps
				// the sign. The offset then steps down by 1/24 per frame, and played resets only
				// when num2 wraps back to 0.
				framesPerSecond = -24;
				base.renderer.material.SetTextureOffset("_MainTex", vector2);
				base.renderer.material.SetTextureScale("_MainTex", vector);
				if (num2 == 0)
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
