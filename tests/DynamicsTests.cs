/*
 * Checks that Ca and IP3 concentrations each take one Euler step of their summed fluxes divided by
 * their capacitance. A test neuron adds a potential ODE and builds its Calcium and IP3 objects,
 * which are given flux functions before a Calculator steps the neuron.
 */
using ObbeTo.Channels;
using ObbeTo.Neurons;
using ObbeTo.ODE;
using ObbeTo.Util;
using Xunit;

namespace Tests
{
    public class DynamicsTests
    {
        /// <summary>
        /// A library caller's neuron with Ca and IP3 dynamics.
        /// </summary>
        class CaCell : Neuron, IIP3Concentration
        {
            Calcium calcium;
            IP3 ip3;

            public CaCell()
            {
                AddODE(ODEPotential, 0.0, "Potential");
                calcium = new Calcium(this);
                ip3 = new IP3(this);
            }

            public Calcium Calcium { get { return calcium; } }
            public double CaConcentration { get { return calcium.Concentration; } set { calcium.Concentration = value; } }
            public IP3 IP3 { get { return ip3; } }
            public double IP3Concentration { get { return ip3.Concentration; } set { ip3.Concentration = value; } }
        }

        /// <summary>
        /// Returns its Conductance as the flux, so the test sets a flux by setting Conductance.
        /// </summary>
        class ConstantFlux : FluxChannel
        {
            public ConstantFlux(Neuron n) : base(n) { }
            public override double GetFlux() { return Conductance; }
        }

        [Fact]
        public void ConcentrationsMoveByTheSumOfFluxesOverCapacitance()
        {
            Clock.Set(0.1, 1.0, 1);
            CaCell cell = new CaCell();
            ConstantFlux channel = new ConstantFlux(cell) { Conductance = 3.0 };
            cell.Calcium.Capacitance = 2.0;
            cell.Calcium.AddCaFluxes(() => 1.0, channel.GetFlux);
            cell.IP3.Capacitance = 4.0;
            cell.IP3.AddIP3Fluxes(() => 4.0);

            Calculator calc = new Calculator(ODEType.Euler, cell);
            calc.Calc();
            // With a step of 0.1, Ca gains (1 + 3) / 2 × 0.1 = 0.2 over its starting 1e-7, and IP3
            // gains 4 / 4 × 0.1 = 0.1.
            Assert.Equal(1e-7 + 0.2, cell.CaConcentration, 12);
            Assert.Equal(1e-7 + 0.1, cell.IP3Concentration, 12);
            Assert.Equal(0.0, cell.Potential);

            // With no fluxes left, a further step leaves Ca unchanged.
            cell.Calcium.ClearCaFluxes();
            calc.Calc();
            Assert.Equal(1e-7 + 0.2, cell.CaConcentration, 12);
        }
    }
}
