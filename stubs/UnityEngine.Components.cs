// Stand-in for the Unity engine (not Unity's code): the built-in components the scripts use.
// Nothing is drawn or heard; each keeps the state the scripts set and read.
using System;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);

		public Material(string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>
	/// No gravity and no contacts. The forces added in a physics step are applied together at its
	/// end; a push off the centre of mass also turns the body (inertia: the mass at 1 m).
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public bool freezeRotation;
		Vector3 force, torque;

		Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

		public void AddForce(Vector3 force)
		{
			this.force += force;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			this.force += force;
			torque += Vector3.Cross(position - worldCenterOfMass, force);
		}

		public Vector3 GetPointVelocity(Vector3 point)
		{
			return velocity + Vector3.Cross(angularVelocity, point - worldCenterOfMass);
		}

		/// <summary>Applies the step's forces, then moves and turns the object.</summary>
		internal void Step(float deltaTime)
		{
			velocity += force / mass * deltaTime;
			if (!freezeRotation)
				angularVelocity += torque / mass * deltaTime;
			force = torque = Vector3.zero;
			transform.position += velocity * deltaTime;
			float angle = angularVelocity.magnitude * deltaTime * Mathf.Rad2Deg;
			Vector3 axis = angularVelocity.normalized;
			transform.rotation = Quaternion.Axis(angle, axis.x, axis.y, axis.z) * transform.rotation;
		}
	}

	/// <summary>Game Center is not here: sign-in through it always fails.</summary>
	public static class Social
	{
		public static ILocalUser localUser = new NoLocalUser();

		class NoLocalUser : ILocalUser
		{
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
			public bool underage { get { return false; } }

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}
}
