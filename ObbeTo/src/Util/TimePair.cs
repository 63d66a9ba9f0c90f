/*
 * Pairs a simulation time with a value measured at it.
 */
namespace ObbeTo.Util
{
    public struct TimePair
    {
        public double Time;
        public double Data;
        public TimePair(double time, double data)
        {
            Time = time;
            Data = data;
        }
    }
}
