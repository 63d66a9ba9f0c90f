using HodgkinHuxleySamp.Channels;

using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Neurons
{
	/// <summary>
	/// Hodgkin-Huxley neuron: the potential ODE first, then the gating ODEs that the leak, na and k
	/// channels add; their currents and the stimulus current drive the potential.
	/// </summary>
	public class HHNeuron : Neuron
	{
		LeakCurrent leak;
		NaCurrent na;
		KCurrent k;

		public HHNeuron ()
		{
			AddODE (ODEPotential, -60.0, "Potential");
			leak = new LeakCurrent (this);
			na = new NaCurrent (this);
			k = new KCurrent (this);
			AddCurrent (leak.GetCurrent, na.GetCurrent, k.GetCurrent, GetStimulusCurrent);
		}

		public LeakCurrent Leak
		{
			get {
				return leak;
			}
		}

		public NaCurrent NaChannel {
			get {
				return na;
			}
		}

		public KCurrent KChannel {
			get {
				return k;
			}
		}
	}
}
