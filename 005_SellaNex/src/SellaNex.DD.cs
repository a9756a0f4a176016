using System; 

namespace SellaNex
{   
    //
    // filtro di invio DD_Object, DD_Area, ...
    //
    [Flags]
    public enum IntrusionDeviceFilter : ulong
    {
        DEVICE              = 0x0001,
        SCENARIOS           = 0x0002,
        AREAS               = 0x0004,
        ZONES               = 0x0008,
        PERIPHERALS         = 0x0010,
        THERMOSTATS         = 0x0020,
        COUNTERS            = 0x0040,
        MASKS               = 0x0080,
        GROUPS              = 0x0100,
        ROOMS               = 0x0200,
        HOMESCENARIOS       = 0x0400,
        WWN                 = 0x0800,
        PRIVACY             = 0x1000,
        OBJECT_MODE         = 0x2000,
        BIND_REQUESTS       = 0x4000,
        /// <summary>
        /// When this bit is clear, the configuration is sent as a JSON object instead of a JSON
        /// array.
        /// </summary>
        DEVICES_AS_ARRAY    = 0x8000,     // invia la plain config in formato json-array, altrimenti invia in formato json oggetto
        SCHEDULERS          = 0x10000,
        NVR                 = 0x20000,
        NVR_INSPECTIONS     = 0x40000,
        POLLED_ATS          = 0x80000,

        /// <summary>
        /// Bits 0x100000 to 0x800000 are unused, and USER and SIM sit higher up, so any combined
        /// mask needs the ulong base type.
        /// </summary>
        USER                = 0x1000000,
        SIM                 = 0x2000000,
    }
}
