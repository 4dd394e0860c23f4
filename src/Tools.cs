using System.Collections.Generic;

/// <summary>
/// Small list helpers shared by the activities.
/// </summary>
public static class Tools
{
	/// <summary>
	/// Shuffles the list in place (Fisher-Yates).
	/// </summary>
	public static void ShuffleListSimple<T>(IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	/// <summary>
	/// Removes the element at index and returns it.
	/// </summary>
	public static T RemoveAndGet<T>(this IList<T> list, int index)
	{
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}
}
