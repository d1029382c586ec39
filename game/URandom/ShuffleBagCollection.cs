/*
 * The shuffle bag that UnityRandom hands out: GShuffleBag's draws without replacement under the
 * Next name.
 */
using System;

namespace URandom
{
	public class ShuffleBagCollection<T> : GShuffleBag<T>
	{
		public ShuffleBagCollection(System.Random gen) : base(gen) { }

		/// <summary>
		/// Draws the next item; once the bag is spent a new round begins.
		/// </summary>
		public T Next()
		{
			return next();
		}
	}
}
