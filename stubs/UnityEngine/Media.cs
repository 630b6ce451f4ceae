// Stand-in of the Unity engine (not rebuilt here): audio, textures, materials, fonts, cameras, renderers and the
// other engine components the scripts touch. Nothing is played or drawn; each keeps what is set on it.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public float length { get; set; }
		public int frequency { get; set; } = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public int priority { get; set; } = 128;
		public float maxDistance { get; set; } = 500f;
		public float dopplerLevel { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even when no clip is set. In Unity it turns false once
		/// a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// Keeps the bytes; a PNG's size is read from its header.
		public bool LoadImage(byte[] data)
		{
			this.data = data;
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return data != null && data.Length > 0;
		}
		/// <summary>
		/// Returns the bytes given to LoadImage unchanged, whatever their format. Unity instead
		/// encodes the texture's pixels as PNG.
		/// </summary>
		public byte[] EncodeToPNG() { return data ?? new byte[0]; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		/// <summary>
		/// Only _Color is kept. Unity stores a color under any property name.
		/// </summary>
		public void SetColor(string name, Color color) { if (name == "_Color") this.color = color; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Font : Object
	{
		public void RequestCharactersInTexture(string characters) { }
	}

	public class TextAsset : Object
	{
		internal string content = "";
		public string text { get { return content; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
		public override string ToString() { return content; }
	}

	public class AnimationCurve { }

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
	}

	public class Camera : Behaviour
	{
		// The enabled camera tagged "MainCamera" (else the first camera).
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in Engine.FindLive(typeof(Camera)))
				{
					var c = (Camera)o;
					if (c.isEnabled && c.CompareTag("MainCamera")) return c;
					if ((object)first == null) first = c;
				}
				return first;
			}
		}
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size { get; set; } = Vector2.one;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}
}
