/*
 * Holds one DataWriter per file name, in the given order, for indexing and enumeration, and
 * disposes them together. If opening any file throws, the writers already created are disposed and
 * the exception is rethrown. WriteInterval is not per binder: it reads and sets the shared
 * SimulationTime.Interval, so it changes the output rate of every writer in the program.
 */
using System;
using System.Collections.Generic;
using ObbeTo.Neurons;

namespace ObbeTo.Util
{
    public class DataWriterBinder: IDisposable, IEnumerable<DataWriter>
    {
        private List<DataWriter> dataWriters = new List<DataWriter>();
        public DataWriterBinder(params string[] fileNames)
        {
            try
            {
                foreach (string fileName in fileNames)
                {
                    dataWriters.Add(new DataWriter(fileName));
                }
            }
            catch
            {
                // Only the writers added before the failure are in the list, so only their files
                // are closed.
                Dispose();
                throw;
            }
        }

        public DataWriter this[int i] { get { return dataWriters[i]; } }

        public int WriteInterval { 
            get { return SimulationTime.Interval; } 
            set { SimulationTime.Interval = value; } 
        }
        
        public void Dispose()
        {
            foreach (DataWriter dw in dataWriters) { dw.Dispose(); }
        }

        #region IEnumerable<DataWriter> メンバ

        public IEnumerator<DataWriter> GetEnumerator()
        {
            for(int i = 0; i < dataWriters.Count; i++)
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
