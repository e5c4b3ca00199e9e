using UnityEngine;

/// <summary>
/// The on-screen steering wheel. While held, the pointer's horizontal travel turns it; wheelAngle is
/// in degrees, positive turned left, and Car reads it. Released, it returns to 0.
/// </summary>
public class SteeringControl : MonoBehaviour
{
	public float wheelAngle;
	public float maxWheelAngle = 400.0f;

	private bool isHeld;
	private float lastPointerX;

	void Start()
	{
		ObserverCollider oc = GetComponent<ObserverCollider>();
		oc.TouchDown += new ObserverColliderTouchEventHandler(wheelDown);
		oc.TouchUp += new ObserverColliderTouchEventHandler(wheelUp);
	}

	void Update()
	{
		if (isHeld)
		{
			// Moving the pointer to the left turns the wheel to the left.
			wheelAngle = Mathf.Clamp(wheelAngle + lastPointerX - Input.mousePosition.x, -maxWheelAngle, maxWheelAngle);
			lastPointerX = Input.mousePosition.x;
		}
		transform.localRotation = Quaternion.Euler(0, 0, wheelAngle);
	}

	public void wheelDown(ObserverTouch source)
	{
		isHeld = true;
		lastPointerX = Input.mousePosition.x;
	}

	public void wheelUp(ObserverTouch source)
	{
		isHeld = false;
		wheelAngle = 0;
	}
}
