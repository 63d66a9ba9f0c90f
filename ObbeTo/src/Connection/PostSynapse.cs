/*
 * Gathers the presynaptic side of each incoming synapse for one neuron and sums their currents on
 * demand. Each AddPreNeuron call captures the pre neuron's PreSynapse object together with a
 * current function. GetSynapticCurrents then asks each stored PreSynapse to apply its function to
 * its own recorded spike times, passing this neuron's present membrane potential.
 */
using System.Collections.Generic;

using ObbeTo.Neurons;
using ObbeTo.Channels;

namespace ObbeTo.Connection
{
    /// <summary>
    /// 後シナプス側の機能です
    /// </summary>
    public class PostSynapse
    {
        /// <summary>
        /// The PreSynapse reference is read once, when the synapse is added, so the entry keeps
        /// that object even if the pre neuron's property later returns another.
        /// </summary>
        private struct Synapse
        {
            public PreSynapse PreSynapse;
            public SynapticCurrentFunction SynapticCurrentFunc;
            public Synapse(IPreSynapseConnectable pre, SynapticCurrentFunction current)
            {
                this.PreSynapse = pre.PreSynapse;
                this.SynapticCurrentFunc = current;
            }
        }

        private Neuron selfNeuron;
        private List<Synapse> preNeurons = new List<Synapse>();

        /// <summary>
        /// 後シナプスを初期化します．
        /// </summary>
        /// <param name="selfNeuron">自分を指定してください</param>
        public PostSynapse(IPostSynapseConnectable selfNeuron)
        {
            // Throws InvalidCastException if the object implementing the interface does not derive
            // from Neuron.
            this.selfNeuron = (Neuron)selfNeuron;
        }

        /// <summary>
        /// 前シナプスのニューロンを追加してください．
        /// </summary>
        /// <param name="pre">前シナプスのニューロンです．</param>
        /// <param name="synFunc">電流を指定してください．</param>
        public void AddPreNeuron(IPreSynapseConnectable pre, SynapticCurrentFunction synFunc)
        {
            // Duplicates are not checked, so adding the same pre neuron twice counts its current
            // twice.
            preNeurons.Add(new Synapse(pre, synFunc));
        }
        /// <summary>
        /// 前シナプスのニューロンを追加してください．
        /// </summary>
        /// <param name="preNeurons">前シナプスのニューロンです．</param>
        /// <param name="synFunc">電流を指定してください．</param>
        public void AddPreNeuron(IEnumerable<IPreSynapseConnectable> preNeurons, SynapticCurrentFunction synFunc)
        {
            foreach (IPreSynapseConnectable pre in preNeurons)
            {
                this.preNeurons.Add(new Synapse(pre, synFunc));
            }
        }

        /// <summary>
        /// シナプス結合によるそれぞれの電流を取得します
        /// </summary>
        /// <returns>電流</returns>
        public double GetSynapticCurrents()
        {
            double ret = 0.0;
            foreach (Synapse syn in preNeurons)
            {
                // Each term is already a sum over that presynapse's stored spike times. With no
                // synapses the total is 0.0.
                ret += syn.PreSynapse.GetSynapticCurrent(syn.SynapticCurrentFunc, selfNeuron.Potential);
            }
            return ret;
        }
    }

    /// <summary>
    /// time is the elapsed time since one presynaptic spike (now minus spike time); potential is
    /// the postsynaptic membrane potential.
    /// </summary>
    public delegate double SynapticCurrentFunction(double time, double potential);
}
