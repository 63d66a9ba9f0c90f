namespace ObbeTo.Connection
{
    /// <summary>
    /// ギャップ結合を行うニューロンのインターフェース
    /// </summary>
    public interface IGapConnectable
    {
        /// <summary>
        /// ギャップ結合するニューロンを追加します．
        /// </summary>
        /// <param name="adjoinNeuron">隣接細胞</param>
        /// <param name="resistance">抵抗値</param>
        void AddJoinNeuron(IGapConnectable adjoinNeuron, double resistance);
        /// <summary>
        /// ギャップ電流を取得します．
        /// </summary>
        /// <returns>電流</returns>
        double GetGapCurrents();
    }
}
