/*
 * Pushes rigidbodies hit by this emitter's particles away from it, scaled per axis by
 * collisionForce, with ButtonSelection.addVelocity added upward, and spins them on z by half the
 * player's x; each frame the emitter's y velocity is swayed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ParticleScriptGUI:MonoBehaviour
{
		public Transform playerPos;
		public Vector2  collisionForce = new Vector2 (5, 5);
		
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
		void OnParticleCollision (GameObject other)
		{
				//add force when particles hit object
				Rigidbody body = other.rigidbody;
				if (body) {
						//get direction of the collision
						Vector3 dir = other.transform.position - transform.position;
						// If the two positions coincide, the normalized direction is zero, leaving
						// only addVelocity in the push.
						dir = dir.normalized;
						//force on player
						body.AddForce (new Vector3 (dir.x * collisionForce.x, dir.y * collisionForce.y + ButtonSelection.addVelocity, 0));
						 
						//add 2d angular forces
						body.AddTorque (0, 0, (playerPos.position.x / 2));
				}
		}	
		
		void Update ()
		{
				
				// The sine term adds to last frame's value, so the y velocity drifts in cycles of
				// about 0.9 s (2π/7), by an amount that grows with frame rate.
				float emitY = this.particleEmitter.localVelocity.y + Mathf.Sin (Time.time * 7) * 0.1f;
				this.particleEmitter.localVelocity = new Vector3 (this.particleEmitter.localVelocity.x, emitY, this.particleEmitter.localVelocity.z);

		}
		
		//min particle size
		public void MinParticleSize ()
		{
				Particle[] particlesE = particleEmitter.particles;
		
				for (int i = 0; i < particlesE.Length; i ++) {
			
						if (particlesE [i].size < 0.25f) {
								particlesE [i].size = 0.25f;
			
						}
						
				}
		
				// Particle is a struct, so the raised sizes take effect only once the array is
				// assigned back.
				particleEmitter.particles = particlesE;
	
		}

}
