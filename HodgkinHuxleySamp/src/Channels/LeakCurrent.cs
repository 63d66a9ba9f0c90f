/*
 * A gate-free channel whose current is -0.3 × (Potential + 49.4), zero at -49.4, or zero when
 * disabled.
 */
using ObbeTo.Channels;
using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Channels
{
	public class LeakCurrent : CurrentChannel
	{
		public LeakCurrent (Neuron selfNeuron) : base (selfNeuron)
		{
			Conductance = 0.3;
			ReversalPotential = -49.4;
		}

		public override double GetCurrent ()
		{
			return Enable ?
				-Conductance * (SelfNeuron.Potential - ReversalPotential) :
				0.0;
		}
	}
}
