namespace Analytics.Data
{
    public interface IEventRepository
    {
        void Enqueue(UserRecord record);
        UserRecord BuildEvent(UserId userId);
        void SaveEvent(Classification classification);
        void DeleteEvent(Classification classification);
        /// <summary>
        /// DiscardSession drops the stored data for one user session.
        /// </summary>
        void DiscardSession(UserId userId);
    }
}
