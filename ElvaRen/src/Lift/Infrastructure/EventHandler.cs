/*
 * Declares a key/value pair for event payloads and an interface for sinks that take single events,
 * begin/end pairs and a Report call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lift.Infrastructure
{
    public struct EventPair
    {
        public string Key;
        public string Value;

        public EventPair(string k, string v)
        {
            Key = k;
            Value = v;
        }
    }

    public interface IEventHandler
    {
        void Event(EventType type, string evnt, List<EventPair> payLoad);
        void BeginEvent(EventType type, string evnt, List<EventPair> payLoad);
        void EndEvent(EventType type, string evnt, List<EventPair> payload);
        void Report();
    }
}
