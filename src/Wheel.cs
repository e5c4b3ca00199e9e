using UnityEngine;

/// <summary>
/// One of a car's wheels. A driven wheel pushes the car along its own forward direction toward the
/// motor's speed, and the motor feels the opposite push as load.
/// </summary>
public class Wheel : MonoBehaviour
{
	public Car car;
	public bool driven;
	public float speed;
	public float grip = 5.0f;

	void FixedUpdate()
	{
		if (!driven)
		{
			return;
		}
		Rigidbody body = car.GetComponent<Rigidbody>();
		float force = (speed - Vector3.Dot(body.velocity, transform.forward)) * grip * body.mass;
		body.AddForce(transform.forward * force);
		car.AddForceOnMotor(-force * Time.fixedDeltaTime);
	}
}
