/*
 * Tests the URandom tools: a generic shuffle bag drawn in full rounds, UnityRandom shuffle bags
 * built from values or weights, and exponential and gamma sampling.
 */
using System.Collections.Generic;
using System.Linq;
using NPack;
using URandom;
using Xunit;

// The random tools of the URandom library.
public class URandomTests
{
	[Fact]
	public void GShuffleBagDrawsEveryCopyOnceARound()
	{
		// The seeded System.Random makes the draw order repeatable; the capacity of 2 is below the
		// five copies added, yet getSize counts all five.
		GShuffleBag<string> bag = new GShuffleBag<string>(2, new System.Random(1));
		bag.add("A", 3);
		bag.add("B", 2);
		Assert.Equal(5, bag.getSize());
		for (int round = 0; round < 3; round++)
		{
			// Five draws make one round, so every round holds three A and two B in some order.
			List<string> drawn = Enumerable.Range(0, 5).Select(i => bag.next()).ToList();
			Assert.Equal(3, drawn.Count(x => x == "A"));
			Assert.Equal(2, drawn.Count(x => x == "B"));
		}
	}

	[Fact]
	public void GShuffleBagRefusesNegativeCapacityAndEmptyQuantity()
	{
		Assert.Throws<System.ArgumentOutOfRangeException>(() => new GShuffleBag<int>(-1));
		Assert.Throws<System.ArgumentOutOfRangeException>(() => new GShuffleBag<int>().add(1, 0));
	}

	[Fact]
	public void UnityRandomShuffleBagsDrawWithoutReplacement()
	{
		UnityRandom rand = new UnityRandom();
		float[] values = { 1f, 2f, 3f, 4f };
		ShuffleBagCollection<float> bag = rand.ShuffleBag(values);
		// Sorting the four draws gives the input back, so no value is drawn twice.
		Assert.Equal(values, Enumerable.Range(0, 4).Select(i => bag.Next()).OrderBy(x => x));

		Dictionary<float, int> weights = new Dictionary<float, int> { { 1f, 5 }, { 2f, 45 }, { 3f, 50 } };
		bag = rand.ShuffleBag((IDictionary<float, int>)weights);
		// Weights act as copy counts: 100 draws yield exactly 5, 45 and 50 of each value.
		List<float> drawn = Enumerable.Range(0, 100).Select(i => bag.Next()).ToList();
		Assert.Equal(5, drawn.Count(x => x == 1f));
		Assert.Equal(45, drawn.Count(x => x == 2f));
		Assert.Equal(50, drawn.Count(x => x == 3f));
	}

	[Fact]
	public void ExponentialSampleIsTheInverseTransform()
	{
		Assert.Equal(0f, ExponentialDistribution.Normalize(0f, 2f));
		// For 0.5 and 2 the expected value is ln 2 / 2, about 0.3466, compared to five decimal
		// places.
		Assert.Equal((float)(System.Math.Log(2) / 2), ExponentialDistribution.Normalize(0.5f, 2f), 5);
	}

	[Fact]
	public void GammaSamplesHaveTheirOrderAsMean()
	{
		MersenneTwister twister = new MersenneTwister(42);
		foreach (int order in new[] { 2, 10 })
		{
			// Passing the twister by ref advances the same generator; for order 10 the mean must
			// fall between 9.5 and 10.5.
			double mean = Enumerable.Range(0, 20000).Average(i => GammaDistribution.Normalize(ref twister, order));
			Assert.InRange(mean, order * 0.95, order * 1.05);
		}
		Assert.Throws<System.ArgumentException>(() => GammaDistribution.Normalize(ref twister, 0));
	}
}
