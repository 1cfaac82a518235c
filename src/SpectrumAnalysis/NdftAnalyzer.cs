/*
 * Abstract base that owns a native NDFT analyzer pointer supplied through its internal
 * constructor. Free passes the native object's own Size field to delete, so the block size comes
 * from the object rather than from a constant. Dispose(true) goes through FreeResources, and
 * Dispose(false) calls Free directly.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using vc;

using global::SpectrumAnalysis_native;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents an abstract analyer of NDFT period domain.
    /// </summary>
    public abstract partial class NdftAnalyzer : IDisposable
    {
        unsafe global::SpectrumAnalysis_native.NdftAnalyzer* m_native;

        /// <summary>
        /// Indicates if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; set; }

        /// <summary>
        /// Indicates if the object has been finilized.
        /// </summary>
        public bool IsFinilized { get; set; }

        /// <summary>
        /// Internal on an abstract class, so only internal code creates analyzers; a null pointer
        /// is rejected at once.
        /// </summary>
        unsafe internal NdftAnalyzer(global::SpectrumAnalysis_native.NdftAnalyzer* instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            m_native = instance;
        }

        internal unsafe global::SpectrumAnalysis_native.NdftAnalyzer* GetNative()
        {
            var ptr = m_native;
            if (ptr == null)
                throw new ObjectDisposedException("NdftAnalyzer");

            return ptr;
        }

        /// <summary>
        /// IsDisposed is set only when a live pointer was released.
        /// </summary>
        unsafe void FreeResources()
        {
            if (m_native != null)
            {
                Free();
                IsDisposed = true;
            }

        }

        /// <summary>
        /// Size is read before delete, while the block is still valid; clearing the pointer
        /// afterwards makes GetNative throw ObjectDisposedException.
        /// </summary>
        unsafe void Free()
        {
            var ptr = m_native;
            if (ptr != null)
                Module1.delete(ptr, ptr->Size);
            m_native = null;
            IsFinilized = true;
        }

        #region IDisposable pattern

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

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion
    }
}
