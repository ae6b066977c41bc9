/*
 * Each frame, enables the ButtonSelection on the same GameObject when RenderCamera.menuOn is true,
 * and disables it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class Buttons_OnOff : MonoBehaviour
{
    public void Update()
    {
	if(RenderCamera.menuOn == true)
	{
	    ButtonSelection button = (ButtonSelection)GetComponent(typeof(ButtonSelection));
	    button.enabled = true;
	}
	else
	{
	    ButtonSelection button = (ButtonSelection)GetComponent(typeof(ButtonSelection));
	    button.enabled = false;
	}
    }
}
