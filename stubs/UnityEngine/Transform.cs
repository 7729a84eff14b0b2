// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy, sibling order, local and world position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal void MoveTo(Transform other) {
			other.localPos = localPos; other.localRot = localRot; other.localScl = localScl;
			other.parentTransform = parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
			other.children.AddRange(children);
			foreach (var c in children) c.parentTransform = other;
			children.Clear();
		}

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			if (ReferenceEquals(newParent, parentTransform)) return;
			for (var t = newParent; t != null; t = t.parentTransform)
				if (ReferenceEquals(t, this)) throw new InvalidOperationException("Cannot parent a transform to its own child");
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.objects.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (gameObject.live && !gameObject.destroyed) Engine.objects.Add(gameObject);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				var ps = newParent?.lossyScale ?? Vector3.one;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.Refresh(gameObject);
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		List<Transform> Siblings => parentTransform?.children;
		public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? Engine.RootIndex(gameObject);
		public void SetSiblingIndex(int index) {
			var list = Siblings;
			if (list == null) { Engine.SetRootIndex(gameObject, index); return; }
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);
		public Quaternion rotation {
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 position {
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) {
			var s = lossyScale;
			var local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}
		/// <summary>Rotates about the local axes (Unity's default Space.Self).</summary>
		public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
	}

	public sealed class RectTransform : Transform {
		/// <summary>
		/// These are plain fields that move nothing, unlike Unity, where changing anchors, pivot or
		/// sizeDelta repositions and resizes the rect within its parent.
		/// </summary>
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition {
			get => localPosition;
			// Here this is always the local x and y, while Unity measures it from the anchors'
			// reference point.
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
