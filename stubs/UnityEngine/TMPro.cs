// Stand-in for TextMeshPro (namespace TMPro): texts and input fields as state; a world text's mesh bounds estimated from its length.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro {
	public class TMP_Text : Graphic {
		public string text = "";
		public float fontSize = 36f;
	}

	/// <summary>World-space text.</summary>
	public class TextMeshPro : TMP_Text {
		/// <summary>Its mesh: half an em per character wide, one em high (an em is fontSize / 10 units).</summary>
		public Mesh mesh => new Mesh { bounds = new Bounds(Vector3.zero, new Vector3((text ?? "").Length * fontSize * 0.05f, fontSize * 0.1f, 0)) };
	}

	/// <summary>Canvas text.</summary>
	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : Selectable {
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		[SerializeField] string m_Text = "";
		/// <summary>Setting it raises onValueChanged when it changes.</summary>
		public string text {
			get => m_Text;
			set {
				value ??= "";
				if (m_Text == value) return;
				m_Text = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
