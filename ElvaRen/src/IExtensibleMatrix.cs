/// <summary>
/// A matrix that can grow at the bottom and at the right.
/// </summary>
public interface IExtensibleMatrix : IBottomExtensibleMatrix, IRightExtensibleMatrix
{
}
