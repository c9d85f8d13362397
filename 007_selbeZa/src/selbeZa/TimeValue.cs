using System;

namespace selbeZa
{
    /// <summary>
    /// valore di una serie temporale alla data e ora data
    /// </summary>
    public class TimeValue
    {
        public DateTime data { get; set; }
        public double value { get; set; }

        public TimeValue()
        {
        }

        public TimeValue(DateTime data, double value)
        {
            this.data = data;
            this.value = value;
        }
    }
}
