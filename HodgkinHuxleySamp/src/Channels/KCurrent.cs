/*
 * Adds one gating variable to the owning neuron's ODE state and turns it, raised to the fourth
 * power, into a channel current.
 */
using System;

using ObbeTo.Channels;
using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Channels
{
	public class KCurrent : CurrentChannel
	{
		int activateIdx;

		public KCurrent (Neuron selfNeuron) : base (selfNeuron)
		{
			Conductance = 36.0;
			ReversalPotential = -72.0;

			// The index is read just before AddODE, so it names the slot that this gate's ODE
			// occupies.
			activateIdx = selfNeuron.Length;
			selfNeuron.AddODE (ODEActivateK, 0.0, "ActivateK");
			Length = 1;
		}

		public double ActivateK {
			get {
				return SelfNeuron [activateIdx];
			}
			set {
				SelfNeuron [activateIdx] = value;
			}
		}

		public double ODEActivateK ()
		{
			double alphaK = -0.01 * (SelfNeuron.Potential + 50.0) / (-1.0 + Math.Exp (-(SelfNeuron.Potential + 50.0) / 10.0));
			double betaK = 0.125 * Math.Exp (-(SelfNeuron.Potential + 60.0) / 80.0);

			// The rate is scaled by the neuron's Temperature; the gate relaxes toward
			// alphaK/(alphaK+betaK).
			return SelfNeuron.Temperature * (alphaK * (1.0 - ActivateK) - betaK * ActivateK);
		}

		public override double GetCurrent ()
		{
			// The result is zero at Potential -72 or with the gate at 0, and always 0.0 when
			// Enable is false.
			return Enable ?
				-Conductance * ActivateK * ActivateK * ActivateK * ActivateK * (SelfNeuron.Potential - ReversalPotential) :
				0.0;
		}
	}
}
