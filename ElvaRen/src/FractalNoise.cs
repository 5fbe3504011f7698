using System;

/// <summary>
/// Fractal noise generator. Only the engine's type table names it; ShakeObject uses Perlin.
/// </summary>
public class FractalNoise
{
	public FractalNoise()
	{
	}

	protected internal FractalNoise(UIntPtr dummy)
	{
	}
}
