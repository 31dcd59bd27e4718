// Stand-in for Unity (UnityEngine), not Unity itself: the components that the game's scripts use
// (Renderer, Collider, Rigidbody, Camera, AudioSource, TextMesh), Material and Collision. Nothing is drawn or heard.
namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;

		public Bounds bounds
		{
			get { return transform.worldBox(); }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get { return transform.worldBox(); }
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionZ = 8
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class Collision
	{
		internal Collision(Collider collider)
		{
			this.collider = collider;
		}

		public Collider collider { get; private set; }
	}

	// An orthographic camera looking along its forward axis.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		// Pixels from the bottom left of the screen.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v3 = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((v3.x / (orthographicSize * aspect) + 1) * Screen.width / 2, (v3.y / orthographicSize + 1) * Screen.height / 2, v3.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;

		/// <summary>
		/// isPlaying stays true here until Stop is called; in Unity it turns false once a clip that
		/// does not loop has ended.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
