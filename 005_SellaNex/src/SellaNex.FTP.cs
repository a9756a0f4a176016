namespace SellaNex
{   
    namespace Data
    {
        // tipi di oggetti che si possono creare / distruggere col comando FTP
        public enum FTPObjectType
        {
            /// <summary>
            /// The numeric values are used as the command code, so they must not be renumbered.
            /// </summary>
            FILE = 0,
            DIRECTORY = 1,
            SYMLINK = 2
        }
    }
}
