using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ParticleScript:MonoBehaviour
{
		public GameObject objectToControl;
		public GameObject hose;
		public Transform hoseTexPlane;
		public GameObject lookAt;
		public Transform camPos;
		public Transform playerPos;
		public Vector2  collisionForce = new Vector2 (5, 5);
		public float powerMultiplyer = 0.35f;
		public Vector2 inputLimit = new Vector2 (15, 50);
		public bool touchControl;
		public bool keyboardOn;
		public AudioSource waterAudio;
		public AudioSource waterAudioSecondary;
		
		Vector2 userInput;
		bool userPressed;
		float camVelocity;
		
		int screenW;
		int screenH;
		object sprayHose;
		
		public void Start ()
		{
				screenW = Screen.width;
				screenH = Screen.height;
		
		}
		/// <summary>
		/// Pushes any rigidbody the spray hits away from the emitter in x and y only, plus a z
		/// torque from the player's x.
		/// </summary>
		void OnParticleCollision (GameObject other)
		{
				//add force when particles hit object
				Rigidbody body = other.rigidbody;
				if (body) {
						//get direction of the collision
						Vector3 dir = other.transform.position - transform.position;
						dir = dir.normalized;
						body.AddForce (new Vector3 (dir.x * collisionForce.x, dir.y * collisionForce.y, 0));
						//add 2d angular forces
						body.AddTorque (0, 0, (playerPos.position.x / 2));
				}
		}	
		
		void Update ()
		{
				//must be called in update for liquid simulation
				TouchControl (objectToControl);
				ParticleVelocityAim ();
				// sprayHose holds a boxed bool, from the mouse or from the Jump axis; only a boxed
				// true counts as spraying later.
				if (keyboardOn == false)
						sprayHose = Input.GetMouseButton (0);

				else if (keyboardOn)
						sprayHose = Input.GetAxis ("Jump") > 0;
		
		}
		
		
		
		public void TouchControl (GameObject objectToControl)
		{
				Vector3 mousePos = Input.mousePosition;
				Ray ray = Camera.main.ScreenPointToRay (mousePos);
				
				//screen to world
				Vector3 pos = new Vector3 (mousePos.x, mousePos.y, 0f);
				Vector3 targetPos = Camera.main.ScreenToWorldPoint (pos);
				//screen point to viewport point
				Vector2 CntrlInput = new Vector2 (((mousePos.x / screenW) * 100), ((mousePos.y / screenH) * 100));
		
				//limit the input of where user can touch
				if (CntrlInput.y > 100) {
						CntrlInput.y = 100;
				} else if (CntrlInput.y < 0) {
						CntrlInput.y = 0;
				
				}
		
				// Then clamp to inputLimit, so with the default 15..50 the top half of the screen
				// gives full power.
				if (CntrlInput.y > inputLimit.y) {
						CntrlInput.y = inputLimit.y;
				} else if (CntrlInput.y < inputLimit.x) {
						CntrlInput.y = inputLimit.x;
				
				}
	
				// Default 0.35 turns percent 50 into 17.5 upward velocity before the camera term.
				float powX = CntrlInput.y * powerMultiplyer;
				// Starts a new sampling coroutine each frame; camVelocity holds the result from
				// about 0.1 s earlier.
				StartCoroutine (curVelocity (0.1f));
				powX -= camVelocity / 1.2f;
		
				if (playerPos != null)
						if (playerPos.position.y < 10) {
								powX = (playerPos.position.y * 2);
						}
		
				hose.transform.position = new Vector3 (lookAt.transform.position.x / 1.5f, hose.transform.position.y, hose.transform.position.z);
		
				// A hose pitch past 300 degrees counts as overturned and ends the run.
				if (hose.transform.localEulerAngles.x < 300) {
						hose.transform.LookAt (lookAt.transform.position, new Vector3 (0, 0, -1));
				} else if (hose.transform.localEulerAngles.x > 300) {
						GameOverScript.gameOver = true;
						// Score is saved before the level reloads, since the reload ends this
						// scene.
						PlayerPrefs.SetInt ("TopScore", PlayerScript.globalTopScore);
						PlayerPrefs.Save ();
						Destroy (gameObject);
						Application.LoadLevel ("Level");
						//reset player armor calls
						BallArmor.playOnce = false;
						GoldBallArmor.playOnce = false;
				}
		
				// Hose x sets the rig bend, e.g. x -2 gives bendHose 10.
				HoseRig.bendHose = (int)(-hose.transform.position.x * 5);
		
				//setting location and curve of water particles
				targetPos = new Vector3 (targetPos.x, objectToControl.transform.position.y, 0);
				// While a menu is on, neither branch runs, so emission and audio keep their last
				// state.
				if (true.Equals (sprayHose) && RenderCamera.menuOn == false) {
						objectToControl.particleEmitter.emit = true;
			
				    objectToControl.particleEmitter.localVelocity = new Vector3 (objectToControl.particleEmitter.localVelocity.x, 
				                                                                  powX, 
				                                                                  objectToControl.particleEmitter.localVelocity.z);//curve with mouse up and veloctiy

						waterAudio.enabled = true;
						waterAudioSecondary.enabled = true;
			
				} else if (RenderCamera.menuOn == false){
				        objectToControl.particleEmitter.emit = false;
						waterAudio.enabled = false;
						waterAudioSecondary.enabled = false;
				}
		
		}
		
		//min particle size
		public void MinParticleSize ()
		{
				// Reads a copy of the particles; changes take effect only on the write back below.
				Particle[] particlesE = particleEmitter.particles;
		
				for (int i = 0; i < particlesE.Length; i ++) {
			
						if (particlesE [i].size < 0.25f) {
								particlesE [i].size = 0.25f;
			
						}
						
				}
		
				particleEmitter.particles = particlesE;
	
		}
		
		//particles roate based on there velcoity
		public void ParticleVelocityAim ()
		{
				Particle[] particlesE = particleEmitter.particles;
		
				for (int i = 0; i < particlesE.Length; i ++) {
			
						// Rising particles face up, falling ones are turned 180 degrees.
						if (particlesE [i].velocity.y > 0) {
				
								particlesE [i].rotation = 0;
				
						} else {
				
								particlesE [i].rotation = 180;
						}
						
				}
		
				particleEmitter.particles = particlesE;
	
		}
		
		
		
		//get current velocity of the camera
		public IEnumerator curVelocity (float waitTime)
		{
				float previous = new float();
				float current = new float();
				float velocity = new float();

			
				previous = camPos.position.y;
			
				yield return new WaitForSeconds (waitTime);

				current = camPos.position.y;
			
				velocity = current - previous;

				// A zero change becomes a tiny value so the zero threshold below decides the
				// result.
				if (velocity == 0)
						velocity = 0.000001f;

				velocity /= waitTime;
				//to small to read look past decimal places to make sure it is at 0 not below
				if (velocity < 0.0001f && velocity > -0.0001f)
						velocity = 0;

				camVelocity = velocity;
			
		}
}
