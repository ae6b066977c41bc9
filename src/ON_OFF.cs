/*
 * While the left button is held and the mouse ray hits one of two named buttons, shows that
 * button, hides the other and sets the static switchOn.
 */
using UnityEngine;

[System.Serializable]
public class ON_OFF : MonoBehaviour
{
    public GameObject onButton;
    public GameObject offButton;

    public static bool switchOn = true;
    

    public void Update()
    {
	Vector3 inputScreenPos = Input.mousePosition;
	Ray ray = Camera.main.ScreenPointToRay(inputScreenPos);
	RaycastHit hit = new RaycastHit();
	
	// The check repeats on every held frame. Hits on other colliders leave both renderers and
	// switchOn as they were.
	if (Physics.Raycast(ray, out hit, 100) && Input.GetMouseButton(0))
	{
	    if(hit.collider.name == onButton.name)
	    {
		onButton.renderer.enabled = true;
		offButton.renderer.enabled = false;
		switchOn = true;
	    }
	    else if(hit.collider.name == offButton.name)
	    {
		onButton.renderer.enabled = false;
		offButton.renderer.enabled = true;
		switchOn = false;
	    }
	}
    }
}
