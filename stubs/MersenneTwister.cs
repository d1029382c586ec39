// Stand-in for NPack's generator: a Mersenne Twister (MT19937) with the members its callers use.
namespace NPack {

	public class MersenneTwister {
		const int N = 624, M = 397;
		uint[] mt = new uint[N];
		int mti;

		public MersenneTwister(int seed) {
			mt[0] = (uint)seed;
			for (mti = 1; mti < N; mti++) mt[mti] = 1812433253u * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
		}

		uint NextUInt() {
			if (mti >= N) {
				for (int k = 0; k < N; k++) {
					uint y = (mt[k] & 0x80000000u) | (mt[(k + 1) % N] & 0x7fffffffu);
					mt[k] = mt[(k + M) % N] ^ (y >> 1) ^ ((y & 1u) != 0 ? 0x9908b0dfu : 0u);
				}
				mti = 0;
			}
			uint x = mt[mti++];
			x ^= x >> 11;
			x ^= (x << 7) & 0x9d2c5680u;
			x ^= (x << 15) & 0xefc60000u;
			x ^= x >> 18;
			return x;
		}

		// A uniform value in [0, 1], or [0, 1) when includeOne is false.
		public float NextSingle(bool includeOne) {
			uint x = NextUInt();
			return includeOne ? (float)(x / 4294967295.0) : (x >> 8) / 16777216f;
		}
	}
}
