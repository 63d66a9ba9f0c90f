using ObbeTo.Connection;
using HodgkinHuxleySamp.Channels;
using ObbeTo.Neurons;
using System.Collections.Generic;

namespace HodgkinHuxleySamp.Neurons
{
    /// <summary>
    /// preSyn, postSyn and gap are never assigned here, so the AddPreNeuron, AddJoinNeuron and
    /// current methods depend on these being set elsewhere.
    /// </summary>
    public class HHConnect : Neuron, IConnectable, IPostSynapseConnectable, IPreSynapseConnectable, IGapConnectable
    {
        PreSynapse preSyn;

        PostSynapse postSyn;
        GapConnect gap;

        LeakCurrent leak;
        NaCurrent na;
        KCurrent k;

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

        public double GetGapCurrents()
        {
            return gap.GetGapCurrents();
        }
    }
}
