/*
 * Wraps one solver chosen by an ODEType value and forwards neuron registration, Length and each
 * step to it. The base constructor picks SimpleEuler, Euler or RungeKutta4 and throws
 * InvalidOperationException for any other value. The other constructors run the base constructor
 * first and then add the given neurons. ToString reports the chosen method.
 */
using System;
using System.Collections.Generic;
using ObbeTo.Neurons;

namespace ObbeTo.ODE
{
    public class Calculator
    {
        // GoF Bridgeパターンの適用
        private DifferentialCalculator calc;

        private ODEType type;

        public Calculator(ODEType t)
        {
            type = t;

            switch (t)
            {
                case ODEType.SimpleEuler: calc = new SimpleEuler(); break;
                case ODEType.Euler: calc = new Euler(); break;
                case ODEType.RungeKutta4: calc = new RungeKutta4(); break;
                default: throw new InvalidOperationException("未知の計算法が指定されました．");
            }
        }

        public Calculator(ODEType t, Neuron n) : this(t)
        {
            calc.AddNeuron(n);
        }

        public Calculator(ODEType t, IEnumerable<Neuron> ns) : this(t)
        {
            calc.AddNeuron(ns);
        }

        public Calculator(ODEType t, params Neuron[] ns) : this(t)
        {
            // The cast binds the call to the IEnumerable overload rather than back to the params
            // overload.
            calc.AddNeuron((IEnumerable<Neuron>)ns);
        }

        public void AddNeuron(Neuron n) { calc.AddNeuron(n); }
        public void AddNeuron(IEnumerable<Neuron> ns) { calc.AddNeuron(ns); }
        public void AddNeuron(params Neuron[] ns) { calc.AddNeuron((IEnumerable<Neuron>)ns); }

        public int Length { get { return calc.Length; } }
        public void Calc() { calc.Calc(); }

        public override string ToString()
        {
            return type.ToString();

        }
    }
}
