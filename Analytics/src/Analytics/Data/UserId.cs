namespace Analytics.Data
{
    /// <summary>
    /// The user a session, event or attribute belongs to: either the one anonymous user of this
    /// device or a user identified by the app's own id. Two ids are equal when they name the same
    /// user, so an id can key a dictionary.
    /// </summary>
    public class UserId
    {
        /// <summary>
        /// Storage key of the anonymous user; records kept under it move to the identified user
        /// (see UserDataStore.MoveAnonymousAttributesTo).
        /// </summary>
        private const string AnonymousId = "31dd90d26f9e6a3";

        private readonly string _value;
        private readonly bool _isAnonymous;

        private UserId(string value, bool isAnonymous)
        {
            _value = value;
            _isAnonymous = isAnonymous;
        }

        /// <summary>
        /// The id sent in the user header and persisted as the current user.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        public bool IsAnonymous
        {
            get { return _isAnonymous; }
        }

        /// <summary>
        /// The key the user's stored rows are filed under.
        /// </summary>
        public string Id
        {
            get { return _isAnonymous ? AnonymousId : _value; }
        }

        public static UserId CreateIdentified(string value)
        {
            return new UserId(value, false);
        }

        public static UserId CreateAnonymous()
        {
            return new UserId(AnonymousId, true);
        }

        public override bool Equals(object obj)
        {
            var other = obj as UserId;
            return other != null && other._isAnonymous == _isAnonymous && other._value == _value;
        }

        public override int GetHashCode()
        {
            return (_value ?? string.Empty).GetHashCode() ^ _isAnonymous.GetHashCode();
        }
    }
}
