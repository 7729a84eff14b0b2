// Plays the player's input and eyes: finds objects by name, sends them Unity's UI events, prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rendania.Example {
	public static class Commands {
		/// <summary>Game time that passes after an input, so that what it starts takes place.</summary>
		public static float AfterInput = 0.5f;

		/// <summary>Runs one command line (click, hold, drag, type, wait, show); what it has to say goes to output.</summary>
		public static void Run(string line, TextWriter output) {
			var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0].StartsWith("#")) return;
			string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException($"{parts[0]}: argument {i} missing");
			float Number(int i) => float.Parse(Arg(i), CultureInfo.InvariantCulture);
			GameObject target;
			switch (parts[0]) {
				case "wait":
					Engine.Run(Number(1));
					return;
				case "show":
					if (parts.Length == 1) foreach (var root in Engine.Roots) Show(root, output);
					else if ((target = Find(Arg(1), output)) != null) Show(target, output);
					return;
				case "click":
					if ((target = Find(Arg(1), output)) == null) return;
					Click(target, output);
					break;
				case "hold":
					if ((target = Find(Arg(1), output)) == null) return;
					if (Covered(target, output)) return;
					var seconds = Number(2);
					var before = new HashSet<GameObject>(Engine.Roots.SelectMany(r => Walk(r, "")).Select(p => p.go));
					Pointer<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e));
					Engine.Run(seconds);
					foreach (var (shown, _) in Engine.Roots.SelectMany(r => Walk(r, "")))
						if (!before.Contains(shown) && (shown.transform.parent == null || before.Contains(shown.transform.parent.gameObject)))
							Show(shown, output);
					Pointer<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e));
					Pointer<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e));
					break;
				case "drag":
					if ((target = Find(Arg(1), output)) == null) return;
					if (Covered(target, output)) return;
					Drag(target, new Vector2(Number(2), Number(3)));
					break;
				case "type":
					if ((target = Find(Arg(1), output)) == null) return;
					var input = target.GetComponentInChildren<TMP_InputField>();
					if (input == null) { output.WriteLine($"{Arg(1)} has no input field"); return; }
					input.text = string.Join(" ", parts.Skip(2));
					input.onEndEdit?.Invoke(input.text);
					break;
				default:
					output.WriteLine($"unknown command: {parts[0]} (click NAME, hold NAME SECONDS, drag NAME DX DY, type NAME TEXT, wait SECONDS, show [NAME])");
					return;
			}
			Engine.Run(AfterInput);
		}

		/// <summary>The active object with that name or path (its path's end); the last one drawn when several match,
		/// the N-th one drawn for NAME#N (as show numbers them).</summary>
		public static GameObject Find(string name, TextWriter output = null) {
			var nth = System.Text.RegularExpressions.Regex.Match(name, @"^(.+)#(\d+)$");
			var path = nth.Success ? nth.Groups[1].Value : name;
			var found = Engine.Roots.SelectMany(r => Walk(r, r.name))
				.Where(p => p.path == path || p.path.EndsWith("/" + path)).Select(p => p.go).ToList();
			if (nth.Success) found = found.Skip(int.Parse(nth.Groups[2].Value) - 1).Take(1).ToList();
			if (found.Count == 0) output?.WriteLine($"no active object named {name}");
			return found.LastOrDefault();
		}

		static IEnumerable<(GameObject go, string path)> Walk(GameObject go, string path) {
			if (!go.activeInHierarchy) yield break;
			yield return (go, path);
			foreach (Transform child in go.transform)
				foreach (var p in Walk(child.gameObject, path + "/" + child.name)) yield return p;
		}

		/// <summary>What a raycast meets first: the popup drawn last (its screen-wide background) covers everything outside it;
		/// an active input blocker (a screen-wide UI image) covers the map's objects.</summary>
		static bool Covered(GameObject target, TextWriter output) {
			var root = target.transform;
			while (root.parent != null) root = root.parent;
			var popup = Engine.Roots.LastOrDefault(r => r.activeInHierarchy && r.GetComponent<Popup>() != null);
			if (popup != null && root != popup.transform) {
				output.WriteLine($"{target.name} is covered by {popup.name}");
				return true;
			}
			for (var t = target.transform; t != null; t = t.parent)
				if (t.GetComponent<Canvas>() != null) return false;
			var cover = Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Rendania.View.InputBlocker>())
				.Select(b => b.blocker).FirstOrDefault(b => b != null && b.activeInHierarchy);
			if (cover != null) output.WriteLine($"{target.name} is covered by {cover.transform.parent.name}");
			return cover != null;
		}

		static void Click(GameObject target, TextWriter output) {
			if (Covered(target, output)) return;
			var selectable = target.GetComponent<Selectable>();
			if (selectable != null && !selectable.IsInteractable()) { output.WriteLine($"{target.name} is not interactable"); return; }
			if (selectable is IPointerClickHandler clickable) { clickable.OnPointerClick(Event(target)); return; }
			if (Handlers<IPointerDownHandler>(target).Concat<object>(Handlers<IPointerClickHandler>(target)).Any() == false) {
				output.WriteLine($"{target.name} takes no clicks");
				return;
			}
			Pointer<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e));
			Pointer<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e));
			Pointer<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e));
		}

		static void Drag(GameObject target, Vector2 delta) {
			const int steps = 10;
			Pointer<IBeginDragHandler>(target, (h, e) => h.OnBeginDrag(e));
			for (int i = 0; i < steps; i++) {
				Pointer<IDragHandler>(target, (h, e) => { e.delta = delta / steps; h.OnDrag(e); });
				Engine.Frame();
			}
			Pointer<IEndDragHandler>(target, (h, e) => h.OnEndDrag(e));
		}

		static void Pointer<T>(GameObject target, Action<T, PointerEventData> send) where T : class {
			foreach (var h in Handlers<T>(target)) send(h, Event(((Component)(object)h).gameObject));
		}

		/// <summary>The object's enabled handlers of that kind; with none there, those of the first object under it that
		/// has some (the collider a raycast would hit), else of the first one above it (Unity's bubbling).</summary>
		static List<T> Handlers<T>(GameObject target) where T : class {
			IEnumerable<GameObject> candidates = new[] { target }
				.Concat(Walk(target, "").Skip(1).Select(p => p.go));
			for (var t = target.transform.parent; t != null; t = t.parent) candidates = candidates.Append(t.gameObject);
			foreach (var go in candidates) {
				var list = go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
				if (list.Count > 0) return list;
			}
			return new List<T>();
		}

		static PointerEventData Event(GameObject target) =>
			new PointerEventData(EventSystem.current) { position = Input.mousePosition, pointerPress = target, pointerEnter = target };

		/// <summary>The active objects under go as an indented tree: texts, sprites, colours, buttons, toggles, inputs,
		/// animators (the trigger they got last), sounds playing, lights, particles, cameras. An object with nothing to show and nothing shown under it is left out.</summary>
		public static void Show(GameObject go, TextWriter output) {
			var text = new StringBuilder();
			Describe(go, 0, text);
			output.Write(text);
		}

		static bool Describe(GameObject go, int depth, StringBuilder text) {
			if (!go.activeInHierarchy) return false;
			var line = new StringBuilder(new string(' ', depth * 2) + go.name + Nth(go));
			int length = line.Length;
			foreach (var c in go.GetComponents<Component>()) {
				switch (c) {
					case TMP_InputField i: line.Append($"  input \"{i.text}\""); break;
					case TMP_Text t when t.enabled && !string.IsNullOrEmpty(t.text): line.Append($"  \"{t.text}\""); Colour(t.color, line); break;
					case Image i when i.enabled && i.sprite != null: line.Append($"  sprite {i.sprite.name}"); Colour(i.color, line); Scale(i.transform, line); break;
					case SpriteRenderer s when s.enabled && s.sprite != null: line.Append($"  sprite {s.sprite.name}"); Colour(s.color, line); break;
					case Button b: line.Append(b.interactable ? "  [button]" : "  [button, not interactable]"); break;
					case Toggle t: line.Append(t.isOn ? "  [toggle on]" : "  [toggle off]"); break;
					case AudioSource a when a.isPlaying && a.clip != null: line.Append(FormattableString.Invariant($"  playing {a.clip.name} volume {a.volume:0.##}")); break;
					case Light l when l.enabled: line.Append(FormattableString.Invariant($"  light {l.intensity:0.##}")); break;
					case ParticleSystem p when p.isPlaying: line.Append("  [particles playing]"); break;
					case Camera cam: line.Append(FormattableString.Invariant($"  camera at ({cam.transform.position.x:0.##}, {cam.transform.position.y:0.##}) size {cam.orthographicSize:0.##}")); break;
				}
			}
			if (go.GetComponent<Animator>() is Animator animator && animator.enabled && animator.LastTrigger != null)
				line.Append($"  animator {animator.LastTrigger}");
			int at = text.Length;
			text.AppendLine(line.ToString());
			bool shown = line.Length > length;
			foreach (Transform child in go.transform) shown |= Describe(child.gameObject, depth + 1, text);
			if (!shown) text.Length = at;
			return shown;
		}

		/// <summary>"#N" after a name its siblings share: the N-th active object of that name in drawing order (click NAME#N).</summary>
		static string Nth(GameObject go) {
			var parent = go.transform.parent;
			if (parent == null || parent.Cast<Transform>().Count(t => t.gameObject.activeInHierarchy && t.name == go.name) < 2) return "";
			return "#" + (Engine.Roots.SelectMany(r => Walk(r, "")).Select(p => p.go).Where(g => g.name == go.name).ToList().IndexOf(go) + 1);
		}

		/// <summary>A UI image stretched along x (a bar's fill).</summary>
		static void Scale(Transform t, StringBuilder line) {
			if (t.localScale.x != 1) line.Append(FormattableString.Invariant($" scale {t.localScale.x:0.###}"));
		}

		static void Colour(Color c, StringBuilder line) {
			if (c.r < 1 || c.g < 1 || c.b < 1 || c.a < 1)
				line.Append($" #{(int)(c.r * 255):X2}{(int)(c.g * 255):X2}{(int)(c.b * 255):X2}{(c.a < 1 ? ((int)(c.a * 255)).ToString("X2") : "")}");
		}
	}
}
