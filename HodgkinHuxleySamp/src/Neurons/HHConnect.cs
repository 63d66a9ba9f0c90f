/*
 * Builds a Hodgkin-Huxley neuron whose potential ODE sums six current sources: the leak, Na and K
 * channel currents, the stimulus, the synaptic input and the gap-junction input. The constructor
 * adds the potential ODE before creating the channels, and each channel then appends its own
 * gating state. Connection calls are passed straight to the owned pre-synapse, post-synapse and
 * gap objects.
 */
using ObbeTo.Connection;
using HodgkinHuxleySamp.Channels;
using ObbeTo.Neurons;
using System.Collections.Generic;

namespace HodgkinHuxleySamp.Neurons
{
    /// <summary>
    /// Hodgkin-Huxley neuron that also sends and receives synapses and joins gap junctions; the
    /// synaptic and gap currents reach its potential with the channel and stimulus currents.
    /// </summary>
    public class HHConnect : Neuron, IConnectable, IPostSynapseConnectable, IPreSynapseConnectable, IGapConnectable
    {
        PreSynapse preSyn;

        PostSynapse postSyn;
        GapConnect gap;

        LeakCurrent leak;
        NaCurrent na;
        KCurrent k;

        public HHConnect()
        {
            // Adding the potential first keeps it ahead of the gating slots, because each channel
            // takes the neuron's current Length as its own index.
            AddODE(ODEPotential, -60.0, "Potential");
            leak = new LeakCurrent(this);
            na = new NaCurrent(this);
            k = new KCurrent(this);

            preSyn = new PreSynapse(this);
            // Each status update of this neuron also updates the pre-synapse's spike timings.
            OnUpdateStatus += new StatusEventHandler(preSyn.UpdateSpikeTimings);
            postSyn = new PostSynapse(this);
            gap = new GapConnect(this);

            // The currents are passed as method delegates, so each one is evaluated afresh
            // whenever the potential ODE runs.
            AddCurrent(leak.GetCurrent, na.GetCurrent, k.GetCurrent, GetStimulusCurrent, GetSynapticCurrents, GetGapCurrents);
        }

        public LeakCurrent Leak
        {
            get
            {
                return leak;
            }
        }

        public NaCurrent NaChannel
        {
            get
            {
                return na;
            }
        }

        public KCurrent KChannel
        {
            get
            {
                return k;
            }
        }

        public PostSynapse PostSynapse
        {
            get
            {
                return postSyn;
            }
        }

        public void AddPreNeuron(IPreSynapseConnectable pre, SynapticCurrentFunction synFunc)
        {
            postSyn.AddPreNeuron(pre, synFunc);
        }

        public void AddPreNeuron(IEnumerable<IPreSynapseConnectable> pre, SynapticCurrentFunction synFunc)
        {
            postSyn.AddPreNeuron(pre, synFunc);
        }

        public double GetSynapticCurrents()
        {
            return postSyn.GetSynapticCurrents();
        }

        public PreSynapse PreSynapse
        {
            get
            {
                return preSyn;
            }
        }

        public void AddJoinNeuron(IGapConnectable adjoinNeuron, double resistance)
        {
            gap.AddJoinNeuron(adjoinNeuron, resistance);
        }

        /// <summary>
        /// Takes its result from the gap object, which holds the partners and resistances given to
        /// AddJoinNeuron.
        /// </summary>
        public double GetGapCurrents()
        {
            return gap.GetGapCurrents();
        }
    }
}
