/*
 * Keeps one Person per social account id, cached in static per-network dictionaries, so creating
 * again with the same id returns the first instance unchanged. Factory methods fill a private
 * string data bag (token, email, xuid) and an image URL, and lookups search the Xbox Live cache
 * before the Facebook one. Avatar textures are fetched lazily by a coroutine run on the
 * IdentityHandler instance and cached on the person, falling back to a texture the caller
 * supplies.
 */
namespace Assets.Code.Framework.Social
{
	using Lift.Infrastructure;
	using ElvaRen.Framework;
	using PPLinqEnumerable = System.Linq.Enumerable;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class Person
	{
		private static readonly Dictionary<string, Person> XBLPersons = new Dictionary<string, Person>();
		private static readonly Dictionary<string, Person> FBPersons = new Dictionary<string, Person>();

		public readonly string Id;
		public string Name;
		public string ImageUrl;
		public readonly SocialAccount Network;

		private Texture _imageTexture;
		private bool _setToDefault;

		private Dictionary<string, string> Data { get; set; }

		private Person()
		{
			this.Data = new Dictionary<string, string>();
		}

		private Person(SocialAccount network, string id)
			: this()
		{
			this.Id = id;
			this.Network = network;
		}

		public static IEnumerable<Person> GetFriends(SocialAccount account)
		{
			if (account == SocialAccount.XBoxLive) { return XBLPersons.Values; }
			// The enum's default value selects the Facebook cache; any other network besides Xbox
			// Live gets null.
			if (account == default(SocialAccount)) { return FBPersons.Values; }
			else { return null; }
		}

		public static Person CreateFacebook(string id, string name, string email, string token)
		{
			Person fbPerson;
			// An existing entry wins: the name, email and token passed here are ignored for an id
			// already seen.
			if (!FBPersons.TryGetValue(id, out fbPerson))
			{
				fbPerson = new Person(SocialAccount.Facebook, id) { Name = name };
				if (!string.IsNullOrEmpty(email))
				{
					fbPerson.Data.Add("email", email);
				}

				fbPerson.Data.Add("token", token);
				fbPerson.ImageUrl = string.Format("http://graph.facebook.com/{0}/picture", id);

				FBPersons.Add(id, fbPerson);
			}

			return fbPerson;
		}

		public static Person CreateXBoxLive(string xuid, string gamertag, string token, string imageUrl = null)
		{
			Person xblPerson;
			if (!XBLPersons.TryGetValue(xuid, out xblPerson))
			{
				xblPerson = new Person(SocialAccount.XBoxLive, xuid) { Name = gamertag };
				xblPerson.Data.Add("xuid", xuid);
				xblPerson.Data.Add("token", token);
				// A null or empty imageUrl builds a URL from the gamertag instead.
				xblPerson.ImageUrl = string.IsNullOrEmpty(imageUrl) ? string.Format("http://avatar.xboxlive.com/avatar/{0}/avatarpic-l.png", gamertag) : imageUrl;

				XBLPersons.Add(xuid, xblPerson);
			}

			return xblPerson;
		}

		public static Person GetPerson(string id)
		{
			if (XBLPersons.ContainsKey(id))
			{
				return XBLPersons[id];
			}
			else if (FBPersons.ContainsKey(id))
			{
				return FBPersons[id];
			}
			else
			{
				return null;
			}
		}

		public static Person GetPersonByName(string name)
		{
			// Linear scan; the first Xbox Live match wins over any Facebook person with the same
			// name.
			var person = PPLinqEnumerable.FirstOrDefault<Person>(XBLPersons.Values, p => p.Name == name);
			if (person != null)
			{
				return person;
			}
			person = PPLinqEnumerable.FirstOrDefault<Person>(FBPersons.Values, p => p.Name == name);
			return person;
		}

		public static Person CreateGuest(string name, Texture2D image)
		{
			// Guests are not cached, so GetPerson and GetPersonByName never find them, and every
			// guest has the id "Guest".
			return new Person(SocialAccount.Unknown, "Guest") { _imageTexture = image, Name = name };
		}

		public void GetImageTexture(System.Action<Texture> callback, Texture defaultTexture)
		{
			// A texture stored as the fallback default does not count as cached, so each call
			// after a failed load tries the download again.
			if (this._imageTexture != null && !this._setToDefault)
			{
				callback(this._imageTexture);
				return;
			}
			IdentityHandler.Instance.StartCoroutine(this.LoadFBTexture(callback, defaultTexture));
		}

		private IEnumerator LoadFBTexture(System.Action<Texture> callback, Texture defaultTexture)
		{
			// With no image URL the callback receives the default texture.
			if (!string.IsNullOrEmpty(this.ImageUrl))
			{
				var www = new WWW(this.ImageUrl);
				yield return www;

				var newTexture = www.texture;
				// A non-empty error or a null texture marks the load as failed, and the default
				// texture is stored in place of the download.
				this._setToDefault = !string.IsNullOrEmpty(www.error) || newTexture == null;
				this._imageTexture = this._setToDefault ? defaultTexture : newTexture;
				callback(this._imageTexture);
			}
			else
			{
				callback(defaultTexture);
			}
		}

		public string GetData(string id)
		{
			return this.Data.ContainsKey(id) ? this.Data[id] : null;
		}

		public override bool Equals(object obj)
		{
			var person = obj as Person;
			if (person != null)
			{
				// Xbox Live persons are equal when their names match and all others when their ids
				// match; in both cases the networks must also be the same.
				if (this.Network == SocialAccount.XBoxLive)
				{
					return this.Network == person.Network && this.Name == person.Name;
				}
				else
				{
					return this.Network == person.Network && this.Id == person.Id;
				}
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return (this.Network + this.Id).GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("{0} ({1}) - {2}", this.Name, this.Id, this.Network);
		}
	}
}
