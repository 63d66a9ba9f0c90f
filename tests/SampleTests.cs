/*
 * Runs the sample Hodgkin-Huxley neurons over whole simulations and checks firing rates rather
 * than exact potentials. Each test resets the shared clock, registers neurons with a Calculator,
 * and polls a rate measure after every Calc until SimulationTime.IsSimulation turns false,
 * skipping steps whose rate is null. The last test also streams those rates to a file and reads
 * them back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HodgkinHuxleySamp.Connection;
using HodgkinHuxleySamp.Neurons;
using ObbeTo.Connection;
using ObbeTo.ODE;
using ObbeTo.Util;
using Xunit;

namespace Tests
{
    public class SampleTests
    {
        /// <summary>
        /// Collects every firing rate a single neuron reports over 200 time units at step 0.01,
        /// with the given current applied only after time 10.
        /// </summary>
        static List<TimePair> Rates(double stimulus)
        {
            Clock.Set(0.01, 200.0, 50);
            HHNeuron neuron = new HHNeuron();
            neuron.StimulusCurrentFunction = t => (10.0 < t) ? stimulus : 0.0;
            MeasureFiringRate measure = new MeasureFiringRate(neuron);
            Calculator calc = new Calculator(ODEType.RungeKutta4);
            calc.AddNeuron(neuron);

            List<TimePair> rates = new List<TimePair>();
            while (SimulationTime.IsSimulation())
            {
                calc.Calc();
                TimePair? rate = measure.GetFiringRate();
                if (rate != null) rates.Add(rate.Value);
            }
            return rates;
        }

        [Fact]
        public void HHNeuronFiresRepeatedlyUnderAStepStimulusOnly()
        {
            List<TimePair> rates = Rates(18.0);
            Assert.True(rates.Count >= 10, rates.Count + " rates");
            Assert.InRange(rates.Last().Data, 60.0, 110.0);

            // With no stimulus the neuron never reports a rate.
            Assert.Empty(Rates(0.0));
        }

        [Fact]
        public void ConnectedSampleFiresThroughSynapsesAndTheGapJunction()
        {
            Clock.Set(0.005, 300.0, 50);
            HHPre pre = new HHPre();
            HHPost post = new HHPost();
            HHConnect conn0 = new HHConnect();
            HHConnect conn1 = new HHConnect();
            pre.StimulusCurrentFunction = time => (0.0 < time && time < 200.0) ? 10.0 : 0.0;
            // Post gets NMDA input from pre and GABA input from conn0, which is itself driven by
            // pre; conn1 has no synaptic input or stimulus, so any spike it fires comes through
            // the gap junction.
            post.AddPreNeuron(pre, Syn.NMDA);
            conn0.AddPreNeuron(pre, Syn.NMDA);
            post.AddPreNeuron(conn0, Syn.GABA);
            GapConnect.Glue(5.0, conn0, conn1);
            Calculator calc = new Calculator(ODEType.Euler, pre, post, conn0, conn1);
            MeasureFiringRateManager measure = new MeasureFiringRateManager(pre, post, conn0, conn1);

            // Counts follow the order given to the manager: pre, post, conn0, conn1.
            int[] counts = new int[4];
            double lastRateTime = 0.0;
            while (SimulationTime.IsSimulation())
            {
                calc.Calc();
                List<TimePair?> rates = measure.GetFiringRates();
                for (int i = 0; i < 4; i++)
                {
                    if (rates[i] == null) continue;
                    counts[i]++;
                    lastRateTime = rates[i].Value.Time;
                }
            }

            Assert.True(counts[0] >= 10, "pre " + counts[0]);
            // Post must fire at least once but fewer times than pre.
            Assert.InRange(counts[1], 1, counts[0] - 1);
            Assert.True(counts[2] >= 5, "conn0 " + counts[2]);
            Assert.True(counts[3] >= 5, "conn1 " + counts[3]);
            // The stimulus stops at 200, so a rate reported at 210 or later would mean firing
            // outlived it.
            Assert.True(lastRateTime < 210.0, "a spike at " + lastRateTime);
        }

        [Fact]
        public void FiringRatesOfTwoNeuronsAreWrittenEachInItsOwnColumn()
        {
            Clock.Set(0.01, 150.0, 50);
            HHNeuron strong = new HHNeuron();
            HHNeuron weak = new HHNeuron();
            strong.StimulusCurrentFunction = t => 30.0;
            weak.StimulusCurrentFunction = t => 10.0;
            Calculator calc = new Calculator(ODEType.RungeKutta4, strong, weak);
            MeasureFiringRateManager measure = new MeasureFiringRateManager(strong, weak);

            string file = Path.GetTempFileName();
            using (DataWriter writer = new DataWriter(file))
            {
                while (SimulationTime.IsSimulation())
                {
                    calc.Calc();
                    writer.WriteAsyncTimeData(measure.GetFiringRates());
                }
            }
            string[][] rows = File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray();
            File.Delete(file);

            // Each row holds a time and one column per neuron, in the order given to the manager.
            Assert.All(rows, r => Assert.Equal(3, r.Length));
            double[] strongRates = rows.Where(r => r[2] == "null").Select(r => double.Parse(r[1])).ToArray();
            double[] weakRates = rows.Where(r => r[1] == "null").Select(r => double.Parse(r[2])).ToArray();
            // The count check expects each row to give one neuron's rate with the other column
            // written as null.
            Assert.Equal(rows.Length, strongRates.Length + weakRates.Length);
            Assert.NotEmpty(weakRates);
            Assert.True(strongRates.Min() > weakRates.Max());
        }
    }
}
