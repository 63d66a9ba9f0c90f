/*
 * Base for the solvers. It keeps the neurons in the order they were added and a running total of
 * their ODE variable counts. Subclasses use that total to size buffers and use the order to walk
 * each neuron's variables. Subclasses implement the public AddNeuron overloads through the
 * protected _AddNeuron helpers and supply Calc, which performs one integration step.
 */
using System.Collections.Generic;
using ObbeTo.Neurons;

namespace ObbeTo.ODE
{
    public abstract class DifferentialCalculator
    {
        private int length;
        private List<Neuron> neurons = new List<Neuron>();
        protected List<Neuron> Neurons { get { return neurons; } }

        protected DifferentialCalculator() { }
        protected DifferentialCalculator(Neuron n) { AddNeuron(n); }
        protected DifferentialCalculator(params Neuron[] ns) { AddNeuron((IEnumerable<Neuron>)ns); }
        protected DifferentialCalculator(IEnumerable<Neuron> ns) { AddNeuron(ns); }

        public int Length { get { return length; } }

        // 要素が追加されることが多いと考えられるので，こちらはシンプルに．
        protected void _AddNeuron(Neuron n) 
        {
            neurons.Add(n);
            // Length is read at the time of adding, so variables a neuron gains afterwards are not
            // counted in this total.
            length += n.Length;
        }
        protected void _AddNeuron(IEnumerable<Neuron> ns) 
        {
            // ns is enumerated twice, once here and once in countLength, so it must yield the same
            // neurons both times.
            neurons.AddRange(ns);
            
            // 配列の長さを数えない使用になったので，ここで数える．
            length += countLength(ns);
        }
        
        public abstract void AddNeuron(Neuron n);
        public abstract void AddNeuron(IEnumerable<Neuron> ns);
        public abstract void AddNeuron(params Neuron[] ns);

        public abstract void Calc();

        // この処理は頻繁ではないため，
        // もちろん処理時間を少なくできるなら，それは良い計算方法だが，
        // このクラスただ一つのために配列の長さを数えるのはコストが見合わない．
        // よって，このクラス思想により計算方法を選択し，
        // ここで数えることにする．　
        private int countLength(IEnumerable<Neuron> ns)
        {
            int count = 0;

            foreach (Neuron n in ns) { count += n.Length; }
            
            return count;
        }
    }
}
