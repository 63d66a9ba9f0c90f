/*
 * Exposes a neuron's PreSynapse, which PostSynapse reads spike timings from.
 */
namespace ObbeTo.Connection
{
    /// <summary>
    /// ニューロンの前シナプス側の機能を提供します
    /// </summary>
    public interface IPreSynapseConnectable
    {
        PreSynapse PreSynapse { get; }
    }
}
