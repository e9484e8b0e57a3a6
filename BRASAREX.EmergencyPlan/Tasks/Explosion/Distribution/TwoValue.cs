namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution
{
    /// <summary>
    /// Pair of a length and a pressure; the length is set only through the constructor.
    /// </summary>
    public sealed class TwoValue<T1, T2>
    {
        private T2 _pressure;
        private T1 _length;

        public T1 Length
        {
            get { return _length; }
            private set { _length = value; }
        }

        public T2 Pressure
        {
            get { return _pressure; }
            set { _pressure = value; }
        }

        /// <summary>
        /// Both values are taken as given, with no null or range check.
        /// </summary>
        public TwoValue(T1 length, T2 pressure)
        {
            Length = length;
            Pressure = pressure;
        }
    }
}
