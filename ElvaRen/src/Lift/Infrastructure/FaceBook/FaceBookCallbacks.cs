namespace Lift.Infrastructure.FaceBook
{
	/// <summary>
	/// Called once when a login started by IFaceBook.DoLogin has finished, with its result.
	/// </summary>
	public delegate void LoginCallback(OperationResult result);

	/// <summary>
	/// Called once when a logout started by IFaceBook.DoLogout has finished, with its result.
	/// </summary>
	public delegate void LogoutCallback(OperationResult result);

	public enum Error
	{
		UnknownError
	}
}
