using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// Simple: the message type has no public fields, so queued sends keep no payload.
    /// Small: the payload is kept in the sender's queue until it is delivered.
    /// </summary>
    public enum SenderType
    {
        Simple,
        Small
    }

    /// <summary>
    /// Holds the subscribers of one message type: global ones, and per entity (an entity is the id
    /// of a MessageEntity root). A subscriber whose owner has been destroyed is dropped instead of
    /// called.
    /// </summary>
    public class Sender<T> : IMessageSender where T : struct, Message
    {
        /// <summary>
        /// Index of this sender in MessageSystem's list; 0 while the type is unregistered.
        /// </summary>
        public static int ID;

        public static SenderType SenderType;

        /// <summary>
        /// Payloads of queued sends, in send order.
        /// </summary>
        public readonly Queue<T> Queue = new Queue<T>();

        private readonly List<MessageSystem.CallbackWrapper> callbacks = new List<MessageSystem.CallbackWrapper>();

        private readonly Dictionary<int, List<MessageSystem.CallbackWrapper>> entityCallbacks = new Dictionary<int, List<MessageSystem.CallbackWrapper>>();

        public bool HasQueue
        {
            get { return Queue.Count > 0; }
        }

        public void Subscribe(Action<T> callback, UnityEngine.Object owner)
        {
            callbacks.Add(new MessageSystem.CallbackWrapper(callback, owner));
        }

        public void Subscribe(int entityId, GameObject owner, Action<T> callback)
        {
            List<MessageSystem.CallbackWrapper> list;
            if (!entityCallbacks.TryGetValue(entityId, out list))
            {
                list = new List<MessageSystem.CallbackWrapper>();
                entityCallbacks.Add(entityId, list);
            }
            list.Add(new MessageSystem.CallbackWrapper(callback, owner));
        }

        public void Unsubscribe(Action<T> callback)
        {
            Remove(callbacks, callback);
        }

        public void Unsubscribe(int entityId, Action<T> callback)
        {
            List<MessageSystem.CallbackWrapper> list;
            if (entityCallbacks.TryGetValue(entityId, out list))
                Remove(list, callback);
        }

        public bool IsSubscribed(Action<T> callback)
        {
            return IndexOf(callbacks, callback) >= 0;
        }

        public void Call(T message)
        {
            Call(callbacks, message);
        }

        public void Call(int entityId, T message)
        {
            List<MessageSystem.CallbackWrapper> list;
            if (entityCallbacks.TryGetValue(entityId, out list))
                Call(list, message);
        }

        public void SendNextQueued()
        {
            Call(Queue.Dequeue());
        }

        public void SendNextQueued(int entity)
        {
            Call(entity, Queue.Dequeue());
        }

        public void SendMessage()
        {
            Call(default(T));
        }

        public void SendMessage(int entity)
        {
            Call(entity, default(T));
        }

        public bool HasCallbacks()
        {
            if (callbacks.Exists(IsLive))
                return true;
            foreach (List<MessageSystem.CallbackWrapper> list in entityCallbacks.Values)
                if (list.Exists(IsLive))
                    return true;
            return false;
        }

        public void Reset()
        {
            callbacks.Clear();
            entityCallbacks.Clear();
            Queue.Clear();
            // MessageSystem.Reset empties its sender list, so the type must register again.
            ID = 0;
        }

        /// <summary>
        /// Calls the subscribers present when the call starts. A subscriber removed meanwhile, or
        /// whose owner is destroyed, is skipped; such entries are cleared once the call is done.
        /// </summary>
        private static void Call(List<MessageSystem.CallbackWrapper> list, T message)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                MessageSystem.CallbackWrapper wrapper = list[i];
                if (wrapper.Callback == null)
                    continue;
                if (wrapper.Owner == null)
                {
                    list[i] = default(MessageSystem.CallbackWrapper);
                    continue;
                }
                ((Action<T>)wrapper.Callback)(message);
            }
            list.RemoveAll(IsRemoved);
        }

        /// <summary>
        /// Blanks the entry rather than removing it, so a call in progress keeps its indexes.
        /// </summary>
        private static void Remove(List<MessageSystem.CallbackWrapper> list, Action<T> callback)
        {
            int index = IndexOf(list, callback);
            if (index >= 0)
                list[index] = default(MessageSystem.CallbackWrapper);
        }

        private static int IndexOf(List<MessageSystem.CallbackWrapper> list, Action<T> callback)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Callback != null && callback.Equals(list[i].Callback))
                    return i;
            }
            return -1;
        }

        private static bool IsRemoved(MessageSystem.CallbackWrapper wrapper)
        {
            return wrapper.Callback == null;
        }

        private static bool IsLive(MessageSystem.CallbackWrapper wrapper)
        {
            return wrapper.Callback != null && wrapper.Owner != null;
        }
    }
}
