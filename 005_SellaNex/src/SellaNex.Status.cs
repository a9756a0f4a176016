/*
 * Declares the panel status as a ushort bit set, one bit per condition so conditions combine, and
 * a one-member enum for devices linked to an input or output.
 */
using System; 

namespace SellaNex
{   
    //
    // stato del pannello
    // 
    [Flags]
    public enum PanelStatus : ushort
    {
        BATTERY_FAULT = 0x0001,
        LOW_BATTERY = 0x0002,
        MAINS_FAULT = 0x0004,
        MAINS_RT = 0x0008,    
        GROUND_FAULT = 0x0010,
        LOCAL_SOUNDER_ACTIVE = 0x0020,    
        LOCAL_SOUNDER_DISABLED = 0x0040,  
        LOCAL_SOUNDER_FAULT = 0x0080,    
        FAULT_24V_1 = 0x0100,
        FAULT_24V_2 = 0x0200,
        /// <summary>
        /// No member uses 0x0400, so that bit has no name; LOCAL_ALARM | LOCAL_FAULT gives 0x4800.
        /// </summary>
        LOCAL_ALARM = 0x0800,    
        LOCAL_PREALARM = 0x1000,    
        LOCAL_EARLYWARNING = 0x2000,     
        LOCAL_FAULT = 0x4000,      
        LOCAL_BYPASSED = 0x8000
    }
    

    //
    // dispositivi collegati ad un ingresso o un'uscita
    //
    public enum LinkedItemType
    {
        FA_DETECTOR = 1
    }
}
