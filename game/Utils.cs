/*
 * Provides a float modulus that always returns a non-negative result, and the shorter distance
 * between two values on a circle of size m.
 */
using UnityEngine;

public class Utils
{

    //calculate the modulus of a float x in base m and returns a value between 0 and m
    public static float Mod(float x, float m)
    {
        if (m < 0)
        {
            m = -m;
        }
        float r = x % m;
        // C# % keeps the sign of x, so -1 % 360 gives -1, which becomes 359.
        return r < 0 ? r + m : r;
    }

    //calculates the smaller modular distance of two floats a and b in base m
    public static float ModularDistance(float a, float b, float m)
    {
        // Takes the distance going either way round; for example, 10 and 350 in base 360 gives
        // min(20, 340) = 20.
        return Mathf.Min(Mod((a - b), m), Mod((b - a), m));
    }


}
