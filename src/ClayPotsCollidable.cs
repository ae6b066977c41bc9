/*
 * Each frame, walks every Transform under this object, itself included, and makes any attached
 * collider a trigger while KillerObjectsGeneratorDyn.collidable is false and solid while it is
 * true.
 */
using UnityEngine;

[System.Serializable]
public class ClayPotsCollidable : MonoBehaviour {
	
	void Update () {
		Component[] childObjects = GetComponentsInChildren(typeof(Transform));
		for(int i = 0; i < childObjects.Length; i++)
		{
			Component child = childObjects[i];
			if(KillerObjectsGeneratorDyn.collidable == false){
				if(child.gameObject.collider != null){
					child.gameObject.collider.isTrigger = true;
				}
			}else if(KillerObjectsGeneratorDyn.collidable){
				if(child.gameObject.collider != null){
					child.gameObject.collider.isTrigger = false;
				}
			}
		}
	}
	
}
