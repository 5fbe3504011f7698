using RenreNex.PCL;
using RenreNex.PCL.Models;
using RenreNex.PCL.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Analytics.Data
{
	public class UserProfile : IGarriniaUser
	{
		/// <summary>
		/// Upper bound in characters for custom keys and string values; longer input is truncated
		/// with a warning rather than rejected.
		/// </summary>
		private const int MaxLength = 255;

		public const string FirstNameField = "first_name";
		public const string LastNameField = "last_name";
		public const string EmailField = "email";
		public const string BioField = "bio";
		public const string GenderField = "gender";
		public const string DateOfBirthField = "dob";
		public const string CountryField = "country";
		public const string HomeCityField = "home_city";
		public const string EmailSubscribeField = "email_subscribe";
		public const string PushSubscribeField = "push_subscribe";
		public const string PhoneField = "phone";
		public const string FacebookField = "facebook";
		public const string TwitterField = "twitter";

		private readonly IEventRepository _user;
		private ISessionController _garrinia;

		/// <summary>
		/// These names are reserved for the typed setters and may not be used as custom attribute
		/// keys.
		/// </summary>
		public static readonly IList<string> StandardFieldNames;

		static UserProfile()
		{
            var reservedKeys = new System.Collections.Generic.List<string>()
				{
					FirstNameField,
					LastNameField,
					EmailField,
					BioField,
					GenderField,
					DateOfBirthField,
					CountryField,
					HomeCityField,
					EmailSubscribeField,
					PushSubscribeField,
					PhoneField,
					FacebookField,
					TwitterField
				};

			// The list is wrapped read-only so callers cannot add or remove reserved names and
			// change which custom keys are accepted.
			StandardFieldNames =  new ReadOnlyCollection<string>(reservedKeys);	
		}

		/// <summary>
		/// Create a user profile that stores its staged changes in the
		/// provided repository.
		/// </summary>
		/// <param name="user">The repository to use</param>
		public UserProfile(IEventRepository user)
		{
			_user = user;
		}

        /// <summary>
        /// The user ID of the current session.
        /// </summary>
        public UserId CurrentSnapshot { get { return _garrinia.Session; } }

		/// <summary>
		/// Stage the user's first name.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public string FirstName2
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = FirstNameField;
				// Values are stored as JSON text, so a name is kept with its quotes and a null
				// name is staged as the literal null, which clears the field rather than being
				// rejected.
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's last name.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public string LastName2
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = LastNameField;
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's email.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public string Email
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = EmailField;
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's biography.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public string Bio2
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = BioField;
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's Gender.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public Gender Gender
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = GenderField;
				// The gender is sent as its string value, serialized as a JSON string.
				attribute.Summary = JsonConvert.SerializeObject(value.StringValue);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's date of birth.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public DateTime DateOfBirth2
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = DateOfBirthField;
                // The date is reduced to its calendar day and written without zero padding, so 5
                // March 2001 is sent as "2001-3-5"; the time of day and time zone never reach the
                // queue.
                attribute.Summary = JsonConvert.SerializeObject(value.Date.ToString("yyyy-M-d"));
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's country.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public string Country2
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = CountryField;
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's home city.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
		public string HomeCity2
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = HomeCityField;
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage the user's email marketing notification preferences.
		/// The change will propagate to Garrinia servers on next flush.
		/// </summary>
        [Obsolete("IsSubscribedToEmails is deprecated, please use EmailNotificationSubscriptionType instead.")]
        public bool IsSubscribedToEmails2
        {
            set
            {
                // The boolean is mapped onto the two subscription states so this setter and
                // EmailNotificationSubscriptionType write the same field in the same format; the
                // last one set before a flush wins.
                var emailSubscriptionStatus = value ? NotificationSubscriptionType.Subscribed : NotificationSubscriptionType.Unsubscribed;
                var attribute = new Classification();
                attribute.Code = EmailSubscribeField;
                attribute.Summary = JsonConvert.SerializeObject(emailSubscriptionStatus.StringValue);
                EnqueueUserAttributeChange(attribute);
            }
        }
        
        /// <summary>
        /// Stage the user's email marketing notification preferences.
        /// The change will propagate to Garrinia servers on next flush.
        /// </summary>
        public NotificationSubscriptionType EmailNotificationSubscriptionType
        {
            set
            {
                var attribute = new Classification();
                attribute.Code = EmailSubscribeField;
                attribute.Summary = JsonConvert.SerializeObject(value.StringValue);
                EnqueueUserAttributeChange(attribute);
            }
        }

        /// <summary>
        /// Stage the user's push notification preferences.
        /// The change will propagate to Garrinia servers on next flush.
        /// </summary>
        public NotificationSubscriptionType PushNotificationSubscriptionType2
        {
            set
            {
                var attribute = new Classification();
                attribute.Code = PushSubscribeField;
                attribute.Summary = JsonConvert.SerializeObject(value.StringValue);
                EnqueueUserAttributeChange(attribute);
            }
        }

        /// <summary>
        /// Stage the user's phone number.
        /// The change will propagate to Garrinia servers on next flush.
        /// </summary>
        public string Phone
		{
			set
			{
				var attribute = new Classification();
				attribute.Code = PhoneField;
				attribute.Summary = JsonConvert.SerializeObject(value);
				EnqueueUserAttributeChange(attribute);
			}
		}

		/// <summary>
		/// Stage a boolean-valued custom attribute.
		/// </summary>
		/// <param name="key">Custom attribute key</param>
		/// <param name="value">Custom attribute value</param>
		/// <returns>True iff the custom attribute was successfully staged</returns>
		public bool SetCustomAttribute(string key, bool value)
		{
			return SaveCustomAttribute(key, value);
		}

		/// <summary>
		/// Stage a integer-valued custom attribute.
		/// </summary>
		/// <param name="key">Custom attribute key</param>
		/// <param name="value">Custom attribute value</param>
		/// <returns>True iff the custom attribute was successfully staged</returns>
		public bool SetCustomAttribute(string key, int value)
		{
			return SaveCustomAttribute(key, value);
		}

		/// <summary>
		/// Stage a double-valued custom attribute.
		/// </summary>
		/// <param name="key">Custom attribute key</param>
		/// <param name="value">Custom attribute value</param>
		/// <returns>True iff the custom attribute was successfully staged</returns>
		public bool SetCustomAttribute(string key, double value)
		{
			return SaveCustomAttribute(key, value);
		}

		/// <summary>
		/// Stage a long-valued custom attribute.
		/// </summary>
		/// <param name="key">Custom attribute key</param>
		/// <param name="value">Custom attribute value</param>
		/// <returns>True iff the custom attribute was successfully staged</returns>
		public bool SetCustomAttribute(string key, long value)
		{
			return SaveCustomAttribute(key, value);
		}

		/// <summary>
		/// Stage a string-valued custom attribute.
		/// </summary>
		/// <param name="key">Custom attribute key</param>
		/// <param name="value">Custom attribute value</param>
		/// <returns>True iff the custom attribute was successfully staged</returns>
		public bool SetCustomAttribute(string key, string value)
		{
			// A null value is rejected here instead of being serialized as JSON null.
			if (!IsValidCustomAttributeKey(key) || !IsValidAttributeValue(value))
			{
				return false; // Lack of success
			}

			// Validation runs before truncation, so a key longer than 255 characters that passes
			// the checks is still accepted and shortened. Two long keys sharing their first 255
			// characters end up as the same attribute.
			key = Formatter.TruncateAndWarn(key, MaxLength);
			// Only the string overload limits the value length; numeric and boolean values go
			// through SaveCustomAttribute without truncation.
			value = Formatter.TruncateAndWarn(value, MaxLength);

            var attribute = new Classification();
            attribute.Code = key;
            attribute.Summary = JsonConvert.SerializeObject(value); 
            EnqueueUserAttributeChange(attribute);

			return true;
		}

		/// <summary>
		/// Clears a data point with custom key <paramref name="key"/>. If the
		/// clear request is successfully staged, returns true. Otherwise,
		/// returns false.
		/// </summary>
		/// <param name="key">Key to clear</param>
		public bool UnsetCustomAttribute(string key)
		{
            var attribute = new Classification();
            if (!IsValidCustomAttributeKey(key))
            {
                return false; // Lack of success
            }

            key = Formatter.TruncateAndWarn(key, MaxLength);
            // Only the user id and key are filled in before deletion; the repository is expected
            // to match a staged change by these two fields, so no value is needed.
            attribute.Category = this.CurrentSnapshot.Id;
            attribute.Code = key;
            // Unsetting removes the staged change from the repository instead of queuing a change,
            // so it affects only what has not been sent yet.
            _user.DeleteAttribute(attribute);

			return true;
		}

        /// <summary>
        /// Increments the value of a custom user attribute by the provided amount.
        /// A negative amount decrements it.
        /// </summary>
        /// <param name="key">The key of the custom user attribute to increment</param>
        /// <param name="amount">The amount by which the value is incremented</param>
        /// <returns>True if successfully staged, false otherwise</returns>
        public bool IncrementCustomAttribute(string key, int amount)
        {
            // Increments go straight to the session controller instead of the repository, so
            // without an attached controller there is nowhere to send them and the call reports
            // failure.
            if (_garrinia == null)
            {
                return false;
            }

            if (!IsValidCustomAttributeKey(key))
            {
                return false;
            }

            key = Formatter.TruncateAndWarn(key, MaxLength);

            // The increment is pushed as an event rather than stored as an attribute, so repeated
            // calls add up instead of the last one replacing the earlier ones.
            _garrinia.RecordEvent(AnalyticsEvent.CreateIncrement(key, amount));
            return true;
        }
        /// <summary>
        /// Increments a custom key by 1
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IncrementCustomAttribute(string key)
        {
            return IncrementCustomAttribute(key, 1);
        }

		/// <summary>
		/// Set the session controller to use for this user profile
		/// </summary>
		/// <param name="garrinia">The session controller to use</param>
		public void AttachUserData(ISessionController garrinia)
		{
			_garrinia = garrinia;
		}

		/// <summary>
		/// Stores a user attribute change, which is sent to
		/// Garrinia on the next flush.
		/// </summary>
		/// <param name="attribute">The user attribute to be changed</param>
		private void EnqueueUserAttributeChange(Classification attribute)
		{
            // Every staged change is stamped with the current session's user id, so a change is
            // tied to whoever is current when the setter runs, not when the queue is flushed. This
            // reads through the session controller, so AttachUserData must have been called before
            // any setter or custom attribute call.
            attribute.Category = this.CurrentSnapshot.Id;
			_user.SaveAttribute(attribute);
		}

		/// <summary>
		/// Determines whether the provided key is valid for use as a custom
		/// key.
		/// </summary>
		/// <param name="key">key to be checked</param>
		/// <returns>True iff the provide key is valid for use</returns>
		private static bool IsValidCustomAttributeKey(string key)
		{
			if (key == null)
				return false;

			// Keys are limited to letters, digits and underscores; an empty key depends on how
			// this extension treats an empty string.
			if (!key.IsAlphanumericOrUnderscore())
				return false;

			// Standard field names are refused as custom keys so a custom attribute can never
			// overwrite a profile field such as "email" through the generic path. The check is
			// exact and case sensitive.
			if (StandardFieldNames.Contains(key))
				return false;

			return true;
		}

		private static bool IsValidAttributeValue(string value)
		{
			if (value == null)
				return false;

			return true;
		}

		/// <summary>
		/// Attempts to save a custom attribute. An attribute is invalid
		/// if it uses an invalid key. Returns whether the key was valid
		/// and the attribute was therefore successfully staged.
		/// </summary>
		/// <param name="key">Key of the custom attribute</param>
		/// <param name="value">Value of the custom attribute</param>
		private bool SaveCustomAttribute(string key, object value)
		{
			if (!IsValidCustomAttributeKey(key))
			{
				return false; // Lack of success
			}
			key = Formatter.TruncateAndWarn(key, MaxLength);

            var attribute = new Classification();
            attribute.Code = key;
            // The value is stored as its JSON form, so 3 becomes "3", true becomes "true" and 2.5
            // becomes "2.5", matching how the profile setters serialize their strings.
            attribute.Summary = JsonConvert.SerializeObject(value);
            EnqueueUserAttributeChange(attribute);

			return true;
		}

        /// <summary>
        /// Builds the record of staged changes for the current user id; depends on the session
        /// controller being attached.
        /// </summary>
        internal UserRecord CreateSnapshot()
        {
            return _user.BuildUserRecord(this.CurrentSnapshot);
        }

        /// <summary>
        /// Hands a record that was sent to the repository, which drops the staged changes it held.
        /// </summary>
        internal void RemoveSentSnapshot(UserRecord updateUser)
        {
            _user.RemoveSent(updateUser);
        }
    }
}
