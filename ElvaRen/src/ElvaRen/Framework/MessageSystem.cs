#define DEBUG // for work with the checkThread function
using System;
using UnityEngine;

using System.Collections.Generic;
using System.Threading;

namespace ElvaRen.Framework
{

    /// <summary>
    /// Central hub for typed messages. Each message type T has one Sender&lt;T&gt;, stored in
    /// senders at index Sender&lt;T&gt;.ID. Delivery is either global or to an entity. An entity is
    /// a MessageEntity root plus every object that entityMap maps to it.
    /// </summary>
    public static class MessageSystem
    {
        /// <summary>
        /// Next ID to hand out. It stays equal to senders.Count, because index 0 holds a null
        /// placeholder and each registration appends one sender.
        /// </summary>
        private static int nextID = 1;

        /// <summary>
        /// True while a Send or EntitySend is delivering. Sends made during that time are queued
        /// instead of delivered at once.
        /// </summary>
        private static bool sendGuard = false;
        /// <summary>
        /// Set while the queue is being drained.
        /// </summary>
        private static bool sendQueued = false;

        private static readonly List<IMessageSender> senders = new List<IMessageSender>(100);

        private static readonly QueuePool queuPool = new QueuePool();

        public struct CallbackWrapper
        {
            public object Callback;
            public UnityEngine.Object Owner;

            public CallbackWrapper(object callback, UnityEngine.Object owner)
            {
                Callback = callback;
                // A null owner falls back to the hidden support object, so every wrapper has an
                // owner.
                Owner = owner ?? MessageSystem.gameObject;
            }
        }

        /// <summary>
        /// Private queue pool.
        /// </summary>
        private class QueuePool
        {

            /// <summary>
            /// The queue of queued Messages
            /// </summary>
            private static readonly Queue<QueuedMessage> queue = new Queue<QueuedMessage>(100);
            /// <summary>
            /// The constructor fills this with 1000 entries and nothing grows it. At most 1000
            /// messages can wait at once, since Dequeue on an empty Queue throws
            /// InvalidOperationException.
            /// </summary>
            private static readonly Queue<QueuedMessage> queuePool = new Queue<QueuedMessage>(1000);

            /// <summary>
            /// Initializes a new instance of the <see cref="ElvaRen.Framework.MessageSystem.QueuePool"/> class.
            /// </summary>
            public QueuePool()
            {
                for (int i = 0; i < 1000; i++)
                {
                    queuePool.Enqueue(new QueuedMessage());
                }
            }

            /// <summary>
            /// Gets a value indicating whether this <see cref="ElvaRen.Framework.MessageSystem.QueuePool"/> queue has messages queued.
            /// </summary>
            /// <value><c>true</c> if queue has messages queued; otherwise, <c>false</c>.</value>
            public bool HasQueue()
            {
                return queue.Count > 0;
            }

            /// <summary>
            /// Sends the top entry on the message queue and recursively
            /// calls itself until the queue is empty
            /// </summary>
            public void SendQueue2()
            {
                QueuedMessage m = queue.Dequeue();

                // An id of -1 marks a global send. Any other value is an entity root id.
                if (m.id == -1)
                {
                    if (m.sender.HasQueue)
                        m.sender.SendNextQueued();
                    else
                        m.sender.SendMessage();
                }
                else
                {
                    if (m.sender.HasQueue)
                        m.sender.SendNextQueued(m.id);
                    else
                        m.sender.SendMessage(m.id);
                }

                // The rest of the queue is drained before this entry's callback runs, including
                // anything queued by the handlers above. Callbacks therefore fire in reverse queue
                // order. Anything queued by the callbacks is drained by the caller's loop.
                if (queue.Count > 0)
                    SendQueue2();

                if (m.callback != null)
                    m.callback();

                // Entries go back to the pool cleared. The id must be -1 because the global
                // Enqueue overloads never set it.
                m.sender = null;
                m.callback = null;
                m.id = -1;
                queuePool.Enqueue(m);
            }

            /// <summary>
            /// Enqueue the specified sender and callback.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="callBack">Callback.</param>
            public void Enqueue(IMessageSender sender, Action callBack)
            {
                QueuedMessage queued = queuePool.Dequeue();
                queued.sender = sender;
                queued.callback = callBack;
                queue.Enqueue(queued);
            }

            /// <summary>
            /// Enqueue the specified sender, message and callback.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="message">Message.</param>
            /// <param name="callBack">Callback.</param>
            public void Enqueue<T>(Sender<T> sender, T message, Action callBack) where T : struct, Message
            {
                QueuedMessage queued = queuePool.Dequeue();

                // The payload is kept in the sender's own queue. The pooled entry holds only the
                // sender, id and callback.
                sender.Queue.Enqueue(message);

                queued.sender = sender;
                queued.callback = callBack;
                queue.Enqueue(queued);
            }

            /// <summary>
            /// Enqueue the specified sender, entity and callback.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="id">Entity id.</param>
            /// <param name="callBack">Callback.</param>
            public void Enqueue(IMessageSender sender, int id, Action callBack)
            {
                QueuedMessage queued = queuePool.Dequeue();
                queued.sender = sender;
                queued.callback = callBack;
                // Callers pass an id already translated through entityMap. A second lookup returns
                // it unchanged because every entity root maps to itself. An unmapped id throws
                // KeyNotFoundException.
                queued.id = entityMap[id];
                queue.Enqueue(queued);
            }

            /// <summary>
            /// Enqueue the specified sender, message, entity and callback.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="message">Message.</param>
            /// <param name="id">Entity id.</param>
            /// <param name="callBack">Callback.</param>
            public void Enqueue<T>(Sender<T> sender, T message, int id, Action callBack) where T : struct, Message
            {
                QueuedMessage queued = queuePool.Dequeue();

                sender.Queue.Enqueue(message);

                queued.sender = sender;
                queued.callback = callBack;
                queued.id = entityMap[id];
                queue.Enqueue(queued);
            }

            /// <summary>
            /// Resets the queue.
            /// </summary>
            public void Reset()
            {
                // Queued entries are returned to the pool without being sent, and their callbacks
                // never run.
                while (queue.Count > 0)
                    queuePool.Enqueue(queue.Dequeue());
            }

            private class QueuedMessage
            {
                public IMessageSender sender = null;
                public Action callback = null;
                public int id = -1;
            }
        }

        #region Static methods

        /// <summary>
        /// Registers a message type.
        /// </summary>
        public static void RegisterMessageType<T>() where T : struct, Message
        {
            // IDs are handed out in call order starting at 1, so the ID is the sender's index in
            // senders. Call this once per type; Register does so only while ID is 0.
            Sender<T>.ID = nextID;
            nextID++;

            // If message type has no fields make it a simple sender
            if (typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Length == 0)
            {
                Sender<T>.SenderType = SenderType.Simple;
            }
            else
            {
                Sender<T>.SenderType = SenderType.Small;
            }
            senders.Add(new Sender<T>());
        }

        public static void Register<T>(Action<T> callback, UnityEngine.Object owner = null) where T : struct, Message
        {
            // Sender<T>.ID is 0 until the type is registered, so the first subscriber registers
            // it.
            if (Sender<T>.ID == 0)
                RegisterMessageType<T>();

            (senders[Sender<T>.ID] as Sender<T>).Subscribe(callback, owner);
        }

        /// <summary>
        /// Subscribes to messages sent to any object in owner's entity. If owner is not yet mapped,
        /// the hierarchy of the nearest MessageEntity at or above it is registered first.
        /// </summary>
        public static void EntityRegister<T>(GameObject owner, Action<T> callback) where T : struct, Message
        {
            if (Sender<T>.ID == 0)
                RegisterMessageType<T>();

            int entityID;
            if (!entityMap.TryGetValue(owner.GetInstanceID(), out entityID))
                entityID = RegisterSignalEntity(owner.transform);

            (senders[Sender<T>.ID] as Sender<T>).Subscribe(entityID, owner, callback);
        }

        /// <summary>
        /// Like EntityRegister, but maps only the nearest MessageEntity root to itself rather than
        /// its whole hierarchy. When no object at or above owner has a MessageEntity, it logs an
        /// error and subscribes nothing.
        /// </summary>
        public static void EntityRegisterMaster<T>(GameObject owner, Action<T> callback) where T : struct, Message
        {
            if (Sender<T>.ID == 0)
                RegisterMessageType<T>();

            // Search the hierachy upwards for the master signal entity
            Transform transform = owner.transform;
            MessageEntity master = null;
            while (master == null && transform != null)
            {
                master = transform.GetComponent<MessageEntity>();
                if (master == null)
                    transform = transform.parent;
            }

            if (master == null)
            {
                Debug.LogError("MessageSystem, Master not found ", owner);
                return;
            }

            int entityID;
            // The loop stops with transform on the MessageEntity's object, so this is the root's
            // id.
            int masterID = transform.gameObject.GetInstanceID();
            if (!entityMap.TryGetValue(masterID, out entityID))
            {
                entityMap.Add(masterID, masterID);
                entityID = masterID;
            }

            (senders[Sender<T>.ID] as Sender<T>).Subscribe(entityID, owner, callback);
        }

        public static void UnRegister<T>(Action<T> callback) where T : struct, Message
        {
            // For a type never registered, ID is 0 and senders[0] is the null placeholder, so this
            // returns without error.
            IMessageSender sender = senders[Sender<T>.ID];
            if (sender == null)
                return;

            (sender as Sender<T>).Unsubscribe(callback);
        }

        /// <summary>
        /// Throws KeyNotFoundException if owner's id is not in entityMap.
        /// </summary>
        public static void EntityUnRegister<T>(GameObject owner, Action<T> callback) where T : struct, Message
        {
            (senders[Sender<T>.ID] as Sender<T>).Unsubscribe(entityMap[owner.GetInstanceID()], callback);
        }

        public static bool IsRegistered<T>(Action<T> callback) where T : struct, Message
        {
            IMessageSender sender = senders[Sender<T>.ID];
            if (sender == null)
                return false;

            return (sender as Sender<T>).IsSubscribed(callback);
        }

        /// <summary>
        /// Sends to all global subscribers of T. A type with no registered sender is dropped, but
        /// callBack still runs.
        /// </summary>
        public static void Send<T>(T message, Action callBack = null) where T : struct, Message
        {
            IMessageSender sender = senders[Sender<T>.ID];
            if (sender == null)
            {
                if (callBack != null) callBack();
                return;
            }

            Sender<T> typedSender = sender as Sender<T>;
            // Outside a delivery, the message is sent now, then callBack runs, then whatever the
            // handlers queued is drained. Inside a delivery, the message is queued and its
            // callBack runs when the queue drains. Simple types queue no payload because they have
            // no public fields.
            if (!sendGuard)
            {
                sendGuard = true;
                try
                {
                    typedSender.Call(message);

                    if (callBack != null) callBack();

                    SendQueued();
                }
                finally
                {
                    sendGuard = false;
                }
            }
            else if (Sender<T>.SenderType == SenderType.Simple)
                queuPool.Enqueue((IMessageSender)typedSender, callBack);
            else
                queuPool.Enqueue(typedSender, message, callBack);
        }

        /// <summary>
        /// Sends a message that carries no payload.
        /// </summary>
        public static void Send<T>() where T : struct, Message
        {
            Send(new T());
        }

        private static void SendQueued()
        {
            if (!sendQueued)
            {
                sendQueued = true;
                try
                {
                    while (queuPool.HasQueue())
                    {
                        queuPool.SendQueue2();
                    }
                }
                finally
                {
                    sendQueued = false;
                }
            }
        }

        /// <summary>
        /// Sends to the entity that target belongs to. A target not in entityMap reaches no one,
        /// but callBack still runs.
        /// </summary>
        public static void EntitySend<T>(GameObject target, T message, Action callBack = null) where T : struct, Message
        {
            IMessageSender sender = senders[Sender<T>.ID];
            if (sender == null)
            {
                if (callBack != null) callBack();
                return;
            }
            SenderType senderType = Sender<T>.SenderType;
            int id = target.GetInstanceID();
            Sender<T> typedSender = sender as Sender<T>;
            if (!sendGuard)
            {
                sendGuard = true;
                try
                {
                    int entityID;
                    if (entityMap.TryGetValue(id, out entityID))
                        typedSender.Call(entityID, message);

                    if (callBack != null) callBack();

                    SendQueued();
                }
                finally
                {
                    sendGuard = false;
                }
            }
            else if (!entityMap.ContainsKey(id))
            {
                if (callBack != null) callBack();
            }
            else if (senderType == SenderType.Simple)
                queuPool.Enqueue((IMessageSender)typedSender, entityMap[id], callBack);
            else
                queuPool.Enqueue(typedSender, message, entityMap[id], callBack);
        }

        /// <summary>
        /// Resets the MessageSystem singleton.
        /// </summary>
        public static void Reset(bool checkForListeners)
        {
            // Starts at 1 to skip the null placeholder at index 0.
            for (int i = 1; i < senders.Count; i++)
            {
                if (checkForListeners) // If not called on level load
                    if (senders[i].HasCallbacks()) // If this message type have callbacks registered
                        Debug.LogWarning("One or more of this message type have not unregistered on game shutdown: " + senders[i].GetType());

                senders[i].Reset();
            }

            senders.Clear();
            // Restores index 0 as null, so ID 0 again means unregistered.
            senders.Add(null); // Add a zero no message

            nextID = 1;

            queuPool.Reset();
            entityMap.Clear();

            sendGuard = false;
        }

        #endregion

        #region entity messages
        /// <summary>
        /// Dictionary with entity IDs including those that are children of 
        /// signal entities. As such it is not unique to game objects with
        /// the signal entity script, but includes any children of such
        /// </summary>
        private static readonly Dictionary<int, int> entityMap = new Dictionary<int, int>(250);

        /// <summary>
        /// Searches the transform for the parent SignalEntity and adds it and
        /// its children to the lookup table.
        /// </summary>
        /// <returns>The id of the SignalEntity parent.</returns>
        /// <param name="transform">Transform.</param>
        private static int RegisterSignalEntity( Transform transform )
        {
            // Walks up from the object itself. A MessageEntity must exist at or above it;
            // otherwise transform becomes null and GetComponent throws.
            MessageEntity se;
            do
			{
                se = transform.GetComponent<MessageEntity>();
				transform = transform.parent;
			}
			while (se == null);

            RegisterSignalEntity(se);

            return se.gameObject.GetInstanceID();
        }

        /// <summary>
        /// Registers the signal entity. Maps all children to the same 
        /// signal entity id so that one can supply any gameobject of the 
        /// hierachy and get messages for it via the signal entity parent.
        /// </summary>
        /// <param name="entity">Entity.</param>
        public static void RegisterSignalEntity(MessageEntity entity)
        {
            Transform parent = entity.transform;
            int parentID = entity.gameObject.GetInstanceID();
            
            RegisterEntityChildren(parent, parentID);
        }

        /// <summary>
        /// Objects in the hierarchy that are already mapped are mapped again to signalEntityID.
        /// Children attached later are not mapped.
        /// </summary>
        private static void RegisterEntityChildren(Transform parent, int signalEntityID)
        {
            // Add link for ourselves pointing to ourselves
            entityMap[parent.gameObject.GetInstanceID()] = signalEntityID;

            // Recursivly add link for any children of sorts.
            int childCount = parent.childCount;
            for( int i = 0; i < childCount; ++i )
            {
                RegisterEntityChildren(parent.GetChild(i), signalEntityID );
            }
        }

        public static void UnRegisterSignalEntity(MessageEntity entity)
        {
            UnRegisterEntityChildren(entity.transform);
        }

        /// <summary>
        /// Dictionary.Remove ignores ids that are not mapped.
        /// </summary>
        private static void UnRegisterEntityChildren(Transform parent)
        {
            // Remove link for ourselves
            entityMap.Remove(parent.gameObject.GetInstanceID());

            // Recursivly remove link for any children of sorts.
            int childCount = parent.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                UnRegisterEntityChildren(parent.GetChild(i));
            }
        }
        #endregion


        public static GameObject gameObject;
        private static int mainThreadId;

        static MessageSystem()
        {
            // Records the thread that first touches MessageSystem, for CheckThread.
            mainThreadId = Thread.CurrentThread.ManagedThreadId;

            // Make sure MessageSystem has a singelton support gameobject
            // to work with startcoroutine
            gameObject = new GameObject("MessageSystem GameObject");
            // HideAndDontSave keeps the object out of the hierarchy and scene saves.
            // DontDestroyOnLoad keeps it across scene loads.
            gameObject.hideFlags = HideFlags.HideAndDontSave;

            UnityEngine.Object.DontDestroyOnLoad(gameObject);

            // Make sure that indexes start at 1
            senders.Add(null);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        private static void CheckThread(string context)
        {
            if (Thread.CurrentThread.ManagedThreadId != mainThreadId)
            {
                var stackTrace = new System.Diagnostics.StackTrace();
            }
        }
    }

    public static class TheMessageExtensions
    {
        public static void Register<T>(this GameObject owner, Action<T> callback) where T : struct, Message
        {
            MessageSystem.EntityRegister(owner, callback);
        }

        public static void RegisterMaster<T>(this GameObject owner, Action<T> callback) where T : struct, Message
        {
            MessageSystem.EntityRegisterMaster(owner, callback);
        }

        public static void UnRegister<T>(this GameObject owner, Action<T> callback) where T : struct, Message
        {
            MessageSystem.EntityUnRegister(owner, callback);
        }

        /// <summary>
        /// Sends with no completion callback.
        /// </summary>
        public static void Send<T>(this GameObject target, T signal) where T : struct, Message
        {
            MessageSystem.EntitySend(target,signal);
        }
    }
}
