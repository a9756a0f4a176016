/*
 * Defines int codes for poll request kinds and for group kinds; casting an unnamed number to them
 * still succeeds.
 */
namespace SellaNex
{
    
    // filtro di interrogazione
    public enum PollType
    {
        CONFIGURATION = 1,
        GLOBAL_UPDATE = 2,
        STATUS_UPDATE = 7,
        FIRE_OBJECT_UPDATE = 0x10,
        FIRE_AUDIO_OBJECT_UPDATE = 0x11,
        POLL_CONFIGURATION_FORCE = 18
    }


    
    //
    // tipi di gruppo 
    //
    public enum TypeGroupType
    {
        UNKNOWN = -1,
        NONE = 0,
        INPUT = 1,
        OUTPUT = 2,
        ZONE = 3
    }
}
