/*
 * Shared global clock for the whole simulation. Solvers call IncreaceDeltaTime once per step; it
 * adds Delta to Time, advances a step counter that wraps every Interval steps, and then raises
 * OnIncreaceTime. IsBreak is true only while that counter equals 1, which is how DataWriter thins
 * its output. Reset puts Time back to StartTime but leaves the counter unchanged.
 */
namespace ObbeTo.Util
{
    public static class SimulationTime
    {
        private static double startTime = 0.0;
        private static double endTime = 1.0;
        private static double delta = 0.01;
        private static double time = 0.0;
        private static int interval = 100;
        private static int counter = 1;

        private static TimeStatusEventHandler increacingHandler;

        public static event TimeStatusEventHandler OnIncreaceTime
        {
            add { increacingHandler += value; }
            remove { increacingHandler -= value; }
        }

        public static double EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public static double StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public static double Delta
        {
            get { return delta; }
            set { delta = value; }
        }

        public static double Time
        {
            get { return time; }
            set { time = value; }
        }
        public static void Reset() { time = startTime; }

        public static void IncreaceDeltaTime()
        {
            time += delta;
            // With Interval 3 the counter runs 1, 2, 3, 1, 2, 3, so IsBreak holds at the start and
            // after every third step.
            if (counter % Interval == 0)
            {
                counter = 1;
            }
            else
            {
                counter++;
            }

            if (increacingHandler != null)
            {
                increacingHandler();
            }
        }

        public static int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        public static int IntervalTime
        {
            // The casts truncate: Interval 100 with Delta 0.01 gives 1, but with Delta 0.001 gives
            // 0.
            get { return (int)(interval * delta); }
            set { interval = (int)(value / delta); }
        }

        public static int IntervalCount
        {
            // With the defaults, (1 - 0) / (0.01 * 100) gives 1 output interval. The setter solves
            // the same relation for Interval.
            get { return (int)((endTime - startTime) / (delta * interval)); }
            set { interval = (int)((endTime - startTime) / (delta * value)); }
        }


        public static bool IsBreak()
        {
            if (counter == 1) { return true; }
            else              { return false; }
        }

        public static bool IsSimulation()
        {
            if (startTime <= time && time <= endTime) { return true; }
            else                                      { return false; }
        }
    }
}
