using System;
using System.Linq;

public static class ArrayExtension {
	// Same length and equal elements in order (no null checks).
	public static bool CompereUnsafe<T>(T[] a, T[] b) {
		if (a.Length != b.Length)
			return false;
		for (int i = 0; i < a.Length; i++)
			if (!Equals(a[i], b[i]))
				return false;
		return true;
	}

	// Moves every element one place forward; the last one comes first.
	public static void ShiftContent<T>(this T[] array) {
		if (array.Length < 2)
			return;
		var last = array[array.Length - 1];
		for (int i = array.Length - 1; i > 0; i--)
			array[i] = array[i - 1];
		array[0] = last;
	}

	public static bool Contains<T>(this T[] array, T value) {
		return Array.IndexOf(array, value) >= 0;
	}

	public static string Stringify<T>(this T[] array) {
		return "[" + string.Join(", ", array.Select(e => e?.ToString())) + "]";
	}
}
