using System;

namespace PipeStudio
{
    #region Structs for FlowGator/SCV serial protocol v 3.0.3

    #region Diagnostics

    /// <summary>
    /// Data structure to store AtE parameters in EEPROM memory
    /// </summary>
    internal struct AteParams
    {
        // SN
        public uint serial;             // 4 byte unico
        // Current adjustement
        public byte[] currentIR;          // 0xFF se non presente
        /// <summary>
        /// Each element is 0xFF when the value is not present, so readers must check for that
        /// before using it as a current setting.
        /// </summary>
        public byte[] currentBlue;        // 0xFF se non presente
        // Carv Value
        public ushort[] carvNomIR;       // 0xFFFF se non presente
        /// <summary>
        /// Each element is 0xFFFF when the value is not present.
        /// </summary>
        public ushort[] carvNomBlue;      // 0xFFFF se non presente
        // Gain
        public ushort[] gainIR;          // 0xFFFF se non presente
        public ushort[] gainBlue;         // 0xFFFF se non presente
        // Flow Meter
        public short calibrFlowA;            //a!*1000;
        public short calibrFlowB;            //b!*1000;
        public short calibrFlowC;            //c!*1000;
        // Temperature
        public short calibrTempM;            //m!*1000;
        public short calibrTempN;            //n!*1000;
    }

    #endregion

    #region Logger

    /// <summary>
    /// Sequence number and alarms status of a log data blocks
    /// </summary>
    internal struct LogBlockStatus
    {
        public ushort ID;
        public bool haveAllarm;
        public uint address;
    }

    /// <summary>
    /// Sequence number and  status of a event status blocks
    /// </summary>
    internal struct EventBlockStatus
    {
        public int ID;
        public bool isEmpty;
        public uint address;
    }

    /// <summary>
    /// Event data type
    /// </summary>
    public struct Events
    {
        public Int64 timestamp;

        /// <summary>
        /// Only 1 and 2 are given a meaning here; other values have none listed.
        /// </summary>
        public byte who;        // 1 -> system,   2 -> user
        public byte type;       // codice tipo evento
        public byte cls;        // classe evento per subType unione
        public byte id;         // codice evento per subType unione
        public byte detail;

        public byte futureUse;  // dato di espansione
    }

    /// <summary>
    /// Status flags for logging rows
    /// </summary>
    [Flags]
    public enum LogStatusFlags : ushort
    {
        /// <summary>
        /// Each member below is a single bit, so several conditions can be set together in one
        /// status word.
        /// </summary>
        None = 0,
        Alarm = 1 << 0,
        Warning = 1 << 1,
        CustomEvent = 1 << 2,
        FaultNotPresent = 1 << 3,
        FaultNoResponse = 1 << 4,
        FaultOptics = 1 << 5,
        FaultContamination = 1 << 6,
        InitOptics = 1 << 7,
        InitQuickCompensation = 1 << 8,
        FaultHighFlowRate = 1 << 9,
        FaultLowFlowRate = 1 << 10,
        FaultFlowMeter = 1 << 11,
        InitFlowMeter = 1 << 12,
        /// <summary>
        /// Bit 13 is the highest bit defined; bits 14 and 15 of the ushort are not assigned.
        /// </summary>
        TemperatureEvent = 1 << 13,
        STATUS_ALARM = Alarm, STATUS_WARNING = Warning, STATUS_CUSTOM_EVENT = CustomEvent,
        STATUS_FAULT_NOT_PRESENT = FaultNotPresent, STATUS_FAULT_NO_RESPONSE = FaultNoResponse,
        STATUS_FAULT_OPTICS = FaultOptics, STATUS_FAULT_CONTAMINATION = FaultContamination,
        STATUS_INIT_OPTICS = InitOptics, STATUS_INIT_QUICK_COMPENSATION = InitQuickCompensation,
        STATUS_FAULT_HIGH_FLOWRATE = FaultHighFlowRate, STATUS_FAULT_LOW_FLOWRATE = FaultLowFlowRate,
        STATUS_FAULT_FLOWMETER = FaultFlowMeter, STATUS_INIT_FLOWMETER = InitFlowMeter,
        STATUS_TEMPERATURE_EVENT = TemperatureEvent
    }

    /// <summary>
    /// Log data type
    /// </summary>
    public struct Logs
    {
        public Int64 timestamp; 

        /// <summary>
        /// Holds a LogStatusFlags bit set stored as a raw ushort; cast to the enum to test
        /// individual flags.
        /// </summary>
        public ushort status;        
        public ushort alarmThr;     
        public byte scvPercent;      
        public byte blueRatio;       
        public byte contamPercent;  
        public ushort flow;          
        /// <summary>
        /// Signed, so temperatures below zero can be represented, within -128 to 127.
        /// </summary>
        public sbyte temperature;  
    }


    #endregion

    #region Realtime Data

    /// <summary>
    /// Realtime status data type
    /// </summary>
    internal struct RealTimeStatus
    {
        /// <summary>
        /// Same bit layout as the log status, so LogStatusFlags applies here as well.
        /// </summary>
        public ushort status;           
        public ushort alarmThr;  
       
        public byte scvPercent;    
        public byte blueRatio;     
        
        public byte contamPercent; 
        public sbyte temperature;
        public ushort flow;            
    }

    /// <summary>
    /// Realtime acquisition data type
    /// </summary>
    internal struct RtData
    {
        public byte status;             // bit map
        public byte offset;             // offset on ADC
        public ushort backlevel;        // ADC backlevel after offset correction
        public ushort peakIR;           // IR peak after demodulation
        public ushort peakBlue;         // Blue peak after demodulation
        public ushort hotWire;          // HW reading
        public ushort ptc;              // PTC reading
        public ushort bridge;           // Bridge reading
    }

    #endregion

    #region Configuration

    /// <summary>
    /// Configuration data type
    /// </summary>
    public struct Settings
    {
        public byte signature;
        public byte selGain;
        public ushort tON;
        public ushort tOFF;
        public ushort acqPeriod;
        /// <summary>
        /// Expressed in tenths of a percent, so 0 to 1000 covers 0.0 to 100.0 percent; 455 means
        /// 45.5 percent.
        /// </summary>
        public ushort ltCarvIR;           //(0.0 ÷ 100.0)         uini_16    0,1 %
        public ushort ltCarvBlue;      //(0.0 ÷ 100.0)         uini_16    0,1 %   
        /// <summary>
        /// A DAC value limited to 0 to 4095, the range of a 12-bit converter.
        /// </summary>
        public ushort blSetpoint;      //(0 ÷ 4095)            uini_16    DAC
        public ushort blTolerance;     //(0 ÷ 4095)            uini_16    DAC
        /// <summary>
        /// A byte only holds 0 to 255, so the upper bound of 256 in the range comment cannot be
        /// stored.
        /// </summary>
        public byte blOffset;         //(0 ÷ 256)             uini_8       DAC 
    }

    #endregion

    #endregion

    public enum HoleDialogMode
    {
        Number,
        Distance,
        ByNumber = Number,
        ByDistance = Distance
    }

    public enum HoleInsertType
    {
        Hole,
        Capillary
    }

    public enum HoleNumberLayout
    {
        Centered,
        FromStart,
        EquallySpaced,
        Even = EquallySpaced
    }

    public enum HoleDistanceAlign
    {
        Start,
        Center,
        End
    }

    #region Commissioning

    #region Data Structures

    /// <summary>
    /// Device status data type
    /// </summary>
    internal struct DeviceStatus
    {
        public ushort generalStatus;        // bit map, system working status
        public ushort[] detectorStatus;     // bit map, detectors working status
        public byte[] ioStatus;             // bit map, io working status
        public ushort[] adcValue;           // value of ADC0..3 
        public ushort fanRPM;               // RPM of fan
    }

    /// <summary>
    /// Loop address data type
    /// </summary>
    internal struct LoopAddress
    {
        public byte[] physicalAddr;
        public byte logicalAddr;
    }

    public enum ComAddress : int
    {
        /// <summary>
        /// Zero is reserved as invalid, so a default or uninitialised value never addresses a real
        /// device.
        /// </summary>
        COM_ADDRESS_INVALID = 0,
        COM_ADDRESS_DETECTOR1 = 1,
        COM_ADDRESS_DETECTOR2 = 2,
        /// <summary>
        /// The values have gaps between them, so they should be treated as fixed protocol addresses
        /// rather than a contiguous sequence.
        /// </summary>
        COM_ADDRESS_CONTROLLER = 9,
        COM_ADDRESS_LOOP_IF = 10,
        COM_ADDRESS_HOST_USB = 14,
        COM_ADDRESS_HOST_WIFI = 15
    }

    #endregion
    #endregion


    public struct U_CalcTubeDia
    {
        public string LABEL;

        public double dim;

    }

}
