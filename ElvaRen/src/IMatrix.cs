/// <summary>
/// Mutable matrix indexed by row and column.
/// </summary>
public interface IMatrix : IROMatrix
{
    /// <summary>
    /// Gets or sets an element of the matrix using matrix indexing convention
    /// with elements indexed as mat(row, column).
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <returns></returns>
    /// <exception cref="IndexOutOfRangeException">
    /// Thrown if row &gt;= Rows or col &gt;= Cols.
    /// </exception>
    float this[int row, int col] { get; set; }
}
