// Stand-in for Unity's art assets and built-in components (Sprite, AudioClip, SpriteRenderer, Camera, Canvas, Animator, AudioSource...): state only, no drawing or sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Sprite : Object { }
	public class RuntimeAnimatorController : Object { }

	public class AudioClip : Object {
		/// <summary>Seconds (placeholders last one second).</summary>
		public float length = 1f;
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
	}

	public class Mesh : Object {
		public Bounds bounds;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Color color = Color.white;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Vector2 size = Vector2.one;
		/// <summary>The world box of the sprite: its size scaled, around the position.</summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
	}

	public sealed class Camera : Behaviour {
		/// <summary>The first enabled camera tagged "MainCamera" in the running scene.</summary>
		public static Camera main => Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Camera>()).FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
		public float orthographicSize = 5f;
		float Aspect => Screen.height == 0 ? 1 : (float)Screen.width / Screen.height;
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var pos = transform.position;
			return new Vector3(pos.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Aspect,
				pos.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour {
		public RenderMode renderMode;
		public Camera worldCamera;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public float planeDistance = 100f;
	}

	public sealed class Light : Behaviour {
		public float intensity = 1f;
	}

	public sealed class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Collider2D : Behaviour { }
	public sealed class PolygonCollider2D : Collider2D {
		public Vector2[] points = new Vector2[0];
	}

	/// <summary>Keeps the parameters that were set; no animation runs.</summary>
	public sealed class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		[NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetTrigger(string name) { triggers.Add(name); LastTrigger = name; }
		/// <summary>Stand-in only: the trigger set last (the state the animator goes to).</summary>
		[field: NonSerialized] public string LastTrigger { get; private set; }
		public void ResetTrigger(string name) => triggers.Remove(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	/// <summary>Plays nothing; its time runs while it plays and wraps (or stops) at the clip's end.</summary>
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] float position;
		[field: NonSerialized] public bool isPlaying { get; private set; }
		public float time { get => position; set => position = value; }

		public void Play() {
			position = 0;
			isPlaying = true;
			if (!Engine.playingSources.Contains(this)) Engine.playingSources.Add(this);
		}
		public void Pause() {
			isPlaying = false;
			Engine.playingSources.Remove(this);
		}
		public void Stop() {
			Pause();
			position = 0;
		}

		internal void Advance(float dt) {
			if (destroyed || !isActiveAndEnabled || clip == null) return;
			position += dt;
			if (position < clip.length) return;
			if (loop) position %= Math.Max(clip.length, 1e-3f);
			else Stop();
		}
	}

	public static class RectTransformUtility {
		/// <summary>The point under the screen point on the rectangle's plane (plain orthographic math).</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
			worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			worldPoint.z = rect.position.z;
			return true;
		}
	}
}
