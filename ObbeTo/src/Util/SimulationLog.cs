/*
 * Opens a text file for a simulation's output and times the run with a stopwatch. On Finish it
 * appends '#'-prefixed summary lines with the SimulationTime settings and elapsed time, closes the
 * file, prints the run time and waits for a key.
 */
using System;
using System.IO;
using System.Diagnostics;
using ObbeTo.ODE;

namespace ObbeTo.Util
{
    public class SimulationLog
    {
        private StreamWriter dataStream;
        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// ログに記録を開始します．ファイルは書いたメソッドが返るまでに計算終了するような処理を書いてはだめです．
        /// </summary>
        /// <param name="file">ファイルのパス</param>
        public SimulationLog(string file)
        {
            sw.Start();
            // StreamWriter replaces any existing file at the path. Finish is the only place this
            // writer is disposed.
            dataStream = new StreamWriter(file);
        }
        /// <summary>
        /// 記録を終了して，ストリームを閉じます．
        /// </summary>
        public void Finish()
        {
            sw.Stop();
            dataStream.WriteLine("#Start time\t: {0}", SimulationTime.StartTime);
            dataStream.WriteLine("#End time\t: {0}", SimulationTime.EndTime);
            dataStream.WriteLine("#Delta time\t: {0}", SimulationTime.Delta);
            dataStream.WriteLine("#Execution time\t: {0}", sw.Elapsed);
            dataStream.Dispose();
            Console.WriteLine("実行時間 : {0}", sw.Elapsed);
            Console.WriteLine("何かキーを押すと終了します．");
            // Blocks until a key is pressed, so Finish does not return without console input.
            Console.ReadKey(false);
        }
        /// <summary>
        /// 記録を終了して，ストリームを閉じます．
        /// </summary>
        /// <param name="calc">計算機</param>
        public void Finish(Calculator calc)
        {
            // The calculator lines come first; Finish() then appends the common summary and closes
            // the stream.
            dataStream.WriteLine("#Calc method\t: {0}", calc.ToString());
            dataStream.WriteLine("#Total params\t: {0}", calc.Length);
            this.Finish();
        }
        
    }
}
