/*
 * Tracks a neuron's calcium concentration as one extra ODE variable on that neuron. The
 * constructor records the neuron's Length as the variable's index and then registers
 * ODECaConcentration under the name CaConcent. Concentration reads and writes that slot through
 * the neuron's indexer. The solver calls ODECaConcentration, which sums every registered flux
 * delegate and divides by Capacitance; Capacitance starts at 1.
 */
using System.Collections.Generic;


namespace ObbeTo.Neurons
{
    public class Calcium
    {
        private Neuron selfNeuron;
        private int odeIdx;
        private double capacitance;

        public delegate double GetCaFlux();
        private List<GetCaFlux> fluxes = new List<GetCaFlux>(); // 聞きかじり程度なので，遅くなる可能性もある．
        
        public Calcium(ICaConcentration selfNeuron)
        {
            this.selfNeuron = (Neuron)selfNeuron;

            // This is read before AddODE runs, and Concentration relies on this index to reach the
            // new variable.
            odeIdx = this.selfNeuron.Length;

            this.selfNeuron.AddODE(new ODENFunction(ODECaConcentration), 1e-7, "CaConcent");

            // フラックスとconductanceを参照では確認したが，時間データ取得のためにODEパラメータを1個用意

            capacitance = 1.0;
        }

        protected Neuron SelfNeuron { get { return selfNeuron; } }

        public double Capacitance
        {
            get { return capacitance; }
            set { capacitance = value; }
        }

        public double Concentration
        {
            get { return selfNeuron[odeIdx]; }
            set { selfNeuron[odeIdx] = value; }
        }

        public void AddCaFluxes(params GetCaFlux[] fluxes)
        {
            this.fluxes.AddRange(fluxes);
        }

        public void ClearCaFluxes() { fluxes.Clear(); }

        public double ODECaConcentration()
        {
            double sumFlux = 0.0;

            foreach (GetCaFlux flux in fluxes)
            {
                sumFlux += flux();
            }

            // With no fluxes this returns 0. A capacitance of 0 yields NaN or infinity, and the
            // Euler solvers then throw.
            return sumFlux / capacitance;
        }        
    }
}
