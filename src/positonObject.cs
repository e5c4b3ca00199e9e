/*
 * Turns this object each frame about the local axis named in positionAxis ("X", "Y" or "Z", either
 * case), at positionSpeed degrees per second. Despite the field names, it rotates the object and
 * never changes its position.
 */
using UnityEngine;

public class positonObject : MonoBehaviour
{
	
	
	public float positionSpeed;
	public string positionAxis;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if (positionAxis == "X" || positionAxis == "x") {
			 
			// transform.Rotate takes Euler degrees. For example, positionSpeed 90 at 0.02 s turns
			// the object 1.8 degrees about local X.
			transform.Rotate (new Vector3 (positionSpeed, 0, 0) * Time.deltaTime);
			
		} else if (positionAxis == "Y" || positionAxis == "y") {
			transform.Rotate (new Vector3 (0, positionSpeed, 0) * Time.deltaTime);
		} else if (positionAxis == "Z" || positionAxis == "z") {
			transform.Rotate (new Vector3 (0, 0, positionSpeed) * Time.deltaTime);
		}
		
	}
}
