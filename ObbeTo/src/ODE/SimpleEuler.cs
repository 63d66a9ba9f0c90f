/*
 * Advances neurons by one Euler step, writing each variable as soon as its derivative is computed.
 * Derivatives evaluated later in the same step, in this neuron or in later ones, therefore see
 * values already updated. Each neuron gets Update after its own variables, and shared time
 * advances once at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObbeTo.Neurons;
using ObbeTo.Util;

namespace ObbeTo.ODE
{
    public class SimpleEuler : DifferentialCalculator
    {
        public SimpleEuler(){}
        public SimpleEuler(Neuron n) : base(n){}
        public SimpleEuler(params Neuron[] ns) : base(ns){}
        public SimpleEuler(IEnumerable<Neuron> ns) : base(ns){}

        public override void AddNeuron(Neuron n) { _AddNeuron(n); }
        public override void AddNeuron(IEnumerable<Neuron> ns) { _AddNeuron(ns); }

        public override void AddNeuron(params Neuron[] ns)
        {
            AddNeuron((IEnumerable<Neuron>)ns);
        }

        public override void Calc()
        {
            double temp = 0.0;
            int neuronConter = 0;

            foreach (Neuron n in Neurons)
            {
                for (int paramIdx = 0; paramIdx < n.Length; paramIdx++)
                {
                    temp = (n[paramIdx] += n.ODEFunctions[paramIdx]() * SimulationTime.Delta);

                    // The new value is checked rather than the increment. The step stops at the
                    // first bad value and names the neuron's position and the variable. Values
                    // already written in this step stay changed, and time does not advance.
                    if (double.IsNaN(temp) || double.IsInfinity(temp))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(neuronConter);
                        sb.Append("番目のNeuronの");
                        sb.Append(n.ODENames[paramIdx]);
                        sb.Append("がNaNまたはInfになりました．");
                        throw new InvalidOperationException(sb.ToString());
                    }

                }

                n.Update();
                neuronConter++;
            }

            SimulationTime.IncreaceDeltaTime();
        }


    }
}
