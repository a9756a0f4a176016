/*
 * Pairs a timestamp with one boolean reading; the constructor sets both public fields.
 */
using System;

namespace PipeStudio
{
    public class MeasureLog
    {
        public DateTime datetime;
        public bool value;
        public MeasureLog( DateTime dt, bool v)
        {
            this.datetime = dt;
            this.value = v;
        }
    }
}
