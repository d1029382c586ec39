/*
 * Hands out shuffle bags filled from an array, one of each item, or from a map of item to weight,
 * as many copies of each item as its weight.
 */
using System;
using System.Collections.Generic;

namespace URandom
{
	public class UnityRandom
	{
		private System.Random gen;

		public UnityRandom()
		{
			gen = new System.Random(UnityEngine.Random.Range(int.MinValue, int.MaxValue));
		}

		public ShuffleBagCollection<T> ShuffleBag<T>(T[] values)
		{
			ShuffleBagCollection<T> bag = new ShuffleBagCollection<T>(gen);
			foreach (T value in values)
			{
				bag.add(value);
			}
			return bag;
		}

		public ShuffleBagCollection<T> ShuffleBag<T>(IDictionary<T, int> weights)
		{
			ShuffleBagCollection<T> bag = new ShuffleBagCollection<T>(gen);
			foreach (KeyValuePair<T, int> entry in weights)
			{
				bag.add(entry.Key, entry.Value);
			}
			return bag;
		}
	}
}
