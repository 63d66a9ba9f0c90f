/*
 * Names the integration schemes: simple Euler, Euler and fourth-order Runge-Kutta.
 */
using ObbeTo.Neurons;
using ObbeTo.Util;

namespace ObbeTo.ODE
{
    /// <summary>
    /// ODEの計算方法を指定します
    /// </summary>
    public enum ODEType
    {
        SimpleEuler, Euler, RungeKutta4, 
    }
}
