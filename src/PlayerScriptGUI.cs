/*
 * A reduced variant of the player ball with the same steering and armor timers but no camera,
 * score, sound or armor visuals. Its FixedUpdate is empty, so Accelerometer runs only if something
 * else calls it. A KillPlayer hit while the ball is not tagged Armor plays two pop frames on the
 * shared texture, destroys this object and loads the level named Test_Level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerScriptGUI : MonoBehaviour
{
	public float accelerometerSpeed;

	public Transform hoseObj;

	public Transform cameraPos;

	public Transform accelerometerObject;

	public Transform ballTex;

	public Material ballTexurePOP;

	public Material armorTexureSeq;

	public bool keyboardOn;

	private Vector3 dirPrint = Vector3.zero;

	private Vector3 playerPos;

	private Vector3 hosePos;

	private int topScore;

	private int armorPickups;

	private int goldArmorPickups;

	public PlayerScriptGUI()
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
	}

	public virtual void Accelerometer()
	{
		Vector3 zero = Vector3.zero;
		if (!keyboardOn)
		{
			zero.x = Input.acceleration.y;
		}
		else
		{
			if (keyboardOn)
			{
				zero.x = Input.GetAxis("Horizontal");
			}
		}
		// Normalizing only above length 1 caps tilt and keyboard input at the same magnitude.
		if (!(zero.sqrMagnitude <= 1))
		{
			zero.Normalize();
		}
		zero *= Time.deltaTime;
		dirPrint = zero;
		Vector3 position = base.transform.position;
		// The steering target moves opposite to the input and is held at the ball's y and z. It is
		// clamped to x -2.5 to 2.5, and the ball then eases toward it by up to 0.35 units.
		accelerometerObject.Translate(-zero * accelerometerSpeed, Space.World);
		accelerometerObject.position = new Vector3(accelerometerObject.position.x, base.transform.position.y, base.transform.position.z);
		float num = Mathf.Clamp(accelerometerObject.position.x, -2.5f, 2.5f);
		Vector3 position2 = accelerometerObject.position;
		position2.x = num;
		accelerometerObject.position = position2;
		base.transform.position = Vector3.MoveTowards(base.transform.position, new Vector3(accelerometerObject.position.x, base.transform.position.y, base.transform.position.z), 0.35f);
	}

	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "KillPlayer" && base.tag != "Armor")
		{
			ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0.333f, 0));
			yield return new WaitForSeconds(0.05f);
			ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0.666f, 0));
			yield return new WaitForSeconds(0.05f);
			// Destroy takes effect at the end of the frame, so LoadLevel and the offset reset
			// below still run in this step.
			UnityEngine.Object.Destroy(gameObject);
			Application.LoadLevel("Test_Level");
			ballTexurePOP.SetTextureOffset("_MainTex", new Vector2(0, 0));
		}
	}

	public virtual IEnumerator OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.tag == "Armor")
		{
			// A later pickup takes over the timers, because an earlier coroutine that wakes to a
			// changed counter stops without clearing the tag or playOnce.
			int pickup = ++armorPickups;
			BallArmor.playOnce = true;
			base.tag = "Armor";
			yield return new WaitForSeconds(5);
			if (pickup != armorPickups)
			{
				yield break;
			}
			BallArmor.playOnce = false;
			yield return new WaitForSeconds(0.5f);
			if (pickup != armorPickups)
			{
				yield break;
			}
			base.tag = "Untagged";
		}
		if (collision.gameObject.tag == "GoldArmor")
		{
			int pickup = ++goldArmorPickups;
			GoldBallArmor.playOnce = true;
			// Gold armor clears the generator's static collidable flag for 6 s in all, and only
			// the coroutine of the latest gold pickup sets it back.
			KillerObjectsGeneratorDyn.collidable = false;
			yield return new WaitForSeconds(5);
			if (pickup != goldArmorPickups)
			{
				yield break;
			}
			GoldBallArmor.playOnce = false;
			yield return new WaitForSeconds(1);
			if (pickup != goldArmorPickups)
			{
				yield break;
			}
			KillerObjectsGeneratorDyn.collidable = true;
		}
	}

	public virtual void Main()
	{
	}
}
