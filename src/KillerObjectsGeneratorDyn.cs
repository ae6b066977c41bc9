/*
 * Recycles a fixed pool of hazard objects ahead of a player climbing in y. Each frame it picks the
 * pool member lying lowest. Once the player comes within 10 units below the next placement height,
 * it moves that member there on a random left or right side, mirrors it to face that side and
 * shrinks the gap before the next slot. It also applies the shared collidable flag to every pool
 * collider and to twelve fence colliders; ClayPotsCollidable and SwingWood read the same static
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class KillerObjectsGeneratorDyn : MonoBehaviour
{

		public Transform[] thornsArray;
		public Transform playerPos;
		/// <summary>
		/// Vertical distance between successive placements; it shrinks by objectGapRate after each
		/// placement while it is still at least objectGapMin.
		/// </summary>
		public float objectGap = 7;
		public float objectGapMin = 4;
		public float objectGapRate = 0.1f;

		//used for turning on collision with fences
		public GameObject fence1Collider1;
		public GameObject fence1Collider2;
	    public GameObject fence1Collider3;
		public GameObject fence1Collider4;
		
		public GameObject fence2Collider1;
		public GameObject fence2Collider2;
		public GameObject fence2Collider3;
		public GameObject fence2Collider4;
	
		public GameObject fence3Collider1;
		public GameObject fence3Collider2;
		public GameObject fence3Collider3;
		public GameObject fence3Collider4;
	
		//sets the time at which objects will show up
		public int paddlePoolStartScore = 80;
		public int woodSwingStartScore = 50;
		public int brokenPipeStartScore = 120;
		
		/// <summary>
		/// Height of the next slot; it only grows, by objectGap at each placement.
		/// </summary>
		private float nextObjectPlacementPos = 12;
		private int currentPos = 10;
		/// <summary>
		/// Static and shared: false turns the colliders handled here and in other hazard scripts
		/// into triggers, and true makes them solid.
		/// </summary>
		public static bool collidable = true;
		private Transform lowestThornObj;
		/// <summary>
		/// Integer y of the lowest pool object found so far; it persists across frames and starts
		/// at 0.
		/// </summary>
		private int lowestThornVal;
	
		void Main ()
		{
				lowestThornObj = thornsArray [0];
		}
	
		void Update ()
		{
				
				//hold current position
				currentPos = (int)(playerPos.position.y + 10);
				
				// The fence colliders are set once per pool entry, so with an empty pool they keep
				// whatever trigger state they had.
				for (int x = 0; x < thornsArray.Length; x++) {
						Transform thornsTransform = thornsArray [x];
						if (collidable == false) {
								thornsTransform.collider.isTrigger = true;
								fence1Collider1.collider.isTrigger = true;
								fence1Collider2.collider.isTrigger = true;
								fence1Collider3.collider.isTrigger = true;
								fence1Collider4.collider.isTrigger = true;
								fence2Collider1.collider.isTrigger = true;
								fence2Collider2.collider.isTrigger = true;
								fence2Collider3.collider.isTrigger = true;
								fence2Collider4.collider.isTrigger = true;
								fence3Collider1.collider.isTrigger = true;
								fence3Collider2.collider.isTrigger = true;
								fence3Collider3.collider.isTrigger = true;
								fence3Collider4.collider.isTrigger = true;
						} else if (collidable) {
								thornsTransform.collider.isTrigger = false;
								fence1Collider1.collider.isTrigger = false;
								fence1Collider2.collider.isTrigger = false;
								fence1Collider3.collider.isTrigger = false;
								fence1Collider4.collider.isTrigger = false;
								fence2Collider1.collider.isTrigger = false;
								fence2Collider2.collider.isTrigger = false;
								fence2Collider3.collider.isTrigger = false;
								fence2Collider4.collider.isTrigger = false;
								fence3Collider1.collider.isTrigger = false;
								fence3Collider2.collider.isTrigger = false;
								fence3Collider3.collider.isTrigger = false;
								fence3Collider4.collider.isTrigger = false;
					
						}
				}
		
				//move item based on lower one in pool, fixes possiblity of 2 objects running into one another and preventing score
				for (int i = 0; i < thornsArray.Length; i++) {
						Transform thornsTransform = thornsArray [i];
						float thornsPos = thornsTransform.position.y;
			
						// Finds the minimum y across the pool, but because lowestThornVal carries
						// over from earlier frames, an object is chosen only if it lies below that
						// truncated value.
						if (thornsPos < lowestThornVal) {
								lowestThornVal = (int)thornsPos;
								lowestThornObj = thornsArray [i];
						}
				}
				
				
				if (playerPos != null) {
			
						//when there is no more objectsPositions in the pool, move the pool objects down to a new spot 
						//hold current position
						currentPos = (int)(playerPos.position.y + 10);
				
						//while player is at the beginning of the level, spawn these thorns
						if (currentPos <= 50000) {
				
								// Placement fires while the player's y lies in [next - 10, next):
								// with next at 12, y 2.5 gives currentPos 12, and 12 > 2.5, so the
								// object is moved; y 1.9 gives 11 and waits.
								if (currentPos >= nextObjectPlacementPos) {
					
										if (nextObjectPlacementPos > playerPos.position.y) {
						
												// The integer Range excludes its upper bound, so
												// this yields 0 or 1, mapped to x -2 (left) or x 2
												// (right).
												int x_pos = UnityEngine.Random.Range (0, 2);
												bool onRight = false;
						
												if (x_pos == 0) {
							
														x_pos = -2;
						
												} else if (x_pos == 1) {
							
														x_pos = 2;
														onRight = true;
												}
				            
				            // DoubleWoodSwing is centred at x 0; BrokenPipe and the rest take the
				            // random side, each at its own depth.
				            if (lowestThornObj.tag == "DoubleWoodSwing") {
					
							                   lowestThornObj.gameObject.transform.position = new Vector3 (0, nextObjectPlacementPos, -1.5f);
						              }else if (lowestThornObj.tag == "BrokenPipe") {

												lowestThornObj.gameObject.transform.position = new Vector3 (x_pos, nextObjectPlacementPos, -4.807862f);

										   }else {
							
														lowestThornObj.gameObject.transform.position = new Vector3 (x_pos, nextObjectPlacementPos, -0.18f);

										}
						
						
					
												// Most hazards are mirrored through the sign of
												// their x scale, negative on the right and positive
												// on the left; a sign that already matches is left
												// alone.
												if (onRight == true && lowestThornObj.tag != "WoodSwing") {
							
														if (lowestThornObj.transform.localScale.x > 0) {
								
																float scaleing = lowestThornObj.transform.localScale.x * -1;
																lowestThornObj.transform.localScale = new Vector3 (scaleing, 
                                                           lowestThornObj.transform.localScale.y, 
                                                           lowestThornObj.transform.localScale.z); //flips object location
								
														}
							
												}
												if (onRight == false && lowestThornObj.tag != "WoodSwing") {
							
														if (lowestThornObj.transform.localScale.x < 0) {
								
																float scaleing = lowestThornObj.transform.localScale.x * -1;
																lowestThornObj.transform.localScale = new Vector3 (scaleing, 
                                                          lowestThornObj.transform.localScale.y, 
                                                          lowestThornObj.transform.localScale.z);
														}
						
						
												}
												// WoodSwing is mirrored on its z scale instead, with
												// the same sign rule.
												if (onRight == true && lowestThornObj.tag == "WoodSwing") {
							
														if (lowestThornObj.transform.localScale.z > 0) {
								
																float scaleing = lowestThornObj.transform.localScale.z * -1;
																lowestThornObj.transform.localScale = new Vector3 (lowestThornObj.transform.localScale.x, 
                                                           lowestThornObj.transform.localScale.y, 
                                                           scaleing); //flips object location
								
														}
							
												}
												if (onRight == false && lowestThornObj.tag == "WoodSwing") {
							
														if (lowestThornObj.transform.localScale.z < 0) {
								
																float scaleing = lowestThornObj.transform.localScale.z * -1;
																lowestThornObj.transform.localScale = new Vector3 (lowestThornObj.transform.localScale.x, 
                                                          lowestThornObj.transform.localScale.y, 
                                                          scaleing);
														}
						
						
												}
                
                // DoubleWoodSwing is not tagged WoodSwing, so it went through the x flip above;
                // this resets its x scale to 1, dropping any mirror and any other magnitude.
                if (lowestThornObj.tag == "DoubleWoodSwing") {

                      int scaling = 1;
                      lowestThornObj.transform.localScale = new Vector3(scaling, 
                                                          lowestThornObj.transform.localScale.y, 
                                                          lowestThornObj.transform.localScale.z);
                    
                }
                
                //flipping emitter on hazzard bar end
                if (lowestThornObj.tag == "BrokenPipe") {
                    
                // Re-aims the pipe's particle spray for the side it now sits on.
                ParticleFlip(lowestThornObj);
                        
               }
                
                // Records the placed height so the next frame's search only picks objects below
                // it.
                lowestThornVal = (int)lowestThornObj.transform.position.y;
                
                // With the defaults the slots go 12, 19, 25.9, 32.7, as the gap drops 7, 6.9, 6.8.
                nextObjectPlacementPos += objectGap;
                        
            // The check comes before the subtraction, so the gap can end one step under
            // objectGapMin, about 3.9 with the defaults.
            if (objectGap >= objectGapMin) {
							objectGap -= objectGapRate;	
					  }
                    
                }
            }
		}
		}
		}
		
		//spray to left
		public void ParticleFlip(Transform lowestThornObj) {
			
      Transform lowestThornTrans = lowestThornObj;
		
			// Uses the first ParticleEmitter found on the object or its children; if there is
			// none, indexing [0] throws.
			Component[] childObjects = lowestThornTrans.GetComponentsInChildren(typeof(ParticleEmitter));
			Component child = childObjects[0];			
			
			//flip particles up or down
			if (lowestThornTrans.position.x > 0) {
			// On the right (x > 0) the spray gets y velocity -3 and a fixed rotation; on the left
			// it gets 3 and its rotation is untouched; at x 0 nothing changes.
			int parentScale = -3;
				child.particleEmitter.localVelocity = new Vector3(child.particleEmitter.localVelocity.x, parentScale, child.particleEmitter.localVelocity.z);
				child.transform.localEulerAngles = new Vector3(85.45455f, 254.393f, 8.8f);
			} else if (lowestThornTrans.position.x < 0) {
			int parentScale = 3;
				child.particleEmitter.localVelocity = new Vector3(child.particleEmitter.localVelocity.x, parentScale, child.particleEmitter.localVelocity.z);
			}
					
		}

}
