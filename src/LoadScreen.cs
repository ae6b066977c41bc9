using UnityEngine;

[System.Serializable]
public class LoadScreen : MonoBehaviour {
	

	// Update is called once per frame
	void Update () {
		
		// Loads the scene each frame until the switch happens.
		Application.LoadLevel ("level");
		
	}
}
