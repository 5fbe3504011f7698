/*
 * Stores access tokens and a device name in an encrypted container named by the filename constant,
 * and reads them back. Load reads the container and turns older layouts into the properties. Store
 * writes either a string it is given or the current properties as newline-separated fields. UnLoad
 * clears the in-memory state. WasOldVersion tells callers that a legacy layout was read, and Store
 * clears it once it writes the current layout.
 */
using System;
using UnityEngine;

namespace Lift.Infrastructure
{
	public class UserProfile
	{
		protected internal UserProfile(System.UIntPtr dummy) { }
		private const string filename = "LftUID";
		/// <summary>
		/// Store uses this layout version for field records and writes 3 (6 - 3) for raw strings.
		/// Load accepts versions 3 to 6.
		/// </summary>
		private const uint userProfVersion = 6;
		public UserProfile ()
		{
			DeviceName = GetDeviceName();
			WasOldVersion = false;
			SocialLogin.Create ();
		}
		
		public string AccessToken { get; set; }
		public string AccessSecret { get; set; }
		public string RefreshToken { get; set; }
		public string AccessTokenVersion {get; set;}
		public string DeviceName { get; set;}
		public string SessionId {get; set;}
		public string[] AbTags { get; set; }
		public bool WasOldVersion { get; private set; }
		
		/// <summary>
		/// Returns the stored text only for a version 3 record. For versions 4 to 6 it fills the
		/// properties and returns null. It also returns null when the read fails or the version is
		/// unknown, and then leaves the properties untouched.
		/// </summary>
		public string Load ()
		{
			SaveLoadEncrypted slEnc = new SaveLoadEncrypted (false);
			byte[] bytes;
			uint version;
			string serialisedProfile = null;
			
			SaveLoadResult res = slEnc.Read (filename, out bytes, out version);
			
			if (res == SaveLoadResult.Ok)
			{
				switch (version)
				{
				case 3:
					serialisedProfile = System.Text.Encoding.UTF8.GetString (bytes,
					                                                         0, bytes.Length);
					WasOldVersion = true;
					break;
				case 4:
					serialisedProfile = System.Text.Encoding.UTF8.GetString (bytes,
					                                                         0, bytes.Length);
					string[] paramlist1 = serialisedProfile.Split (new char[] { '\n' });
					AccessToken = paramlist1[0];
					AccessSecret = paramlist1[1];
					RefreshToken = paramlist1[2];
					// Version 4 records carry no token version field, so a placeholder is filled
					// in.
					AccessTokenVersion = "0.0.0.0";
					WasOldVersion = true;
					serialisedProfile = null; // force backfill with latest version when we store.
					break;
				case 5:
					serialisedProfile = System.Text.Encoding.UTF8.GetString (bytes,
					                                                         0, bytes.Length);
					string[] paramlist2 = serialisedProfile.Split (new char[] { '\n' });
					AccessToken = paramlist2[0];
					AccessSecret = paramlist2[1];
					RefreshToken = paramlist2[2];
					AccessTokenVersion = paramlist2[3];
					WasOldVersion = true;
					serialisedProfile = null;
					break;
				case 6:
					serialisedProfile = System.Text.Encoding.UTF8.GetString (bytes,
					                                                         0, bytes.Length);
					string[] paramlist3 = serialisedProfile.Split (new char[] { '\n' });
					AccessToken = paramlist3[0];
					AccessSecret = paramlist3[1];
					RefreshToken = paramlist3[2];
					AccessTokenVersion = paramlist3[3];
					byte[] raw_devicename = Convert.FromBase64String(paramlist3[4]);
					DeviceName = System.Text.Encoding.UTF8.GetString(raw_devicename, 0, raw_devicename.Length);					
					serialisedProfile = null;
					break;
				}
			}

			return serialisedProfile;
		}
		
		/// <summary>
		/// Clears the in-memory credentials and tags but keeps DeviceName, and does not delete the
		/// stored container.
		/// </summary>
		public void UnLoad()
		{
			AccessToken = null ;
			AccessSecret = null;
			RefreshToken = null;
			AccessTokenVersion = null;
			SessionId = null;
			AbTags = null;
			WasOldVersion = false;
			SocialLogin.Create();
		}

		/// <summary>
		/// Passing null writes the current properties in the version 6 layout. A non-null string is
		/// written verbatim as a version 3 record, which Load later returns as-is. Returns true
		/// only when the container is created or already exists and the write succeeds.
		/// </summary>
		public bool Store (string str )
		{
			SaveLoadEncrypted slEnc = new SaveLoadEncrypted (false);
			byte[] data;
			uint version;
			bool ret = false;
			
			if (str != null) 
			{
				// we're storing the serialised string version. Version needs to be right.
				data = System.Text.Encoding.UTF8.GetBytes(str);
				version = userProfVersion - 3;
			}
			else
			{
				str = string.Format("{0}\n{1}\n{2}\n{3}\n{4}",
				                    AccessToken,
				                    AccessSecret,
				                    RefreshToken,
				                    AccessTokenVersion,
				                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(DeviceName)));
				data = System.Text.Encoding.UTF8.GetBytes(str);
				version = userProfVersion;
				WasOldVersion = false;	// we're writing the updated version now.
			}			
			// The container is sized to this payload. An existing container is reused rather than
			// treated as a failure.
			SaveLoadResult savRes = slEnc.Create (filename, data.Length);
			if (savRes == SaveLoadResult.Ok || savRes == SaveLoadResult.ErrorContainerAlreadyExists)
			{
				savRes = slEnc.Write(filename, version, data);
				if ( savRes == SaveLoadResult.Ok)
				{
					ret = true;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Joins the Unity device name and unique identifier as name@identifier, then passes the
		/// result through a UTF-8 encode and decode.
		/// </summary>
		public string GetDeviceName()
		{
			string ret = String.Empty;
			byte[] tmp = System.Text.Encoding.UTF8.GetBytes( SystemInfo.deviceName + "@" + SystemInfo.deviceUniqueIdentifier);
			ret = System.Text.Encoding.UTF8.GetString( tmp, 0, tmp.Length);
			return ret;
		}
		
		/// <summary>
		/// Returns a fresh random GUID string and does not touch the stored profile.
		/// </summary>
		public string Create()
		{
			return System.Guid.NewGuid().ToString ();
		}
	}
	
}
