/*
 * Shuffle is a Fisher–Yates pass from the end: index i swaps with a random index from 0 to i, so i
 * = 3 picks one of 0, 1, 2 or 3. ShuffleToNew shuffles a copy and leaves the input as it was.
 */
using System.Collections.Generic;

// Shuffling and random picks over lists; without a System.Random the engine's Random is used.
public static class ListShuffler {
	public static void Shuffle<T>(this List<T> list, System.Random rng) {
		for (int i = list.Count - 1; i > 0; i--)
			Swap(list, i, rng != null ? rng.Next(i + 1) : UnityEngine.Random.Range(0, i + 1));
	}

	public static List<T> ShuffleToNew<T>(List<T> list, System.Random rng) {
		var copy = new List<T>(list);
		copy.Shuffle(rng);
		return copy;
	}

	/// <summary>
	/// Unlike Shuffle, this overload needs a non-null rng.
	/// </summary>
	public static T RandomElement<T>(this List<T> list, System.Random rng) {
		return list[rng.Next(list.Count)];
	}

	public static T RandomElement<T>(this List<T> list) {
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	static void Swap<T>(List<T> list, int a, int b) {
		var tmp = list[a];
		list[a] = list[b];
		list[b] = tmp;
	}
}
