using System;
using System.Collections.Generic;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// The marketing name of a phone (for instance, Nokia Lumia 920) from the manufacturer and the
    /// device code the OS reports (for instance, "RM-821_eu_euro1_342"). A code not in the table
    /// keeps the manufacturer and code as they are.
    /// </summary>
    public class PlatformDevice
    {
        private static readonly Dictionary<string, string> NokiaModels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "RM-914", "Lumia 520" }, { "RM-915", "Lumia 520" }, { "RM-917", "Lumia 520" },
            { "RM-846", "Lumia 620" },
            { "RM-941", "Lumia 625" }, { "RM-942", "Lumia 625" }, { "RM-943", "Lumia 625" },
            { "RM-885", "Lumia 720" },
            { "RM-824", "Lumia 820" }, { "RM-825", "Lumia 820" }, { "RM-826", "Lumia 820" },
            { "RM-820", "Lumia 920" }, { "RM-821", "Lumia 920" }, { "RM-822", "Lumia 920" },
            { "RM-892", "Lumia 925" }, { "RM-893", "Lumia 925" }, { "RM-910", "Lumia 925" },
            { "RM-875", "Lumia 1020" }, { "RM-876", "Lumia 1020" }, { "RM-877", "Lumia 1020" },
            { "RM-937", "Lumia 1520" }, { "RM-938", "Lumia 1520" }, { "RM-939", "Lumia 1520" }, { "RM-940", "Lumia 1520" }
        };

        private PlatformDevice(string modelName)
        {
            ModelName = modelName;
        }

        public string ModelName { get; private set; }

        public static PlatformDevice MapWindowsPhoneDeviceCodeToModel(string manufacturer, string deviceCode)
        {
            string model;
            string code = deviceCode.Split('_')[0];
            if (string.Equals(manufacturer, "NOKIA", StringComparison.OrdinalIgnoreCase) && NokiaModels.TryGetValue(code, out model))
            {
                return new PlatformDevice("Nokia " + model);
            }
            return new PlatformDevice(manufacturer + " " + deviceCode);
        }
    }
}
