/// <summary>
/// Mutable matrix that can be extended along the right.
/// </summary>
public interface IRightExtensibleMatrix : IROMatrix, IMatrix
{
    /// <summary>
    /// Append <c>a</c> along the right, concatenating horizontally.
    /// </summary>
    /// <param name="a"></param>
    /// <remarks>
    /// The argument is copied and does not retain a reference to <c>a</c> after
    /// the method call.
    /// </remarks>
    /// <exception cref="ArgumentException">
    /// Thrown if <c>a.Rows != this.Rows</c>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Thrown if <c>this</c> is constant.
    /// </exception>
    void AppendRight(IROMatrix a);
}
