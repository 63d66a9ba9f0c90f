/*
 * An HH neuron whose PreSynapse.UpdateSpikeTimings is subscribed to OnUpdateStatus, so it runs on
 * each status update.
 */
using ObbeTo.Connection;
using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Neurons
{
	class HHPre : HHNeuron, IPreSynapseConnectable
	{
		PreSynapse preSyn;

		public HHPre ()
		{
			preSyn = new PreSynapse (this);
			OnUpdateStatus += new StatusEventHandler (preSyn.UpdateSpikeTimings);
		}

		public PreSynapse PreSynapse
		{
			get {
				return preSyn;
			}
		}
	}
}
