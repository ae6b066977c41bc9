/*
 * Each frame moves this object onto woodSwing's position and makes each listed collider a trigger
 * while KillerObjectsGeneratorDyn.collidable is false, and solid while it is true.
 */
using UnityEngine;

[System.Serializable]
public class SwingWood : MonoBehaviour {
	
	public Transform woodSwing;
	public Collider[] collideObjects;
	
	void Update () {
		
            this.transform.position = woodSwing.position;
		
		for (int x = 0; x < collideObjects.Length; x++) {
			Collider childCollider = collideObjects[x];
			if(KillerObjectsGeneratorDyn.collidable == false){
				childCollider.collider.isTrigger = true;
			}else if(KillerObjectsGeneratorDyn.collidable){
				childCollider.collider.isTrigger = false;
			}
		}
	}
	
}
