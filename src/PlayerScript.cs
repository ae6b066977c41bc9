/*
 * Controls the player ball. FixedUpdate keeps the ball texture in front on z, eases the camera
 * toward the ball's height without letting it drop below y 8.64, steers the ball from tilt or keys
 * and updates the score. A hazard hit pops the ball, saves a new best score and raises
 * GameOverScript.gameOver. Armor pickups change the ball's tag or the generator's collidable flag
 * for a few seconds. The statics globalTopScore and the two playOnce flags carry this state to the
 * score readers and the armor animations.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerScript : MonoBehaviour
{
	public float accelerometerSpeed;

	public Transform hoseObj;

	public Transform cameraPos;

	public Transform accelerometerObject;

	public Transform ballTex;

	public Material ballTexurePOP;

	public GameObject armorObj;

	public GameObject armorGoldObj;

	public GUIText topScoreGUI;

	public AudioSource popAudio;

	public AudioSource armorClose;

	public AudioSource armorGoldClose;

	public AudioSource armorOpen;

	public bool keyboardOn;

	private Vector3 dirPrint = Vector3.zero;

	private Vector3 playerPos;

	private Vector3 hosePos;

	private string topScoreStr;

	private int topScore;

	private int armorPickups;

	private int goldArmorPickups;

	public static int globalTopScore;

	public PlayerScript()
	{
		accelerometerSpeed = 10f;
		dirPrint = Vector3.zero;
	}

	public virtual void Start()
	{
		base.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
	}

	public virtual void FixedUpdate()
	{
		Vector3 position = ballTex.position;
		position.z = -1;
		ballTex.position = position;
		Vector3 position2 = base.transform.position;
		playerPos = position2;
		// The camera moves at most 0.2 units per physics step toward the ball's y, with x fixed at
		// 0 and z at -6.
		cameraPos.position = Vector3.MoveTowards(cameraPos.position, new Vector3(0, position2.y, -6), 0.2f);
		if (!(cameraPos.position.y > 8.64f))
		{
			Vector3 position3 = cameraPos.position;
			position3.y = 8.64f;
			cameraPos.position = position3;
		}
		Accelerometer();
		TopScore();
	}

	public virtual void Accelerometer()
	{
		Vector3 zero = Vector3.zero;
		if (!keyboardOn)
		{
			// In tilt mode the device's y-axis acceleration drives the sideways movement.
			zero.x = Input.acceleration.y;
		}
		else
		{
			if (keyboardOn)
			{
				zero.x = Input.GetAxis("Horizontal");
			}
		}
		// The vector is normalized only when it is longer than 1, so full tilt and a full key
		// press give the same speed.
		if (!(zero.sqrMagnitude <= 1))
		{
			zero.Normalize();
		}
		zero *= Time.deltaTime;
		dirPrint = zero;
		Vector3 position = base.transform.position;
		// The input moves a separate steering object in the opposite direction. With a 0.02 s
		// physics step, input 1 at speed 10 shifts it 0.2 units toward -x.
		accelerometerObject.Translate(-zero * accelerometerSpeed, Space.World);
		accelerometerObject.position = new Vector3(accelerometerObject.position.x, base.transform.position.y, base.transform.position.z);
		// Clamping keeps the steering target between x -2.5 and 2.5, and the ball then follows it
		// by up to 0.35 units per step.
		float num = Mathf.Clamp(accelerometerObject.position.x, -2.5f, 2.5f);
		Vector3 position2 = accelerometerObject.position;
		position2.x = num;
		accelerometerObject.position = position2;
		base.transform.position = Vector3.MoveTowards(base.transform.position, new Vector3(accelerometerObject.position.x, base.transform.position.y, base.transform.position.z), 0.35f);
	}

	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		// While an armor pickup has tagged the ball Armor, these hazards do nothing.
		if (collision.gameObject.tag == "KillPlayer" && base.tag != "Armor")
		{
			GameOverScript.gameOver = true;
			popAudio.enabled = true;
			float num = Mathf.MoveTowards(ballTex.transform.localScale.x, 0.3f, 0.1f);
			ballTex.transform.localScale = new Vector3(num, num, num);
			ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0.333f, 0));
			yield return new WaitForSeconds(0.05f);
			ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0.666f, 0));
			yield return new WaitForSeconds(0.05f);
			// The best score is saved only when this run beats the stored value; GetInt returns 0
			// when none exists.
			if (topScore > PlayerPrefs.GetInt("TopScore"))
			{
				PlayerPrefs.SetInt("TopScore", topScore);
				PlayerPrefs.Save();
			}
			// A kinematic body stops physics from moving the ball, and clearing both playOnce
			// flags lets any open armor animation play back.
			base.rigidbody.isKinematic = true;
			ballTex.renderer.enabled = false;
			BallArmor.playOnce = false;
			GoldBallArmor.playOnce = false;
			// Resets the pop frame so the shared material starts unpopped next time.
			ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0, 0));
			popAudio.enabled = false;
		}
		else
		{
			// The zap kills only while ElectricFence.electrictyOn is set, and unlike the
			// KillPlayer branch it does not shrink the ball texture.
			if (collision.gameObject.tag == "ElectricZap" && ElectricFence.electrictyOn && base.tag != "Armor")
			{
				GameOverScript.gameOver = true;
				popAudio.enabled = true;
				ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0.333f, 0));
				yield return new WaitForSeconds(0.05f);
				ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0.666f, 0));
				yield return new WaitForSeconds(0.05f);
				if (topScore > PlayerPrefs.GetInt("TopScore"))
				{
					PlayerPrefs.SetInt("TopScore", topScore);
					PlayerPrefs.Save();
				}
				base.rigidbody.isKinematic = true;
				ballTex.renderer.enabled = false;
				BallArmor.playOnce = false;
				GoldBallArmor.playOnce = false;
				ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0, 0));
				popAudio.enabled = false;
			}
		}
	}

	/// <summary>
	/// Normal armor tags the ball "Armor" for 5 s closed plus 0.5 s opening, and the hazard checks
	/// skip death while that tag is set. Gold armor leaves the tag alone and instead sets
	/// KillerObjectsGeneratorDyn.collidable to false for 5 + 1 s. Each counts from its latest pickup.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.tag == "Armor")
		{
			// For example, with pickups at 0 s and 3 s, the first coroutine wakes at 5 s, sees
			// counter 2 against its own 1 and stops; the second clears the tag at 8.5 s.
			int pickup = ++armorPickups;
			armorObj.renderer.enabled = true;
			armorOpen.enabled = false;
			armorClose.enabled = true;
			BallArmor.playOnce = true;
			base.tag = "Armor";
			yield return new WaitForSeconds(5);
			if (pickup != armorPickups)
			{
				yield break;
			}
			BallArmor.playOnce = false;
			armorClose.enabled = false;
			armorOpen.enabled = true;
			yield return new WaitForSeconds(0.5f);
			if (pickup != armorPickups)
			{
				yield break;
			}
			base.tag = "Untagged";
			armorObj.renderer.enabled = false;
		}
		// This is not an else, so one collider is checked against both tags.
		if (collision.gameObject.tag == "GoldArmor")
		{
			int pickup = ++goldArmorPickups;
			armorGoldObj.renderer.enabled = true;
			armorOpen.enabled = false;
			armorGoldClose.enabled = true;
			GoldBallArmor.playOnce = true;
			KillerObjectsGeneratorDyn.collidable = false;
			yield return new WaitForSeconds(5);
			if (pickup != goldArmorPickups)
			{
				yield break;
			}
			GoldBallArmor.playOnce = false;
			armorGoldClose.enabled = false;
			armorOpen.enabled = true;
			yield return new WaitForSeconds(1);
			if (pickup != goldArmorPickups)
			{
				yield break;
			}
			KillerObjectsGeneratorDyn.collidable = true;
			armorGoldObj.renderer.enabled = false;
		}
	}

	public virtual void TopScore()
	{
		// The score is 10 points per unit of local height above 8: y 20 gives 120, and anything
		// below y 8 gives 0.
		float num = base.transform.localPosition.y * 10 - 80;
		if (!(num >= 0))
		{
			num = 0;
		}
		// topScore only rises, so dropping back down never lowers the score.
		if (!(num <= topScore))
		{
			topScore = checked((int)num);
		}
		topScoreStr = topScore.ToString();
		globalTopScore = topScore;
		// The score text is hidden while the menu is on and drawn in black during play.
		if (!RenderCamera.menuOn)
		{
			topScoreGUI.guiText.enabled = true;
			topScoreGUI.guiText.text = topScoreStr;
			topScoreGUI.guiText.material.color = Color.black;
		}
		else
		{
			topScoreGUI.guiText.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
