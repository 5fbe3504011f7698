namespace Analytics.Data
{
    public interface IEventRepository
    {
        void RemoveSent(UserRecord record);
        UserRecord BuildUserRecord(UserId userId);
        void SaveAttribute(Classification classification);
        void DeleteAttribute(Classification classification);
        /// <summary>
        /// MoveAnonymousAttributesTo moves the anonymous user's stored attributes to the given user.
        /// </summary>
        void MoveAnonymousAttributesTo(UserId userId);
    }
}
