/// <summary>
/// The matrix interface of the decompositions below; no member is named by the code.
/// </summary>
public interface IMapackMatrix
{
}

public interface ICholeskyDecomposition
{
}

public interface IEigenvalueDecomposition
{
}

public interface ILuDecomposition
{
}

public interface IQrDecomposition
{
}

public interface ISingularValueDecomposition
{
}
