using System;

namespace SellaNex
{
    namespace Data
    {
        //
        // quota di spazio per la rete, rimanente
        //
        public struct ConfigurationQuota
        {
            /// <summary>
            /// The fields are unsigned 32-bit, so usage above the assigned quota cannot show up as
            /// a negative remainder.
            /// </summary>
            public UInt32 QuotaAssigned;
            public UInt32 QuotaUsed;
            public UInt32 BackupQuota;
        }


        //
        // struttura che mantiene la lista di file + la lista di directory
        //
        public struct ConfigurationFSInfo
        {
            /// <summary>
            /// Files hold full Configuration records, while Directories hold names only.
            /// </summary>
            public Configuration[] Files;
            public String[] Directories;
        }
    }    
}
