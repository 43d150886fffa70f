// Stand-in for Unity's camera, physics, audio, animation, particles and bodies: nothing is heard
// or seen, what would be is written to the trace.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main {
			// Takes the first object tagged MainCamera even if it is inactive, or its camera is
			// disabled or missing. Unity returns the first enabled camera with that tag.
			get { return PlayerLoop.objects.Where (o => o.tag == "MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}

		public Ray ViewportPointToRay (Vector3 position)
		{
			float tan = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 local = new Vector3 ((position.x * 2 - 1) * tan * Screen.width / Screen.height, (position.y * 2 - 1) * tan, 1);
			return new Ray (transform.position, transform.rotation * local.normalized);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public SphereCollider collider;
	}

	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// The nearest sphere of a live object that the ray meets in front of its origin.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			// Only sphere colliders are tested, and the distance assumes ray.direction has unit
			// length. Unity tests every collider kind and normalizes the direction itself.
			foreach (SphereCollider sphere in PlayerLoop.objects.Where (o => o.activeSelf).Select (o => o.GetComponent<SphereCollider> ()).Where (s => s)) {
				Vector3 toCentre = sphere.transform.position - ray.origin;
				float along = Vector3.Dot (toCentre, ray.direction);
				float inside = sphere.radius * sphere.radius - Vector3.Dot (toCentre, toCentre) + along * along;
				float distance = along - Mathf.Sqrt (inside);
				if (inside >= 0 && distance >= 0 && distance < nearest) {
					nearest = distance;
					hitInfo.point = ray.origin + ray.direction * distance;
					hitInfo.collider = sphere;
				}
			}
			return hitInfo.collider;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			if (!mute && gameObject.activeSelf)
				PlayClipAtPoint (clip, transform.position);
		}

		public void Stop ()
		{
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			PlayerLoop.Trace ("audio " + clip.name);
		}
	}

	public class AnimationState
	{
		public int layer;
		public float length;
		internal float end;
	}

	// A clip plays for its length from the last Play.
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] { get { return states [name]; } }
		public bool isPlaying { get { return states.Keys.Any (IsPlaying); } }

		public void AddClip (string name, float length)
		{
			states [name] = new AnimationState { length = length };
		}

		public bool IsPlaying (string name)
		{
			return Time.time < states [name].end;
		}

		public void Play (string animation)
		{
			states [animation].end = Time.time + states [animation].length;
			PlayerLoop.Trace (gameObject.name + " plays " + animation);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
			PlayerLoop.Trace (gameObject.name + " particles play");
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class CharacterController : Component
	{
	}
}
