// Stand-in for the Unity engine's built-in components and assets: renderers, materials, particles,
// rigidbodies, colliders, animation, cameras and the pointer raycast. They keep their state and
// draw, play and simulate nothing; a rigidbody's position follows its velocity, nothing more.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] instances;

		/// <summary>Visible while enabled on an active object; nothing is culled.</summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		/// <summary>The renderer's own copies of its materials, made on first use.</summary>
		public Material[] materials
		{
			get
			{
				if(instances == null)
					instances = new Material[] { new Material(Shader.Find("Diffuse")) };
				return instances;
			}
		}

		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float duration = 1;
		double playedAt = double.MinValue;

		public void Play() { playedAt = Engine.time; }

		/// <summary>Stopped until played, and again once its duration has passed.</summary>
		public bool isStopped { get { return Engine.time >= playedAt + duration; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		/// <summary>
		/// Pushes the body away from the explosion, harder the nearer it is, as one physics step of
		/// force would.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if(distance > explosionRadius)
				return;
			float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
			velocity = velocity + away.normalized * (explosionForce * falloff * Engine.frameStep);
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }

	public class Animator : Component
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public sealed class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if(!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach(GameObject go in Engine.objects)
					if(go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}

	public static class Physics
	{
		/// <summary>Hits the collider the host has put under the pointer, if any.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Collider c = Input.pointed;
			if(c == null || !c.gameObject.activeInHierarchy)
				return false;
			hitInfo.collider = c;
			return true;
		}
	}
}
