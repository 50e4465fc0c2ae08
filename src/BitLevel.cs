namespace SelloutBits
{
    /// <summary>
    /// One timeout or VIP level: a cheer from Bits up to MaxBits, both inclusive, buys Seconds.
    /// Stored in Settings.json, and shown as-is in the main window's level lists.
    /// </summary>
    public class BitLevel
    {
        private int _Bits;

        public int Bits
        {
            get
            {
                return _Bits;
            }

            set
            {
                _Bits = value;
            }
        }

        private int _MaxBits;

        public int MaxBits
        {
            get
            {
                return _MaxBits;
            }

            set
            {
                _MaxBits = value;
            }
        }

        private long _Seconds;

        public long Seconds
        {
            get
            {
                return _Seconds;
            }

            set
            {
                _Seconds = value;
            }
        }

        /// <summary>
        /// The parameter names match the property names, so Newtonsoft.Json builds a level from
        /// Settings.json through this constructor.
        /// </summary>
        public BitLevel(int bits, int maxBits, long seconds)
        {
            Bits = bits;
            MaxBits = maxBits;
            Seconds = seconds;
        }

        public override string ToString()
        {
            return Bits + " - " + MaxBits + " bits: " + Seconds + " second" + (Seconds != 1L ? "s" : "");
        }
    }
}
