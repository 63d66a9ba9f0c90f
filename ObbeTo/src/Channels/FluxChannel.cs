/*
 * Adds a settable conductance to a channel and requires each concrete subclass to compute its own
 * flux in GetFlux.
 */
using ObbeTo.Neurons;

namespace ObbeTo.Channels
{
    public abstract class FluxChannel : Channel
    {
        private double conductance;

        public FluxChannel(Neuron selfNeuron) : base(selfNeuron) { }

        public double Conductance
        {
            get { return conductance; }
            set { conductance = value; }
        }

        public abstract double GetFlux();
    }
}
