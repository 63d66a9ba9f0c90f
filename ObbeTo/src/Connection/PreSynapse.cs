/*
 * Detects upward threshold crossings of one neuron's membrane potential and records their
 * simulation times in a fixed-size ring buffer. It then turns those times into a synaptic current.
 * UpdateSpikeTimings must be called every step for any crossing to be seen. GetSynapticCurrent
 * sums a supplied function over each recorded spike, evaluated at the time elapsed since it.
 */
using System;

using ObbeTo.Neurons;
using ObbeTo.Util;

namespace ObbeTo.Connection
{
    /// <summary>
    /// 前シナプスの機能を提供します
    /// </summary>
    public class PreSynapse
    {
        private Neuron selfNeuron;
        bool isDepolarizing;  //細胞が脱分極を始めたかどうか
        double threshold;
        /// <summary>
        /// This is the next slot to write. Once the buffer is full, the oldest spike is
        /// overwritten, so at most buffer spikes contribute current; with the default 10, the 11th
        /// spike replaces the 1st.
        /// </summary>
        int ringIndex;
        int ringBufferSize;
        /// <summary>
        /// Unused slots stay null and are skipped when current is summed.
        /// </summary>
        Nullable<double>[] prevSpikeTimings;  //概ね活動電位が発生したタイミング

        public PreSynapse(Neuron selfNeuron)
            : this(selfNeuron, 10) { }
        public PreSynapse(Neuron selfNeuron, int buffer)
            : this(selfNeuron, buffer, 0.0) { }
        public PreSynapse(Neuron selfNeuron, int buffer, double threshold)
        {
            this.selfNeuron = selfNeuron;
            this.prevSpikeTimings = new Nullable<double>[buffer];
            this.isDepolarizing = false;
            this.threshold = threshold;
            this.ringIndex = 0;
            this.ringBufferSize = buffer;
        }

        public double Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }
        public Nullable<double>[] PreviousSpikeTimings { get { return prevSpikeTimings; } }
        public void UpdateSpikeTimings()
        {
            if (isSpikeTiming())
            {
                prevSpikeTimings[ringIndex] = SimulationTime.Time;

                ++ringIndex;
                if (ringIndex >= ringBufferSize)
                    ringIndex = 0;
            }
        }
        private bool isSpikeTiming()  //細胞が活動電位を発生しているかどうか
        {
            // A spike is reported only on the first check above threshold. The latch stays set
            // until the potential falls strictly below threshold, so a value exactly at threshold
            // neither fires nor resets. With threshold 0, potentials -5, 3, 8, -1, 2 give spikes
            // at 3 and 2 only.
            if (selfNeuron.Potential > Threshold && !isDepolarizing)
            {
                isDepolarizing = true;
                return true;
            }
            else if (selfNeuron.Potential < Threshold)
            {
                isDepolarizing = false;
                return false;
            }
            else
            {
                return false;
            }
        }
        public double GetSynapticCurrent(SynapticCurrentFunction synFunc, double postPotential)
        {
            double ret = 0.0;
            foreach (Nullable<double>time in PreviousSpikeTimings)
            {
                if (time != null)
                {
                    // The function receives time since spike onset, so its shape is defined
                    // relative to each spike.
                    ret += synFunc(SimulationTime.Time - time.Value, postPotential);
                }
            }
            return ret;
        }
    }
}
