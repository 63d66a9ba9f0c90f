namespace ObbeTo.Connection
{
    /// <summary>
    /// Marks a neuron that takes part in connections to other neurons.
    /// </summary>
    public interface IConnectable
    {
    }
}
