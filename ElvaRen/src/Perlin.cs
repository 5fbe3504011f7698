using System;

/// <summary>
/// One-dimensional gradient noise. The seed fixes the gradient table, so two instances with the
/// same seed give the same values. Noise is 0 at every integer and stays within -1..1.
/// </summary>
public class Perlin
{
	private const int Size = 256;

	private readonly int[] permutation = new int[Size * 2];
	private readonly float[] gradients = new float[Size];

	public Perlin(int seed)
	{
		Random random = new Random(seed);
		for (int i = 0; i < Size; i++)
		{
			permutation[i] = i;
			gradients[i] = (float)(random.NextDouble() * 2.0 - 1.0);
		}
		for (int i = Size - 1; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int swap = permutation[i];
			permutation[i] = permutation[j];
			permutation[j] = swap;
		}
		for (int i = 0; i < Size; i++)
		{
			permutation[Size + i] = permutation[i];
		}
	}

	public float Noise(float x)
	{
		int cell = (int)Math.Floor(x);
		float t0 = x - cell;
		float t1 = t0 - 1f;
		int i0 = cell & (Size - 1);
		int i1 = (i0 + 1) & (Size - 1);

		float u = gradients[permutation[i0]] * t0;
		float v = gradients[permutation[i1]] * t1;

		// Quintic fade, so the noise is smooth across cell borders.
		float s = t0 * t0 * t0 * (t0 * (t0 * 6f - 15f) + 10f);
		return u + s * (v - u);
	}
}
