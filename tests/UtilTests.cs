/*
 * Checks utilities against a neuron whose potential is set by hand: the firing-rate measure, the
 * data writer and the interval conversions of the shared clock. Each test resets that clock first,
 * since the measure and the writer both read it.
 */
using System.IO;
using ObbeTo.Util;
using Xunit;

namespace Tests
{
    public class UtilTests
    {
        [Fact]
        public void FiringRateComesAfterTwoSpikesOnceEachAsThousandOverInterval()
        {
            Clock.Set(1.0, 100.0, 1);
            Cell cell = new Cell();
            cell.AddODE(() => 0.0, -10.0, "V");
            MeasureFiringRate measure = new MeasureFiringRate(cell);

            // Each pass makes one spike at time t by raising the potential to 10 and dropping it
            // back before time moves.
            foreach (double t in new[] { 10.0, 30.0 })
            {
                Assert.Null(measure.GetFiringRate());
                SimulationTime.Time = t;
                cell.Potential = 10.0;
                cell.Update();
                cell.Potential = -10.0;
                cell.Update();
            }

            TimePair? rate = measure.GetFiringRate();
            Assert.Equal(30.0, rate.Value.Time);
            // Spikes at 10 and 30 give an interval of 20 and a rate of 1000 / 20 = 50, reported at
            // the second spike and only once.
            Assert.Equal(50.0, rate.Value.Data, 12);
            Assert.Equal(20.0, measure.GetSpikeInterval().Value.Data, 12);
            Assert.Null(measure.GetFiringRate());
        }

        [Fact]
        public void WriterWritesTheHeaderOnceAndRowsOnlyOnBreakSteps()
        {
            Clock.Set(1.0, 100.0, 3);
            Cell cell = new Cell();
            cell.AddODE(() => 0.0, 2.0, "V");
            cell.AddODE(() => 0.0, 5.0, "W");

            string file = Path.GetTempFileName();
            using (DataWriter writer = new DataWriter(file))
            {
                // With interval 3, only the steps at times 0, 3 and 6 of the seven produce rows,
                // after a header written once.
                for (int step = 0; step < 7; step++)
                {
                    writer.Write(cell);
                    SimulationTime.IncreaceDeltaTime();
                }
            }
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            Assert.Equal(new[] {
                "#1:Time \t2:V\t3:W",
                0.0.ToString("e") + "\t" + 2.0.ToString("e") + "\t" + 5.0.ToString("e"),
                3.0.ToString("e") + "\t" + 2.0.ToString("e") + "\t" + 5.0.ToString("e"),
                6.0.ToString("e") + "\t" + 2.0.ToString("e") + "\t" + 5.0.ToString("e") }, lines);
        }

        [Fact]
        public void IntervalTimeAndIntervalCountConvertToSteps()
        {
            Clock.Set(0.01, 1.0, 1);
            SimulationTime.IntervalTime = 1;
            // One time unit at step 0.01 is 100 steps.
            Assert.Equal(100, SimulationTime.Interval);
            Assert.Equal(1, SimulationTime.IntervalTime);

            SimulationTime.IntervalCount = 4;
            // Splitting the 100 steps from 0 to 1.0 into 4 gives 25.
            Assert.Equal(25, SimulationTime.Interval);
            Assert.Equal(4, SimulationTime.IntervalCount);
        }
    }
}
