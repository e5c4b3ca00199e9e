// Stand-in for the ObserverCollider library (not its code): a small working replacement with the
// members the scripts call. The host delivers touches to it by object name.
using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch source);

public class ObserverTouch
{
	public Collider TouchCollider;
}

public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	/// <summary>
	/// The hit test: a touch reaches an enabled ObserverCollider on an object named objectName that is
	/// active in the hierarchy and not scaled to nothing. False when there is none.
	/// </summary>
	public static bool Touch(string objectName, bool down)
	{
		foreach (ObserverCollider oc in FindObjectsOfType<ObserverCollider>())
		{
			Vector3 scale = oc.transform.lossyScale;
			if (oc.name != objectName || !oc.enabled || scale.x * scale.y * scale.z == 0)
				continue;
			ObserverColliderTouchEventHandler handler = down ? oc.TouchDown : oc.TouchUp;
			if (handler != null)
				handler(new ObserverTouch { TouchCollider = oc.GetComponent<Collider>() });
			return true;
		}
		return false;
	}
}
