/*
 * Shuffle reorders the list in place by Fisher–Yates, drawing each swap index with Unity's integer
 * Random.Range, whose upper bound is exclusive. MoveItemAtIndexToFront shifts the earlier items
 * right by one and puts the chosen item first.
 */
using System.Collections;
using System.Collections.Generic;

public static class IListExtensions 
{
	public static void Shuffle<T>(this IList<T> ts) {
		var count = ts.Count;
		var last = count - 1;
		for (var i = 0; i < last; ++i) {
			var r = UnityEngine.Random.Range(i, count);
			var tmp = ts[i];
			ts[i] = ts[r];
			ts[r] = tmp;
		}
	}

    public static void MoveItemAtIndexToFront<T>(this List<T> list, int index)
    {
        T item = list[index];
        for (int i = index; i > 0; i--)
        {
            list[i] = list[i-1];
        }
        list[0] = item;
    }
}
