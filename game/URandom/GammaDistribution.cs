/*
 * Draws a gamma sample of integer order ia from a Mersenne Twister: small orders take the negative
 * log of a product of uniforms, and larger orders use rejection sampling.
 */
using UnityEngine;
using System;
using NPack;

namespace URandom
{
    public static class GammaDistribution
    {
        public static float Normalize(ref MersenneTwister _rand, int ia)
        {
            int i;
            float am, e, s, v1, v2, x, y;

            if (ia < 1)
            {
                throw new System.ArgumentException("Error in Gamma Distribution. Argument ia should be an integer > 1");
            }
            // Below 6, the sum of ia exponential waits is formed as -ln of a product of ia
            // uniforms; for example, ia = 2 with draws 0.5 and 0.5 gives -ln 0.25 ≈ 1.386.
            if (ia < 6)
            {
                x = 1.0f;
                for (i = 1; i <= ia; i++)
                {
                    // 1 minus a draw in [0, 1) lies in (0, 1], so the product never reaches zero.
                    x *= 1.0f - _rand.NextSingle(false);
                }
                x = (float)-Math.Log(x);
            }
            else
            {
                do
                {
                    do
                    {
                        // A point in the unit half-disc makes y = v2/v1 the tangent of a uniform
                        // random angle without any trig call.
                        do
                        {
                            v1 = 1.0f - _rand.NextSingle(false);
                            v2 = 2.0f * _rand.NextSingle(true) - 1.0f;
                        } while (v1*v1 + v2*v2 > 1.0f);

                        y = v2 / v1;
                        am = ia - 1;
                        s = (float)Math.Sqrt(2.0 * am + 1.0);
                        x = s * y + am;
                    } while (x <= 0.0f);
                    // e is the ratio of the gamma density to the envelope at x, and a uniform draw
                    // above e rejects the sample.
                    e = (float)((1.0f + y * y) * Math.Exp(am * Math.Log(x / am) - s * y));
                } while (_rand.NextSingle(true) > e);
            }
            return x;
        }
    }
}
