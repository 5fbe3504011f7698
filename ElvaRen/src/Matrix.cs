using System;

/// <summary>
/// A rows-by-columns matrix of floats, indexed as mat(row, column).
/// </summary>
public class Matrix : IMatrix
{
	private readonly float[,] elements;

	public Matrix(int rows, int columns)
	{
		elements = new float[rows, columns];
	}

	public float this[int row, int col]
	{
		get { return elements[row, col]; }
		set { elements[row, col] = value; }
	}

	public int Rows
	{
		get { return elements.GetLength(0); }
	}

	public int Columns
	{
		get { return elements.GetLength(1); }
	}

	/// <summary>
	/// An empty matrix, for the engine bridge.
	/// </summary>
	protected internal Matrix(UIntPtr dummy) : this(0, 0)
	{
	}
}
