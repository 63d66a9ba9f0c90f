/*
 * Static unit helpers that scale a value by powers of ten and convert hours or minutes to
 * milliseconds. For example, 2 minutes gives 2 × 60 × 1000 = 120000.
 */
namespace ObbeTo.Util
{
    public class Units
    {
        private const int MINUTES = 60, HOUR = 60;
        public static double HourToMiliSeconds(double h) { return Kilo(h * HOUR * MINUTES); }
        public static double MinutesToMiliSeconds(double m) { return Kilo(m * MINUTES); }

        public static double Mega(double val) { return val * 1e6; }
        public static double Kilo(double val) { return val * 1e3; }
        
        public static double Milli(double val) { return val * 1e-3; }
        public static double Micro(double val) { return val * 1e-6; }
    }
}
