/*
 * Drives connection pieces by hand rather than through a solver. The spike test sets the clock and
 * each potential itself, then calls Update, which fires the subscribed handler that records spike
 * times; the glue test only sets one side's potential before joining the pair.
 */
using HodgkinHuxleySamp.Neurons;
using ObbeTo.Connection;
using ObbeTo.Util;
using Xunit;

namespace Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void PreSynapseCountsOneSpikeACrossingAndOverwritesTheOldestWhenFull()
        {
            Clock.Set(1.0, 100.0, 1);
            Cell cell = new Cell();
            cell.AddODE(() => 0.0, -10.0, "V");
            PreSynapse pre = new PreSynapse(cell, 2);
            cell.OnUpdateStatus += pre.UpdateSpikeTimings;
            SynapticCurrentFunction sinceSpike = (time, potential) => time;

            // Rises from -10 to 10 come at times 1, 4 and 6; the held 10 at time 2 adds no spike.
            double[] potentials = { -10.0, 10.0, 10.0, -10.0, 10.0, -10.0, 10.0 };
            for (int t = 0; t < potentials.Length; t++)
            {
                SimulationTime.Time = t;
                cell.Potential = potentials[t];
                cell.Update();
                if (t == 0) Assert.Equal(0.0, pre.GetSynapticCurrent(sinceSpike, 0.0));
            }

            Assert.Equal(new double?[] { 6.0, 4.0 }, pre.PreviousSpikeTimings);
            SimulationTime.Time = 7.0;
            // The identity function sums 7 − 6 and 7 − 4.
            Assert.Equal(1.0 + 3.0, pre.GetSynapticCurrent(sinceSpike, 0.0));
        }

        [Fact]
        public void GlueGivesEachSideTheOppositeCurrent()
        {
            HHConnect conn0 = new HHConnect();
            HHConnect conn1 = new HHConnect();
            conn1.Potential = -40.0;
            GapConnect.Glue(5.0, conn0, conn1);

            // The two sides get equal and opposite currents.
            Assert.Equal(4.0, conn0.GetGapCurrents(), 12);
            Assert.Equal(-4.0, conn1.GetGapCurrents(), 12);
        }
    }
}
