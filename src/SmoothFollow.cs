/*
 * Moves a chase camera behind the chosen car each late frame, easing its yaw and height toward the
 * car's. Start finds the car named "player" plus mainmenu.selectedCar and sets distance and
 * height. LateUpdate stops whenever there is no target or the static flags on controls say the
 * game is stopped or paused.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	
	public static Transform target;
	public Camera camMain;
	
	public float distance = 0.2f;
	public float height = 0.08f;
	
	public float heightDamping = 70.0f;
	public float rotationDamping = 10.0f;
	
	/// <summary>
	/// This field shadows the inherited transform property. Start fills it, so LateUpdate works
	/// through this cached reference.
	/// </summary>
	private Transform transform;
	public int carNo = 5;
	
	void Start ()
	{
		transform = gameObject.transform;
		target = GameObject.Find ("player" + mainmenu.selectedCar).transform;
		// Cases 0 to 4 all set distance 10 and height 5. Any other saved car index keeps the
		// values the component already had (0.2 and 0.08 by default).
		switch (PlayerPrefs.GetInt("selectedcar"))
				{
					case(0):
					distance=10.0f;
					height = 5.0f;
					break;
					
					case(1):
					distance=10.0f;
					height = 5.0f;
					break;
					
					case(2):
					distance=10.0f;
					height = 5.0f;
					break;
					
					case(3):
					distance=10.0f;
					height = 5.0f;
					break;
					
					case(4):
					distance=10.0f;
					height = 5.0f;
					break;
				}
	}
			
void LateUpdate ()
	{
        if(!target) return;
		if(controls.isGameStopped || controls.isPaused)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// The lerp factor is the damping times the frame time. With rotationDamping 10 at 0.016 s,
		// the yaw closes 16% of the remaining gap by the shortest way around 360. For height, 70 ×
		// 0.016 = 1.12, and Mathf.Lerp clamps this to 1, so the height snaps to target.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		
		transform.position = target.position;
		// Steps back by distance units from the car, along the smoothed yaw, so the camera sits
		// behind the car's heading.
		transform.position -= currentRotation * Vector3.forward * distance;
			
		Vector3 v = transform.position;
		v.y = currentHeight;
		transform.position = v;
		transform.LookAt (target);
		
		// Replaces the rotation set by LookAt with a fixed 23 degree pitch and the smoothed yaw,
		// with no roll.
		transform.localRotation = Quaternion.Euler (23, currentRotationAngle, 0);
	}
			
}
