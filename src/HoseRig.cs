/*
 * Bends a hose rig from the static bendHose value, which ParticleScript sets from the hose's x
 * position: both children tilt on z by bendHose / 1.5, and the rig turns on y by bendHose / 1.1,
 * clamped to within 10 degrees either side.
 */
using UnityEngine;

[System.Serializable]
public class HoseRig : MonoBehaviour
{
		public static int bendHose;
		
		public GameObject child1;
		public GameObject child2;
		
		void Update ()
		{
				float x = bendHose / 1.5f;
				child1.transform.localEulerAngles = new Vector3 (child1.transform.localEulerAngles.x, child1.transform.localEulerAngles.y, x);
				
				x = bendHose / 1.5f;
				child2.transform.localEulerAngles = new Vector3 (child2.transform.localEulerAngles.x, child2.transform.localEulerAngles.y, x);
				
				//input as parent transform rotation will mess with rotations
				transform.rotation = Quaternion.identity;
				
				// bendHose 22 gives y 20, capped to 10 below; -22 gives -20, which reads back as
				// 340 and is raised to 350.
				float y = (bendHose / 1.1f);
				transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, y, transform.localEulerAngles.z);
				
				//bending from top
				if (transform.localEulerAngles.y > 10 && transform.localEulerAngles.y < 170) {
					int newY = 10;
					transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, newY, transform.localEulerAngles.z);
				}
				//bending from bottom
				if (transform.localEulerAngles.y < 350 && transform.localEulerAngles.y > 190) {
					int newY = 350;
					transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, newY, transform.localEulerAngles.z);
				}
		}
}
