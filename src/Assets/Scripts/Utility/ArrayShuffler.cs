// Shuffling and random picks over arrays, on the engine's Random.
public static class ArrayShuffler {
	public static void Shuffle<T>(T[] array) {
		for (int i = array.Length - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			var tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
	}

	public static T RandomElement<T>(this T[] array) {
		return array[UnityEngine.Random.Range(0, array.Length)];
	}
}
