/*
 * Keeps one MeasureFiringRate per added neuron and queries them all together. Threshold starts at
 * 0, and setting it pushes the value to every measure added so far. A measure added afterwards is
 * not given the current threshold by this code. Both query methods return one entry per measure in
 * the order added, null entries included. That layout matches DataWriter.WriteAsyncTimeData, which
 * turns each position into a column.
 */
using System.Collections.Generic;
using ObbeTo.Neurons;

namespace ObbeTo.Util
{
    public class MeasureFiringRateManager
    {
        private double threshold;
        private List<MeasureFiringRate> measure = new List<MeasureFiringRate>();

        public MeasureFiringRateManager() { threshold = 0.0; }
        public MeasureFiringRateManager(Neuron n) : this() { AddNeuron(n); }
        public MeasureFiringRateManager(IEnumerable<Neuron> ns) : this() { AddNeuron(ns); }
        public MeasureFiringRateManager(params Neuron[] ns) : this() { AddNeuron((IEnumerable<Neuron>)ns); }

        public void AddNeuron(Neuron n) { measure.Add(new MeasureFiringRate(n)); }
        public void AddNeuron(IEnumerable<Neuron> ns)
        {
            foreach (Neuron n in ns) { measure.Add(new MeasureFiringRate(n)); }
        }
        public void AddNeuron(params Neuron[] ns) { AddNeuron((IEnumerable<Neuron>)ns); }

        public double Threshold
        {
            get { return threshold; }
            set
            {
                threshold = value;
                foreach (MeasureFiringRate mfr in measure)
                {
                    mfr.Threshold = threshold;
                }
            }
        }

        /// <summary>
        /// A new list is built on each call, and its entries may be null.
        /// </summary>
        public List<TimePair?> GetSpikeIntervals()
        {
            List<TimePair?> intervals = new List<TimePair?>();

            foreach (MeasureFiringRate mfr in measure)
            {
                intervals.Add(mfr.GetSpikeInterval());
            }

            return intervals;
        }

        public List<TimePair?> GetFiringRates()
        {
            List<TimePair?> rates = new List<TimePair?>();

            foreach (MeasureFiringRate mfr in measure)
            {
                rates.Add(mfr.GetFiringRate());
            }

            return rates;   
        }

    }
}
