/*
 * Keeps a registry of callbacks indexed two ways, by observer and by notification name, where each
 * registration is one ObserverInfo shared by both maps. Adding puts the same entry into both
 * lists, and removal marks it inactive and takes it out of both, dropping any key whose list
 * becomes empty. Sending looks entries up by name and keeps those whose obj is null or is the very
 * object sent. It then calls each kept entry that is still active, so callbacks can add or remove
 * observers during a send. A default instance is created on first use, and the static Native
 * functions turn GC handles and UTF-16 string pointers into arguments for the public methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Lift
{
    /// <summary>
    /// A NotificationCentre is a singleton class that lets you add observers to be notified of user-created Notifications.
    /// </summary>
    public class NotificationCentre
    {
        #region Singleton Pattern

        /// <summary>
        /// Created on the first read of DefaultNotificationCentre and returned by every later read.
        /// </summary>
        private static NotificationCentre _DefaultNotificationCentre;//singleton

        #endregion

        /// <summary>
        /// One registration; the same instance sits in both maps, so removal can find it by
        /// reference in the name list.
        /// </summary>
        private class ObserverInfo
        {
            public object                observer = null;
            public string                name     = null;
            public object                obj      = null;
            /// <summary>
            /// Starts as a no-op so the field is never null; DoAddObserver always overwrites it
            /// with the caller's non-null callback.
            /// </summary>
            public NotificationCallback  callback = delegate(object a, string b, object c, object d) {};//nops
            /// <summary>
            /// Cleared on removal; SendNotification checks it to skip entries removed after its
            /// snapshot of matches was taken.
            /// </summary>
            public Boolean               isActive = true;
        }

        public delegate void NotificationCallback( object observer, string name, object obj, object senderInfo );

        /// <summary>
        /// Observer key to its registrations; for ownerless registrations the key is the
        /// ObserverInfo itself.
        /// </summary>
        private Dictionary<object, List<ObserverInfo>>   ObserverMap   = new Dictionary<object, List<ObserverInfo>>();
        /// <summary>
        /// Notification name to registrations in the order they were added, which is the order
        /// SendNotification calls them.
        /// </summary>
        private Dictionary<string, List<ObserverInfo>> NotifyNameMap = new Dictionary<string, List<ObserverInfo>>();

        public NotificationCentre() { }

        /// <summary>
        /// Counts distinct observer keys, not registrations: two AddObserver calls with the same
        /// observer count as one.
        /// </summary>
        public int NumberOfObservers { get { return ObserverMap.Count; } }
        public int NumberOfNotifyNames { get { return NotifyNameMap.Count; } }

        #region Singleton Pattern
        public static NotificationCentre DefaultNotificationCentre
        {
            get
            {
                if (_DefaultNotificationCentre == null)
                {
                    _DefaultNotificationCentre = new NotificationCentre();
                }
                return _DefaultNotificationCentre;
            }           
        }
        #endregion

        /// <summary>
        /// Rejects a null observer with NullReferenceException, then returns the observer itself as
        /// the key for later removal.
        /// </summary>
        public object AddObserver( object observer, string name, object obj, NotificationCallback callback )
        {
            if (observer == null)
                throw new NullReferenceException();

            return DoAddObserver(observer, name, obj, callback);
        }

        /// <summary>
        /// Ownerless form: the new ObserverInfo becomes the key and is returned, so the caller must
        /// keep that object to pass to RemoveObserver.
        /// </summary>
        public object AddObserver( string name, object obj, NotificationCallback callback )
        {
            return DoAddObserver(null, name, obj, callback);
        }

        /// <summary>
        /// Null name and obj act as wildcards, so every registration of this observer is removed.
        /// </summary>
        public void RemoveObserver( object observer )
        {
            RemoveObserver(observer, null, null);
        }

        /// <summary>
        /// A null name or obj matches anything; name compares by string value, while obj compares
        /// by reference because both sides are typed object. For example, name "Hit" with obj null
        /// removes all of the observer's "Hit" registrations, whatever their obj. An unknown
        /// observer is a no-op.
        /// </summary>
        public void RemoveObserver( object observer, string name, object obj=null )
        {
            if (observer == null)
                throw new NullReferenceException();

            List<ObserverInfo> oinfos = null;

            if (ObserverMap.TryGetValue(observer, out oinfos))
            {
                // NOTE: if you remove an object while you are iterating through the notification list, and that 
                // object then gets notified by the same notification, it may want to access its observer list, 
                // so observer lists must remain valid and updated.
                for (int oi = oinfos.Count - 1; oi >= 0; --oi)
                {
                    // Walking backwards lets RemoveAt(oi) run without shifting entries that have
                    // not been visited yet.
                    ObserverInfo oinfo  = oinfos[oi];
                    bool         match1 = (name != null) ? name == oinfo.name : true;
                    bool         match2 = (obj  != null) ? obj  == oinfo.obj  : true;

                    if (match1 && match2)
                    {
                        // Cleared before unlinking so that a send already in progress, which holds
                        // its own snapshot, skips this entry.
                        oinfo.isActive = false;

                        // remove from notify name list
                        List<ObserverInfo> nminfos = null;

                        if (NotifyNameMap.TryGetValue(oinfo.name, out nminfos) == true)
                        {
                            for (int nmi = nminfos.Count - 1; nmi >= 0; --nmi)
                            {
                                // Compares by reference, so only this exact registration leaves
                                // the name list, not other observers' entries under the same name.
                                if (nminfos[nmi] == oinfo)
                                {
                                    nminfos.RemoveAt(nmi);
                                }
                            }

                            // Dropping empty name lists keeps NumberOfNotifyNames equal to the
                            // names that still have listeners.
                            if(nminfos.Count == 0)
                            {
                                NotifyNameMap.Remove(oinfo.name);
                            }
                        }

                        // remove from observer list
                        oinfos.RemoveAt(oi);
                    }
                }

                // Once the observer has no registrations left, its key goes too, so
                // NumberOfObservers stays accurate.
                if (oinfos.Count == 0)
                {
                    ObserverMap.Remove(observer);
                }
            }
        }

        /// <summary>
        /// A null name throws, while an unregistered name returns quietly. An entry registered with
        /// obj null hears every send of that name, and one registered with enemyA hears only sends
        /// passing that same enemyA reference. userData reaches callbacks as senderInfo.
        /// </summary>
        public void SendNotification( string name, object obj, object userData=null )
        {
            if (name == null)
                throw new NullReferenceException();

            List<ObserverInfo> oinfos = null;

            // lookup observers by name, not found is ok
            if (!NotifyNameMap.TryGetValue(name, out oinfos))
                return;

            // Observers added by a callback during this send are not in the snapshot, so they are
            // first called on the next send.
            List<ObserverInfo> oinfosMatched = new List<ObserverInfo>();

            // make copy so we are not affected if observers add or remove themselves while notifying
            foreach( ObserverInfo oinfo in oinfos )
            {
                if( object.ReferenceEquals(oinfo.obj, null) || object.ReferenceEquals(obj, oinfo.obj) )
                {
                    oinfosMatched.Add(oinfo);
                }
            }

            // notify observers             
            foreach( ObserverInfo oinfo in oinfosMatched )
            {
                // check in case the observer removed itself from a previous notification
                if( oinfo.isActive )
                {
                    // The first argument is the stored key, which for ownerless registrations is
                    // the ObserverInfo instead of a caller object.
                    oinfo.callback(oinfo.observer, name, obj, userData);
                }
            }
        }

        /// <summary>
        /// Name and callback are required. Nothing deduplicates: adding the same arguments twice
        /// makes two entries, and the callback then runs twice per send.
        /// </summary>
        object DoAddObserver( object observer, string name, object obj, NotificationCallback callback )
        {
            if (name == null || callback == null)
                throw new NullReferenceException();

            ObserverInfo oinfo = new ObserverInfo();

            // no observer means that the adder "owns" the notification
            if (object.ReferenceEquals(observer, null))
                observer = oinfo;// assign this oinfo instance as the key                               

            oinfo.observer = observer;
            oinfo.name     = name;
            oinfo.obj      = obj;
            oinfo.callback = callback;

            List<ObserverInfo> oinfos = null;

            // add to observer map
            if (!ObserverMap.TryGetValue(observer, out oinfos))
            {
                oinfos = new List<ObserverInfo>();
                // Lists are created lazily per key and removed again by RemoveObserver when they
                // empty.
                ObserverMap[observer] = oinfos;
            }

            oinfos.Add(oinfo);

            // add to notification name map
            if (!NotifyNameMap.TryGetValue(name, out oinfos))
            {
                oinfos = new List<ObserverInfo>();
                NotifyNameMap[name] = oinfos;
            }

            oinfos.Add(oinfo);

            // Returns the key used in ObserverMap, which is the observer or, when none was given,
            // the new ObserverInfo.
            return observer;
        }

        /// <summary>
        /// The field initializers still run, so both maps exist even when this constructor is used.
        /// </summary>
        protected internal NotificationCentre(System.UIntPtr dummy){}

        /// <summary>
        /// Slot 0 is a UTF-16 name pointer, and slots 1 and 2 hold handles to obj and callback; the
        /// returned owner key goes back as a new handle.
        /// </summary>
        public static unsafe long AddObserverByNameNative(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AddObserver(Marshal.PtrToStringUni(*(IntPtr*)args), (System.Object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 1)), (Lift.NotificationCentre.NotificationCallback)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2))));
        }

        /// <summary>
        /// Slots in order: observer handle, name pointer, obj handle, callback handle.
        /// </summary>
        public static unsafe long AddObserverNative(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AddObserver((object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1)), (System.Object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2)), (Lift.NotificationCentre.NotificationCallback)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 3))));
        }

        /// <summary>
        /// Calls DoAddObserver directly, so a null observer handle is not rejected and gets the
        /// ownerless behaviour.
        /// </summary>
        public static unsafe long DoAddObserverNative(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).DoAddObserver((object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1)), (System.Object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2)), (Lift.NotificationCentre.NotificationCallback)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 3))));
        }

        /// <summary>
        /// Ignores instance and args and returns a handle to the shared default centre.
        /// </summary>
        public static unsafe long GetDefaultCentreNative(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Lift.NotificationCentre.DefaultNotificationCentre);
        }

        public static unsafe long GetNumberOfNotifyNamesNative(long instance, long* args)
        {
            // The int count is boxed into a new handle.
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).NumberOfNotifyNames);
        }

        public static unsafe long GetNumberOfObserversNative(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).NumberOfObservers);
        }

        /// <summary>
        /// Slot 0 is the observer handle; returns -1L because there is no result.
        /// </summary>
        public static unsafe long RemoveObserverNative(long instance, long* args)
        {
            ((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RemoveObserver((object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
            return -1L;
        }

        /// <summary>
        /// Slots in order: observer handle, name pointer, obj handle.
        /// </summary>
        public static unsafe long RemoveObserverByNameNative(long instance, long* args)
        {
            ((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RemoveObserver((object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1)), (System.Object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2)));
            return -1L;
        }

        /// <summary>
        /// Slots in order: name pointer, obj handle, userData handle.
        /// </summary>
        public static unsafe long SendNotificationNative(long instance, long* args)
        {
            ((Lift.NotificationCentre)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SendNotification(Marshal.PtrToStringUni(*(IntPtr*)args), (System.Object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 1)), (System.Object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 2)));
            return -1L;
        }
    }
}
