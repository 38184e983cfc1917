/*
 * Sequence helpers: an arithmetic run of numbers, a random element, and an element drawn so that
 * each next one along the sequence is less likely than the one before.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Utils
{
    public static class IEnumerableExtentions
    {
        public static IEnumerable<int> WithStep(int start, int count, int step)
        {
            return Enumerable.Range(0, count).Select(i => start + i * step);
        }

        public static T RandomElement<T>(this IEnumerable<T> source)
        {
            var list = source.ToList();
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        // Element i owns the interval [ln(i + 1), ln(i + 2)) of [0, ln(n + 1)), so each next
        // interval, and its chance, is shorter than the one before.
        public static T ElementInDescendingIntervalByLogarithmicScale<T>(this IEnumerable<T> source)
        {
            var list = source.ToList();
            var point = UnityEngine.Random.Range(0f, (float)Math.Log(list.Count + 1));
            var index = (int)Math.Floor(Math.Exp(point)) - 1;
            return list[Math.Min(Math.Max(index, 0), list.Count - 1)];
        }
    }
}
