/*
 * Advances all registered neurons by one Euler step in two passes. The first pass stores every
 * derivative times Delta in tempParams before any value changes, so all derivatives see the
 * previous step's state. The second pass adds the increments, calls Update on each neuron and then
 * advances the shared simulation time.
 */
using System;
using System.Collections.Generic;
using ObbeTo.Neurons;
using ObbeTo.Util;

namespace ObbeTo.ODE
{
    public class Euler : DifferentialCalculator
    {
        private double[] tempParams;

        public Euler(){}
        public Euler(Neuron n) : base(n){}
        public Euler(params Neuron[] ns) : base(ns){}
        public Euler(IEnumerable<Neuron> ns) : base(ns){}

        public override void AddNeuron(Neuron n)
        {
            _AddNeuron(n);
            // The buffer is reallocated on every add, so it always has one slot for each variable
            // across all neurons.
            tempParams = new double[Length];
        }
        public override void AddNeuron(IEnumerable<Neuron> ns)
        {
            _AddNeuron(ns);
            tempParams = new double[Length];
        }
        public override void AddNeuron(params Neuron[] ns) { AddNeuron((IEnumerable<Neuron>)ns); }

        public override void Calc()
        {
            int paramCount = 0;
            double totalTemp = 0.0;

            foreach (Neuron n in Neurons)
            {
                for (int paramIdx = 0; paramIdx < n.Length; paramIdx++)
                {
                    totalTemp += (tempParams[paramCount] = n.ODEFunctions[paramIdx]() * SimulationTime.Delta);
                    paramCount++;
                }
            }

            
            // Only the sum is checked. Any NaN or infinite increment makes the sum NaN or
            // infinite, and at that point no value has been written yet.
            if (double.IsNaN(totalTemp) || double.IsInfinity(totalTemp))
            {
                throw new InvalidOperationException("値がNaNになりました");
            }

            paramCount = 0;
            foreach (Neuron n in Neurons)
            {
                for (int paramIdx = 0; paramIdx < n.Length; paramIdx++)
                {
                    n[paramIdx] += tempParams[paramCount];
                    paramCount++;
                }

                n.Update();
            }

            SimulationTime.IncreaceDeltaTime();
            
        }
    }
}
