/*
 * Runs one of two simulations chosen by the first command-line argument: a single HH neuron under
 * a stepped stimulus, or a network of a pre neuron, a post neuron and two HHConnect units. Each
 * run configures SimulationTime and builds a Calculator. It then steps the Calculator until
 * SimulationTime.IsSimulation turns false, writing values through a DataWriterBinder, and finishes
 * the log.
 */
using System;

using HodgkinHuxleySamp.Connection;
using HodgkinHuxleySamp.Neurons;
using ObbeTo.Connection;
using ObbeTo.Neurons;
using ObbeTo.Channels;
using ObbeTo.ODE;
using ObbeTo.Util;

namespace HodgkinHuxleySamp
{
	class Program
	{
		static void Main (string[] args)
		{
			// Any other first argument, or none, runs the single-neuron sample.
			if (args.Length > 0 && args [0] == "connect")
				HHConnectSamp ();
			else
				HHNeuronSamp ();
		}

		static void HHNeuronSamp ()
		{
			SimulationLog log = new SimulationLog ("simlog.txt");

			Calculator calc = new Calculator (ODEType.RungeKutta4);
			SimulationTime.Delta = 0.005;
			SimulationTime.EndTime = 500.0;
			SimulationTime.Interval = 50;

			ProgressBar progressBar = new ProgressBar (ProgressBar.Type.Bar);

			HHNeuron hhNeuron = new HHNeuron ();
			// The stimulus is 0 up to t=10, 7 for 10<t≤210, 18 for 210<t≤410, then 0 until the 500
			// end time.
			hhNeuron.StimulusCurrentFunction = t =>
				(10.0 < t && t <= 210.0) ? 7.0 :
				(210.0 < t && t <= 410.0) ? 18.0 :
				0.0;
			MeasureFiringRate mesRate = new MeasureFiringRate (hhNeuron);

			calc.AddNeuron (hhNeuron);

			try {
				using (DataWriterBinder writers = new DataWriterBinder ("data0.txt", "data1.txt", "rate.txt")) {
					while (SimulationTime.IsSimulation ()) {
						// Values are written before each Calc, so the first row holds the initial
						// state and the state after the final step is never written.
						writers [0].WriteWithTime (hhNeuron.Potential, hhNeuron.NaChannel.ActivateNa); // data0.txt
						writers [1].Write (hhNeuron);   // data1.txt
						writers [2].WriteAsyncTimeData (mesRate.GetFiringRate ()); // rate.txt

						calc.Calc ();
					}
				}
			} catch (System.InvalidOperationException ex) {
				Console.Error.Write (ex.ToString ());
			}
			progressBar.Stop ();

			log.Finish (calc);
		}

		/// <summary>
		/// Main runs this sample when its first argument is connect.
		/// </summary>
		static void HHConnectSamp ()
		{
			SimulationLog log = new SimulationLog ("log.txt");

			SimulationTime.Delta = 0.005;
			SimulationTime.EndTime = 300.0;

			HHPre preNeuron = new HHPre ();
			HHPost postNeuron = new HHPost ();
			HHConnect conn0 = new HHConnect ();
			HHConnect conn1 = new HHConnect ();

			// The pre neuron gets 10 only for 0<t<200, so the last 100 of the 300 run have no
			// stimulus.
			preNeuron.StimulusCurrentFunction = time => (0.0 < time && time < 200.0) ? 10.0 : 0.0;

			// Pre drives post and conn0 through NMDA, and conn0 drives post through GABA. Here
			// conn1 is reached only through the gap junction.
			postNeuron.AddPreNeuron (preNeuron, Syn.NMDA);
			conn0.AddPreNeuron (preNeuron, Syn.NMDA);
			postNeuron.AddPreNeuron (conn0, Syn.GABA);

			GapConnect.Glue (5.0, conn0, conn1);

			// Uses Euler rather than RungeKutta4, and passes all four units to the constructor
			// instead of calling AddNeuron.
			Calculator calc = new Calculator (ODEType.Euler, preNeuron, postNeuron, conn0, conn1);
			try {
				using (DataWriterBinder write = new DataWriterBinder ("data.txt", "data1.txt")) {
					write.WriteInterval = 50;

					while (SimulationTime.IsSimulation ()) {
						write [0].WriteWithTime (preNeuron.Potential,
											 postNeuron.Potential,
											 conn0.Potential,
											 conn1.Potential);
						calc.Calc ();
					}
				}
			} catch (System.InvalidOperationException ex) {
				Console.Error.Write (ex.ToString ());
			}
			log.Finish (calc);
		}
	}
}
