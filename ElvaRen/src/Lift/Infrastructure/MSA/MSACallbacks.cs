namespace Lift.Infrastructure.MSA
{
	/// <summary>
	/// Called once when a login started by IMicrosoftAccount.DoLogin has finished, with its result.
	/// </summary>
	public delegate void LoginCallback(OperationResult result);

	/// <summary>
	/// Called once when a logout started by IMicrosoftAccount.DoLogout has finished, with its result.
	/// </summary>
	public delegate void LogoutCallback(OperationResult result);

	public enum MSAError
	{
		UnknownError
	}
}
