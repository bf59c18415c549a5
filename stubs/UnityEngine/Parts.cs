// Stand-in for the game engine: the physics stand-in (bodies move by their velocity; contacts come
// from the host) and the parts that only hold state (audio, animation, meshes, renderers, art).
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Force, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			// No mass is kept, so Force and Impulse act as if mass were one; Unity divides both by
			// the body's mass.
			bool once = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange;
			velocity += once ? force : force * Time.fixedDeltaTime;
		}

		// The scenes' bodies are not turned, so their own axes are the world's.
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			AddForce(force, mode);
		}

		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) {
			bool once = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange;
			angularVelocity += once ? new Vector3(x, y, z) : new Vector3(x, y, z) * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;
	}

	public struct ContactPoint {
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision {
		public Collider collider;
		public Transform transform;
		public ContactPoint[] contacts;

		internal Collision(Collider self, Collider other) {
			collider = other;
			transform = other.transform;
			contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } };
		}
	}

	public class FixedJoint : Component {
	}

	public class Animator : Behaviour {
		public string state;
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void Play(string stateName) { state = stateName; }

		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }

		/// <summary>
		/// Plays nothing; Unity makes a temporary audio source at the point and plays the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Mesh : Object {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { positions = new Vector3[count]; }

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Sprite : Object {
	}

	public class Canvas : Behaviour {
	}
}
