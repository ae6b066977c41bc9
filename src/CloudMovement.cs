/*
 * Each frame, adds sin(time × movementSpeed) × movementAmmount to x and the matching cosine to y.
 * The offsets build on the current position rather than a fixed centre.
 */
using UnityEngine;

[System.Serializable]
public class CloudMovement : MonoBehaviour
{
    public float movementSpeed = 5;
    public float movementAmmount = 5;
	
    public void Update()
    {
	float xPos = transform.position.x + Mathf.Sin(Time.time * movementSpeed) * movementAmmount;
	Vector3 pos = transform.position;
	pos.x = xPos;
	transform.position = pos;
	
	float yPos = transform.position.y + Mathf.Cos(Time.time * movementSpeed) * movementAmmount;
	pos = transform.position;
	pos.y = yPos;
	transform.position = pos;
    }
}
