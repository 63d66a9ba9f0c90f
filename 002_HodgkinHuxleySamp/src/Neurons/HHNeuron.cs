using HodgkinHuxleySamp.Channels;

using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Neurons
{
	/// <summary>
	/// The leak, na and k fields are never assigned here, so these properties return null unless
	/// set elsewhere.
	/// </summary>
	public class HHNeuron : Neuron
	{
		LeakCurrent leak;
		NaCurrent na;
		KCurrent k;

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
