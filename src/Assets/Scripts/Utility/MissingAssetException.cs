/*
 * The exception thrown when a prefab path or a child object is missing.
 */
using System;

public class MissingAssetException : Exception {
	public MissingAssetException(string message) : base(message) {
	}
}
