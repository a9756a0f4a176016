/*
 * Holds one decoded log reading: a raw index, a UTC time, five float measurements and a set of
 * status flags, all fixed when it is constructed.
 */
using System;

namespace PipeStudio
{
    /// <summary>
    /// Single immutable log record.
    /// </summary>
    public sealed class LogSample
    {
        public int RawIndex { get; }
        public DateTime TimestampUtc { get; }
        /// <summary>
        /// Formats the time in UTC, with the month abbreviation from the current culture, for
        /// example "05-Mar 14:07".
        /// </summary>
        public string TimestampLabel => TimestampUtc.ToUniversalTime().ToString("dd-MMM HH:mm");

        public float Ir { get; }
        public float Blue { get; }
        public float Contam { get; }
        public float Flow { get; }
        public float Temp { get; }

        public LogStatusFlags Status { get; }

        public LogSample(int rawIndex, DateTime timestampUtc,
            float ir, float blue, float contam, float flow, float temp,
            LogStatusFlags status)
        {
            RawIndex = rawIndex;
            TimestampUtc = timestampUtc;
            Ir = ir; Blue = blue; Contam = contam; Flow = flow; Temp = temp;
            Status = status;
        }

        /// <summary>
        /// True when any bit of f is set in Status, so a mask that combines several flags matches
        /// when just one of them is set.
        /// </summary>
        public bool Has(LogStatusFlags f) => (Status & f) != 0;
    }
}
