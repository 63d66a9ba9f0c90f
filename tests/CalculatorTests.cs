/*
 * Tests the ODE Calculator's three integration methods against known solutions, the order in which
 * each method reads and writes state, and its errors on non-finite rates or an unknown method.
 * Each test resets the Clock and builds fresh cells, because the simulation time is shared and
 * advanced by Calc.
 */
using System;
using ObbeTo.ODE;
using ObbeTo.Util;
using Xunit;

namespace Tests
{
    public class CalculatorTests
    {
        [Fact]
        public void EachMethodFollowsExponentialDecayAndRungeKutta4FarCloser()
        {
            foreach (ODEType type in new[] { ODEType.SimpleEuler, ODEType.Euler, ODEType.RungeKutta4 })
            {
                // Time rises by 0.1 per Calc, so ten steps end near t = 1.0.
                Clock.Set(0.1, 1.0, 1);
                Cell cell = new Cell();
                // dV/dt = -V from V = 1 has the exact value e^-1 at t = 1.
                cell.AddODE(() => -cell.Potential, 1.0, "V");
                Calculator calc = new Calculator(type, cell);
                for (int step = 0; step < 10; step++) calc.Calc();

                double error = Math.Abs(cell.Potential - Math.Exp(-1.0));
                Assert.InRange(SimulationTime.Time, 0.999, 1.001);
                if (type == ODEType.RungeKutta4)
                    Assert.True(error < 1e-5, type + " error " + error);
                else
                    Assert.InRange(error, 1e-3, 0.03);
            }
        }

        [Fact]
        public void RungeKutta4TakesTheLastStageAtTheEndOfTheStep()
        {
            Clock.Set(0.1, 1.0, 1);
            Cell cell = new Cell();
            // With dX/dt = t, RK4 stages at t = 0, 0.05, 0.05 and 0.1 give 0.1/6 × 0.3 = 0.005,
            // the exact area.
            cell.AddODE(() => SimulationTime.Time, 0.0, "X");
            new Calculator(ODEType.RungeKutta4, cell).Calc();
            Assert.Equal(0.005, cell[0], 12);
            Assert.Equal(0.1, SimulationTime.Time, 12);
        }

        static Cell Ramp(double rate)
        {
            Cell cell = new Cell();
            cell.AddODE(() => 1.0, 0.0, "X");
            // The numbers asserted below show Potential reading X, so Bad's rate depends on
            // whether X has already moved.
            cell.AddODE(() => rate * cell.Potential, 0.0, "Bad");
            return cell;
        }

        [Fact]
        public void EulerRatesComeFromTheOldStateAndSimpleEulerFromAdvancedValues()
        {
            Clock.Set(0.1, 1.0, 1);
            Cell euler = Ramp(1.0);
            // Euler takes every rate from the old state, where Potential is 0, so Bad stays 0.
            new Calculator(ODEType.Euler, euler).Calc();
            Assert.Equal(0.1, euler[0], 12);
            Assert.Equal(0.0, euler[1], 12);

            Cell simple = Ramp(1.0);
            // SimpleEuler advances X first, so Bad gets 0.1 × 1 × 0.1 = 0.01.
            new Calculator(ODEType.SimpleEuler, simple).Calc();
            Assert.Equal(0.1, simple[0], 12);
            Assert.Equal(0.01, simple[1], 12);
        }

        [Fact]
        public void AnInfiniteRateThrowsAndEulerLeavesEveryNeuronUnchanged()
        {
            Clock.Set(0.1, 1.0, 1);
            Cell good = Ramp(0.0);
            Cell bad = new Cell();
            bad.AddODE(() => double.PositiveInfinity, 0.0, "Bad");
            // After the throw, neither cell nor the time has moved.
            Assert.Throws<InvalidOperationException>(() => new Calculator(ODEType.Euler, good, bad).Calc());
            Assert.Equal(0.0, good[0]);
            Assert.Equal(0.0, bad[0]);
            Assert.Equal(0.0, SimulationTime.Time);

            Cell nan = Ramp(double.NaN);
            Exception ex = Assert.Throws<InvalidOperationException>(() => new Calculator(ODEType.SimpleEuler, nan).Calc());
            Assert.Contains("Bad", ex.Message);
        }

        [Fact]
        public void AnUnknownMethodThrows()
        {
            // 99 names no method, so the constructor throws.
            Assert.Throws<InvalidOperationException>(() => new Calculator((ODEType)99));
        }
    }
}
