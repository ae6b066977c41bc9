/*
 * Recycles a fixed pool of power-up transforms up the level. Each frame it finds the lowest one,
 * and when the player climbs near the next placement height it moves that one there at x -2 or 2.
 * The next height then rises by a random gap of 20 to 90 units, and placement stops once the
 * player is above about y 4990.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerUpsObjectsGenerator : MonoBehaviour
{
	public Transform[] PowerUpsArray;

	public Transform playerPos;

	public int objectGap;

	private float nextObjectPlacementPos;

	private int currentPos;

	private Transform lowestPowerUpObj;

	private int lowestPowerUpVal;

	public PowerUpsObjectsGenerator()
	{
		nextObjectPlacementPos = 30;
		currentPos = 10;
	}

	public virtual void Update()
	{
		objectGap = checked(UnityEngine.Random.Range(2, 10) * 10);
		int num = 0;
		while (num < PowerUpsArray.Length)
		{
			Transform transform = PowerUpsArray[num];
			Vector3 position = transform.position;
			float y = position.y;
			if (!(y >= lowestPowerUpVal))
			{
				lowestPowerUpVal = checked((int)y);
				lowestPowerUpObj = PowerUpsArray[num];
			}
			num++;
		}
		if (playerPos != null)
		{
			currentPos = checked((int)(playerPos.position.y + 10));
			// Placement fires when the player is less than 10 units below nextObjectPlacementPos:
			// with the next height at 30, any player y from 20 up to just under 30 qualifies.
			if (currentPos <= 5000 && !(currentPos < nextObjectPlacementPos))
			{
				if (!(nextObjectPlacementPos <= playerPos.position.y))
				{
					// Integer Range(0, 2) returns 0 or 1, which maps to x -2 or 2.
					int num2 = UnityEngine.Random.Range(0, 2);
					bool flag = false;
					if (num2 == 0)
					{
						num2 = -2;
					}
					else
					{
						if (num2 == 1)
						{
							num2 = 2;
							flag = true;
						}
					}
					lowestPowerUpObj.transform.position = new Vector3(num2, nextObjectPlacementPos, -0.692785f);
					lowestPowerUpVal = checked((int)lowestPowerUpObj.transform.position.y);
					nextObjectPlacementPos += objectGap;
				}
			}
		}
	}

	public virtual void Main()
	{
		lowestPowerUpObj = PowerUpsArray[0];
	}
}
