/*
 * Adds an IP3 concentration variable to the owning neuron's ODE list and supplies its derivative:
 * the sum of the registered flux functions divided by a capacitance. The neuron's integrator calls
 * ODEIP3Concentration. Concentration reads and writes the same slot in the neuron's state vector.
 */
using System.Collections.Generic;

namespace ObbeTo.Neurons
{
    /// <summary>
    /// IP3の動的を行います
    /// </summary>
    public class IP3
    {
        #region subclass

        public delegate double GetIP3Flux();
        #endregion

        private Neuron selfNeuron;
        private int odeIndex;
        private double capacitance;             //電荷
        private List<GetIP3Flux> fluxes = new List<GetIP3Flux>();   //流入量

        /// <summary>
        /// IP3を初期化します
        /// </summary>
        public IP3(IIP3Concentration selfNeuron)
        {
            this.selfNeuron = (Neuron)selfNeuron;

            // The ODE added next lands at the current length, so this index is its slot; that
            // relies on AddODE appending at the end.
            odeIndex = this.selfNeuron.Length;
            this.selfNeuron.AddODE(ODEIP3Concentration, 0.0000001, "IP3Conce");

            // A value of 1.0 leaves the flux sum unscaled.
            capacitance = 1.0;   //電荷初期化
        }
        protected Neuron SelfNeuron { get { return selfNeuron; } }
        public double Concentration
        {
            get { return selfNeuron[odeIndex]; }
            set { selfNeuron[odeIndex] = value; }
        }
        public double Capacitance
        {
            get { return capacitance; }
            set { capacitance = value; }
        }

        /// <summary>
        /// 流入量を追加します
        /// </summary>
        public void AddIP3Fluxes(params GetIP3Flux[] fluxes)
        {
            this.fluxes.AddRange(fluxes);
        }
        /// <summary>
        /// 流入量を削除します．自分で作ったモデルは勝手に消してください．
        /// </summary>
        public void ClearIP3Fluxes()
        {
            fluxes.Clear();
        }

        /// <summary>
        /// 常微分方程式(ODE)を計算します
        /// </summary>
        /// <returns></returns>
        public double ODEIP3Concentration()
        {
            double result = 0.0;
            // With no fluxes registered the derivative is 0.0, so the concentration stays at its
            // initial 0.0000001.
            foreach (GetIP3Flux flux in fluxes)
            {
                result += flux();
            }
            return result / capacitance;
        }
    }
}
