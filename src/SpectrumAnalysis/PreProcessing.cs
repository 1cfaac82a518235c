/*
 * Holds no native state: FreeResources and Free do nothing, so Dispose only suppresses
 * finalization. Its single constructor is private, so code outside the class cannot create
 * instances.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using std;

using global::SpectrumAnalysis_native;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents a class exposing methods for signal analysis in the pre-processing.
    /// </summary>
    public class PreProcessing : IDisposable
    {
        PreProcessing() { }

        void FreeResources()
        {
            return;
        }

        void Free()
        {
            return;
        }

        #region IDisposable pattern


        /// <summary>
        /// Both branches reach empty methods.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                FreeResources();
            }
            else
            {
                Free();
            }
        }

        /// <summary>
        /// Nothing is released here; the call only keeps any finalizer from running.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
