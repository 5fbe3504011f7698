/// <summary>
/// Mutable matrix that can be extended along the bottom.
/// </summary>
public interface IBottomExtensibleMatrix : IROMatrix, IMatrix
{
    /// <summary>
    /// Append <c>a</c> along the bottom, concatenating vertically.
    /// </summary>
    /// <param name="a"></param>
    /// <remarks>
    /// The argument is copied and does not retain a reference to <c>a</c> after
    /// the method call.
    /// </remarks>
    /// <exception cref="ArgumentException">
    /// Thrown if <c>a.Cols != this.Cols</c>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Thrown if <c>this</c> is constant.
    /// </exception>
    void AppendBottom(IROMatrix a);
}
