/*
 * Abstract base for a channel tied to one neuron. It stores a conductance and a reversal potential
 * and leaves the current formula to subclasses through GetCurrent.
 */
using ObbeTo.Neurons;

namespace ObbeTo.Channels
{
    /// <summary>
    /// 電流特性のチャンネルの基底クラスです．チャンネルの種類を作る場合はこのクラスを継承してください．
    /// </summary>
    public abstract class CurrentChannel : Channel
    {
        /// <summary>
        /// Both values are 0.0 until a caller sets them through the properties below. The base
        /// class never reads them itself.
        /// </summary>
        private double conductance;
        private double reversalPotential;

        /// <summary>
        /// コンストラクタで自分の細胞を指定してください．
        /// </summary>
        /// <param name="selfNeuron"></param>
        public CurrentChannel(Neuron selfNeuron) : base(selfNeuron) { }
        /// <summary>
        /// 電流の計算式です．継承したクラスで実装が必要です．
        /// </summary>
        /// <returns></returns>
        public abstract double GetCurrent();

        /// <summary>
        /// コンダクタンスを取得または設定します．
        /// </summary>
        public double Conductance
        {
            get { return conductance; }
            set { conductance = value; }
        }
        /// <summary>
        /// 逆電位を取得または設定します．
        /// </summary>
        public double ReversalPotential
        {
            get { return reversalPotential; }
            set { reversalPotential = value; }
        }
    }
}
