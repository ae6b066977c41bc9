/*
 * Drives three fences from one script: a coroutine flips a shared on/off flag every two seconds,
 * and each frame this fence, fence2 and fence3 follow it, playing a looping texture-sheet
 * animation with sound when on and showing a fixed first cell, muted, when off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElectricFence : MonoBehaviour
{

	public int uvAnimationTileX = 6;
	public int uvAnimationTileY = 1;
	public GameObject fence2;
	public GameObject fence3;
	/// <summary>
	/// Static, so every ElectricFence instance reads and toggles the same flag.
	/// </summary>
	public static bool electrictyOn;
	
	private int framesPerSecond = 24;
	
	IEnumerator Start ()
	{
		yield return StartCoroutine ("Play");
	}
	
	void Update ()
	{
		
		ElectrictyOn ();
		
	}
	
	IEnumerator Play ()
	{
		for (;;) { 
			electrictyOn = !electrictyOn;
			yield return new WaitForSeconds (2);
		}
	}
	
	public void ElectrictyOn ()
	{
		// Frame index at 24 fps, wrapped to the sheet: with the 6x1 defaults at Time.time 0.3,
		// (int)7.2 = 7 and 7 % 6 = 1, so uIndex 1, vIndex 0 and offset x = 1/6 - 0.01, about
		// 0.157.
		int index = (int)(Time.time * framesPerSecond);
		index = index % (uvAnimationTileX * uvAnimationTileY);
		Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		int uIndex = index % uvAnimationTileX;
		int vIndex = index / uvAnimationTileX;
	
		Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		offset.x = offset.x - 0.01f;
		
		if (electrictyOn) {
			this.audio.mute = false;
			fence2.audio.mute = false;
			fence3.audio.mute = false;
			
				renderer.material.SetTextureOffset ("_MainTex", offset);
				renderer.material.SetTextureScale ("_MainTex", size);
			
			    fence2.renderer.material.SetTextureOffset ("_MainTex", offset);
			    fence2.renderer.material.SetTextureScale ("_MainTex", size);
		
				fence3.renderer.material.SetTextureOffset ("_MainTex", offset);
				fence3.renderer.material.SetTextureScale ("_MainTex", size);
		
		} else {
				this.audio.mute = true;
				fence2.audio.mute = true;
				fence3.audio.mute = true;
			
				// The off state pins every fence to the first cell.
				renderer.material.SetTextureOffset ("_MainTex", new Vector2 (-0.01f, 0));
				renderer.material.SetTextureScale ("_MainTex", size);

				fence2.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (-0.01f, 0));
				fence2.renderer.material.SetTextureScale ("_MainTex", size);
			
				fence3.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (-0.01f, 0));
				fence3.renderer.material.SetTextureScale ("_MainTex", size);
		}

		
		
	}
}
