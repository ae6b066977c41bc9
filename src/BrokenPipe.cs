using UnityEngine;

[System.Serializable]
public class BrokenPipe : MonoBehaviour {
	public float collisionDownForce = 7;
	public Transform pipeRig;
	
	void Update () {
		//flip particle emitter up
		if(pipeRig.lossyScale.x > 0){	
			// Emitter orientation depends on whether the pipe rig has been mirrored in x.
			this.transform.eulerAngles = new Vector3(358.7f, 4.3f, 248.6f);
		}else{
			this.transform.eulerAngles = new Vector3(363.7f, -2.6f, 107.8f);
		}
	
		
	}
	
	void  OnParticleCollision(GameObject  other ){
		//add force when particles hit object
		Rigidbody body = other.rigidbody;
		if (body){
			float collisionDownForceNegitive = -collisionDownForce;
			// Pushes the hit body straight down, against the player's spray.
			body.AddForce(new Vector2(0, collisionDownForceNegitive)); //player gets pushed down on hit
		}
	}
}
