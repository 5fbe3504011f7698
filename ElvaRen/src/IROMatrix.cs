/// <summary>
/// Read-only matrix view: an element indexer by row and column, plus the row and column counts.
/// </summary>
public interface IROMatrix
{
	float this[int row, int col] {get;}

	int Rows {get;}

	int Columns {get;}
}
