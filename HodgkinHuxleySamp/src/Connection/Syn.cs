/*
 * Alpha-function synaptic kernels: -g·tau²·t·exp(-tau·t)·(potential - Vsyn) for positive time,
 * otherwise zero. NMDA and GABA differ only in their constants.
 */
using System;

namespace HodgkinHuxleySamp.Connection
{
	public struct Syn
	{
		public static double NMDA (double time, double potential)
		{
			double tau = 0.2;
			double g = 2.1;
			double Vsyn = 0.0;

			return 0.0 < time ? -g * (tau * tau * time) * Math.Exp (-tau * time) * (potential - Vsyn) : 0.0;
		}

		public static double GABA (double time, double potential)
		{
			double tau = 0.12;
			double g = 4.5;
			double Vsyn = -80.0;

			return 0.0 < time ? -g * (tau * tau * time) * Math.Exp (-tau * time) * (potential - Vsyn) : 0.0;
		}
	}
}
