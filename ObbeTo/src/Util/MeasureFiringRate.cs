/*
 * Detects upward threshold crossings of one neuron's potential by subscribing to its status
 * updates, and keeps the latest inter-spike interval and the rate derived from it. Each new value
 * can be read once. GetSpikeInterval and GetFiringRate return it on the first call after a spike
 * and null after that.
 */
using ObbeTo.Neurons;

namespace ObbeTo.Util
{
    public class MeasureFiringRate
    {
        Neuron neuron;
        bool isDepolarizing;  //細胞が脱分極を始めたかどうか
        double threshold;

        TimePair interval;
        TimePair firingRate;

        public MeasureFiringRate(Neuron neuron) : this(neuron, 0.0) { }
        public MeasureFiringRate(Neuron neuron, double threshold)
        {
            isDepolarizing = false;
            this.neuron = neuron;
            this.threshold = threshold;

            // Detection runs once for each Neuron.Update call. Nothing unsubscribes, so the neuron
            // keeps this object reachable.
            this.neuron.OnUpdateStatus += UpdateSpikeTimings;
        }
        public double Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }
        public TimePair? GetSpikeInterval()
        {
            if (!hasGetInterval)
            {
                hasGetInterval = true;
                return interval;
            }
            else
            {
                return null;
            }
        }
        public TimePair? GetFiringRate()
        {
            if (!hasGetFiringRate)
            {
                hasGetFiringRate = true;
                return firingRate;
            }
            else
            {
                return null;
            }
        }
        double? prevSpikeTime = null;
        /// <summary>
        /// These start true so that nothing is returned before two spikes have produced an
        /// interval.
        /// </summary>
        bool hasGetInterval = true;
        bool hasGetFiringRate = true;
        public void UpdateSpikeTimings()
        {
            if (isSpikeTiming())
            {
                // The first spike only records its time, since an interval needs a previous spike.
                if (prevSpikeTime != null)
                {
                    double inval = SimulationTime.Time - prevSpikeTime.Value;
                    interval = new TimePair(SimulationTime.Time, inval);
                    // The rate is 1000 divided by the interval. For example, spikes at 20 and 45
                    // give an interval of 25 and a rate of 40, both stamped at time 45.
                    firingRate = new TimePair(SimulationTime.Time, 1000.0 / inval);

                    hasGetInterval = false;
                    hasGetFiringRate = false;
                }
                prevSpikeTime = SimulationTime.Time;
            }
        }

        private bool isSpikeTiming()
        {
            // This is the same latch as in PreSynapse: a spike is reported once per crossing, and
            // a potential exactly at threshold neither fires nor re-arms it.
            if (neuron.Potential > Threshold && !isDepolarizing)
            {
                isDepolarizing = true;
                return true;
            }
            else if (neuron.Potential < Threshold)
            {
                isDepolarizing = false;
                return false;
            }
            else
            {
                return false;
            }
        }
    }
}
