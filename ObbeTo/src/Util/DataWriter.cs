/*
 * Writes simulation output as text lines to a file opened in the constructor and closed by
 * Dispose. Most methods write only when SimulationTime.IsBreak is true, so with the default
 * Interval of 100 they emit one line every 100 solver steps. The WriteAsyncTimeData overloads
 * write whenever they receive data. Numbers use exponent format, except the time in WriteWithTime,
 * which has five decimals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ObbeTo.Neurons;
using ObbeTo.Util;

namespace ObbeTo.Util
{
    public class DataWriter : IDisposable
    {
        private StreamWriter dataStream;
        private bool isNamesPrinted = false;

        public DataWriter(string fileName)
        {
            dataStream = new StreamWriter(fileName);
        }

        public void WriteAsyncTimeData(TimePair? data)
        {
            // A null pair writes nothing.
            if(data != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(data.Value.Time.ToString("e"));
                sb.Append("\t");
                sb.Append(data.Value.Data.ToString("e"));

                dataStream.WriteLine(sb);
            }
        }

        /// <summary>
        /// Each non-null pair gets its own line, with its value in the column matching its position
        /// in the collection and "null" in every other column. For three pairs where the second is
        /// null, the first line is time, value, null, null and the second line is time, null, null,
        /// value. A null pair writes no line but still takes its column.
        /// </summary>
        public void WriteAsyncTimeData(ICollection<TimePair?> data)
        {
            int dataCounter = 0;
            StringBuilder sb;

            foreach (TimePair? tmp in data)
            {
                if (tmp != null)
                {
                    sb = new StringBuilder();

                    // 時間を追加
                    sb.Append(tmp.Value.Time.ToString("e"));
                    sb.Append("\t");

                    // 前のデータの数だけ，null が入るようにする
                    for (int fillNull = 0; fillNull < dataCounter; fillNull++)
                    {
                        sb.Append("null\t");
                    }

                    // データを書き込む
                    sb.Append(tmp.Value.Data.ToString("e"));


                    // 今のデータより後に存在するデータの数だけ，null が入るようにする
                    for (int fillNull = 0; fillNull < data.Count - dataCounter - 1; fillNull++)
                    {
                        sb.Append("\tnull");
                    }

                    dataStream.WriteLine(sb.ToString());
                }

                dataCounter++;
            }


        }

        public void WriteAsyncTimeData(params TimePair?[] data) { WriteAsyncTimeData((ICollection<TimePair?>)data); }

        public void WritePotentioals(IEnumerable<Neuron> data)
        {
            if (SimulationTime.IsBreak())
            {
                StringBuilder sb = new StringBuilder();
                foreach (Neuron n in data)
                {
                    // Potentials use the default double format rather than exponent format, one
                    // per line, and a blank line ends the block.
                    sb.Append(n.Potential);
                    sb.AppendLine();
                }

                sb.AppendLine();
                dataStream.Write(sb.ToString());
            }

        }

        /// <summary>
        /// Each value is followed by a tab, so every line ends with a trailing tab.
        /// </summary>
        public void Write(params double[] data)
        {
            if (SimulationTime.IsBreak())
            {
                StringBuilder sb = new StringBuilder();
                foreach (double d in data)
                {
                    sb.Append(d.ToString("e"));
                    sb.Append("\t");
                }

                dataStream.WriteLine(sb.ToString());
            }
        }

        public void Write(Neuron neuron)
        {
            // The header is written on the first call even when IsBreak is false. It uses the
            // first neuron's ODE names, and later neurons get no new header.
            if (!isNamesPrinted)
            {
                int ODEIdx = 1;

                StringBuilder titles = new StringBuilder();
                titles.Append("#" + ODEIdx + ":Time ");
                foreach (string ODEName in neuron.ODENames)
                {
                    titles.Append("\t");
                    titles.Append(++ODEIdx);
                    titles.Append(":");
                    titles.Append(ODEName);
                }

                dataStream.WriteLine(titles.ToString());

                isNamesPrinted = true;
            }

            {
                if (SimulationTime.IsBreak())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(SimulationTime.Time.ToString("e"));
                    // Iterating the neuron yields the numbers written after the time, each
                    // separated by a tab.
                    foreach (double d in neuron)
                    {
                        sb.Append("\t");
                        sb.Append(d.ToString("e"));
                    }
                    dataStream.WriteLine(sb.ToString());
                }
            }
        }

        public void Write(string data)
        {
            if (SimulationTime.IsBreak())
            {
                dataStream.Write(data);
            }
        }

        public void WriteWithTime(params double[] data)
        {
            if (SimulationTime.IsBreak())
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(SimulationTime.Time.ToString("f5"));

                foreach (double d in data)
                {
                    sb.Append("\t");
                    sb.Append(d.ToString("e"));
                }

                sb.AppendLine();

                // Write(string) checks IsBreak again, which still holds because nothing in between
                // advances time.
                Write(sb.ToString());
            }
        }

        public void Dispose()
        {
            dataStream.Dispose();
        }
    }
}
