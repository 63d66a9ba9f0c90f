/*
 * Advances the ODE state of every registered neuron by one SimulationTime.Delta step with the
 * classic fourth-order Runge-Kutta scheme. All neurons' variables are flattened into shared arrays
 * in Neurons order. Each stage is evaluated for the whole network before the next, so coupled
 * neurons see consistent intermediate states. Calc writes stage estimates into the neurons and
 * moves the global clock, then restores the clock, writes the final state, fires each neuron's
 * Update and advances time.
 */
using System.Collections.Generic;
using ObbeTo.Neurons;
using ObbeTo.Util;

namespace ObbeTo.ODE
{
    /// <summary>
    /// ルンゲクッタ4次法
    /// </summary>
    public class RungeKutta4 : DifferentialCalculator
    {
        /// <summary>
        /// These hold the stage slopes, one entry per variable across all neurons, in the same
        /// flattened order as the loops in Calc.
        /// </summary>
        private double[] k1;
        private double[] k2;
        private double[] k3;
        private double[] k4;
        /// <summary>
        /// Holds each variable's value at the start of the step, because the stages overwrite the
        /// neurons' own state.
        /// </summary>
        private double[] temp;

        public RungeKutta4() : base() { }
        public RungeKutta4(Neuron n) : base(n) { }
        public RungeKutta4(params Neuron[] ns) : base(ns) { }
        public RungeKutta4(IEnumerable<Neuron> ns) :base(ns) { }

        /// <summary>
        /// パラメータを追加してください．毎回ベクトルが再生成されます．
        /// </summary>
        /// <param name="n">ニューロン</param>
        public override void AddNeuron(Neuron n)
        {
            // The arrays are reallocated after every add so their size matches the new total. Each
            // neuron should therefore have all its ODEs before it is registered.
            this._AddNeuron(n);
            k1 = new double[Length];
            k2 = new double[Length];
            k3 = new double[Length];
            k4 = new double[Length];
            temp = new double[Length];
        }
        /// <summary>
        /// パラメータを追加してください．毎回ベクトルが再生成されます．
        /// </summary>
        public override void AddNeuron(IEnumerable<Neuron> ns)
        {
            _AddNeuron(ns);
            k1 = new double[Length];
            k2 = new double[Length];
            k3 = new double[Length];
            k4 = new double[Length];
            temp = new double[Length];
        }
        /// <summary>
        /// パラメータを追加してください．毎回ベクトルが再生成されます．
        /// </summary>
        public override void AddNeuron(params Neuron[] ns)
        {
            this.AddNeuron((IEnumerable<Neuron>)ns);
        }

        public override void Calc()
        {
            // Saved so the clock can be set back exactly after the two half-step shifts, instead
            // of subtracting them again.
            double startTime = SimulationTime.Time;
            int index = 0;
            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    // k1 is the slope at the start state and start time.
                    k1[index] = n.ODEFunctions[i]();
                    ++index;
                }
            }
            index = 0;
            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    temp[index] = n[i];
                    // Midpoint estimate y + h*k1/2, used for k2; the original value goes into temp
                    // first so every later stage can rebuild from it.
                    n[i] = n[i] + SimulationTime.Delta * k1[index] * 0.5;
                    ++index;
                }
            }
            index = 0;

            // k2 and k3 are evaluated at the midpoint time, so the clock is moved forward half a
            // step, and another half before k4.
            SimulationTime.Time += SimulationTime.Delta * 0.5;

            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    k2[index] = n.ODEFunctions[i]();
                    ++index;
                }
            }
            index = 0;
            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    // Second midpoint estimate from k2, still at time t + h/2.
                    n[i] = temp[index] + SimulationTime.Delta * k2[index] * 0.5;
                    ++index;
                }
            }
            index = 0;

            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    k3[index] = n.ODEFunctions[i]();
                    ++index;
                }
            }
            index = 0;

            // The full-step stage is evaluated at the end of the step; the clock returns to the
            // start afterwards and the final advance is left to IncreaceDeltaTime below.
            SimulationTime.Time += SimulationTime.Delta * 0.5;

            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    // Full-step estimate y + h*k3, evaluated for k4 at time t + h.
                    n[i] = temp[index] + SimulationTime.Delta * k3[index];
                    ++index;
                }
            }
            index = 0;

            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    k4[index] = n.ODEFunctions[i]();
                    ++index;
                }
            }
            index = 0;
            SimulationTime.Time = startTime;
            foreach (Neuron n in Neurons)
            {
                for (int i = 0; i < n.Length; ++i)
                {
                    // Weighted average (k1 + 2k2 + 2k3 + k4)/6. For example, h = 0.1 with slopes
                    // 1, 2, 2, 3 advances y by 0.1 * 12 / 6 = 0.2.
                    n[i] = temp[index] + SimulationTime.Delta * (k1[index] + 2.0 * k2[index] + 2.0 * k3[index] + k4[index]) / 6.0;
                    ++index;
                }
                // Update runs for each neuron right after its own final values are written, while
                // the clock still reads the start time. A handler that reads a neuron later in the
                // list still sees that neuron's k4 stage estimate.
                n.Update();
            }

            // Called once per Calc and only after all handlers have run, so those handlers observe
            // the step's start time.
            SimulationTime.IncreaceDeltaTime();
        }
    }
}
