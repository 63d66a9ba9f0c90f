/*
 * An HH neuron that receives synapses. Its PostSynapse holds the presynaptic sources, and their
 * summed current joins the currents that HHNeuron registers.
 */
using ObbeTo.Connection;
using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Neurons
{
	class HHPost : HHNeuron, IPostSynapseConnectable
	{
		PostSynapse post;

		public HHPost ()
		{
			post = new PostSynapse (this);
			AddCurrent (GetSynapticCurrents);
		}

		public PostSynapse PostSynapse {
			get {
				return post;
			}
		}

		/// <summary>
		/// Both overloads forward to PostSynapse and pair each source with the kernel used for its
		/// current.
		/// </summary>
		public void AddPreNeuron (IPreSynapseConnectable pre, SynapticCurrentFunction synFunc)
		{
			post.AddPreNeuron (pre, synFunc);
		}

		public void AddPreNeuron (System.Collections.Generic.IEnumerable<IPreSynapseConnectable> preNeurons, SynapticCurrentFunction synFunc)
		{
			post.AddPreNeuron (preNeurons, synFunc);
		}

		public double GetSynapticCurrents ()
		{
			return post.GetSynapticCurrents ();
		}
	}
}
