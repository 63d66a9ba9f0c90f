using ObbeTo.Neurons;
using ObbeTo.Util;
using Xunit;

// SimulationTime is one static clock shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A neuron with no ODE of its own; a test adds them with AddODE.
    /// </summary>
    class Cell : Neuron
    {
    }

    static class Clock
    {
        /// <summary>
        /// Sets the shared clock to start at 0, with its break counter back at the first step.
        /// </summary>
        public static void Set(double delta, double end, int interval)
        {
            SimulationTime.Delta = delta;
            SimulationTime.StartTime = 0.0;
            SimulationTime.EndTime = end;
            SimulationTime.Interval = 1;
            SimulationTime.IncreaceDeltaTime();
            SimulationTime.Interval = interval;
            SimulationTime.Reset();
        }
    }
}
