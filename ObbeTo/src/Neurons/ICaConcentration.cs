namespace ObbeTo.Neurons
{
    /// <summary>
    /// カルシウム濃度を変化させるニューロンのインターフェースです．
    /// </summary>
    public interface ICaConcentration
    {
        /// <summary>
        /// カルシウム濃度変化クラスを取得します． 一度取得して，別のインスタンス変数に代入して使用してください．
        /// </summary>
        Calcium Calcium { get; }
        /// <summary>
        /// カルシウム濃度を取得または設定します．ラッパーです．
        /// </summary>
        double CaConcentration { get; set; }
    }
}
