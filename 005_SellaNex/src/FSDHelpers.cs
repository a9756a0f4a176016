namespace SellaNex
{
    /// <summary>
    /// Extension helpers that turn raw relay and detector status flags into enums and booleans;
    /// each test looks only at its own bits and ignores the rest.
    /// </summary>
    public static class FSDHelpers
    {
        /// <summary>
        /// Get the direction flag from the specified relay status.
        /// </summary>
        /// <param name="flags"><see cref="FSD_IORelayStatus"/> flags</param>
        /// <returns><see cref="FSD_IODirection"/> enum</returns>
        public static FSD_IODirection GetDirection(this FSD_IORelayStatus flags)
        {
            // A clear DIRECTION_OUTPUT bit means input, so a zero flags value reads as an input
            // channel.
            return (flags & FSD_IORelayStatus.DIRECTION_OUTPUT) == 0 ? FSD_IODirection.INPUT : FSD_IODirection.OUTPUT;
        }

        /// <summary>
        /// Determine the polarity setting of a non-output channel (used for contact sensing)
        /// </summary>
        /// <param name="flags"><see cref="FSD_IORelayStatus"/> flags</param>
        /// <returns><see cref="FSD_IOPolarity"/> enum</returns>
        public static FSD_IOPolarity GetPolarity(this FSD_IORelayStatus flags)
        {
            // Only meaningful for input channels; with the bit clear, including all-zero flags,
            // the channel reads as normally closed.
            return (flags & FSD_IORelayStatus.POLARITY_NORMALLY_OPEN) == 0 ? FSD_IOPolarity.NORMALLY_CLOSED : FSD_IOPolarity.NORMALLY_OPENED;
        }

        /// <summary>
        /// Determine if this is a positive pull-up scheme for contact sensing
        /// </summary>
        /// <param name="flags"><see cref="FSD_IORelayStatus"/> flags</param>
        /// <returns><see cref="FSD_IOPullUp"/> enum</returns>
        public static FSD_IOPullUp GetPullUp(this FSD_IORelayStatus flags)
        {
            // A clear PULL_UP_NEGATIVE bit means a positive reference, so zero flags give
            // POSITIVE_REFERENCE.
            return (flags & FSD_IORelayStatus.PULL_UP_NEGATIVE) == 0 ? FSD_IOPullUp.POSITIVE_REFERENCE : FSD_IOPullUp.NEGATIVE_REFERENCE;
        }

        /// <summary>
        /// Is this detector bypassed (deliberately taken out of service)?
        /// </summary>
        /// <param name="flags"><see cref="FSD_DetectorStatus"/> flags</param>
        /// <returns>True if inoperative</returns>
        public static bool IsBypassed(this FSD_DetectorStatus flags)
        {
            return (flags & FSD_DetectorStatus.EXCLUDED) != 0;
        }

        /// <summary>
        /// Any one of these bits counts as an alarm condition; CUSTOM is grouped with ALARM and
        /// WARNING.
        /// </summary>
        public const FSD_DetectorStatus FSD_DETECTOR_ALARM_STATUS = FSD_DetectorStatus.ALARM | FSD_DetectorStatus.WARNING | FSD_DetectorStatus.CUSTOM;
        /// <summary>
        /// Any single fault bit makes HasFaults true; a new fault flag must be added here or it
        /// will be ignored.
        /// </summary>
        public const FSD_DetectorStatus FSD_DETECTOR_FAULT_STATUS = FSD_DetectorStatus.FAULT_NOT_PRESENT | FSD_DetectorStatus.FAULT_NO_RESPONSE | FSD_DetectorStatus.FAULT_OPTICS | FSD_DetectorStatus.FAULT_CONTAMINATION | FSD_DetectorStatus.FAULT_HIGH_FLOWRATE | FSD_DetectorStatus.FAULT_LOW_FLOWRATE | FSD_DetectorStatus.FAULT_FLOWMETER;
        
        public static bool IsAlarmWarningCustom(this FSD_DetectorStatus flags) => (flags & FSD_DETECTOR_ALARM_STATUS) != 0;
        public static bool HasFaults(this FSD_DetectorStatus flags) => (flags & FSD_DETECTOR_FAULT_STATUS) != 0;
        /// <summary>
        /// True only when no fault, bypass or alarm bit is set, so zero flags are OK while unlisted
        /// bits never affect the result.
        /// </summary>
        public static bool StatusOk(this FSD_DetectorStatus flags) => !flags.HasFaults() && !flags.IsBypassed() && !flags.IsAlarmWarningCustom();
    }
}
