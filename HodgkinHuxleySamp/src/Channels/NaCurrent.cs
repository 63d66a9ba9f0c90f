/*
 * Appends two gating ODEs, activation then inactivation, to the owning neuron and records their
 * indices. The properties read and write those slots through the neuron's indexer. GetCurrent
 * combines both gates into the channel current.
 */
using System;
using ObbeTo.Channels;
using ObbeTo.Neurons;

namespace HodgkinHuxleySamp.Channels
{
	public class NaCurrent : CurrentChannel
	{
		int activateIdx, inactivateIdx;

		public NaCurrent (Neuron selfNeuron) : base (selfNeuron)
		{
			Conductance = 120.0;
			ReversalPotential = 55.0;

			// Each index is read just before its own AddODE call, so swapping the two calls would
			// swap the slots.
			activateIdx = selfNeuron.Length;
			selfNeuron.AddODE (ODEActivateNa, 0.0, "ActivateNa");
			inactivateIdx = selfNeuron.Length;
			selfNeuron.AddODE (ODEInactivateNa, 0.0, "InactivateNa");
			Length = 2;
		}

		public double ActivateNa {
			get {
				return SelfNeuron [activateIdx];
			}
			set {
				SelfNeuron [activateIdx] = value;
			}
		}

		public double InactivateNa {
			get {
				return SelfNeuron [inactivateIdx];
			}
			set {
				SelfNeuron [inactivateIdx] = value;
			}
		}

		public double ODEActivateNa ()
		{
			double alphaNa = -0.1 * (SelfNeuron.Potential + 35.0) / (-1.0 + Math.Exp (-(SelfNeuron.Potential + 35.0) / 10.0));
			double betaNa = 4.0 * Math.Exp (-(SelfNeuron.Potential + 60.0) / 18.0);

			return SelfNeuron.Temperature * (alphaNa * (1.0 - ActivateNa) - betaNa * ActivateNa);
		}

		public double ODEInactivateNa ()
		{
			double alphaChi = 0.07 * Math.Exp (-(SelfNeuron.Potential + 60.0) / 20.0);
			// betaChi rises from 0 toward 1 as Potential climbs, reaching 0.5 at Potential -30.
			double betaChi = 1.0 / (1.0 + Math.Exp(-(SelfNeuron.Potential + 30.0) / 10.0));

			// The gate settles at alphaChi/(alphaChi+betaChi), scaled in speed by Temperature.
			return SelfNeuron.Temperature * (alphaChi * (1.0 - InactivateNa) - betaChi * InactivateNa);
		}

		public override double GetCurrent ()
		{
			// The current is cubic in activation and linear in inactivation, and it changes sign
			// at Potential 55.
			return Enable ?
				-Conductance * ActivateNa * ActivateNa * ActivateNa * InactivateNa * (SelfNeuron.Potential - ReversalPotential) :
				0.0;
		}
	}
}
