/*
 * Wraps a natively allocated frequency spectrum that internal code hands in as a pointer, and
 * exposes its frames through Elements. GetNative guards each access and throws once the pointer is
 * released. Dispose and the finalizer both end in Free, which destroys the native element vector
 * and then frees its 32-byte block.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using std;

using global::SpectrumAnalysis_native;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents a collection of frequency spectrum elements.
    /// </summary>
    public class FrequencySpectrum : IDisposable
    {
        /// <summary>
        /// Null after Free; GetNative turns that into an ObjectDisposedException.
        /// </summary>
        unsafe global::SpectrumAnalysis_native.FrequencySpectrum* m_native;

        /// <summary>
        /// Indicates if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; set; }

        /// <summary>
        /// Indicates if the object has been finilized.
        /// </summary>
        public bool IsFinilized { get; set; }

        /// <summary>
        /// Private, so instances come only from the internal pointer constructor.
        /// </summary>
        FrequencySpectrum() { }

        internal unsafe FrequencySpectrum(global::SpectrumAnalysis_native.FrequencySpectrum* instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            m_native = instance;
        }

        internal unsafe global::SpectrumAnalysis_native.FrequencySpectrum* GetNative()
        {
            var ptr = m_native;
            if (ptr == null)
                throw new ObjectDisposedException("FrequencySpectrum");

            return ptr;
        }

        /// <summary>
        /// Runs only from Dispose(true). IsDisposed is set only when a live pointer was released,
        /// so a second Dispose leaves it as it was.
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
        /// Clearing the pointer makes a repeated call delete nothing, though it still sets
        /// IsFinilized.
        /// </summary>
        unsafe void Free()
        {
            global::SpectrumAnalysis_native.FrequencySpectrum* ptr;
            if ((ptr = m_native) != null)
            {
                // The vector's contents are destroyed before its block is returned.
                Module1.DestroyElementVector((ElementVector*)ptr);
                Module1.delete(ptr, 32UL);
            }
            m_native = null;
            IsFinilized = true;
        }

        /// <summary>
        /// Gets a collection of elements. Each item represents a single frequency frame. 
        /// </summary>
        public unsafe FrequencySpectrumElement[] Elements
        {
            get
            {
                // KeepAlive holds this object until the native call returns, so the finalizer
                // cannot free the vector mid-read.
                var elements = Module1.GetElements((ElementVector*)GetNative());
                GC.KeepAlive(this);
                return elements;
            }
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

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~FrequencySpectrum()
        {
            Dispose(false);
        }

        #endregion
    }
}
