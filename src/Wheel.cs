using UnityEngine;

/// <summary>
/// One of a car's wheels, pushing at its own position. Its tyre grips sideways, against the car's
/// velocity at the wheel across the wheel's direction, so steered wheels turn the car. A driven
/// wheel also pushes the car along its own forward direction toward the motor's speed, and the
/// motor feels the opposite push as load.
/// </summary>
public class Wheel : MonoBehaviour
{
	public Car car;
	public bool driven;
	public float speed;
	public float grip = 5.0f;

	void FixedUpdate()
	{
		Rigidbody body = car.GetComponent<Rigidbody>();
		float slide = Vector3.Dot(body.GetPointVelocity(transform.position), transform.right);
		body.AddForceAtPosition(transform.right * (-slide * grip * body.mass), transform.position);
		if (!driven)
		{
			return;
		}
		float force = (speed - Vector3.Dot(body.velocity, transform.forward)) * grip * body.mass;
		body.AddForceAtPosition(transform.forward * force, transform.position);
		car.AddForceOnMotor(-force * Time.fixedDeltaTime);
	}
}
