/*
 * Rotates the attached object each frame about the axis chosen by rotaionAxis ("X", "Y" or "Z",
 * case ignored), at rotationSpeed degrees per second. Any other string leaves the object
 * unrotated.
 */
using UnityEngine;

public class RotateObject12 : MonoBehaviour
{
	
	public float rotationSpeed;
	public string rotaionAxis;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if (rotaionAxis == "X" || rotaionAxis == "x") {
			 
			// The Euler step is speed times the frame time. For example, 120 times 0.025 s gives 3
			// degrees about the local X axis this frame.
			transform.Rotate (new Vector3 (rotationSpeed, 0, 0) * Time.deltaTime);
			
		} else if (rotaionAxis == "Y" || rotaionAxis == "y") {
			transform.Rotate (new Vector3 (0, rotationSpeed, 0) * Time.deltaTime);
		} else if (rotaionAxis == "Z" || rotaionAxis == "z") {
			transform.Rotate (new Vector3 (0, 0, rotationSpeed) * Time.deltaTime);
		}
		
	}
}
