using System;
using UnityEngine;

public class MyUtil {

	/// <summary>
	/// On points sorted by x, the index in start..end (end not included) of the last one at or
	/// below x: -1 before the first, the last index past the last.
	/// </summary>
	public static int FindMid(float x, Vector3[] points, int start, int end){
		return findMid (x, i => points [i].x, start, end);
	}

	public static int FindMid(float x, Vector2[] points, int count){
		return findMid (x, i => points [i].x, 0, count);
	}

	public static int FindMid(float value, float[] values, int count){
		return findMid (value, i => values [i], 0, count);
	}

	private static int findMid(float value, Func<int, float> key, int start, int end){
		if (end <= start || value < key (start))
			return -1;
		int low = start;
		int high = end - 1;
		while (low < high) {
			int mid = (low + high + 1) / 2;
			if (key (mid) <= value)
				low = mid;
			else
				high = mid - 1;
		}
		return low;
	}
}
