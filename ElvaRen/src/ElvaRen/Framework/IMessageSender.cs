namespace ElvaRen.Framework
{
    /// <summary>
    /// The untyped face of Sender&lt;T&gt;, so MessageSystem can keep every sender in one list and
    /// drain its queue without knowing the message type.
    /// </summary>
    public interface IMessageSender
    {
        /// <summary>
        /// True while queued payloads wait in the sender's own queue.
        /// </summary>
        bool HasQueue { get; }

        /// <summary>
        /// Delivers the oldest queued payload to the global subscribers.
        /// </summary>
        void SendNextQueued();

        /// <summary>
        /// Delivers the oldest queued payload to the subscribers of an entity.
        /// </summary>
        void SendNextQueued(int entity);

        /// <summary>
        /// Delivers a default message (no payload) to the global subscribers.
        /// </summary>
        void SendMessage();

        /// <summary>
        /// Delivers a default message (no payload) to the subscribers of an entity.
        /// </summary>
        void SendMessage(int entity);

        bool HasCallbacks();

        /// <summary>
        /// Drops every subscriber and queued payload, and marks the message type unregistered.
        /// </summary>
        void Reset();
    }
}
