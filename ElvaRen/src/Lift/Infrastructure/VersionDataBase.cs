/*
 * Holds a client's version numbers, server address, protocol string and keys. The constructor sets
 * defaults, and subclasses replace them through the protected setters. ClientVersion stays null
 * until a subclass calls BuildClientVersion after setting the four numbers.
 */
namespace Lift.Infrastructure
{
	public abstract class VersionDataBase
	{
		protected static int ReplaceBuild;
		protected static int ReplaceRevision;
		
		protected VersionDataBase()
		{
			Major = 1;
			Minor = 0;
			Build = 0;
			Revision = 0;
			Secret = null;
			Protocol = "1.0";
			BaseUrl = "http://127.0.0.1:81";
			AppName = "Unknown";
			TelemetryKey = null;
			Token = null;
			TokenSecret = null;
		}
		
		protected static string ReplaceUrl = "http://127.0.0.1:81";
		
		public int Major { get; protected set;}
		public int Minor { get; protected set; }
		public int Build { get; protected set; }
		public int Revision { get; protected set; }
		public string ClientVersion { get; protected set; }
		public byte[] Secret { get; protected set; }
		public string Protocol { get; protected set; }
		public string BaseUrl { get; protected set; }
		public string TestFlightKeyIOS { get; protected set;}
		public string[] UrlChoice { get; protected set; }
		public byte[] TelemetryKey { get; protected set; }
		public string AppName { get; protected set; }
		public string Token { get; protected set; }
		public string TokenSecret { get; protected set; }
		
		protected void BuildClientVersion()
		{
			ClientVersion = string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
		}
		/// <summary>
		/// Replaces BaseUrl from outside the class, where the protected setter is not reachable.
		/// </summary>
		public void ChooseUrl(string url)
		{
			BaseUrl = url;
			return;
		}
	}
}
