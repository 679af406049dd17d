// Stands in for the Unity engine's assets and renderers: Texture2D, Sprite, Font, AudioClip, AudioSource,
// SpriteRenderer, Canvas and RectTransformUtility (no drawing, no sound).
using System;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }
	public enum FontStyle { Normal }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public bool LoadImage(byte[] data)
		{
			// Only a PNG is accepted, and only its width and height are read from the header,
			// unlike Unity, which also loads JPG and decodes the pixels.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
		internal static Texture2D FromBytes(byte[] data) { var t = new Texture2D(256, 256); t.LoadImage(data); return t; }
		/// <summary>
		/// Copies nothing here, unlike Unity, which reads pixels from the active render target into
		/// the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
			new Sprite { name = texture?.name ?? "" };
	}

	public sealed class Font : Object
	{
		public Font() { }
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		bool playing;
		float offset, startedAt;
		float Elapsed => offset + (Time.realtimeSinceStartup - startedAt) * Math.Abs(pitch);
		public bool isPlaying => playing && isActiveAndEnabled && clip != null && (loop || Elapsed < clip.length);
		public float time
		{
			get { if (!playing || clip == null || clip.length <= 0) return offset; return loop ? Elapsed % clip.length : Math.Min(Elapsed, clip.length); }
			set { offset = value; startedAt = Time.realtimeSinceStartup; }
		}
		public void Play() { if (!isActiveAndEnabled) return; playing = true; offset = 0; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; offset = 0; }
		/// <summary>
		/// Plays nothing here, unlike Unity, which plays the clip once at the given volume scale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public sealed class Canvas : Behaviour { }

	public static class RectTransformUtility
	{
		// The rect is centred (by pivot) on the element's world position, which is in screen pixels.
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
		{
			Vector2 size = Vector2.Scale(rect.Size(), rect.lossyScale), p = rect.position;
			Vector2 min = p - Vector2.Scale(size, rect.pivot);
			return screenPoint.x >= min.x && screenPoint.x <= min.x + size.x && screenPoint.y >= min.y && screenPoint.y <= min.y + size.y;
		}
	}
}
