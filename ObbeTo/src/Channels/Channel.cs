/*
 * Abstract base for channels attached to one neuron. It keeps the owning neuron for subclasses, an
 * on/off flag that starts enabled, and a length that only subclasses may set.
 */
using ObbeTo.Neurons;

namespace ObbeTo.Channels
{
    public abstract class Channel
    {
        private int length;
        private Neuron selfNeuron;
        private bool enable = true;

        public Channel(Neuron selfNeuron)
        {
            this.selfNeuron = selfNeuron;
        }

        protected Neuron SelfNeuron
        {
            get { return selfNeuron; }
        }

        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        public int Length
        {
            get { return length; }
            protected set { length = value; }
        }
    }
}
