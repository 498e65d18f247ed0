// Stand-in for Unity's built-in components and assets: no rendering, no sound and no physics simulation.
// Bodies move by their velocity each frame; sources remember what they played; the host delivers collisions.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity = velocity + force * (Time.deltaTime / mass);
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	[Serializable]
	public class Material
	{
		public Color color;

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
			{
				color = value;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public Matrix4x4 projectionMatrix;
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake = true;
		double playingUntil;

		// What the source played last, for the host to read.
		public AudioClip lastPlayed { get; private set; }

		public bool isPlaying
		{
			get { return Host.now < playingUntil; }
		}

		void Awake()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
			{
				lastPlayed = clip;
				playingUntil = Host.now + clip.length;
			}
		}

		public void Stop()
		{
			playingUntil = 0;
		}
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
