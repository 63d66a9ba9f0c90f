using System.Collections.Generic;

namespace ObbeTo.Connection
{
    /// <summary>
    /// ニューロンの後シナプス側の機能を提供します
    /// </summary>
    public interface IPostSynapseConnectable
    {
        /// <summary>
        /// The instance that keeps this neuron's presynaptic connections; the methods below are
        /// called through to it.
        /// </summary>
        PostSynapse PostSynapse { get; }
        /// <summary>
        /// 前シナプスのニューロンを追加してください．
        /// </summary>
        /// <param name="pre">前シナプスのニューロンです．</param>
        /// <param name="synFunc">電流を指定してください．</param>
        void AddPreNeuron(IPreSynapseConnectable pre, SynapticCurrentFunction synFunc);
        /// <summary>
        /// 前シナプスのニューロンを追加してください．
        /// </summary>
        /// <param name="pre">前シナプスのニューロンです．</param>
        /// <param name="synFunc">電流を指定してください．</param>
        void AddPreNeuron(IEnumerable<IPreSynapseConnectable> pre, SynapticCurrentFunction synFunc);
        /// <summary>
        /// シナプス結合による電流を取得します
        /// </summary>
        /// <returns>電流</returns>
        double GetSynapticCurrents();
    }
}
