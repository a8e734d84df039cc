// Stand-in for the community helper script SmoothRandom: a vector that wanders smoothly over time
// (used for camera shake). Own 1-D value noise: a fixed pseudo-random value in -1..1 at each whole
// step, eased between steps, read at Time.time * speed; x, y and z read the noise far apart.
using UnityEngine;

public static class SmoothRandom
{
    public static Vector3 GetVector3(float speed)
    {
        float t = Time.time * speed;
        return new Vector3(Noise(t), Noise(t + 1000.5f), Noise(t + 2000.25f));
    }

    private static float Noise(float x)
    {
        float cell = Mathf.Floor(x);
        float f = x - cell;
        float s = f * f * (3f - 2f * f);
        float a = LatticeValue((int)cell);
        float b = LatticeValue((int)cell + 1);
        return a + (b - a) * s;
    }

    // A fixed pseudo-random value in -1..1 for each integer (integer hash).
    private static float LatticeValue(int n)
    {
        unchecked
        {
            uint h = (uint)n * 374761393u + 668265263u;
            h = (h ^ (h >> 13)) * 1274126177u;
            h ^= h >> 16;
            return (h & 0xFFFFFF) / (float)0xFFFFFF * 2f - 1f;
        }
    }
}
