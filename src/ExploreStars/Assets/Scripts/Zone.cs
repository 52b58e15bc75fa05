/*
 * A serializable wrapper holding an integer array named frames.
 */
using UnityEngine;

[System.Serializable]
public class Zone {

	public int[] frames;
}
