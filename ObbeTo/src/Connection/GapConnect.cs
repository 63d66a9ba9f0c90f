/*
 * Sums the gap-junction currents flowing into one neuron from every neuron joined to it, each
 * through its own resistance. Glue joins two neurons both ways by calling AddJoinNeuron on each,
 * so each side holds a connector that points at the other.
 */
using System.Collections.Generic;
using ObbeTo.Neurons;

namespace ObbeTo.Connection
{
    public class GapConnect
    {
        private struct Connector
        {
            public Neuron Neuron;
            public double Resistance;

            public Connector(Neuron n, double r)
            {
                Neuron = n;
                Resistance = r;
            }
        }

        private Neuron selfNeuron;
        private List<Connector> adjoinNeurons = new List<Connector>();

        public GapConnect(IGapConnectable selfNeuron)
        {
            // The cast requires the argument to be a Neuron; any other IGapConnectable throws
            // InvalidCastException here.
            this.selfNeuron = (Neuron)selfNeuron;
        }

        public void AddJoinNeuron(IGapConnectable adjoinNeuron, double resistance)
        {
            adjoinNeurons.Add(new Connector((Neuron)adjoinNeuron, resistance));
        }

        public double GetGapCurrents()
        {
            double sumCurrent = 0.0;

            foreach (Connector cn in adjoinNeurons)
            {
                // Current flows from the higher potential to the lower. With the neighbour at -50,
                // this neuron at -60 and resistance 2, this adds (-50 - (-60)) / 2 = 5.
                sumCurrent += (cn.Neuron.Potential - selfNeuron.Potential) / cn.Resistance;
            }

            return sumCurrent;
        }

        public static void Glue(double resistance, IGapConnectable neuron1, IGapConnectable neuron2)
        {
            neuron1.AddJoinNeuron(neuron2, resistance);
            neuron2.AddJoinNeuron(neuron1, resistance);
        }
    }
}
