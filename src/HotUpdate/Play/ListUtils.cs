/*
 * Adds an in-place ascending sort for lists, driven by a comparison delegate.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    // ListUtils.cs
    public static class ListUtils
    {
        public static void SortOn<T>(this List<T> list, Func<T, T, int> comparison)
        {
            if (list.Count <= 1) return;

            for (int i = 0; i < list.Count - 1; i++)
            {
                var temp = list[i];
                for (int j = i + 1; j < list.Count; j++)
                {
                    // For each slot i, any later element that compares smaller is swapped in, so
                    // after the inner loop slot i holds the smallest remaining element; results of
                    // 0 or less leave the pair as it is. This takes about n²/2 comparisons.
                    if (comparison(temp, list[j]) >= 1)
                    {
                        list[i] = list[j];
                        list[j] = temp;
                        temp = list[i];
                    }
                }
            }
        }
    }
}
