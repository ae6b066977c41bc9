using UnityEngine;

[System.Serializable]
public class PaddlePool : MonoBehaviour {
    public float collisionDownForce = 4;

	void OnParticleCollision(GameObject other){
		//add force when particles hit object
		Rigidbody body = other.rigidbody;
		if (body){
            float collisionDownForceNegitive = -collisionDownForce;
			// Same downward push as BrokenPipe, with a weaker default of 4.
			body.AddForce(new Vector2(0, collisionDownForceNegitive)); //player gets pushed down on hit

			}
	}
	
}
