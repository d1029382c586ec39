/*
 * Maps a uniform value x in [0, 1) to an exponential sample by inverse transform, -ln(1 - x) /
 * lambda.
 */
using UnityEngine;
using System;

namespace URandom
{
    public static class  ExponentialDistribution
    {
        public static float Normalize(float randx, float lambda)
        {
            return Convert.ToSingle(Math.Log(1 - randx) / -lambda);
        }
    }
}
