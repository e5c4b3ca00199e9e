/*
 * Turns this object each late frame to face the selected car, found once in Start by the name
 * "player" plus mainmenu.selectedCar. The turn is eased with Slerp, and a Rigidbody, if present,
 * has its rotation frozen so physics does not fight it.
 */
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	private Transform target;
	
	private float damping = 6.0f;
	private bool smooth = true;
	
	void Start ()
	{
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		
		target = GameObject.Find ("player" + mainmenu.selectedCar).transform;
	}
	
	
	void Update ()
	{
		
		
	}
	
	
	void LateUpdate ()
	{
		if (target) {
			if (smooth) {
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
				// Slerp moves a fraction damping × deltaTime of the way each frame. At 6 × 0.016 s
				// that is about 10% of the remaining angle, so it eases in and does not snap.
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);
			} else {
				// Just lookat
				transform.LookAt (target);
			}
		}
	}
}
