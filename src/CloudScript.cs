/*
 * Keeps the child cloud transforms drifting sideways behind the camera. Start gives each child
 * whose y scale is not 1 a random y scale, and that scale doubles as its drift speed. Update moves
 * the parent with the camera at a parallax rate and slides the clouds right. It lifts clouds that
 * fall below the view and wraps clouds that pass the right edge back to the left.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudScript : MonoBehaviour
{
	public Transform camPos;

	private int topCloud;

	public CloudScript()
	{
	}

	public virtual void Start()
	{
		Component[] componentsInChildren = GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Component component = componentsInChildren[i];
			// Children with a y scale of exactly 1 keep it and never drift; the parent itself is
			// in this list, because GetComponentsInChildren includes it.
			if (!(component.transform.localScale.y == 1))
			{
				float num = UnityEngine.Random.Range(0.1f, 0.5f);
				Vector3 localScale = component.transform.localScale;
				localScale.y = num;
				component.transform.localScale = localScale;
			}
		}
	}

	public virtual void Update()
	{
		float num = camPos.position.y + 10;
		float num2 = camPos.position.y - 20;
		// The parent follows at 1/2.5 of the camera's height, so a camera at y 25 puts the clouds
		// at y 10.
		float num3 = camPos.position.y / 2.5f;
		Vector3 position = base.transform.position;
		position.y = num3;
		base.transform.position = position;
		Component[] componentsInChildren = GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Component component = componentsInChildren[i];
			float y = component.transform.position.y;
			// topCloud only rises; it holds the highest cloud y seen so far, truncated to an int.
			if (!(y <= topCloud))
			{
				topCloud = checked((int)y);
			}
			float y2 = component.transform.localScale.y;
			if (y2 != 1)
			{
				component.transform.Translate(Vector3.right * Time.deltaTime * y2, Space.World);
				if (!(component.transform.position.y >= num2) && !(num <= topCloud))
				{
					float num5 = num + UnityEngine.Random.Range(1, 5);
					Vector3 position2 = component.transform.position;
					position2.y = num5;
					component.transform.position = position2;
				}
			}
			// Past x 5 a cloud wraps to x -7 and shifts vertically by -4 to 3 units, because
			// integer Random.Range excludes its upper bound.
			if (!(component.transform.position.x <= 5))
			{
				Vector3 position3 = component.transform.position;
				position3.x = -7;
				component.transform.position = position3;
				float num9 = component.transform.position.y + UnityEngine.Random.Range(-4, 4);
				Vector3 position4 = component.transform.position;
				position4.y = num9;
				component.transform.position = position4;
			}
		}
	}

	public virtual void Main()
	{
	}
}
