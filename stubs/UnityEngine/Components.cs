// Stand-in for the Unity engine's built-in components and assets: Camera, AudioSource, AudioClip, Mesh, MeshFilter, Renderer, TextAsset.
using System;

namespace UnityEngine
{
	public class Camera : Component
	{
		float _aspect;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// Until set, the width over height of the camera's part of the screen.
		public float aspect
		{
			get { return _aspect > 0f ? _aspect : Screen.width * rect.width / (Screen.height * rect.height); }
			set { _aspect = value; }
		}
	}

	public class AudioClip : Object
	{
	}

	// Plays nothing; keeps what it was told, and shows the host each sound and music track it plays, with its volume.
	public class AudioSource : Component
	{
		public AudioClip clip;
		float _volume = 1f;
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		public bool isPlaying { get; private set; }

		public float volume
		{
			get { return _volume; }
			set
			{
				bool changed = value != _volume;
				_volume = value;
				if (changed && isPlaying)
					Show("Music", clip, _volume);
			}
		}

		static void Show(string kind, AudioClip played, float at)
		{
			Player.Log.WriteLine(kind + ": " + played.name + " at " + at.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying)
				Show("Music", clip, _volume);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
			Show("Sound", clip, volumeScale);
		}
	}

	public class Mesh : Object
	{
		int vertexCount;

		public Vector3[] vertices { set { vertexCount = value.Length; } }
		public Vector2[] uv { set { } }
		public Color[] colors { set { } }

		// As in Unity, indices past the vertex count are refused.
		public int[] triangles
		{
			set
			{
				if (Array.Exists(value, i => i < 0 || i >= vertexCount))
					Debug.Log("Mesh.triangles: an index is out of bounds");
			}
		}

		public void Clear()
		{
			vertexCount = 0;
		}

		// Bounds only serve culling, which is not done here.
		public void RecalculateBounds()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		public bool castShadows = true;
		public bool receiveShadows = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextAsset : Object
	{
		public string text { get; }
	}
}
