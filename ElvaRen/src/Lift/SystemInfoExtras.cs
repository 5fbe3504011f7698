/*
 * Classifies the running device as a HandHeldType: non-handheld devices give NotHandHeld at once,
 * and handheld ones defer to a private platform lookup.
 */
using UnityEngine;

namespace Lift {
    public class SystemInfoExtras {
        public SystemInfoExtras() { }
        protected internal SystemInfoExtras(System.UIntPtr dummy) { }

        /// <summary>
        /// Only the first two members have explicit values; Phone and later members count on from
        /// 2, so Tablet is 5.
        /// </summary>
        public enum HandHeldType {
            NotHandHeld = 0,
            HandHeldUnknown = 1,
            Phone,
            PhoneSized,
            MiniTablet,
            Tablet,
           
        };

        /// <summary>
        /// Nothing is cached; each read calls GetHandHeldType again.
        /// </summary>
        public static HandHeldType handHeldType {
            get {
                return GetHandHeldType();
            }
        }

        public static HandHeldType GetHandHeldType() {
            if (SystemInfo.deviceType != DeviceType.Handheld) {
                return HandHeldType.NotHandHeld;
            }
            // The platform lookup always returns NotHandHeld, so handheld devices currently report
            // NotHandHeld as well.
            return SystemInfoExtras.GetHandHeldTypePlatform();
        }
                
        private static HandHeldType GetHandHeldTypePlatform() {
            return HandHeldType.NotHandHeld;
        }

    }
}
