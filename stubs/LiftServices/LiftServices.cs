// Replacement for the Lift backend SDK (Microsoft.Lift.Services): the hashing, secret generation and
// request signing that the game's backend client calls, computed on System.Security.Cryptography.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Lift.Services
{
	public enum HttpMethodType
	{
		GET,
		POST
	}

	public static class Hash
	{
		/// <summary>SHA-256 of the UTF-8 bytes of the text, as lower-case hex.</summary>
		public static string CalculateSHA256Hash(string data)
		{
			return CalculateSHA256Hash(Encoding.UTF8.GetBytes(data));
		}

		public static string CalculateSHA256Hash(byte[] data)
		{
			return Convert.ToHexString(SHA256.HashData(data)).ToLowerInvariant();
		}
	}

	public static class SecretGenerator
	{
		public static string Generate256BitBase64()
		{
			return Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
		}
	}
}

namespace Microsoft.Lift.Services.Security
{
	/// <summary>What a signed request states about itself; the header carries it with an HMAC-SHA256 over it.</summary>
	public class SignatureInfo
	{
		public string Token { get; set; }
		public DateTime Timestamp { get; set; }
		public string Nonce { get; set; }
		public string HttpMethod { get; set; }
		public string HttpPath { get; set; }
		public byte[] HttpBody { get; set; }
		public string SignatureVersion { get; set; }
		public string DeviceId { get; set; }
		public string GameVersion { get; set; }
		public string AppID { get; set; }

		/// <summary>The string that is signed: every field on its own line, the body as its SHA-256.</summary>
		private string CanonicalString()
		{
			return string.Join("\n", SignatureVersion, HttpMethod, HttpPath,
				Timestamp.ToUniversalTime().ToString("o"), Nonce, Token, DeviceId, GameVersion, AppID,
				Hash.CalculateSHA256Hash(HttpBody ?? new byte[0]));
		}

		public string ToSignatureHeader(string secret)
		{
			byte[] mac = HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret), Encoding.UTF8.GetBytes(CanonicalString()));
			return string.Format("LIFT-HMAC-SHA256 Version={0},Token={1},Timestamp={2},Nonce={3},DeviceId={4},GameVersion={5},AppID={6},Signature={7}",
				SignatureVersion, Token, Timestamp.ToUniversalTime().ToString("o"), Nonce, DeviceId, GameVersion, AppID,
				Convert.ToBase64String(mac));
		}
	}
}

namespace Lift.Services.Providers.Xbox.Framework
{
	/// <summary>Why an Xbox Live authentication ended.</summary>
	public enum AuthenticationReason
	{
		Unknown,
		LocalPlayerCancelled
	}
}
