// Stand-in for the game engine's graphics, animation and sound: nothing is drawn or heard. Renderers
// and the camera decide visibility, GUI.DrawTexture calls are kept for the frame, the Animator keeps
// its parameters and an AudioSource records what it plays, so the host can print both.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot is ignored, and the bounds are the rect's size in pixels. Unity divides
			// that size by pixels per unit, which is 100 by default.
			return new Sprite { name = texture.name, bounds = new Bounds(Vector3.zero, new Vector3(rect.width, rect.height)) };
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public int sortingLayerID;
		public int sortingOrder;

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { name = material.name, mainTextureOffset = material.mainTextureOffset };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in StandIn.Live())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		public int pixelHeight { get { return Screen.height; } }

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (point.x - Screen.width / 2f) * UnitsPerPixel, c.y + (point.y - Screen.height / 2f) * UnitsPerPixel, point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3((point.x - c.x) / UnitsPerPixel + Screen.width / 2f, (point.y - c.y) / UnitsPerPixel + Screen.height / 2f, point.z - c.z);
		}

		internal bool Sees(Vector3 point)
		{
			Vector3 screen = WorldToScreenPoint(point);
			return new Rect(0, 0, Screen.width, Screen.height).Contains(screen);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1920 by 1080 here, unlike Unity, which reports the real window.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image)
		{
			StandIn.Drawn.Add(image.name + " " + position.x + "," + position.y + " " + position.width + "x" + position.height);
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Stays true until Stop is called, since nothing here ends the clip. In Unity it is
		/// read-only and turns false when the clip ends.
		/// </summary>
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			StandIn.Played.Add("music " + (clip == null ? "none" : clip.name));
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip sound)
		{
			StandIn.Played.Add("sound " + sound.name);
		}
	}
}
