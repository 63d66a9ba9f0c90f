namespace ObbeTo.Neurons
{
    /// <summary>
    /// IIP3Concentrationを継承した細胞のインターフェースです．
    /// </summary>
    public interface IIP3Concentration : ICaConcentration
    {
        /// <summary>
        /// IP3を取得します．参照や代入などを行います．
        /// </summary>
        IP3 IP3 { get; }
        /// <summary>
        /// IP3の細胞内濃度を取得または設定します．
        /// </summary>
        double IP3Concentration { get; set; }
    }
}
