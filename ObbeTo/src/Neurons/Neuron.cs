/*
 * Base class that holds a neuron's state as a growing list of ODE variables, each with a
 * derivative function and a name, and exposes them by index and by enumeration to integrators.
 * Index 0 is read as the membrane potential, so the first ODE added must be the potential, and
 * Potential throws until one exists. ODEPotential sums the registered current functions and scales
 * the sum by temperature over capacitance. After a step, RungeKutta4 calls Update, which fires
 * OnUpdateStatus subscribers such as MeasureFiringRate.
 */
using System.Collections.Generic;
using ObbeTo.Util;

namespace ObbeTo.Neurons
{
    public delegate double ODENFunction();   //常微分方程式の関数を定義します
    public delegate double CurrentFunction();  //電流の関数を定義します
    public delegate double StimulusCurrentFunction(double time);  //刺激電流の関数を定義します
    public delegate void StatusEventHandler();    //ステータス更新時に呼ばれます．通常は自分自身で実装する必要はありません．

    /// <summary>
    /// ニューロンの基底クラスです
    /// </summary>
    public abstract class Neuron : IEnumerable<double>
    {
        private double capacitance;    //膜容量
        private double temperature;    //温度定数
        private List<string> odeNames; //ODEの名前のリスト
        private List<double> odeParams; //ODEの状態のリスト
        private List<ODENFunction> odeNFunctions; //ODEの関数のリスト
        private StimulusCurrentFunction stimulusCurrentFunction;  //外部刺激電流の計算関数
        private List<CurrentFunction> currents;           //電流計算関数のリスト
        private StatusEventHandler updateStatus;
        /// <summary>
        /// The first Neuron constructed creates this shared zero-current function, and later
        /// instances reuse it.
        /// </summary>
        private static StimulusCurrentFunction defaultStimulusCurrentFunction;

        /// <summary>
        /// コンストラクタで，変数を初期化します．
        /// </summary>
        protected Neuron()
        {
            capacitance = 1.0;
            temperature = 1.0;

            this.odeNames = new List<string>();
            odeParams = new List<double>();
            odeNFunctions = new List<ODENFunction>();

            if (defaultStimulusCurrentFunction == null)
            {
                // Returns 0.0 for any time, so GetStimulusCurrent is zero until another function
                // is assigned.
                defaultStimulusCurrentFunction = delegate(double t) { return 0.0; };
            }
            this.stimulusCurrentFunction = defaultStimulusCurrentFunction;
            this.currents = new List<CurrentFunction>();
        }

        /// <summary>
        /// 細胞の膜電位を取得または設定します．
        /// </summary>
        public double Potential
        {
            // Throws ArgumentOutOfRangeException while no ODE has been added.
            get { return odeParams[0]; }
            set { odeParams[0] = value; }
        }
        /// <summary>
        /// 細胞の膜容量を取得または設定します．
        /// </summary>
        public double Capacitance
        {
            get { return capacitance; }
            set { capacitance = value; }
        }
        /// <summary>
        /// 細胞の温度を取得または設定します．
        /// </summary>
        public double Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }
        /// <summary>
        /// 定義したODEの数を取得                
        /// </summary>
        public int Length { get { return odeParams.Count; } }
        /// <summary>
        /// ODE名のリストを取得します
        /// </summary>
        public List<string> ODENames { get { return odeNames; } }
        /// <summary>
        /// ODE計算のファンクタのリストを取得します．
        /// </summary>
        public List<ODENFunction> ODEFunctions { get { return odeNFunctions; } }
        /// <summary>
        /// ODEを指定して，細胞に追加します．
        /// </summary>
        /// <param name="ode">ODEの計算を指定します</param>
        /// <param name="value">初期値を指定</param>
        /// <param name="name">ODEの名前を指定します</param>
        public void AddODE(ODENFunction ode, double value, string name)
        {
            // The three lists are appended together, so one index addresses the function, the
            // value and the name of the same ODE; they must stay in step.
            odeNFunctions.Add(ode);
            odeParams.Add(value);
            odeNames.Add(name);
        }

        /// <summary>
        /// 刺激電流の計算式を指定します
        /// </summary>
        public StimulusCurrentFunction StimulusCurrentFunction
        {
            get { return stimulusCurrentFunction; }
            // Assigning null makes GetStimulusCurrent throw NullReferenceException.
            set { stimulusCurrentFunction = value; }
        }
        /// <summary>
        /// ODEの配列の添字アクセス
        /// </summary>
        public double this[int i]
        {
            get { return odeParams[i]; }
            set { odeParams[i] = value; }
        }
        /// <summary>
        /// 刺激電流を取得します
        /// </summary>
        /// <returns></returns>
        public double GetStimulusCurrent()
        {
            // Uses the global SimulationTime.Time, which RungeKutta4 moves to the midpoint and end
            // of the step while it evaluates stages.
            return stimulusCurrentFunction(SimulationTime.Time);
        }
        /// <summary>
        /// 電流の種類を追加します．1つの細胞につき一度実行して，2種類以上の電流を追加，Potentialが膜電位を計算するときに呼びます．
        /// </summary>
        public void AddCurrent(CurrentFunction current)
        {
            // ODEPotential sums the currents in registration order, so adding the same function
            // twice doubles its contribution.
            currents.Add(current);
        }
        /// <summary>
        /// 電流の種類を追加します．1つの細胞につき一度実行して，2種類以上の電流を追加，Potentialが膜電位を計算するときに呼びます．
        /// </summary>
        /// <param name="funcs"></param>
        public void AddCurrent(IEnumerable<CurrentFunction> funcs)
        {
            currents.AddRange(funcs);
        }
        /// <summary>
        /// 電流の種類を追加します．1つの細胞につき一度実行して，2種類以上の電流を追加，Potentialが膜電位を計算するときに呼びます．
        /// </summary>
        /// <param name="funcs"></param>
        public void AddCurrent(params CurrentFunction[] funcs)
        {
            currents.AddRange(funcs);
        }
        /// <summary>
        /// 細胞の状態を更新するときに，登録されたイベントハンドラが呼ばれます
        /// </summary>
        public event StatusEventHandler OnUpdateStatus
        {
            add
            {
                // Locking on this serializes changes to the delegate field. Invocation in Update
                // takes no lock.
                lock (this)
                {
                    updateStatus += value;
                }
            }

            remove
            {
                lock (this)
                {
                    updateStatus -= value;
                }
            }
        }
        /// <summary>
        /// 常微分方程式(ODE)の電位を計算して取得します．
        /// </summary>
        /// <returns></returns>
        public virtual double ODEPotential()
        {
            double sum = 0.0;
            foreach (CurrentFunction current in currents)
            {
                sum += current();
            }
            // For example, currents 2.0 and -0.5 with temperature 1.0 and capacitance 2.0 give 1.0
            // * 1.5 / 2.0 = 0.75. With no currents the result is 0.0.
            return temperature * sum / capacitance;
        }

        public void Update()
        {
            // The null check is needed because invoking the delegate with no subscribers would
            // throw NullReferenceException.
            if (updateStatus != null)
                updateStatus();
        }

        #region IEnumerable<double> メンバ

        /// <summary>
        /// Length is re-read on each iteration, so an ODE added during enumeration extends the
        /// sequence.
        /// </summary>
        public IEnumerator<double> GetEnumerator()
        {
            for (int i = 0; i < Length; ++i)
            {
                yield return this[i];
            }
        }

        #endregion

        #region IEnumerable メンバ

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
